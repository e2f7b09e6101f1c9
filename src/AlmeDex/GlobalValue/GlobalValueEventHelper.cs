/*
 * Inspector-wired helper that applies Add, Subtract or a plain set to the one global named in
 * GlobalValueName, through the manager asset loaded from Resources in Awake.
 */
using UnityEngine;

namespace AlmeDex.GlobalValue {
    public class GlobalValueEventHelper : MonoBehaviour
    {
        public string GlobalValueName;
        
        private GlobalValueManager manager;

        void Awake()
        {
            manager = Resources.Load<GlobalValueManager>("GlobalValue");
        }

        public void Increase(string value) {
            if (GlobalValueName != null && GlobalValueName.Length > 0)
            {
                manager.Set(GlobalValueName, GlobalValueOperations.Add, value);
            }
        }

        public void Decrease(string value) {
            // Unlike Increase, this and Set skip the empty-name check.
            manager.Set(GlobalValueName, GlobalValueOperations.Subtract, value);
        }

        public void Set(string value) {
            manager.Set(GlobalValueName, value);
        }
    }
}
