/*
 * Exposes fixed-key operations on the shared GlobalValueManager asset loaded from Resources, for
 * wiring to events. Each method first writes its own key into GlovalValueName, so the key in use
 * depends on the method called, not on the inspector or on Awake. Biggest reads the stored string
 * and compares it, and the others pass their string argument to the manager's Set with Add or
 * Subtract.
 */
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using UnityEngine;

namespace AlmeDex.GlobalValue {
    public class GlobalVChange : MonoBehaviour
    {
        public GlobalValueManager manager;
        public string GlovalValueName;

        void Awake()
        {
            // Overwritten by every method below before it is used.
            GlovalValueName = "DEMO_Level";
            manager = Resources.Load<GlobalValueManager>("GlobalValue");
        }

        public bool Biggest(int value) {
            GlovalValueName = "taskId";
            if (GlovalValueName != null && GlovalValueName.Length > 0)
            {
                Debug.Log("Bigest value " + value + "  name=" + GlovalValueName);
                // The stored string is parsed as an XSD integer and its decimal Value cast to int;
                // with a stored 5, Biggest(4) returns true and Biggest(5) returns false.
                SoapInteger soapValue = SoapInteger.Parse(manager.Get(GlovalValueName));
                if ((int)soapValue.Value > value)
                    return true;
                else
                    return false;
            }
            else {
                Debug.Log("Not set value");
                return false;
            }
        }

        public void AddTask(string value) {
            GlovalValueName = "taskId";
            if (GlovalValueName != null && GlovalValueName.Length > 0)
            {
                Debug.Log("Set value " + value + "  name=" + GlovalValueName);
                // Adds to taskId, the same key that Biggest compares against.
                manager.Set(GlovalValueName, GlobalValueOperations.Add, value);
            }
            else {
                Debug.Log("Not set value");
            }
        }

        public void Increase(string value) {
            GlovalValueName = "DEMO_Level";
            if (GlovalValueName != null && GlovalValueName.Length > 0)
            {
                Debug.Log("Set value " + value + "  name=" + GlovalValueName);
                manager.Set(GlovalValueName, GlobalValueOperations.Add, value);
            }
            else {
                Debug.Log("Not set value");
            }
        }

        public void IncreaseCountCrop(string value) {
            GlovalValueName = "plantId";
            if (GlovalValueName != null && GlovalValueName.Length > 0)
            {
                Debug.Log("Set value " + value + "  name=" + GlovalValueName);
                manager.Set(GlovalValueName, GlobalValueOperations.Add, value);
            }
            else {
                Debug.Log("Not set value");
            }
        }

        public void Decrease(string value) {
            // Unlike the other setters, this one logs nothing.
            GlovalValueName = "DEMO_Level";
            if (GlovalValueName != null && GlovalValueName.Length > 0)
                manager.Set(GlovalValueName, GlobalValueOperations.Subtract, value);
        }
    }
}
