/*
 * Checks the rules under the jobs one at a time: run positions from picks, keeping the set's
 * order, each character's speeds, the play area's edge, Kaguya's spare life, practice restarts and
 * a bullet's hitbox delay, each set up through JobTests.Course or JobTests.CharacterSelect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void ThePositionGivenIsTheSmallestFree()
    {
        CharacterButton[] buttons = JobTests.CharacterSelect(1);
        // Reisen 1 and Kaguya 2 leave [2, 1, 0]: a single pass would give Tewi 2.
        Program.Pick("Reisen", "Kaguya", "Tewi");
        Assert.Equal("Position 3", buttons[2].characterOrder.text);
        // Dropping Kaguya frees 2, and picking her again takes the smallest free position, 2, not
        // 3 from counting the picks.
        Program.Pick("Kaguya", "Kaguya");
        Assert.Equal("Position 2", buttons[0].characterOrder.text);
    }

    [Fact]
    public void WithoutReorderCharsTheEditorsOrderStays()
    {
        JobTests.CharacterSelect(1);
        // With reorderChars off the start button keeps the set's order, Kaguya, Reisen, Tewi,
        // whatever the pick order.
        Program.Find<StartButton>().Set("reorderChars", false);
        Program.Pick("Tewi", "Reisen", "Kaguya");
        Program.Click("Start");
        Assert.Equal(new[] { Scenes.kaguya, Scenes.reisen, Scenes.tewi }, Globals.characters);
    }

    [Fact]
    public void AyaAndMarisaHaveTheirOwnSpeedAndFocus()
    {
        // Over 30 frames Aya's 6 is 0.2 a frame and her focused 1 is 1/30; Marisa's 3 and 1.2 are
        // 0.1 and 0.04 a frame.
        foreach ((GameObject character, float moved, float focused) in new[] { (Scenes.aya, 6f, 1f), (Scenes.marisa, 3f, 1.2f) })
        {
            Player player = JobTests.Course(character);
            Program.Frames(5);
            Program.Hold(30, KeyCode.RightArrow);
            Program.Frames(1);
            Assert.Equal(moved, player.transform.position.x, 3);
            Program.Hold(30, KeyCode.LeftArrow, KeyCode.LeftShift);
            Program.Frames(1);
            Assert.Equal(moved - focused, player.transform.position.x, 3);
        }
    }

    [Fact]
    public void PastAnEdgeOnlyMovementBackIsAllowed()
    {
        Player reimu = JobTests.Course(Scenes.reimu);
        Program.Frames(5);
        Program.Hold(40, KeyCode.DownArrow);
        float bottom = reimu.transform.position.y;
        // The range lets the last step end just past −5; after that only upward keys move, 10
        // frames giving more than 0.5.
        Assert.InRange(bottom, -5.11f, -5f);
        Program.Hold(10, KeyCode.DownArrow);
        Assert.Equal(bottom, reimu.transform.position.y);
        Program.Hold(10, KeyCode.UpArrow);
        Assert.True(reimu.transform.position.y > bottom + 0.5f);
    }

    [Fact]
    public void KaguyasSpareLifeGives30FramesOfBlinkingInvulnerability()
    {
        Player kaguya = JobTests.Course(Scenes.kaguya);
        // Time keeps running once the spare life is spent, and the sprite is hidden in 12 of the
        // next 29 frames before the next hit ends the run.
        Program.Until(() => (int)kaguya.Get("lives") == 0);
        Assert.Equal(0, kaguya.Get("lives"));
        SpriteRenderer sprite = Program.Sprite(kaguya);
        int hidden = 0;
        for (int i = 0; i < 29; i++)
        {
            Engine.Frame();
            hidden += sprite.enabled ? 0 : 1;
        }
        Assert.Equal((1f, 12), (Time.timeScale, hidden));
        Program.Until(() => Time.timeScale == 0);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void PracticeModeRestartsTheCurrentCourseWithoutResettingTheTimer()
    {
        JobTests.Course(Scenes.reimu);
        // Course1-2 tells the reload apart from the course on show; practiceMode is cleared at the
        // end for tests that skip Course.
        Globals.practiceMode = true;
        Globals.currentCourse = "Course1-2";
        Globals.timer = 5f;
        Program.Until(() => Time.timeScale == 0);
        Program.Frames(16);
        Assert.Equal(("Course1-2", 1f), (UnityEngine.SceneManagement.SceneManager.loaded.Last(), Time.timeScale));
        Assert.True(Globals.timer > 5f);
        Globals.practiceMode = false;
    }

    [Fact]
    public void ABulletHitsOnlyAfterItsHitboxDelay()
    {
        Player reimu = JobTests.Course(Scenes.reimu);
        Hitbox hitbox = Program.Hitbox(reimu);
        // With no fall speed only the delay decides: alive after 11 frames, dead at the 12th.
        Object.Instantiate(Scenes.bullet, hitbox.transform.position, Quaternion.identity).GetComponent<Bullet>().yspeed = 0f;
        Program.Frames(11);
        Assert.False(hitbox.dead);
        Program.Frames(1);
        Assert.True(hitbox.dead);
    }
}
