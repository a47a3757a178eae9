using UnityEngine;

/// <summary>
/// A bullet source, tagged BulletSource: fires a copy of its bullet at its own position every
/// firingFrequency frames.
/// </summary>
public class FiringGap : MonoBehaviour
{
    public int firingFrequency;
    [SerializeField]
    private GameObject bullet;
    private int framesSinceShot;

    // Update is called once per frame
    void Update()
    {
        // Nothing is fired while paused or after the final death, as timeScale is 0 then.
        if (Time.timeScale > 0)
        {
            framesSinceShot++;
            if (framesSinceShot >= firingFrequency)
            {
                framesSinceShot = 0;
                Instantiate(bullet, transform.position, Quaternion.identity);
            }
        }
    }
}
