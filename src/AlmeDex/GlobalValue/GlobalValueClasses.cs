/*
 * Serializable name and value records for int, string, float and bool globals, each holding a
 * Value and a BaseValue of the same type, plus a name-only reference and an operation record. The
 * operation record keeps its operand as a string whatever the target's type, matching the string
 * argument passed to the manager's Set with an operation.
 */
using UnityEngine;

namespace AlmeDex.GlobalValue {
    [System.Serializable]
    public class GlobalValueInt
    {
        public string ValueName;
        public int Value;
        public int BaseValue;
    }

    [System.Serializable]
    public class GlobalValueString
    {
        public string ValueName;
        public string Value;
        public string BaseValue;
    }

    [System.Serializable]
    public class GlobalValueFloat
    {
        public string ValueName;
        public float Value;
        public float BaseValue;
    }

    [System.Serializable]
    public class GlobalValueBool
    {
        public string ValueName;
        public bool Value;
        public bool BaseValue;
    }

    [System.Serializable]
    public class GlobalValueClass
    {
        public string ValueName;
    }

    [System.Serializable]
    public class GlobalValueOperationClass
    {
        public string ValueName;
        public GlobalValueOperations Operation;
        public string OperationValue;
    }
}
