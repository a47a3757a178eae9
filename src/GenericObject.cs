using UnityEngine;

/// <summary>
/// Anything on a course that bullets or the player can touch.
/// </summary>
public class GenericObject : MonoBehaviour
{
    /// <summary>
    /// A solid object absorbs the bullets that touch it.
    /// </summary>
    public bool solid;
    public bool killsYou;
}
