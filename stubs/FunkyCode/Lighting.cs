// Stand-in for the FunkyCode 2D lighting library (not its code), written from the demo scripts'
// calls. Lights are not rendered: a light reaches what lies within its size.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FunkyCode
{
    public class Light2D : MonoBehaviour
    {
        public Color color = Color.white;
        public float size = 5;
    }

    /// <summary>Raises its enter events when an active light's size reaches it, its exit events when it no longer does.</summary>
    public class LightCollider2D : MonoBehaviour
    {
        readonly List<Action<Light2D>> onEnter = new List<Action<Light2D>>(), onExit = new List<Action<Light2D>>();
        readonly List<Light2D> inside = new List<Light2D>();

        public void AddEventOnEnter(Action<Light2D> action) => onEnter.Add(action);
        public void AddEventOnExit(Action<Light2D> action) => onExit.Add(action);

        void Update()
        {
            foreach (var light in UnityEngine.StandIn.Host.Components<Light2D>())
            {
                bool reaches = light.isActiveAndEnabled && Vector2.Distance(light.transform.position, transform.position) <= light.size;
                if (reaches == inside.Contains(light)) continue;
                if (reaches) inside.Add(light); else inside.Remove(light);
                foreach (var action in reaches ? onEnter : onExit) action(light);
            }
        }
    }
}

namespace FunkyCode.Scriptable
{
    public class LightSprite2D
    {
        /// <summary>The active light sprites, for the renderer.</summary>
        public static readonly List<LightSprite2D> List = new List<LightSprite2D>();
        public Sprite Sprite;
        public Vector3 Position;
        public Vector2 Scale = Vector2.one;
        public float Rotation;

        public void SetActive(bool active)
        {
            List.Remove(this);
            if (active) List.Add(this);
        }
    }
}

namespace FunkyCode.Utilities
{
    /// <summary>Seconds on the host's clock since Create or the last Reset.</summary>
    public class TimerHelper
    {
        float start;
        public static TimerHelper Create() => new TimerHelper { start = Time.realtimeSinceStartup };
        public float Get() => Time.realtimeSinceStartup - start;
        public void Reset() { start = Time.realtimeSinceStartup; }
    }
}
