using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands in for the scene and prefab files, which are not written: builds the objects of each
/// scene when the game loads it. Art is blank.
/// </summary>
public static class Scenes
{
    public static readonly GameObject reimu = Character<Reimu>("Reimu", "Shrine maiden", "None: the base speed and focus");
    public static readonly GameObject marisa = Character<Marisa>("Marisa", "Witch", "A wider focus");
    public static readonly GameObject aya = Character<Aya>("Aya", "Reporter", "Twice the speed, a tighter focus");
    public static readonly GameObject kaguya = Character<Kaguya>("Kaguya", "Princess", "One extra life");
    public static readonly GameObject reisen = Character<Reisen>("Reisen", "Moon rabbit", "X, once: the bullets on screen are harmless for 60 frames");
    public static readonly GameObject tewi = Character<Tewi>("Tewi", "Earth rabbit", "Bullet sources fire less often");
    public static readonly GameObject bullet = Bullet();
    public static readonly GameObject characterButton = CharacterButtonPrefab();
    public static readonly GameObject pauseScreen = Prefab("Pause Screen");
    public static readonly GameObject timerDisplay = Prefab("Timer Display");

    static Scenes()
    {
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    /// <summary>
    /// Loads a scene as the Unity player loads the first one, and runs the frame that starts it.
    /// </summary>
    public static void Open(string scene)
    {
        SceneManager.LoadSceneAsync(scene);
        Program.Frames(2);
    }

    public static void Build(string scene)
    {
        if (scene.EndsWith("levelselect"))
        {
            LevelSelect();
        }
        else if (scene == "Characterselect")
        {
            CharacterSelect();
        }
        else if (scene.StartsWith("Course"))
        {
            Course();
        }
        else
        {
            // The help and records screens lead back to the level select.
            Button<ReturnToLevelSelectButton>("Back");
        }
    }

    public static void LevelSelect()
    {
        Button<Difficultybutton>("Easy").Set("difficultyIdentifier", "Easy");
        Button<Difficultybutton>("Hard").Set("difficultyIdentifier", "Hard");
        Level("1", 0);
        Level("2", 1, "1");
        Level("3", 2, "1", "2");
        Level("4", 3, "3");
        Button<HelpButton>("Help");
        Button<DetailedRecordsButton>("Records");
        Button<QuitGameButton>("Quit");
        GameObject music = Make("Menu Music");
        music.AddComponent<AudioSource>().playOnAwake = false;
        music.AddComponent<MenuMusic>();
    }

    public static void CharacterSelect()
    {
        Make("Character Selector").AddComponent<CharacterSelector>()
            .Set("characterButton", characterButton).Set("canvas", Make("Canvas"))
            .Set("pauseScreen", pauseScreen).Set("timerDisplay", timerDisplay)
            .Set("level1chars", new List<GameObject> { reimu, marisa, aya })
            .Set("level2chars", new List<GameObject> { kaguya, reisen, tewi })
            .Set("level3chars", new List<GameObject> { reimu, kaguya })
            .Set("level4chars", new List<GameObject> { aya, marisa, reisen, tewi });
        Button<StartButton>("Start").Set("reorderChars", true);
        Button<ReturnToLevelSelectButton>("Back");
    }

    /// <summary>
    /// Every course has the same layout: one source fires at the spawn point, another at a wall.
    /// </summary>
    public static void Course()
    {
        Make("SpawnPoint", null, 0f, -3f);
        Make("Main Camera").AddComponent<Camera>();
        GameObject background = Make("Background");
        background.tag = "Background";
        background.AddComponent<SpriteRenderer>();
        GameObject pauseMenu = Make("PauseMenu");
        pauseMenu.AddComponent<CanvasGroup>().alpha = 0f;
        pauseMenu.GetComponent<CanvasGroup>().interactable = false;
        Button<ReturnToGameButton>("Return To Game", pauseMenu).Set("pauseMenu", pauseMenu);
        Button<ReturnToCharacterSelectButton>("Return To Character Select", pauseMenu).Set("pauseMenu", pauseMenu);
        Button<ReturnToLevelSelectButton>("Return To Level Select", pauseMenu).Set("pauseMenu", pauseMenu);
        Source("Bullet Source", 0f);
        Source("Wall Source", -4f);
        GameObject wall = Make("Wall", null, -4f, -1f);
        wall.AddComponent<CircleCollider2D>();
        wall.AddComponent<GenericObject>().solid = true;
        for (int i = 1; i <= 3; i++)
        {
            GameObject heading = Make("Heading " + i);
            heading.AddComponent<CharacterHeading>().Set("heading", heading.AddComponent<Text>()).Set("characterNumber", i);
        }
        Object.Instantiate(Globals.characters[Globals.nextChar], new Vector3(0f, 0f, 0f), Quaternion.identity);
    }

    private static void Level(string level, int characterSet, params string[] prereqs)
    {
        Button<LevelButton>("Level " + level).Set("level", level).Set("characterSet", characterSet).Set("prereqs", new List<string>(prereqs));
    }

    private static void Source(string name, float x)
    {
        GameObject source = Make(name, null, x, 4.5f);
        source.tag = "BulletSource";
        source.AddComponent<FiringGap>().Set("bullet", bullet).firingFrequency = 10;
    }

    private static GameObject Bullet()
    {
        GameObject prefab = Prefab("Bullet");
        prefab.tag = "Bullet";
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<CircleCollider2D>().radius = 0.15f;
        Bullet bullet = prefab.AddComponent<Bullet>();
        bullet.yspeed = -0.1f;
        bullet.hitboxDelay = 10;
        return prefab;
    }

    private static GameObject Character<T>(string name, string title, string ability) where T : Player
    {
        GameObject prefab = Prefab(name);
        GameObject hitbox = Make("Hitbox", prefab);
        hitbox.AddComponent<SpriteRenderer>();
        hitbox.AddComponent<CircleCollider2D>().radius = 0.1f;
        hitbox.AddComponent<Hitbox>();
        GameObject sprite = Make("Sprite", prefab);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<AudioSource>().clip = new AudioClip { length = 60f };
        T player = prefab.AddComponent<T>().Set("hitbox", hitbox).Set("mainSprite", sprite)
            .Set("idleStateName", "Idle").Set("movingStateName", "Moving").Set("movingSpriteOffset", 0.1f);
        player.characterName = name;
        player.characterTitle = title;
        player.characterAbility = ability;
        player.characterSketch = new Sprite();
        return prefab;
    }

    private static GameObject CharacterButtonPrefab()
    {
        GameObject prefab = Prefab("Character Button");
        prefab.AddComponent<Image>();
        prefab.AddComponent<Button>();
        prefab.AddComponent<EventTrigger>();
        CharacterButton button = prefab.AddComponent<CharacterButton>();
        button.characterName = Make("Name", prefab).AddComponent<Text>();
        button.characterTitle = Make("Title", prefab).AddComponent<Text>();
        button.characterAbility = Make("Ability", prefab).AddComponent<Text>();
        button.characterOrder = Make("Order", prefab).AddComponent<Text>();
        return prefab;
    }

    private static T Button<T>(string name, GameObject parent = null) where T : Component
    {
        GameObject button = Make(name, parent);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        return button.AddComponent<T>();
    }

    private static GameObject Prefab(string name)
    {
        GameObject prefab = Make(name);
        prefab.isPrefab = true;
        return prefab;
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
        {
            made.transform.SetParent(parent.transform, false);
        }
        made.transform.localPosition = new Vector3(x, y, 0f);
        return made;
    }
}
