/*
 * Sets up the character-select screen for the chosen level. It clears the shared order list, picks
 * one of four serialized character lists by Globals.currentCharacterSet, and publishes that list
 * and the pause and timer objects through Globals. It then lays out one CharacterButton per
 * character in a centred row. CharacterButton writes characterOrder and StartButton reads it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterSelector : MonoBehaviour
{
    [SerializeField]
    private GameObject characterButton;
    [SerializeField]
    private GameObject canvas;
    [SerializeField]
    private GameObject pauseScreen;
    [SerializeField]
    private GameObject timerDisplay;

    /// <summary>
    /// Ten slots, one per button index; 0 means not chosen, otherwise a 1-based start position.
    /// </summary>
    public static List<int> characterOrder = new List<int>(new int[10]);

    [SerializeField]
    private List<GameObject> level1chars = new List<GameObject>(3);
    [SerializeField]
    private List<GameObject> level2chars = new List<GameObject>(3);
    [SerializeField]
    private List<GameObject> level3chars = new List<GameObject>(3);
    [SerializeField]
    private List<GameObject> level4chars = new List<GameObject>(3);
    
    // Start is called before the first frame update
    void Start()
    {
        // Static state outlives scene loads, so choices from a previous visit are wiped here.
        characterOrder = new List<int>(new int[10]);
        List<List<GameObject>> levelChars = new List<List<GameObject>> { level1chars, level2chars, level3chars, level4chars };
        // currentCharacterSet must be 0 to 3 to index these four lists.
        List<GameObject> currentChars = levelChars[Globals.currentCharacterSet];
        Globals.pauseScreen = pauseScreen;
        Globals.timerDisplay = timerDisplay;
        Globals.characters = currentChars;
        Globals.nextChar = 0;
        // With currentLevel 2 this gives Course2-1.
        Globals.firstCourse = "Course" + Globals.currentLevel + "-1";

        // The row is centred on 0: with 3 characters it gives -250, 0 and 250, with 2 it gives
        // -125 and 125.
        float charStart = -250 * ((currentChars.Count - 1) / 2f);

        int charIndex = 0;
        foreach (GameObject character in currentChars) 
        {
            GameObject newButton = Instantiate(characterButton, new Vector3(charStart, 0f, 0f), Quaternion.identity);
            newButton.GetComponent<CharacterButton>().characterName.text = character.GetComponent<Player>().characterName;
            newButton.GetComponent<CharacterButton>().characterTitle.text = character.GetComponent<Player>().characterTitle;
            newButton.GetComponent<CharacterButton>().characterAbility.text = character.GetComponent<Player>().characterAbility;
            newButton.GetComponent<CharacterButton>().characterSketch = character.GetComponent<Player>().characterSketch;
            newButton.GetComponent<CharacterButton>().characterOrder.text = "Not Selected";
            newButton.GetComponent<CharacterButton>().characterIndex = charIndex;
            // Passing false keeps the x offset as a position relative to the canvas rather than in
            // world space.
            newButton.transform.SetParent(canvas.transform, false);
            charStart += 250f;
            charIndex++;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
