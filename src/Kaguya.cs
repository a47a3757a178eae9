using UnityEngine;

/// <summary>
/// Gets one extra hit that is absorbed before dying.
/// </summary>
public class Kaguya : Player
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();

        lives = 1;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
}
