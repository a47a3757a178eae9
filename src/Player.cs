/*
 * Base controller for the playable characters; subclasses call base.Start and base.Update, then
 * adjust movementSpeed, focusSpeed or lives. Start puts the player at the SpawnPoint object, seeks
 * the music to Globals.timer and hides the hitbox sprite. Each frame, Update toggles pause on
 * Escape and advances the global timers. It also reads the Hitbox object's dead flag to spend a
 * life or end the run, and turns arrow keys into a clamped Rigidbody2D velocity. A final death
 * freezes the game over a dimmed background, then after a short delay clears all objects and
 * reloads a course additively.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [SerializeField]
    private GameObject hitbox;
    [SerializeField]
    protected GameObject mainSprite;

    [SerializeField]
    public string characterName;
    [SerializeField]
    public string characterTitle;
    [SerializeField]
    public string characterAbility;
    [SerializeField]
    public Sprite characterSketch;

    [SerializeField]
    private string idleStateName;
    [SerializeField]
    private string movingStateName;

    [SerializeField]
    private float movingSpriteOffset;

    private GameObject mainCamera;
    private GameObject spawnPoint;
    private GameObject pauseMenu;
    private GameObject currentSprite;

    protected float xspeed;
    protected float yspeed;
    /// <summary>
    /// Extra hits the player can absorb; the default 0 means the first hit ends the run.
    /// </summary>
    protected int lives;

    /// <summary>
    /// Frames left in which hits are ignored; set to 30 after losing a life.
    /// </summary>
    private int invulnFrames;
    private bool alreadyDead = false;

    /// <summary>
    /// Frames to wait before input and hits are handled; Update decrements it every frame, so the
    /// first four frames are skipped.
    /// </summary>
    private int controlDelay = 5;
    private int deathDelay = 15;
    protected float movementSpeed = 6.0f;
    /// <summary>
    /// Speed multiplier while Shift is held: 6 × 1/3 gives 2 units per second.
    /// </summary>
    protected float focusSpeed = 1.0f / 3.0f;

    public void Start()
    {
        spawnPoint = GameObject.Find("SpawnPoint");
        pauseMenu = GameObject.Find("PauseMenu");
        gameObject.transform.position = spawnPoint.transform.position;
        mainCamera = GameObject.Find("Main Camera");
        AudioSource audioSource = GetComponent<AudioSource>();
        if (audioSource != null)
        {
            float audioTime = Globals.timer;
            // Wraps the elapsed run time into the clip length so the music continues where it was:
            // a 60-second clip at timer 130 starts at 10 seconds.
            if (audioTime > audioSource.clip.length)
            {
                while (audioTime > audioSource.clip.length) { audioTime -= audioSource.clip.length; }
            }
            GetComponent<AudioSource>().time = audioTime;
        }
        hitbox.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        hitbox.GetComponent<Hitbox>().characterName = characterName;
    }

    public void Update()
    {
        // Escape flips between paused and running; it is ignored once the run has ended, so the
        // death freeze cannot be undone.
        if (Input.GetKeyDown("escape") && !alreadyDead)
        {
            if (Globals.paused == true)
            {
                Time.timeScale = 1;
                pauseMenu.GetComponent<CanvasGroup>().alpha = 0;
                pauseMenu.GetComponent<CanvasGroup>().interactable = false;
                Globals.paused = false;
            }
            else
            {
                Time.timeScale = 0;
                pauseMenu.GetComponent<CanvasGroup>().alpha = 1;
                pauseMenu.GetComponent<CanvasGroup>().interactable = true;
                Globals.paused = true;
            }
        }
        if (Time.timeScale > 0)
        {
            if (!Globals.recordAchieved) { Globals.timer += Time.deltaTime * Time.timeScale; }
            if (!Globals.courseRecordAchieved) { Globals.courseTimer += Time.deltaTime * Time.timeScale; }
        }
        controlDelay -= 1;
        // While paused, movement and death handling are skipped entirely.
        if (!Globals.paused && controlDelay <= 0)
        {
            // The Hitbox sets dead on a hit; alreadyDead separates the frame of a final death from
            // the frames after it.
            if (hitbox.GetComponent<Hitbox>().dead && !alreadyDead) //death handling
            {
                if (invulnFrames <= 0)  // if you are not invulnerable, you die
                {
                    if (lives <= 0) // if you have no lives, you are dead
                    {
                        alreadyDead = true;
                        GetComponent<AudioSource>().Stop(); //stops background music
                        xspeed = 0;
                        yspeed = 0;
                        // Time scale 0 halts physics and Bullet movement, while Update keeps
                        // running so deathDelay can count down.
                        Time.timeScale = 0;
                        mainSprite.GetComponent<Animator>().enabled = false;
                        GameObject bg = GameObject.FindGameObjectWithTag("Background");
                        // A background copy at sorting order 50 and 80% opacity covers the scene;
                        // the hitbox (51) and the object that caused the hit (52) are drawn above
                        // it.
                        GameObject backgroundCopy = Instantiate(bg, new Vector3(0f, 0f, 0f), Quaternion.identity);
                        backgroundCopy.GetComponent<SpriteRenderer>().sortingOrder = 50;
                        backgroundCopy.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.8f);
                        hitbox.GetComponent<SpriteRenderer>().sortingOrder = 51;
                        hitbox.GetComponent<SpriteRenderer>().enabled = true;
                        if (hitbox.GetComponent<Hitbox>().killer != null) 
                        { 
                            hitbox.GetComponent<Hitbox>().killer.GetComponent<SpriteRenderer>().sortingOrder = 52;
                        }
                    }
                    else // otherwise, lose a life, and begin invulnerability
                    {
                        // The dead flag stays set this frame and is cleared in the invulnerability
                        // block below.
                        lives--;
                        invulnFrames = 30;
                    }
                }
            }
            else if (hitbox.GetComponent<Hitbox>().dead) 
            {
                // Counts frames even at time scale 0; the rebuild runs once, when the count
                // reaches exactly 0 after 15 frames.
                deathDelay--;
                if (deathDelay == 0)
                {
                    // Destroys every object, this player included, except the one named Mysterious
                    // Music Gap, before a course is loaded additively into the emptied scene.
                    GameObject[] objectsToDestroy = GameObject.FindObjectsOfType<GameObject>();
                    foreach (GameObject sceneObject in objectsToDestroy)
                    {
                        if (sceneObject.name != "Mysterious Music Gap") { Destroy(sceneObject); }
                    }
                    // Unfreezes the game, so that the rebuilt course runs.
                    Time.timeScale = 1;
                    if (!Globals.practiceMode)
                    {
                        // A normal run restarts from the first course with the timer reset;
                        // practice mode reloads only the current course and keeps the timer.
                        Globals.nextChar = 0;
                        Globals.timer = 0;
                        Globals.currentCourse = Globals.firstCourse;
                        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(Globals.firstCourse, UnityEngine.SceneManagement.LoadSceneMode.Additive);
                    }
                    else
                    {
                        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(Globals.currentCourse, UnityEngine.SceneManagement.LoadSceneMode.Additive);
                    }

                }
            }
            if (!alreadyDead)
            {
                if (invulnFrames > 0)
                {
                    // Blinks the sprite: it is hidden when the count ends in 6 to 9, so 4 frames
                    // in every 10, and is visible again on the last frame at count 1.
                    if (invulnFrames % 10 > 5)
                    {
                        mainSprite.GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {
                        mainSprite.GetComponent<SpriteRenderer>().enabled = true;
                    }
                    // Clearing dead on every invulnerable frame is what makes hits during this
                    // window harmless.
                    hitbox.GetComponent<Hitbox>().dead = false;
                    invulnFrames -= 1;
                }
                Rigidbody2D rb = GetComponent<Rigidbody2D>();
                if (Input.GetKey(KeyCode.RightArrow))
                {
                    xspeed = movementSpeed;
                }
                else if (Input.GetKey(KeyCode.LeftArrow))
                {
                    xspeed = -movementSpeed;
                }
                else
                {
                    xspeed = 0;
                }
                if (Input.GetKey(KeyCode.UpArrow))
                {
                    yspeed = movementSpeed;
                }
                else if (Input.GetKey(KeyCode.DownArrow))
                {
                    yspeed = -movementSpeed;
                }
                else
                {
                    yspeed = 0;
                }
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    xspeed = xspeed * focusSpeed;
                    yspeed = yspeed * focusSpeed;
                    hitbox.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                }
                else
                {
                    hitbox.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                }
                if (mainSprite.GetComponent<Animator>() != null)
                {
                    if (xspeed != 0)
                    {
                        mainSprite.GetComponent<Animator>().Play(movingStateName);
                        if (xspeed > 0)
                        {
                            mainSprite.GetComponent<SpriteRenderer>().flipX = true;
                        }
                        else
                        {
                            mainSprite.GetComponent<SpriteRenderer>().flipX = false;
                        }
                    }
                    else
                    {
                        mainSprite.GetComponent<Animator>().Play(idleStateName);
                    }
                }

                Vector3 pos_move = mainSprite.GetComponent<SpriteRenderer>().transform.localPosition;
                // Moving right shifts the sprite left by movingSpriteOffset, and moving left
                // shifts it right; standing still or a zero offset centres it.
                if (xspeed != 0 && movingSpriteOffset != 0)
                {
                    if (xspeed > 0)
                    {
                        pos_move.x = -movingSpriteOffset;
                    }
                    else
                    {
                        pos_move.x = movingSpriteOffset;
                    }
                    
                }
                else
                {
                    pos_move.x = 0;
                }
                mainSprite.GetComponent<SpriteRenderer>().transform.localPosition = pos_move;

                Vector3 viewportPos = mainCamera.GetComponent<Camera>().WorldToViewportPoint(transform.position);
                // Motion stops only on an axis that would carry the player further out of the
                // viewport, so it can always move back in. The test uses the current position, so
                // one frame of motion can carry it past the edge.
                if (viewportPos.x < 0 && xspeed < 0)
                {
                    xspeed = 0;
                }
                if (viewportPos.x > 1 && xspeed > 0)
                {
                    xspeed = 0;
                }
                if (viewportPos.y < 0 && yspeed < 0)
                {
                    yspeed = 0;
                }
                if (viewportPos.y > 1 && yspeed > 0)
                {
                    yspeed = 0;
                }

                rb.velocity = new Vector2(xspeed, yspeed);
            }
        }
    }
}
