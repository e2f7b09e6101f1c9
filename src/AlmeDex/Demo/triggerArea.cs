/*
 * Forwards 3D trigger enter and exit events for any collider to the OnEnter and OnExit events set
 * in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace AlmeDex.Demo {
    public class triggerArea : MonoBehaviour
    {
         public UnityEvent OnEnter;
         public UnityEvent OnExit;
         private void OnTriggerEnter(Collider other) {
            OnEnter.Invoke();
         }
         private void OnTriggerExit(Collider other) {
            OnExit.Invoke();
         }
         
    }
}
