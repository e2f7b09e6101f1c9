/*
 * Colours this object's sprite red when a Light2D is reported entering its LightCollider2D and
 * green when it exits, also while in edit mode.
 */
using UnityEngine;
using FunkyCode;
using FunkyCode.Scriptable;

namespace FunkyCode {
    [ExecuteInEditMode]
    public class BasicEvents : MonoBehaviour
    {
        private SpriteRenderer spriteRenderer;

        void Awake() {
            // Needs LightCollider2D and SpriteRenderer on this same GameObject.
            LightCollider2D lightCollider = GetComponent<LightCollider2D>();
            lightCollider.AddEventOnEnter(OnEnter);
            lightCollider.AddEventOnExit(OnExit);
            
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        void OnEnter(Light2D light) {
            spriteRenderer.color = Color.red;
        }

        void OnExit(Light2D light) {
            spriteRenderer.color = Color.green;
        }
    }
}
