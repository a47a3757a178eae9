/*
 * Level-select entry: turns green if the level's PlayerPrefs key is 1, stays unclickable unless
 * every prerequisite key is 1, and on click records the level and character set in Globals before
 * loading character select.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelButton : MonoBehaviour
{
    [SerializeField]
    private string level;
    [SerializeField]
    private int characterSet;
    [SerializeField]
    private List<string> prereqs;

    // Start is called before the first frame update
    void Start()
    {
        // GetInt returns 0 for a missing key, so unplayed levels keep their default colour.
        if(PlayerPrefs.GetInt(level) == 1)
        {
            GetComponent<Image>().color = new Color(0f, 0.8f, 0f);
        }
        foreach(string prereq in prereqs)
        {
            if(PlayerPrefs.GetInt(prereq) != 1)
            {
                GetComponent<Button>().interactable = false;
            }
        }
        GetComponent<Button>().onClick.AddListener(GoToCharacterSelect);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void GoToCharacterSelect()
    {
        Globals.currentLevel = level;
        Globals.currentCharacterSet = characterSet;
        SceneManager.LoadSceneAsync("Characterselect");
    }
}
