using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the detailed records scene. The pause menu field is not read here.
/// </summary>
public class DetailedRecordsButton : MonoBehaviour
{

    [SerializeField]
    private GameObject pauseMenu;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(DetailedRecords);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void DetailedRecords()
    {
        SceneManager.LoadSceneAsync("Scenes/Detailedrecords");
    }
}
