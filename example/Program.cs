using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity player's part on the stand-in engine: loads the first scene, runs frames and
/// feeds keys, clicks and hovers. The game's own scripts do the rest.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Saved data: level 1 is done.
        PlayerPrefs.SetInt("1", 1);
        Scenes.Open("Easylevelselect");
        Say($"Loaded {Scene()}: menu music playing {Find<MenuMusic>().GetComponent<AudioSource>().isPlaying}, level 1 colour {GameObject.Find("Level 1").GetComponent<Image>().color}, level 2 open {Open("Level 2")}, level 3 open {Open("Level 3")}");
        Click("Hard");
        Say($"Hard tab: loaded {Scene()}, currentLevelSelect {Globals.currentLevelSelect}, Hard tab open {Open("Hard")}, Easy tab open {Open("Easy")}");
        Click("Help");
        Say($"Help: loaded {SceneManager.loaded.Last()}");
        Click("Back");
        Click("Records");
        Say($"Records: loaded {SceneManager.loaded.Last()}");
        Click("Back");
        Click("Level 3");
        Say($"Level 3 is locked: still on {Scene()}");
        Click("Level 2");
        Say($"Level 2: loaded {Scene()}, currentLevel {Globals.currentLevel}, character set {Globals.currentCharacterSet}, first course {Globals.firstCourse}");
        Say("Buttons: " + string.Join(", ", All<CharacterButton>()
            .Select(b => $"{b.characterName.text} at x {b.transform.localPosition.x} ({b.characterOrder.text})")));
        ButtonFor("Kaguya").GetComponent<EventTrigger>().OnPointerEnter(new PointerEventData());
        Say($"Pointer over Kaguya: '{ButtonFor("Kaguya").characterTitle.text}' shown {ButtonFor("Kaguya").characterTitle.enabled}, sketch alpha {ButtonFor("Kaguya").GetComponent<Image>().color.a}");
        ButtonFor("Kaguya").GetComponent<EventTrigger>().OnPointerExit(new PointerEventData());
        Say($"Pointer away: shown {ButtonFor("Kaguya").characterTitle.enabled}, sketch alpha {ButtonFor("Kaguya").GetComponent<Image>().color.a}");
        Pick("Kaguya", "Reisen");
        Hold(1, KeyCode.Z);
        Say($"Z with Tewi not selected: still on {Scene()}");
        Pick("Tewi");
        Hold(2, KeyCode.Z);
        Say($"Started: loaded {SceneManager.loaded.Last()}, run order {string.Join(", ", Globals.characters.Select(c => c.name))}, menu music on {MenuMusic.playMenuAudio}");
        Player player = Find<Player>();
        Say($"{player.characterName} spawned at {Where(player)}, music at {player.GetComponent<AudioSource>().time}s, headings {string.Join(", ", GameObject.FindObjectsOfType<GameObject>().Where(o => o.name.StartsWith("Heading")).Select(o => o.GetComponent<Text>().text))}");
        Frames(5);
        Hold(20, KeyCode.RightArrow);
        Say($"Right: at {Where(player)}, flipped {Sprite(player).flipX}, animator {Sprite(player).GetComponent<Animator>().state}, sprite offset {Sprite(player).transform.localPosition.x}");
        Hold(30, KeyCode.RightArrow, KeyCode.LeftShift);
        Say($"Focused right for 30 frames: at {Where(player)}, hitbox alpha {Hitbox(player).GetComponent<SpriteRenderer>().color.a}");
        Hold(100, KeyCode.UpArrow);
        Say($"Up past the top edge: stopped at {Where(player)}");
        Hold(81, KeyCode.DownArrow);
        Say($"Down: at {Where(player)}, animator {Sprite(player).GetComponent<Animator>().state}, hitbox alpha {Hitbox(player).GetComponent<SpriteRenderer>().color.a}");
        Press("escape");
        float timer = Globals.timer;
        Frames(30);
        Say($"Escape: paused {Globals.paused}, timeScale {Time.timeScale}, pause menu alpha {GameObject.Find("PauseMenu").GetComponent<CanvasGroup>().alpha}, timer {timer} after 30 frames {Globals.timer}");
        Press("escape");
        Press("escape");
        Click("Return To Game");
        Say($"Escape, Escape, return to game: paused {Globals.paused}, timeScale {Time.timeScale}, timer {Globals.timer}, course timer {Globals.courseTimer}");
        Hold(30, KeyCode.LeftArrow);
        int frames = Until(() => (int)player.Get("lives") == 0);
        Say($"Back at {Where(player)}, hit after {frames} frames: lives {player.Get("lives")}, timeScale {Time.timeScale}");
        int hidden = 0;
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            hidden += Sprite(player).enabled ? 0 : 1;
        }
        Say($"Sprite hidden {hidden} of the 30 invulnerable frames");
        frames = Until(() => Time.timeScale == 0);
        Say($"Final death {frames} frames after the invulnerable ones: music playing {player.GetComponent<AudioSource>().isPlaying}, timeScale {Time.timeScale}, dimmed backgrounds {GameObject.FindGameObjectsWithTag("Background").Count(b => b.GetComponent<SpriteRenderer>().sortingOrder == 50)}, hitbox order {Hitbox(player).GetComponent<SpriteRenderer>().sortingOrder}, killer order {Hitbox(player).killer.GetComponent<SpriteRenderer>().sortingOrder}");
        Engine.Press("escape");
        Frames(16);
        Say($"Escape ignored: paused {Globals.paused}; 15 frames later loaded {SceneManager.loaded.Last()} again, timer {Globals.timer}, next character {Globals.nextChar}, old player gone {player == null}");
        Frames(30);
        Say($"The restarted course runs: timeScale {Time.timeScale}, timer {Globals.timer}, {Find<Player>().characterName} at {Where(Find<Player>())}, bullets {GameObject.FindGameObjectsWithTag("Bullet").Length}");
        Press("escape");
        Click("Return To Character Select");
        Pick("Reisen", "Kaguya", "Tewi");
        Hold(2, KeyCode.Z);
        Frames(60);
        GameObject[] bullets = GameObject.FindGameObjectsWithTag("Bullet");
        Hold(1, KeyCode.X);
        Say($"{Find<Player>().characterName} pressed X: harmless at half opacity {bullets.Count(b => !b.GetComponent<Bullet>().killsYou && b.GetComponent<SpriteRenderer>().color.a == 0.5f)} of {bullets.Length} bullets");
        Frames(59);
        Say($"60 frames later: of those still there, {bullets.Count(b => b != null && b.GetComponent<Bullet>().killsYou && b.GetComponent<SpriteRenderer>().color.a == 1f)} of {bullets.Count(b => b != null)} kill again at full opacity");
        Press("escape");
        Click("Return To Character Select");
        Pick("Tewi", "Kaguya", "Reisen");
        Hold(2, KeyCode.Z);
        Say($"{Find<Player>().characterName} spawned: firing gaps {string.Join(", ", All<FiringGap>().Select(f => f.firingFrequency))} frames");
        Hold(30, KeyCode.RightArrow);
        Frames(170);
        Say($"Bullets: {GameObject.FindGameObjectsWithTag("Bullet").Length} on screen, lowest at y {GameObject.FindGameObjectsWithTag("Bullet").Min(b => b.transform.position.y)}, none past the wall at y {GameObject.Find("Wall").transform.position.y} under x {GameObject.Find("Wall").transform.position.x}: {!GameObject.FindGameObjectsWithTag("Bullet").Any(b => b.transform.position.x < -3f && b.transform.position.y < -1.5f)}");
        Press("escape");
        Click("Return To Level Select");
        Say($"Return to level select: loaded {SceneManager.loaded.Last()}, paused {Globals.paused}, menu music playing {Find<MenuMusic>().GetComponent<AudioSource>().isPlaying}");
        Click("Quit");
        Say($"Quit: the game asked to quit {Application.quitRequested}");
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Presses a key, by the name Input.GetKeyDown takes, for one frame.
    /// </summary>
    public static void Press(string key)
    {
        Engine.Press(key);
        Engine.Frame();
    }

    /// <summary>
    /// Holds the keys for a number of frames, then lets them go.
    /// </summary>
    public static void Hold(int frames, params KeyCode[] keys)
    {
        Engine.held.UnionWith(keys);
        Frames(frames);
        Engine.held.ExceptWith(keys);
    }

    /// <summary>
    /// Clicks the button of that name, and runs the frames that start what it loads.
    /// </summary>
    public static void Click(string name)
    {
        GameObject.Find(name).GetComponent<Button>().OnPointerClick(new PointerEventData());
        Frames(2);
    }

    /// <summary>
    /// Clicks the characters' buttons in this order.
    /// </summary>
    public static void Pick(params string[] characterNames)
    {
        foreach (string characterName in characterNames)
        {
            ButtonFor(characterName).GetComponent<Button>().OnPointerClick(new PointerEventData());
        }
        Frames(1);
    }

    public static CharacterButton ButtonFor(string characterName)
    {
        return All<CharacterButton>().First(b => b.characterName.text == characterName);
    }

    /// <summary>
    /// The first component of that type in the scene.
    /// </summary>
    public static T Find<T>() where T : Component
    {
        return All<T>()[0];
    }

    /// <summary>
    /// The components of that type in the scene, one an object at most.
    /// </summary>
    public static T[] All<T>() where T : Component
    {
        return GameObject.FindObjectsOfType<GameObject>().Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    /// <summary>
    /// Runs frames until done, 1000 at most, and counts them.
    /// </summary>
    public static int Until(Func<bool> done)
    {
        int frames = 0;
        while (!done() && frames < 1000)
        {
            Engine.Frame();
            frames++;
        }
        return frames;
    }

    private static bool Open(string button)
    {
        return GameObject.Find(button).GetComponent<Button>().interactable;
    }

    public static Hitbox Hitbox(Player player)
    {
        return ((GameObject)player.Get("hitbox")).GetComponent<Hitbox>();
    }

    public static SpriteRenderer Sprite(Player player)
    {
        return ((GameObject)player.Get("mainSprite")).GetComponent<SpriteRenderer>();
    }

    private static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    private static string Where(Component component)
    {
        return $"({component.transform.position.x:0.##}, {component.transform.position.y:0.##})";
    }

    private static void Say(string line)
    {
        Console.WriteLine(line);
    }
}
