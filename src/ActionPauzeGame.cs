/*
 * Forwards a pause on or off state to the configured BoolEvent.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "Actions/Pauze Game") ]
public class  ActionPauzeGame : ScriptableObject
{
    [SerializeField] BoolEvent pauzeEvent;
    public void Execute(bool state)
    {
        pauzeEvent.Invoke(state);
    }
}
