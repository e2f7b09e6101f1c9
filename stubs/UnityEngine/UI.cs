// Stand-in for the Unity engine (not Unity's code): UnityEvents, the UI components, the Input
// System's actions and TextMesh Pro's text, each keeping only its values.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => calls.Remove(call);
        public void Invoke() { foreach (var call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0) { foreach (var call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }
    public class Image : Graphic { public float fillAmount = 1; }
    public class Text : Graphic { public string text = ""; }
    /// <summary>Clicked by the host by its object's name.</summary>
    public class Button : Behaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic { public string text = ""; }
}

namespace UnityEngine.InputSystem
{
    /// <summary>The host raises enabled "Move" actions from W/A/S/D when the value changes.</summary>
    public class InputAction
    {
        public string name { get; }
        internal Vector2 value;
        public event Action<CallbackContext> performed, canceled;
        public InputAction(string name) { this.name = name; }
        public void Enable() { if (!Host.actions.Contains(this)) Host.actions.Add(this); }
        public void Disable() => Host.actions.Remove(this);

        internal void Raise(Vector2 newValue)
        {
            value = newValue;
            var context = new CallbackContext { value = newValue };
            if (newValue == Vector2.zero) canceled?.Invoke(context); else performed?.Invoke(context);
        }

        public struct CallbackContext
        {
            internal object value;
            public T ReadValue<T>() where T : struct => (T)value;
        }
    }
}

// Named only by `using` lines of the scripts.
namespace UnityEngine.Playables { public class Placeholder { } }
namespace UnityEngine.SocialPlatforms.Impl { public class Placeholder { } }
