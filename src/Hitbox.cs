using UnityEngine;

/// <summary>
/// The small part of a character that can be hit. Player reads dead and killer.
/// </summary>
public class Hitbox : MonoBehaviour
{
    public string characterName;
    public bool dead;
    public GameObject killer;

    void OnTriggerEnter2D(Collider2D col)
    {
        GenericObject other = col.gameObject.GetComponent<GenericObject>();
        // Objects that cannot kill, such as bullets under Reisen's ability, are ignored.
        if (other != null && other.killsYou)
        {
            dead = true;
            killer = col.gameObject;
        }
    }
}
