/*
 * Serializable pairing of an emotion name with a portrait sprite holder.
 */
using UnityEngine;

[System.Serializable]
public class EmotionClass
{
    public string EmotionName;
    public OrientationPortrait Portrait;
}
