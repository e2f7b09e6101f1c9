/*
 * An asset holding one string Value that objects can share.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Variables/String")]
public class StringVariable : ScriptableObject
{
    public string Value;
}
