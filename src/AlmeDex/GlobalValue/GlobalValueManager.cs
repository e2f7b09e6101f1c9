/*
 * Keeps named int, string, float and bool values in four lists and reads and writes them as text
 * in the invariant culture. Get and the two-argument Set search the lists in the order int,
 * string, float, bool and act on the first match, so a name present in two lists only reaches the
 * earlier one. The operation Set looks only at int, then float. Unknown names log a warning, and
 * Get then returns null.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace AlmeDex.GlobalValue {
    public enum GlobalValueOperations
    {
        Add,
        Subtract
    }

    /// <summary>
    /// Named values kept by type. Values go in and out as text, parsed with the invariant
    /// culture.
    /// </summary>
    [CreateAssetMenu(menuName = "AlmeDex/Global Value Manager")]
    public class GlobalValueManager : ScriptableObject
    {
        public List<GlobalValueInt> IntValues = new List<GlobalValueInt>();
        public List<GlobalValueString> StringValues = new List<GlobalValueString>();
        public List<GlobalValueFloat> FloatValues = new List<GlobalValueFloat>();
        public List<GlobalValueBool> BoolValues = new List<GlobalValueBool>();

        public string Get(string valueName)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            GlobalValueInt i = IntValues.Find(v => v.ValueName == valueName);
            if (i != null) return i.Value.ToString(c);
            GlobalValueString s = StringValues.Find(v => v.ValueName == valueName);
            if (s != null) return s.Value;
            GlobalValueFloat f = FloatValues.Find(v => v.ValueName == valueName);
            // The invariant culture keeps the dot, so 2.5 reads back as "2.5" on any machine.
            if (f != null) return f.Value.ToString(c);
            GlobalValueBool b = BoolValues.Find(v => v.ValueName == valueName);
            // bool.ToString gives "True" or "False", which bool.Parse in Set accepts, so a bool
            // read here can be written back.
            if (b != null) return b.Value.ToString();
            Debug.LogWarning("Global value not found: " + valueName);
            return null;
        }

        /// <summary>
        /// Adds or subtracts the text's number; only int and float values take operations.
        /// </summary>
        public void Set(string valueName, GlobalValueOperations operation, string value)
        {
            // Any operation other than Add subtracts: Subtract with "5" on an int of 12 leaves 7.
            int sign = operation == GlobalValueOperations.Add ? 1 : -1;
            GlobalValueInt i = IntValues.Find(v => v.ValueName == valueName);
            GlobalValueFloat f = FloatValues.Find(v => v.ValueName == valueName);
            // For an int value, text such as "2.5" makes int.Parse throw, and the value is left as
            // it was.
            if (i != null) i.Value += sign * int.Parse(value, CultureInfo.InvariantCulture);
            else if (f != null) f.Value += sign * float.Parse(value, CultureInfo.InvariantCulture);
            else Debug.LogWarning("No number named " + valueName);
        }

        public void Set(string valueName, string value)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            GlobalValueInt i = IntValues.Find(v => v.ValueName == valueName);
            GlobalValueString s = StringValues.Find(v => v.ValueName == valueName);
            GlobalValueFloat f = FloatValues.Find(v => v.ValueName == valueName);
            GlobalValueBool b = BoolValues.Find(v => v.ValueName == valueName);
            // A failed parse throws before the assignment, so the stored value stays unchanged.
            if (i != null) i.Value = int.Parse(value, c);
            else if (s != null) s.Value = value;
            else if (f != null) f.Value = float.Parse(value, c);
            else if (b != null) b.Value = bool.Parse(value);
            else Debug.LogWarning("Global value not found: " + valueName);
        }
    }
}
