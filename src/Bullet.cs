/*
 * Moves a non-solid, deadly projectile by a fixed step every unpaused frame, switches its collider
 * on only after a delay, and destroys it once it leaves the play area or touches a solid object.
 */
using UnityEngine;

public class Bullet : GenericObject
{
    public int hitboxDelay;

    public float xspeed;
    public float yspeed;
    private int lifetime;
    // Start is called before the first frame update
    void Start()
    {
        solid = false;
        killsYou = true;
        GetComponent<Collider2D>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Time.timeScale > 0)
        {
            // Counts unpaused frames: with hitboxDelay 3 the collider comes on in the fourth such
            // frame.
            lifetime++;
            if(lifetime > hitboxDelay && !GetComponent<Collider2D>().enabled)
            {
                GetComponent<Collider2D>().enabled = true;
            }
            transform.position = new Vector3(transform.position.x + xspeed, transform.position.y + yspeed, transform.position.z);
        }
        // Checked even while paused; the bounds are ±8 by ±6 world units.
        if (Mathf.Abs(transform.position.x) > 8f || Mathf.Abs(transform.position.y) > 6f)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.transform.GetComponent<GenericObject>() != null && col.gameObject.transform.GetComponent<GenericObject>().solid)
        {
            Destroy(gameObject);
        }
    }
}
