/*
 * On Start, in play and edit mode, builds an active LightSprite2D from the assigned sprite with
 * zero position, unit scale and no rotation, and stores it in lightSprite, replacing any inspector
 * value.
 */
using UnityEngine;
using FunkyCode;
using FunkyCode.Scriptable;

namespace FunkyCode {
    [ExecuteInEditMode]
    public class LightSpriteSample : MonoBehaviour
    {
        public Sprite sprite;
        public LightSprite2D lightSprite;

        void Start()
        {
            LightSprite2D light = new LightSprite2D();
            light.SetActive(true);
            light.Sprite = this.sprite;
            light.Position = Vector3.zero;
            light.Scale = Vector3.one;
            light.Rotation = 0;

            lightSprite = light;
        }
    }
}
