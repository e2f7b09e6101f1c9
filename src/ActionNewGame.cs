/*
 * Starts a new game by taking the first available save slot, then loading the first scene with the
 * player scene added on top of it.
 */
using Lowscope.Saving;
using Lowscope.Saving.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu(menuName = "Actions/New Game") ]
public class ActionNewGame : ScriptableObject
{
    [SerializeField] StringVariable firstScene;
    [SerializeField] StringVariable playerScene;
    

    public void Execute()
    {
        
        SaveMaster.SetSlot(SaveFileUtility.GetAvailableSaveSlot(), true, null);
        
        SceneManager.LoadScene(firstScene.Value);
        // Loading additively keeps the first scene loaded alongside the player scene.
        SceneManager.LoadScene(playerScene.Value, LoadSceneMode.Additive);
    }
}
