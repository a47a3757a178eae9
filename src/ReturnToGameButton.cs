using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resumes from pause and reverses exactly what Player sets when Escape pauses.
/// </summary>
public class ReturnToGameButton : MonoBehaviour
{

    [SerializeField]
    private GameObject pauseMenu;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ReturnToGame);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void ReturnToGame()
    {
        // Restores normal speed, because physics and the timers stop while timeScale is 0.
        Time.timeScale = 1;
        pauseMenu.GetComponent<CanvasGroup>().alpha = 0;
        pauseMenu.GetComponent<CanvasGroup>().interactable = false;
        Globals.paused = false;
    }
}
