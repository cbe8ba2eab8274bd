using UnityEngine;

/// <summary>
/// Starts an encounter when the player runs into an NPC or boss; the quizzes and Skip read which
/// one was hit.
/// </summary>
public class DialogueTrigger : MonoBehaviour
{
    /// <summary>
    /// The name of the NPC or boss hit, such as "NPC", "NPC (1)", "OgreBoss" or "Cult1".
    /// </summary>
    public static string npcHIT;
}
