using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the name of the character at a 1-based position in the run order.
/// </summary>
public class CharacterHeading : MonoBehaviour
{
    [SerializeField]
    private Text heading;
    [SerializeField]
    private int characterNumber = 1;

    // Start is called before the first frame update
    void Start()
    {
            // Positions past the number of characters in this set are hidden by making them
            // transparent instead of being removed.
            if (characterNumber <= Globals.characters.Count)
            {
                heading.text = Globals.characters[characterNumber - 1].GetComponent<Player>().characterName;
            }
            else
            {
                heading.color = new Color(1f, 1f, 1f, 0f);
            }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
