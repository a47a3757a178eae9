using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slows every bullet source in the scene when this character spawns.
/// </summary>
public class Tewi : Player
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        List<GameObject> sources = new List<GameObject>(GameObject.FindGameObjectsWithTag("BulletSource"));
        foreach(GameObject source in sources)
        {
            if(source.GetComponent<FiringGap>() != null)
            {
                // Scales firingFrequency by 1.5 and rounds up, for example 10 to 15. Each spawn
                // uses the values the scene started with, because the course is reloaded.
                source.GetComponent<FiringGap>().firingFrequency = Mathf.CeilToInt(source.GetComponent<FiringGap>().firingFrequency * 1.5f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
}
