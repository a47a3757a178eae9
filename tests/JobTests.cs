/*
 * Runs the example's menus, character select and courses frame by frame through the engine's frame
 * loop and checks what each job shows: level locks and colours, scene loads, run order, movement,
 * pausing, timers, death and restart, and bullets. Course and CharacterSelect write the static
 * fields of Globals before opening a scene, and the tests then act only through clicks, picks,
 * held keys and frames, reading results back from objects found in the scene. Globals, the held
 * keys and the scene's objects are static and outlive each test, which is why the assembly
 * attribute turns off parallel runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of JOBS.md, through the example's scenes and the stand-in's frame loop.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Opens a course with these characters in run order, the game running.
    /// </summary>
    public static Player Course(params GameObject[] characters)
    {
        // Engine.held is static and outlives each test; clearing it keeps anything left from an
        // earlier test out of the new course.
        Engine.held.Clear();
        // An earlier test may have left nextChar or the pause, practice or record flags changed;
        // with nextChar at 0 the first of the given characters is the one on the course.
        Globals.characters = characters.ToList();
        Globals.nextChar = 0;
        Globals.paused = Globals.practiceMode = Globals.recordAchieved = Globals.courseRecordAchieved = false;
        Globals.firstCourse = Globals.currentCourse = "Course1-1";
        // Frozen while the scene on show runs its last frame and the course starts.
        Time.timeScale = 0;
        Scenes.Open("Course1-1");
        Time.timeScale = 1;
        return Program.Find<Player>();
    }

    public static CharacterButton[] CharacterSelect(int characterSet)
    {
        // Characterselect builds its buttons from currentCharacterSet: set 0 gives Reimu, Marisa
        // and Aya, set 1 Kaguya, Reisen and Tewi, and set 2 two characters, as the tests below
        // check; the buttons come back in left-to-right order, which the tests index into.
        Globals.currentCharacterSet = characterSet;
        Globals.currentLevel = "1";
        Scenes.Open("Characterselect");
        return Program.All<CharacterButton>();
    }

    public static GameObject[] Bullets()
    {
        return GameObject.FindGameObjectsWithTag("Bullet");
    }

    [Fact]
    public void LevelSelectColoursLocksAndOpensLevels()
    {
        // Key "1" at 1 marks level 1 done, so it turns green; key "2" at 0 leaves level 2 white,
        // yet still open, as the click below shows.
        PlayerPrefs.SetInt("1", 1);
        PlayerPrefs.SetInt("2", 0);
        Scenes.Open("Easylevelselect");
        Assert.Equal(new Color(0f, 0.8f, 0f), GameObject.Find("Level 1").GetComponent<Image>().color);
        Assert.Equal(new Color(1f, 1f, 1f), GameObject.Find("Level 2").GetComponent<Image>().color);
        Assert.True(GameObject.Find("Level 1").GetComponent<Button>().interactable);
        // Level 3 needs "1" and "2": the one unmet locks it, and a click does nothing.
        Assert.False(GameObject.Find("Level 3").GetComponent<Button>().interactable);
        // The locked button's click queues no load, so the active scene is still the level select.
        Program.Click("Level 3");
        Assert.Equal("Easylevelselect", SceneManager.GetActiveScene().name);
        Program.Click("Level 2");
        // Level 2's button records its own level and character set 1 before loading character
        // select.
        Assert.Equal(("2", 1, "Characterselect"), (Globals.currentLevel, Globals.currentCharacterSet, SceneManager.GetActiveScene().name));
    }

    [Fact]
    public void DifficultyTabOpensItsLevelSelect()
    {
        // The tab of the difficulty on show is locked, so only the other tab can be clicked.
        Scenes.Open("Easylevelselect");
        Assert.False(GameObject.Find("Easy").GetComponent<Button>().interactable);
        Program.Click("Hard");
        // currentLevelSelect keeps the full path, while the active scene's name is only the part
        // after the last '/', as SceneManager.EndOfFrame cuts it: "Scenes/Hardlevelselect" gives
        // "Hardlevelselect".
        Assert.Equal("Scenes/Hardlevelselect", Globals.currentLevelSelect);
        Assert.Equal("Hardlevelselect", SceneManager.GetActiveScene().name);
        Assert.False(GameObject.Find("Hard").GetComponent<Button>().interactable);
        Assert.True(GameObject.Find("Easy").GetComponent<Button>().interactable);
    }

    [Fact]
    public void CharacterSelectPlacesAButtonPerCharacter()
    {
        // Values planted before opening show that character select puts every run position and
        // nextChar back to 0.
        CharacterSelector.characterOrder[0] = 2;
        Globals.nextChar = 2;
        CharacterButton[] buttons = CharacterSelect(0);
        // Buttons sit 250 apart centred on 0: for three, x = 250 × i − 250 gives −250, 0 and 250;
        // for two, 250 × i − 125 gives −125 and 125.
        Assert.Equal(new float[] { -250f, 0f, 250f }, buttons.Select(b => b.transform.localPosition.x));
        Assert.Equal(new[] { "Reimu", "Marisa", "Aya" }, buttons.Select(b => b.characterName.text));
        Assert.Equal("Witch", buttons[1].characterTitle.text);
        // Ability text and sketch come from each character's Player component.
        Assert.Equal(Scenes.aya.GetComponent<Player>().characterAbility, buttons[2].characterAbility.text);
        Assert.Same(Scenes.reimu.GetComponent<Player>().characterSketch, buttons[0].GetComponent<Image>().sprite);
        Assert.All(buttons, b => Assert.Equal("Not Selected", b.characterOrder.text));
        Assert.All(CharacterSelector.characterOrder, position => Assert.Equal(0, position));
        // Opening character select also fills Globals with the set's characters, the pause screen,
        // the timer display and the first course, ready for the start button.
        Assert.Equal(new[] { Scenes.reimu, Scenes.marisa, Scenes.aya }, Globals.characters);
        Assert.Equal((Scenes.pauseScreen, Scenes.timerDisplay, 0, "Course1-1"), (Globals.pauseScreen, Globals.timerDisplay, Globals.nextChar, Globals.firstCourse));
        // An even count is centred too.
        Assert.Equal(new float[] { -125f, 125f }, CharacterSelect(2).Select(b => b.transform.localPosition.x));
    }

    [Fact]
    public void CharacterButtonSetsTheRunOrderAndShowsDetailsOnHover()
    {
        CharacterButton kaguya = CharacterSelect(1)[0];
        // A pick toggles: the first gives Kaguya position 1, the second takes it back and clears
        // her slot in characterOrder.
        Program.Pick("Kaguya");
        Assert.Equal("Position 1", kaguya.characterOrder.text);
        Program.Pick("Kaguya");
        Assert.Equal("Not Selected", kaguya.characterOrder.text);
        Assert.Equal(0, CharacterSelector.characterOrder[0]);
        // Hover shows the name, title and ability texts and fades the sketch to alpha 0.2; leaving
        // hides them and restores full alpha.
        kaguya.GetComponent<EventTrigger>().OnPointerEnter(new PointerEventData());
        Assert.True(kaguya.characterName.enabled && kaguya.characterTitle.enabled && kaguya.characterAbility.enabled);
        Assert.Equal(0.2f, kaguya.GetComponent<Image>().color.a);
        kaguya.GetComponent<EventTrigger>().OnPointerExit(new PointerEventData());
        Assert.False(kaguya.characterName.enabled || kaguya.characterTitle.enabled || kaguya.characterAbility.enabled);
        Assert.Equal(1f, kaguya.GetComponent<Image>().color.a);
    }

    [Fact]
    public void HeadingsNameTheRunOrder()
    {
        Course(Scenes.reimu, Scenes.kaguya);
        Assert.Equal("Reimu", GameObject.Find("Heading 1").GetComponent<Text>().text);
        Assert.Equal("Kaguya", GameObject.Find("Heading 2").GetComponent<Text>().text);
        // With two characters the third heading has nothing to name and is made fully transparent.
        Assert.Equal(0f, GameObject.Find("Heading 3").GetComponent<Text>().color.a);
    }

    [Fact]
    public void StartButtonStartsTheRunInTheChosenOrderOnce()
    {
        CharacterSelect(1);
        // Values planted beforehand show that starting a run clears the run timer, nextChar,
        // recordAchieved and the menu music flag.
        Globals.timer = 5f;
        Globals.recordAchieved = true;
        MenuMusic.playMenuAudio = true;
        Program.Pick("Tewi", "Kaguya");
        // With two of the set's three picked, holding Z for a frame leaves the player on character
        // select.
        Program.Hold(1, KeyCode.Z);
        Assert.Equal("Characterselect", SceneManager.GetActiveScene().name);
        Program.Pick("Reisen");
        // SceneManager.loaded grows only when a queued load runs at the end of a frame, so
        // counting first keeps earlier tests' loads out, and two clicks in one frame must leave
        // exactly one new entry.
        int loads = SceneManager.loaded.Count;
        GameObject.Find("Start").GetComponent<Button>().OnPointerClick(new PointerEventData());
        GameObject.Find("Start").GetComponent<Button>().OnPointerClick(new PointerEventData());
        Program.Frames(1);
        Assert.Equal(new[] { "Scenes/Courses/Course1-1" }, SceneManager.loaded.Skip(loads));
        // The run order is the pick order, Tewi, Kaguya, Reisen, not the set's order.
        Assert.Equal(new[] { Scenes.tewi, Scenes.kaguya, Scenes.reisen }, Globals.characters);
        Assert.Equal((0f, 0, "Course1-1", false, false), (Globals.timer, Globals.nextChar, Globals.currentCourse, Globals.recordAchieved, MenuMusic.playMenuAudio));
        // The player is read a frame after the load and is the first in run order.
        Program.Frames(1);
        Assert.Equal("Tewi", Program.Find<Player>().characterName);
    }

    [Fact]
    public void PlayerMovesFlipsAndFocuses()
    {
        Player reimu = Course(Scenes.reimu);
        SpriteRenderer sprite = Program.Sprite(reimu);
        SpriteRenderer hitbox = Program.Hitbox(reimu).GetComponent<SpriteRenderer>();
        Program.Frames(5);
        // Facing right flips the sprite and moves it to −0.1 from the body while the Moving
        // animation plays.
        Program.Hold(30, KeyCode.RightArrow);
        Assert.True(sprite.flipX);
        Assert.Equal("Moving", sprite.GetComponent<Animator>().state);
        Assert.Equal(-0.1f, sprite.transform.localPosition.x);
        // After a frame with no key the animation is back to Idle; 30 held frames at 0.1 each give
        // x = 3.
        Program.Frames(1);
        Assert.Equal(3f, reimu.transform.position.x, 3);
        Assert.Equal("Idle", sprite.GetComponent<Animator>().state);
        Assert.Equal(0f, hitbox.color.a);
        // Focus with shift shows the hitbox and slows the step: 30 frames left take x from 3 to 2,
        // 1/30 a frame, and facing left puts the sprite at +0.1.
        Program.Hold(30, KeyCode.LeftArrow, KeyCode.LeftShift);
        Assert.Equal(1f, hitbox.color.a);
        Assert.Equal(0.1f, sprite.transform.localPosition.x);
        Program.Frames(1);
        Assert.Equal(2f, reimu.transform.position.x, 3);
    }

    [Fact]
    public void EscapePausesAndReturnToGameResumes()
    {
        Course(Scenes.reimu);
        CanvasGroup pauseMenu = GameObject.Find("PauseMenu").GetComponent<CanvasGroup>();
        // Escape toggles: the first press freezes time and shows the pause menu, the second undoes
        // it, and the third pauses again so that Return To Game can be shown to undo it the same
        // way.
        Program.Press("escape");
        Assert.Equal((0f, 1f, true, true), (Time.timeScale, pauseMenu.alpha, pauseMenu.interactable, Globals.paused));
        Program.Press("escape");
        Assert.Equal((1f, 0f, false, false), (Time.timeScale, pauseMenu.alpha, pauseMenu.interactable, Globals.paused));
        Program.Press("escape");
        Program.Click("Return To Game");
        Assert.Equal((1f, 0f, false, false), (Time.timeScale, pauseMenu.alpha, pauseMenu.interactable, Globals.paused));
    }

    [Fact]
    public void TimersRunWithTheGameAndMusicFollowsTheRunTimer()
    {
        Globals.timer = 130f;
        Globals.courseTimer = 0f;
        // The music starts at the run timer wrapped to the clip: 130 − 2 × 60 = 10 s.
        Player reimu = Course(Scenes.reimu);
        // The clip is 60 s long.
        Assert.Equal(10f, reimu.GetComponent<AudioSource>().time, 3);
        // 20 frames are a third of a second; the bullets reach the player later.
        Program.Frames(20);
        // Both timers gain 20 / 60 ≈ 0.33 s, frames running at 60 a second.
        Assert.Equal(130.33f, Globals.timer, 2);
        Assert.Equal(0.33f, Globals.courseTimer, 2);
        Engine.Press("escape");
        Program.Frames(20);
        // While paused the course timer holds.
        Assert.Equal(0.33f, Globals.courseTimer, 2);
        Engine.Press("escape");
        // With recordAchieved set the run timer stops at 130.33 while the course timer goes on to
        // 0.67; courseRecordAchieved then stops the course timer too.
        Globals.recordAchieved = true;
        Program.Frames(20);
        Assert.Equal(130.33f, Globals.timer, 2);
        Assert.Equal(0.67f, Globals.courseTimer, 2);
        Globals.courseRecordAchieved = true;
        Program.Frames(20);
        Assert.Equal(0.67f, Globals.courseTimer, 2);
    }

    [Fact]
    public void FinalDeathFreezesTheGameThenRestartsTheRun()
    {
        Course(Scenes.kaguya, Scenes.reimu);
        Globals.nextChar = 1;
        Globals.timer = 5f;
        // Reopening with nextChar 1 puts Reimu, the second and last of the run, on the course, so
        // that death ends the run.
        Scenes.Open("Course1-1");
        Player reimu = Program.Find<Player>();
        // The test expects this object to outlive the restart while the player does not.
        GameObject musicGap = new GameObject("Mysterious Music Gap");
        Hitbox hitbox = Program.Hitbox(reimu);
        // Running until time stops lands on the frame of the final death.
        Program.Until(() => Time.timeScale == 0);
        Assert.True(hitbox.dead);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(reimu.GetComponent<AudioSource>().isPlaying);
        // The second Background is the dimming layer: order 50 at alpha 0.8, with the hitbox at 51
        // and the bullet that hit at 52 drawn above it.
        SpriteRenderer dimmed = GameObject.FindGameObjectsWithTag("Background")[1].GetComponent<SpriteRenderer>();
        Assert.Equal((50, 0.8f), (dimmed.sortingOrder, dimmed.color.a));
        Assert.Equal((51, true), (hitbox.GetComponent<SpriteRenderer>().sortingOrder, hitbox.GetComponent<SpriteRenderer>().enabled));
        Assert.Equal(52, hitbox.killer.GetComponent<SpriteRenderer>().sortingOrder);
        // Escape during the freeze does not pause.
        Engine.Press("escape");
        // Within 15 frames the run restarts: Course1-1 reloads, the dimming layer is gone, and the
        // timer and nextChar are back to 0.
        Program.Frames(15);
        Assert.False(Globals.paused);
        Assert.Equal("Course1-1", SceneManager.loaded.Last());
        Assert.True(reimu == null && musicGap != null);
        Assert.Single(GameObject.FindGameObjectsWithTag("Background"));
        Assert.Equal((0f, 0), (Globals.timer, Globals.nextChar));
        // The next frame starts over with the first character.
        Program.Frames(1);
        Assert.Equal("Kaguya", Program.Find<Player>().characterName);
        // After 30 frames time runs again, and the timer is about 0.5, 30 frames at 1/60 s.
        Program.Frames(30);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.5f, Globals.timer, 1);
    }

    [Fact]
    public void ReisensAbilityMakesTheBulletsHarmlessFor60Frames()
    {
        Course(Scenes.reisen);
        // 40 frames give the sources time to fire.
        Program.Frames(40);
        GameObject[] bullets = Bullets();
        // One frame with X held uses the ability: every bullet then on screen stops killing and
        // fades to alpha 0.5.
        Program.Hold(1, KeyCode.X);
        Assert.All(bullets, b => Assert.Equal((false, 0.5f), (b.GetComponent<Bullet>().killsYou, b.GetComponent<SpriteRenderer>().color.a)));
        // A bullet destroyed during the effect must not keep the effect from ending for the rest.
        Object.Destroy(bullets[0]);
        // The held frame plus 58 keep them harmless; the next, the 60th since X, restores killing
        // and full alpha. The null filters work because a destroyed object compares equal to null.
        Program.Frames(58);
        // Some are absorbed by the wall meanwhile too.
        Assert.All(bullets.Where(b => b != null), b => Assert.False(b.GetComponent<Bullet>().killsYou));
        Program.Frames(1);
        Assert.All(bullets.Where(b => b != null), b => Assert.Equal((true, 1f), (b.GetComponent<Bullet>().killsYou, b.GetComponent<SpriteRenderer>().color.a)));
    }

    [Fact]
    public void TewiSlowsEveryBulletSource()
    {
        Course(Scenes.reimu);
        // The course is reloaded with Tewi alone so the sources can be read and changed in the
        // frame before the result is checked.
        Globals.characters = new List<GameObject> { Scenes.tewi };
        SceneManager.LoadSceneAsync("Course1-1");
        Program.Frames(1);
        FiringGap[] sources = GameObject.FindGameObjectsWithTag("BulletSource").Select(o => o.GetComponent<FiringGap>()).ToArray();
        // The second source starts at 7 and ends at 11 while the untouched first ends at 15, so
        // each source is slowed from its own frequency rather than set to one number.
        sources[1].firingFrequency = 7;
        Program.Frames(1);
        Assert.Equal(new[] { 15, 11 }, sources.Select(f => f.firingFrequency));
    }

    [Fact]
    public void BulletSourcesFireBulletsThatMoveAndLeave()
    {
        Course(Scenes.reimu);
        // After 30 frames the column at x = 0 holds three bullets.
        Program.Frames(30);
        // One shot each 10 frames, each moving 0.1 down an update: 1 apart.
        float[] heights = Bullets().Where(b => b.transform.position.x == 0f).Select(b => b.transform.position.y).ToArray();
        Assert.Equal(new[] { 2.5f, 3.5f, 4.5f }, heights.Select(y => (float)System.Math.Round(y, 3)));
        // Only the oldest has lived more than hitboxDelay updates; the newest has not started.
        Assert.Equal(new[] { true, false }, Bullets().Where(b => b.transform.position.x == 0f).Take(2).Select(b => b.GetComponent<Collider2D>().enabled));
        Engine.Press("escape");
        // Paused, 20 frames move nothing.
        Program.Frames(20);
        Assert.Equal(heights, Bullets().Where(b => b.transform.position.x == 0f).Select(b => b.transform.position.y));
        Program.Press("escape");
        // A bullet placed near the bottom at y = −5.95 is gone within 60 frames.
        GameObject low = Object.Instantiate(Scenes.bullet, new Vector3(5f, -5.95f, 0f), Quaternion.identity);
        Program.Frames(60);
        Assert.True(low == null);
        // The wall at (-4, -1) absorbs what the other source fires at it.
        Assert.DoesNotContain(Bullets(), b => b.transform.position.x == -4f && b.transform.position.y < -1.6f);
        Assert.Contains(Bullets(), b => b.transform.position.x == -4f);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        // Back and Return To Level Select load whatever currentLevelSelect holds, and Course
        // leaves it unchanged, so it is set once here.
        Globals.currentLevelSelect = "Scenes/Easylevelselect";
        Scenes.Open("Easylevelselect");
        Program.Click("Help");
        Assert.Equal("Scenes/Helpandstoryscreen", SceneManager.loaded.Last());
        // Off a pause menu, a return button leaves the pause flag alone.
        Globals.paused = true;
        MenuMusic.playMenuAudio = false;
        // Back also turns the menu music flag on.
        Program.Click("Back");
        Assert.Equal(("Scenes/Easylevelselect", true, true), (SceneManager.loaded.Last(), Globals.paused, MenuMusic.playMenuAudio));
        Program.Click("Quit");
        Assert.True(Application.quitRequested);
        Program.Click("Records");
        Assert.Equal("Scenes/Detailedrecords", SceneManager.loaded.Last());
        Course(Scenes.reimu);
        MenuMusic.playMenuAudio = false;
        Program.Press("escape");
        // Leaving a course from the pause menu restores time and clears the pause flag, whichever
        // return button is used.
        Program.Click("Return To Character Select");
        Assert.Equal(("Scenes/Characterselect", 1f, false, true), (SceneManager.loaded.Last(), Time.timeScale, Globals.paused, MenuMusic.playMenuAudio));
        Course(Scenes.reimu);
        Program.Press("escape");
        Program.Click("Return To Level Select");
        Assert.Equal(("Scenes/Easylevelselect", 1f, false), (SceneManager.loaded.Last(), Time.timeScale, Globals.paused));
    }

    [Fact]
    public void MenuMusicPlaysWhileItsFlagIsSet()
    {
        // The music follows the flag: set when the scene opens, it plays, and a frame after the
        // flag is cleared it stops.
        MenuMusic.playMenuAudio = true;
        Scenes.Open("Easylevelselect");
        AudioSource music = Program.Find<MenuMusic>().GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        MenuMusic.playMenuAudio = false;
        Program.Frames(1);
        Assert.False(music.isPlaying);
    }
}
