/*
 * Leaves for the level-select scene last stored by Difficultybutton in Globals.currentLevelSelect,
 * unpausing first when a pause menu is assigned and flagging menu music to play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReturnToLevelSelectButton : MonoBehaviour
{

    [SerializeField]
    private GameObject pauseMenu;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ReturnToLevelSelect);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void ReturnToLevelSelect()
    {
        // When pauseMenu is unassigned, the unpause step is skipped and only the scene changes.
        if (pauseMenu != null)
        {
            Time.timeScale = 1;
            pauseMenu.GetComponent<CanvasGroup>().alpha = 0;
            pauseMenu.GetComponent<CanvasGroup>().interactable = false;
            Globals.paused = false;
        }
        MenuMusic.playMenuAudio = true;
        SceneManager.LoadSceneAsync(Globals.currentLevelSelect);
    }
}
