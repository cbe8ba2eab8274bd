using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The do-while loop quiz ("Cult3"). Its questions are not part of
/// this code, only its skip is.
/// </summary>
public class TyperDoWhileLoop : MonoBehaviour
{
    public void OnSkipButtonClick()
    {
        // The skip costs the turn and reloads the battle scene the player is in.
        BattleSystem.playerSkippedTurn = true;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
