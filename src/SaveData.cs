/// <summary>
/// The "savedata" metadata of a save slot.
/// </summary>
[System.Serializable]
public class SaveData
{
    public string lastScene;
}
