using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the help and story scene from a menu.
/// </summary>
public class HelpButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OpenHelpScreen);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OpenHelpScreen()
    {
        SceneManager.LoadSceneAsync("Scenes/Helpandstoryscreen");
    }
}
