using UnityEngine;

/// <summary>
/// Slower focus than the base of one third: 6 × 0.4 = 2.4.
/// </summary>
public class Marisa : Player
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        focusSpeed = 0.4f;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
}
