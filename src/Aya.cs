using UnityEngine;

/// <summary>
/// Twice the base speed, but a tighter focus factor. Focused movement is 12/6 = 2, the same as the
/// base 6/3.
/// </summary>
public class Aya : Player
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        movementSpeed = 12f;
        focusSpeed = 1.0f / 6.0f;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
}
