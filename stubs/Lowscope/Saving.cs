// Stand-in for the Lowscope saving library (not its code), written from the game's calls: one JSON
// file a slot, slotN.json under Application.persistentDataPath, holding the slot's metadata.
using System.Collections.Generic;
using System.IO;
using Lowscope.Saving.Data;
using Newtonsoft.Json;
using UnityEngine;

namespace Lowscope.Saving.Data
{
    /// <summary>A slot's save: {"metaData": {"ID": "text", ...}}.</summary>
    public class SaveGame
    {
        public Dictionary<string, string> metaData = new Dictionary<string, string>();
    }
}

namespace Lowscope.Saving.Core
{
    public static class SaveFileUtility
    {
        internal static string PathOf(int slot) => Path.Combine(Application.persistentDataPath, "slot" + slot + ".json");

        /// <summary>The lowest slot with no save file.</summary>
        public static int GetAvailableSaveSlot()
        {
            int slot = 0;
            while (File.Exists(PathOf(slot))) slot++;
            return slot;
        }
    }
}

namespace Lowscope.Saving
{
    public static class SaveMaster
    {
        static SaveGame activeSave;

        /// <summary>Makes the slot active, reading its save file, or taking the given save.</summary>
        public static void SetSlot(int slot, bool reloadSaveables, SaveGame saveGame = null, bool keepActiveSaveables = false, bool notifyListeners = true)
        {
            string path = Core.SaveFileUtility.PathOf(slot);
            activeSave = saveGame ?? (File.Exists(path) ? JsonConvert.DeserializeObject<SaveGame>(File.ReadAllText(path)) : new SaveGame());
        }

        /// <summary>Metadata of the active slot: false and "" when absent.</summary>
        public static bool GetMetaData(string dataIdentification, out string data)
        {
            data = "";
            return activeSave != null && activeSave.metaData.TryGetValue(dataIdentification, out data);
        }
    }
}
