/*
 * Adds a one-time ability on X. Every object tagged Bullet at that moment becomes harmless and
 * half transparent, and 60 frames later those still present turn deadly and opaque again; bullets
 * spawned in between are unaffected.
 */
using System.Collections.Generic;
using UnityEngine;

public class Reisen : Player
{
    private List<GameObject> bullets;
    /// <summary>
    /// 1 means unused; nothing here sets it back, so the ability works once per Reisen instance.
    /// </summary>
    private int abilityUses = 1;
    private int abilityTimer = 60;
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
        if (Input.GetKey(KeyCode.X) && abilityUses > 0) {
            abilityUses = 0;
            bullets = new List<GameObject>(GameObject.FindGameObjectsWithTag("Bullet"));
            foreach (GameObject bullet in bullets) {
                bullet.GetComponent<GenericObject>().killsYou = false;
                Color col = bullet.GetComponent<SpriteRenderer>().color;
                col.a = 0.5f;
                bullet.GetComponent<SpriteRenderer>().color = col;
            }
        }
        // Counts Update frames, paused or not; the restore runs once because abilityTimer then
        // stays at 0.
        if(abilityUses == 0 && abilityTimer > 0) {
            abilityTimer--;
            if(abilityTimer <= 0) {
                foreach (GameObject bullet in bullets) {
                    // Bullets destroyed in the meantime compare equal to null and are skipped.
                    if (bullet != null) {
                        bullet.GetComponent<GenericObject>().killsYou = true;
                        Color col = bullet.GetComponent<SpriteRenderer>().color;
                        col.a = 1;
                        bullet.GetComponent<SpriteRenderer>().color = col;
                    }
                }
            }
        }
    }
}
