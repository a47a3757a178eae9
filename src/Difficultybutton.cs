/*
 * Opens the level-select scene for one difficulty, and disables itself when that scene is already
 * the active one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Difficultybutton : MonoBehaviour
{
    [SerializeField]
    private string difficultyIdentifier;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(SelectDifficulty);
        if(SceneManager.GetActiveScene().name == difficultyIdentifier + "levelselect")
        {
            GetComponent<Button>().interactable = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void SelectDifficulty()
    {
        // Saved with the Scenes/ prefix so ReturnToLevelSelectButton can load it later.
        Globals.currentLevelSelect = "Scenes/" + difficultyIdentifier + "levelselect";
        SceneManager.LoadSceneAsync(difficultyIdentifier + "levelselect");
    }
}
