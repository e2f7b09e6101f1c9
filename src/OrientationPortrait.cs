/*
 * Serializable holder for a single portrait sprite.
 */
using UnityEngine;

[System.Serializable]
public class OrientationPortrait
{
    public Sprite SpriteImage;
}
