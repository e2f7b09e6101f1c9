/*
 * Holds a dialogue container asset and a dialogue manager reference; its Start and Update are
 * empty.
 */
using UnityEngine;
using AlmeDex;

public class BaseContainerDialog : MonoBehaviour
{
    public DialogueContainerSO containerSO;
    public DialogueManager manager;

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
