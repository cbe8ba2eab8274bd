/*
 * Sends one shared skip button to whichever quiz component belongs to the NPC named in
 * DialogueTrigger.npcHIT. Start caches each component once: four come from their own assigned
 * objects and the other eight from typerGameObject. SkipUniversalOnClick then switches on the NPC
 * name and calls that component's OnSkipButtonClick. Start has to run before the button is
 * pressed, or the cached references are still null.
 */
using UnityEngine;

using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Skip : MonoBehaviour
{
    private Typer typerString;
    public GameObject typerGameObject;
    private TyperElseIf typerElseIf;
    public GameObject typerElseIfGameObject;
    private TyperLoop typerLoop;
    public GameObject TyperLoopGameObject;
    private TyperIf typerIf;
    public GameObject typerIfGameObject;
    private TyperWhileLoop typerWhileLoop;
    private TyperBoss typerBoss;
    private TyperIntegers typerIntegers;
    private TyperDouble typerDouble;
    private TyperDoWhileLoop typerDoWhileLoop;
    private TyperCondiBoss typerCondiBoss;
    private LoopingBossTyper loopingBossTyper;
    private TyperIfElseIf typerIfElseIf;
    // Start is called before the first frame update
    void Start()
    {
        // The first four components come from objects set in the Inspector. The lines after them
        // all search typerGameObject, so each of those components has to sit on that same object
        // for GetComponent to find it.
        typerString = typerGameObject.GetComponent<Typer>();
        typerElseIf = typerElseIfGameObject.GetComponent<TyperElseIf>();
        typerLoop = TyperLoopGameObject.GetComponent<TyperLoop>();
        typerIf = typerIfGameObject.GetComponent<TyperIf>();
        typerWhileLoop = typerGameObject.GetComponent<TyperWhileLoop>();
        typerBoss = typerGameObject.GetComponent<TyperBoss>();
        typerIntegers = typerGameObject.GetComponent<TyperIntegers>();
        typerDouble = typerGameObject.GetComponent<TyperDouble>();
        typerDoWhileLoop = typerGameObject.GetComponent<TyperDoWhileLoop>();
        typerCondiBoss = typerGameObject.GetComponent<TyperCondiBoss>();
        loopingBossTyper = typerGameObject.GetComponent<LoopingBossTyper>();
        typerIfElseIf = typerGameObject.GetComponent<TyperIfElseIf>();
    }

    public void SkipUniversalOnClick()
    {
        // Case labels must equal npcHIT exactly, including the "(1)" and "(2)" suffixes. For
        // example, "NPC (1)" goes to typerIntegers, while "NPC" alone goes to typerString.
        switch (DialogueTrigger.npcHIT)
        {
            case "NPC":
                typerString.OnSkipButtonClick();
                break;
            case "NPC (1)":
                typerIntegers.OnSkipButtonClick();
                break;
            case "NPC (2)":
                typerDouble.OnSkipButtonClick();
                break;
            case "OgreBoss":
                typerBoss.OnSkipButtonClick();
                break;
            case "Miner1":
                typerIf.OnSkipButtonClick();
                break;
            case "Miner2":
                typerElseIf.OnSkipButtonClick();
                break;
            case "Miner3":
                typerIfElseIf.OnSkipButtonClick();
                break;
            case "GoblinKingBoss":
                typerCondiBoss.OnSkipButtonClick();
                break;
            case "Cult1":
                typerLoop.OnSkipButtonClick();
                break;
            case "Cult2":
                typerWhileLoop.OnSkipButtonClick();
                break;
            case "Cult3":
                typerDoWhileLoop.OnSkipButtonClick();
                break;
            case "NecroBoss":
                loopingBossTyper.OnSkipButtonClick();
                break;
            default:
                // A name outside the twelve cases only logs a warning, so the click changes no
                // quiz state.
                Debug.LogWarning("Unhandled NPC: " + DialogueTrigger.npcHIT);
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
