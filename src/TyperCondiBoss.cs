using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The conditions boss quiz for "GoblinKingBoss". Its questions are not part of
/// this code, only its skip is.
/// </summary>
public class TyperCondiBoss : MonoBehaviour
{
    public void OnSkipButtonClick()
    {
        // The skip costs the turn and reloads the battle scene the player is in.
        BattleSystem.playerSkippedTurn = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
