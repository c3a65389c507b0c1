using UnityEngine;

public class ManageGameText : MonoBehaviour
{
    /*
     * this script assumes there are only ever 6 phases of dialogue that happen at certain events.
     * (1) when the player is killed by an enemy.
     * (2) when the player crosses a level transition with no other dialogue.
     * (3) the level the player finds the final missing key item.
     * (4) the start of the tutorial once straw billy talks to you initially.
     * (5) once you get the first enemy movement jarword on level 1 tutorial
     * (6) once you make the first bomb jarword
     */

    public string[] strawBillyDeathQuotes;
    public string[] strawBillyEscapeQuotes;
    public string[] strawBillyFinalPiece;
    public string[] strawBillyTutorialStart;
    public string[] strawBillyTutorialEnemy;
    public string[] strawBillyTutorialBombAssembly;

    void Start()
    {
    }

    void Update()
    {
    }   
}
