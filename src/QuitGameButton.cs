using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Application.Quit has no effect in the editor.
/// </summary>
public class QuitGameButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(QuitGame);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void QuitGame()
    {
        Application.Quit();
    }
}
