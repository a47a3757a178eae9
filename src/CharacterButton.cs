/*
 * Shows one character on the select screen. CharacterSelector fills its fields right after
 * instantiating it, a click toggles its entry in the shared CharacterSelector.characterOrder list
 * between 0 and the lowest free position, and pointer hover reveals the name, title and ability
 * texts while fading the portrait.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class CharacterButton : MonoBehaviour
{

    public int characterIndex;
    public Text characterName;
    public Text characterTitle;
    public Text characterAbility;
    public Text characterOrder;
    public Sprite characterSketch;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(ToggleCharacter);
        GetComponent<Image>().sprite = characterSketch;

        characterName.enabled = false;
        characterTitle.enabled = false;
        characterAbility.enabled = false;

        // Hook up image hover events in a rather roundabout way.
        EventTrigger eventTrigger = GetComponent<EventTrigger>();
        // Needs an EventTrigger component on the same object; the enter and exit entries are added
        // to it in code.
        EventTrigger.Entry pointerEnterEntry = new EventTrigger.Entry();
        pointerEnterEntry.eventID = EventTriggerType.PointerEnter;
        pointerEnterEntry.callback.AddListener((data) => { OnPointerEnterDelegate((PointerEventData)data); });
        eventTrigger.triggers.Add(pointerEnterEntry);

        EventTrigger.Entry pointerExitEntry = new EventTrigger.Entry();
        pointerExitEntry.eventID = EventTriggerType.PointerExit;
        pointerExitEntry.callback.AddListener((data) => { OnPointerExitDelegate((PointerEventData)data); });
        eventTrigger.triggers.Add(pointerExitEntry);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void ToggleCharacter()
    {
        // 0 means not chosen. Selecting takes the smallest positive number absent from the list:
        // the first pass steps past matches, and the while loop repeats passes until one finds
        // none. With entries 2, 1, 0 the passes give 2, then 3, then confirm 3 is free.
        if (CharacterSelector.characterOrder[characterIndex] == 0)
        {
            int newOrder = 1;
            bool isDuplicate = false;
            foreach (int i in CharacterSelector.characterOrder)
            {
                if (newOrder == i)
                {
                    newOrder++;
                    isDuplicate = true;
                }
            }
            while(isDuplicate == true)
            {
                isDuplicate = false;
                foreach (int i in CharacterSelector.characterOrder)
                {
                    if (newOrder == i)
                    {
                        newOrder++;
                        isDuplicate = true;
                    }
                }
            }
            CharacterSelector.characterOrder[characterIndex] = newOrder;
            characterOrder.text = "Position " + newOrder.ToString();
        }
        else
        {
            // Deselecting does not renumber the others, so positions can leave gaps: after
            // choosing A as 1 and B as 2 and then dropping A, B stays 2 and the next pick gets 1.
            CharacterSelector.characterOrder[characterIndex] = 0;
            characterOrder.text = "Not Selected";
        }
    }

    public void OnPointerEnterDelegate(PointerEventData data)
    {
        characterName.enabled = true;
        characterTitle.enabled = true;
        characterAbility.enabled = true;
        // The portrait drops to 20% opacity while the texts are shown, and returns to opaque on
        // exit.
        GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
    }

    public void OnPointerExitDelegate(PointerEventData data)
    {
        characterName.enabled = false;
        characterTitle.enabled = false;
        characterAbility.enabled = false;
        GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
    }
}
