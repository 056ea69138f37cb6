/*
 * Exercises the earlier story controllers, which read tracking from the PlayAnimation preference
 * instead of a marker: 1 is found and 0 is lost. Each test wires the controller's fields with bare
 * objects, flips the preference and checks scenes, buttons and clips over time. LevelManager and
 * animationPlay share that preference: LevelManager sets it to 0 when added, and its button writes
 * 4 to pause and 3 to resume.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The first story controllers, driven from the PlayAnimation preference.</summary>
public class StoryControllerTests : World {
    [Fact]
    public void AnimationManagerPlaysTheFourScenesPausesAndHidesOnLoss() {
        var m = Make("manager").AddComponent<AnimationManager>();
        (m.ScanningBg, m.ScreenshotButton, m.PlayPauseHolder) = (Make("ScanningBg"), Make("ScreenshotButton"), Make("PlayPauseHolder"));
        (m.PlayButton, m.PausesButton) = (Make("PlayButton"), Make("PausesButton"));
        var scenes = Many("Scene", 4, false);
        (m.Scene1, m.Scene2, m.Scene3, m.Scene4) = (scenes[0], scenes[1], scenes[2], scenes[3]);
        m.TextAnimation = Make("TextAnimation");
        var text = Clips(m.TextAnimation, "21st_Text", "taka_hide");
        m.spark = Many("spark", 5, false);
        (m.Women1Hide, m.Women2Hide, m.SohidMinar) = (Make("Women1Hide"), Make("Women2Hide"), Make("SohidMinar", null, false));
        m.CharHide = Many("CharHide", 5);
        m.FlowerPosition = Make("FlowerPosition").transform;
        // Copies of the prefab are counted by the "(Clone)" suffix that Unity gives instantiated
        // objects.
        m.Flower = Engine.Prefab("Flower");
        m.ScheneHolderSound = Make("ScheneHolderSound");
        m.ScheneHolderSound.AddComponent<AudioSource>();
        bool[] Shown(GameObject[] objects) => objects.Select(s => s.activeSelf).ToArray();
        void At(float time) => RunUntil(() => m.time >= time);

        // One frame in the lost state first; the next frame sees 1 and starts scene one with the
        // pause button shown.
        Engine.Step(Frame);
        PlayerPrefs.SetInt("PlayAnimation", 1);
        Engine.Step(Frame);
        Assert.True(m.PausesButton.activeSelf && !m.PlayButton.activeSelf);
        Assert.Equal(new[] { true, false, false, false }, Shown(scenes));
        Assert.Equal(0, PlayerPrefs.GetInt("EnableAnimation"));
        At(1);
        Assert.Equal(1, PlayerPrefs.GetInt("EnableAnimation"));
        At(9.9f);
        Assert.False(text["21st_Text"].enabled);
        At(10);
        Assert.True(text["21st_Text"].enabled && !text["taka_hide"].enabled);
        At(14);
        Assert.True(text["taka_hide"].enabled);
        At(15);
        Assert.Equal(new[] { false, true, false, false }, Shown(scenes));
        At(22);
        // The sparks appear in steps: two at 22 s, four at 23 s and all five at 24 s, and all are
        // gone at 26 s.
        Assert.Equal(new[] { true, false, false, true, false }, Shown(m.spark));
        At(23);
        Assert.Equal(new[] { true, true, true, true, false }, Shown(m.spark));
        At(24);
        Assert.All(m.spark, s => Assert.True(s.activeSelf));
        At(26);
        Assert.All(m.spark, s => Assert.False(s.activeSelf));
        At(31);
        Assert.Equal(new[] { false, false, true, false }, Shown(scenes));
        At(43);
        Assert.Equal(1, Count("Flower(Clone)"));
        Assert.True(m.Women2Hide.activeSelf && !m.Women1Hide.activeSelf);
        At(50);
        Assert.True(m.SohidMinar.activeSelf);
        Assert.All(m.CharHide, c => Assert.False(c.activeSelf));
        Assert.Equal(1, Count("Flower(Clone)"));
        PlayerPrefs.SetInt("PlayAnimation", 0);   // lost in Scene3: found again, Scene3 starts afresh
        Engine.Step(Frame);
        PlayerPrefs.SetInt("PlayAnimation", 1);
        // The clock restarts at scene three's start time of 31 s, with the minar hidden and the
        // characters back. The first flower is not removed, so a second one makes two at 43 s.
        At(31);
        Assert.False(m.SohidMinar.activeSelf);
        Assert.All(m.CharHide, c => Assert.True(c.activeSelf));
        At(43);
        Assert.Equal(2, Count("Flower(Clone)"));
        At(53);
        Assert.Equal(new[] { false, false, false, true }, Shown(scenes));
        Assert.False(m.SohidMinar.activeSelf);
        Assert.All(m.CharHide, c => Assert.True(c.activeSelf));
        At(69.9f);
        // After the wrap near 70 s, scene four is hidden at once, and scene one shows a frame
        // later.
        RunUntil(() => m.time < 1);
        Assert.False(m.Scene4.activeSelf);
        Engine.Step(Frame);
        Assert.Equal(new[] { true, false, false, false }, Shown(scenes));

        // PlayPauseDecider toggles: the first call holds the clock, swaps the buttons and sets
        // EnableAnimation to 0, and the second call undoes all three.
        m.PlayPauseDecider();
        var held = m.time;
        Run(1);
        Assert.Equal(held, m.time);
        Assert.True(m.PlayButton.activeSelf && !m.PausesButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("EnableAnimation"));
        m.PlayPauseDecider();
        Run(1);
        Assert.True(m.time > held);
        Assert.True(m.PausesButton.activeSelf && !m.PlayButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("EnableAnimation"));

        PlayerPrefs.SetInt("PlayAnimation", 0);
        Engine.Step(Frame);
        Assert.Equal(new[] { false, false, false, false }, Shown(scenes));
        Assert.True(m.ScanningBg.activeSelf && !m.PlayPauseHolder.activeSelf);
    }

    [Fact]
    public void LevelManagerRefinedGivesEachSceneFiveSecondsUntilTheImageIsLost() {
        var scenes = Many("Scene", 3, false);
        var levels = Make("levels").AddComponent<LevelManagerRefined>();
        (levels.Scene1, levels.Scene2, levels.Scene3) = (scenes[0], scenes[1], scenes[2]);
        bool[] Shown() => scenes.Select(s => s.activeSelf).ToArray();

        PlayerPrefs.SetInt("PlayAnimation", 1);
        // Each scene gets 5 s in a cycle of three: the first until 5 s, the second to 10 s, the
        // third to 15 s, then the first again.
        Run(4.9f);
        Assert.Equal(new[] { true, false, false }, Shown());
        Run(0.2f);
        Assert.Equal(new[] { false, true, false }, Shown());
        Run(5);
        Assert.Equal(new[] { false, false, true }, Shown());
        Run(5);
        Assert.Equal(new[] { true, false, false }, Shown());
        Run(5);
        Assert.Equal(new[] { false, true, false }, Shown());

        PlayerPrefs.SetInt("PlayAnimation", 0);
        // With PlayAnimation at 0, all scenes are hidden within 6 s.
        Run(6);
        Assert.Equal(new[] { false, false, false }, Shown());
    }

    [Fact]
    public void AnimationPlayFollowsPlayAnimationAndLevelManagersButtons() {
        var go = Make("taka");
        var anim = Clips(go, "taka");
        var player = go.AddComponent<animationPlay>();
        (player.Play, player.Pause, player.ScreenShot, player.ScanningCanvas) = (Make("Play"), Make("Pause"), Make("ScreenShot"), Make("ScanningCanvas"));
        PlayerPrefs.SetInt("PlayAnimation", 1);
        // Adding LevelManager sets PlayAnimation to 0 before any frame, replacing the 1 set above.
        var levels = Make("levels").AddComponent<LevelManager>();
        Assert.Equal(0, PlayerPrefs.GetInt("PlayAnimation"));
        Engine.Step(Frame);
        Assert.False(anim.isPlaying);
        Assert.True(player.ScanningCanvas.activeSelf && !player.Pause.activeSelf);

        PlayerPrefs.SetInt("PlayAnimation", 1);
        Run(1);
        Assert.True(anim["taka"].enabled);
        Assert.True(player.Pause.activeSelf && player.ScreenShot.activeSelf && !player.ScanningCanvas.activeSelf && !player.Play.activeSelf);

        // Under 4 the clip time holds still and Play is shown; under 3 the clip moves on about a
        // second per second.
        levels.PlayPauseButtons();
        Assert.Equal(4, PlayerPrefs.GetInt("PlayAnimation"));
        Engine.Step(Frame);
        var frozen = anim["taka"].time;
        Run(1);
        Assert.Equal(frozen, anim["taka"].time);
        Assert.True(player.Play.activeSelf && !player.Pause.activeSelf);

        levels.PlayPauseButtons();
        Assert.Equal(3, PlayerPrefs.GetInt("PlayAnimation"));
        Run(1);
        Assert.InRange(anim["taka"].time, frozen + 0.9f, frozen + 1.1f);
        Assert.True(player.Pause.activeSelf && !player.Play.activeSelf);

        levels.PlayPauseButtons();   // paused, lost, found: the clip plays again
        Engine.Step(Frame);
        PlayerPrefs.SetInt("PlayAnimation", 0);
        Engine.Step(Frame);
        Assert.False(anim.isPlaying);
        Assert.True(player.ScanningCanvas.activeSelf);
        PlayerPrefs.SetInt("PlayAnimation", 1);
        Run(1);
        // After being found again the clip starts from 0, so a second later its time is about 1.
        Assert.InRange(anim["taka"].time, 0.9f, 1.1f);
    }
}
