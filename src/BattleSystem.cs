using UnityEngine;

/// <summary>
/// Runs the battle turns; the quizzes tell it when the player gave up a turn.
/// </summary>
public class BattleSystem : MonoBehaviour
{
    /// <summary>
    /// Set by a quiz's skip, which costs the player's turn.
    /// </summary>
    public static bool playerSkippedTurn = false;
}
