using UnityEngine;

namespace AlmeDex.Demo {
    /// <summary>
    /// Marks a character the demo player can talk to; InteractionText is its prompt.
    /// </summary>
    public class DemoInteraction : MonoBehaviour
    {
        public string InteractionText;
    }
}
