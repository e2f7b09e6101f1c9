/*
 * Loads a saved game. It selects the save slot, parses the slot's "savedata" metadata as SaveData
 * JSON, then loads the saved last scene and adds the player scene on top of it.
 */
using Lowscope.Saving;
using Lowscope.Saving.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
[CreateAssetMenu(menuName = "Actions/Load Game")]
public class ActionLoadGame : ScriptableObject
{
    [SerializeField] StringVariable playerScene;
    public void Execute(int slotNumber)
    {
        SaveMaster.SetSlot(slotNumber, true, null, false, false);

        string data = "";
        SaveMaster.GetMetaData("savedata", out data);

        // When the metadata string is empty or missing, nothing is loaded and the current scene
        // stays.
        if (!string.IsNullOrEmpty(data))
        {
            SaveData saveData = JsonUtility.FromJson<SaveData>(data);
            
            SceneManager.LoadScene(saveData.lastScene);
            SceneManager.LoadScene(playerScene.Value, LoadSceneMode.Additive);
        }
    }
}
