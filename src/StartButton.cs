/*
 * Starts the first course from the character-select screen on click or while Z is held, but only
 * once every listed character has a position. With reorderChars set, it also rearranges
 * Globals.characters into the chosen order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour
{
    [SerializeField]
    private bool reorderChars;
    /// <summary>
    /// Blocks repeat starts, since holding Z calls BeginCourse every frame; it is reset when the
    /// selection is incomplete.
    /// </summary>
    private bool start = false;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(BeginCourse);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Z) && !start)
        {
            BeginCourse();
        }
    }

    private void BeginCourse()
    {
        if (!start)
        {
            start = true;
            List<GameObject> newChars = new List<GameObject>(Globals.characters);
            int i = 0;
            // i advances only when a character is placed, and each position is a 1-based index
            // into newChars: positions 2, 3, 1 for A, B, C give C, A, B. Any 0 among the first
            // Count slots cancels the start.
            foreach (int num in CharacterSelector.characterOrder)
            {
                if (i < Globals.characters.Count && num == 0)
                {
                    start = false;
                }
                else if (i >= Globals.characters.Count)
                {
                    continue;
                }
                else if(start)
                {
                    newChars[num - 1] = Globals.characters[i];
                    i++;
                }
            }
            if (start)
            {
                Globals.timer = 0f;
                Globals.nextChar = 0;
                if (reorderChars) { Globals.characters = newChars; }
                Globals.currentCourse = Globals.firstCourse;
                Globals.recordAchieved = false;
                MenuMusic.playMenuAudio = false;
                SceneManager.LoadSceneAsync("Scenes/Courses/" + Globals.firstCourse);
            }
        }
    }
}
