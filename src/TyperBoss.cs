using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The boss quiz for "OgreBoss". Its questions are not part of
/// this code, only its skip is.
/// </summary>
public class TyperBoss : MonoBehaviour
{
    public void OnSkipButtonClick()
    {
        // The skip costs the turn and reloads the battle scene the player is in.
        BattleSystem.playerSkippedTurn = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
