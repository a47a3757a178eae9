/*
 * Leaves for the character-select scene and flags menu music to play; when a pause menu is
 * assigned, it first closes it and restores the time scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReturnToCharacterSelectButton : MonoBehaviour
{

    [SerializeField]
    private GameObject pauseMenu;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ReturnToCharacterSelect);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void ReturnToCharacterSelect()
    {
        if (pauseMenu != null)
        {
            // Time.timeScale persists across scene loads, so a paused game would otherwise reach
            // the next scene frozen.
            Time.timeScale = 1;
            pauseMenu.GetComponent<CanvasGroup>().alpha = 0;
            pauseMenu.GetComponent<CanvasGroup>().interactable = false;
            Globals.paused = false;
        }
        MenuMusic.playMenuAudio = true;
        SceneManager.LoadSceneAsync("Scenes/Characterselect");
    }
}
