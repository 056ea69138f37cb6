/*
 * Unit-tests the small behaviour scripts. Each test builds bare objects, adds a single component,
 * wires its fields and advances whole frames, then checks the component's visible effect. Timings
 * are checked with ranges, or at points a frame or more from a change, because Run rounds to whole
 * 1/30 s frames. Some tests share PlayerPrefs keys and folders on disk, and World runs tests one
 * at a time.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Velbenix;
using Xunit;

/// <summary>The small scripts, each stepped frame by frame on the engine stand-in.</summary>
public class ScriptTests : World {
    [Fact]
    public void AlphaFaderLowersAlphaEachSecondAndFadesOntoTheTarget() {
        var go = Make("fader");
        var material = go.AddComponent<Renderer>().material;
        var fader = go.AddComponent<AlphaFader>();
        // Alpha falls by one per second from 1, so after 15 frames (0.5 s) it reads 0.5.
        Run(0.5f);
        Assert.Equal(0.5f, material.color.a, 3);

        fader.enabled = false; // Update stops; the coroutine goes on
        // Starting from 0.5, the fade is about halfway (0.6–0.7) after 0.5 s and sits exactly on
        // 0.8 after 1.1 s, so it ends on its target rather than past it.
        fader.StartCoroutine(fader.Fade(1, 0.8f));
        Run(0.5f);
        Assert.InRange(material.color.a, 0.6f, 0.7f);
        Run(0.6f);
        Assert.Equal(0.8f, material.color.a);
    }

    [Fact]
    public void FollowTargetStandsLowerLeftOfTheTarget() {
        var target = Make("target");
        target.transform.position = new Vector3(2, 3, 5);
        var follower = Make("follower").AddComponent<FollowTarget>();
        follower.Target = target.transform;
        Engine.Step(Frame);
        // A target at (2, 3, 5) gives (1.5, 2.5, 5): half a unit lower and to the left, at the
        // same z.
        Assert.Equal(new Vector3(1.5f, 2.5f, 5), follower.transform.position);
    }

    [Fact]
    public void MuzzleFlashPlaysEveryFifthOfASecond() {
        var go = Make("muzzle");
        var particles = go.AddComponent<ParticleSystem>();
        go.AddComponent<MuzzleFlashOnOff>();
        // Select is lazy, so ToArray in the assert runs the six 0.1 s steps. The particles play at
        // 0.2, 0.4 and 0.6 s and are stopped in between.
        var seen = Enumerable.Range(0, 6).Select(_ => { Engine.Step(0.1f); return particles.isPlaying; });
        Assert.Equal(new[] { false, true, false, true, false, true }, seen.ToArray());
    }

    [Fact]
    public void SelfDestroyRemovesTheObjectHalfASecondAfterItAppears() {
        Make("spark").AddComponent<SelfDestroy>();
        // The object is still there at 0.45 s and gone by 0.6 s.
        Run(0.45f);
        Assert.NotNull(GameObject.Find("spark"));
        Run(0.15f);
        Assert.Equal(0, Count("spark"));
    }

    [Fact]
    public void ActiveofFalsePrintsTheObjectsOwnFlag() {
        // The parent is inactive, so the child is inactive in the hierarchy, yet "Active" is
        // printed: the script reads the child's own flag.
        var parent = Make("parent", null, false);
        var watcher = Make("watcher").AddComponent<ActiveofFalse>();
        watcher.go = Make("child", parent);
        Engine.Step(Frame);
        Assert.Equal("Active", Log.ToString().Trim());
        watcher.go.SetActive(false);
        // Clearing the log leaves only the second frame's line to compare.
        Log.GetStringBuilder().Clear();
        Engine.Step(Frame);
        Assert.Equal("Inactive", Log.ToString().Trim());
    }

    [Fact]
    public void TestShowsTheFourScenesInTurnAndRestarts() {
        var scenes = Many("scene", 4, false);
        var test = Make("test").AddComponent<Test>();
        (test.scene1, test.scene2, test.scene3, test.scene4) = (scenes[0], scenes[1], scenes[2], scenes[3]);
        bool[] Shown() => scenes.Select(s => s.activeSelf).ToArray();
        Run(1);
        Assert.Equal(new[] { true, false, false, false }, Shown());
        // The first scene shows by 1 s, the second by 16 s, the third by 34 s and the fourth by 58
        // s.
        Run(15);
        Assert.Equal(new[] { false, true, false, false }, Shown());
        Run(16);   // 32 s: between 31 and 33 nothing changes
        Assert.Equal(new[] { false, true, false, false }, Shown());
        Run(2);
        Assert.Equal(new[] { false, false, true, false }, Shown());
        Run(24);
        Assert.Equal(new[] { false, false, false, true }, Shown());
        // After the restart all four scenes are hidden at first, and the first scene returns
        // within half a second.
        RunUntil(() => test.time < 1);
        Assert.Equal(new[] { false, false, false, false }, Shown());
        Run(0.5f);
        Assert.True(scenes[0].activeSelf);
    }

    [Fact]
    public void EnableAnimationRunsOrFreezesTheClipsOfAllFourScripts() {
        var a = Make("a"); var b = Make("b"); var c = Make("c"); var d = Make("d");
        var auto = a.AddComponent<AutomaticPlay>();
        auto.anim = Clips(a, "animation");
        var v2 = b.AddComponent<AnimationPlayV2>();
        v2.anim = Clips(b, "animation");
        var sp = c.AddComponent<AnimationPlayV2SP>();
        sp.anim = Clips(c, "animation1", "animation2");
        var text = d.AddComponent<AnimationPlayV2Text>();
        text.anim = Clips(d, "animationC", "animationH");
        auto.AnimationSpeed = v2.AnimationSpeed = sp.AnimationSpeed = text.AnimationSpeed = 2;
        // The two-clip scripts get their clips started here, so that every state below has a
        // running time to check.
        foreach (var (anim, name) in new[] { (sp.anim, "animation1"), (sp.anim, "animation2"), (text.anim, "animationC"), (text.anim, "animationH") })
            anim.Play(name);
        var states = new[] { auto.anim["animation"], v2.anim["animation"], sp.anim["animation1"], sp.anim["animation2"], text.anim["animationC"], text.anim["animationH"] };

        // With EnableAnimation = 1, each state runs at speed 2, so one second of frames moves each
        // clip about 2 s.
        PlayerPrefs.SetInt("EnableAnimation", 1);
        Run(1);
        Assert.All(states, s => Assert.Equal(2, s.speed));
        Assert.All(states, s => Assert.InRange(s.time, 1.8f, 2.1f));
        Assert.True(text.StillAnimating);

        PlayerPrefs.SetInt("EnableAnimation", 0);
        // One frame lets the scripts see 0 before the frozen times are taken; a further second
        // then changes none of them.
        Engine.Step(Frame);
        var frozen = states.Select(s => s.time).ToArray();
        Run(1);
        Assert.All(states, s => Assert.Equal(0, s.speed));
        Assert.Equal(frozen, states.Select(s => s.time));
        Assert.False(text.StillAnimating);
    }

    [Fact]
    public void SplashScene2AndIntroLoadTheirScenes() {
        // Each registered scene builds one object named "in <scene>". After loading, only that
        // object remains, so the load replaced the splash objects.
        foreach (var name in new[] { "Intro", "Level7", "main2" }) Engine.AddScene(name, () => Make("in " + name));
        Make("splash").AddComponent<Splash>();
        Run(1.9f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        // Splash loads Intro between 1.9 and 2.1 s.
        Run(0.2f);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "in Intro" }, Engine.Objects.Select(go => go.name));

        PlayerPrefs.SetString("LevelName", "Level7");
        // scene2 loads the scene named in LevelName after about 3 s.
        Make("loader").AddComponent<scene2>();
        Run(2.9f);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal("Level7", SceneManager.GetActiveScene().name);

        var intro = Make("intro").AddComponent<Intro>();
        intro.StartButton = Make("StartButton");
        intro.LoadingButton = Make("LoadingButton", null, false);
        // StartScan swaps the buttons at once and loads main2 on the next frame.
        intro.StartScan();
        Assert.False(intro.StartButton.activeSelf);
        Assert.True(intro.LoadingButton.activeSelf);
        Engine.Step(Frame);
        Assert.Equal("main2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CharacterRunsSlowlyAndFadeMaterialsMovesEveryAlphaLinearly() {
        var go = Make("character");
        var anim = Clips(go, "run");
        var renderer = go.AddComponent<Renderer>();
        renderer.materials = new[] { new Material { color = new Color(1, 0, 0, 1) }, new Material { color = new Color(0, 1, 0, 1) } };
        var fade = go.AddComponent<FadeMaterials>();
        go.AddComponent<CharacterAnimation>().anim = anim;
        Engine.Step(Frame);
        Assert.True(anim["run"].enabled);
        // The run clip plays at a tenth of normal speed.
        Assert.Equal(0.1f, anim["run"].speed);

        // Fading out is linear over 2 s: alpha 0.5 after 1 s and 0 after 2.1 s, with the colour
        // channels unchanged. Fading in reaches about 0.25 after 0.5 s.
        fade.FadeOut();
        Run(1);
        Assert.All(renderer.materials, m => Assert.InRange(m.color.a, 0.45f, 0.55f));
        Run(1.1f);
        Assert.Equal(new[] { new Color(1, 0, 0, 0), new Color(0, 1, 0, 0) }, renderer.materials.Select(m => m.color));
        fade.FadeIn();
        Run(0.5f);
        Assert.All(renderer.materials, m => Assert.InRange(m.color.a, 0.2f, 0.3f));
        Run(1.6f);
        Assert.All(renderer.materials, m => Assert.Equal(1, m.color.a));

        go.GetComponent<CharacterAnimation>().PlayAnimation();   // fades in over 2 s, then out
        // Alpha is 0.75 after 1.5 s. It then reaches 1 at 2 s, and after one second of fading out
        // it is back to 0.5 at 3 s.
        Run(1.5f);
        Assert.All(renderer.materials, m => Assert.InRange(m.color.a, 0.7f, 0.8f));
        Run(1.5f);
        Assert.All(renderer.materials, m => Assert.InRange(m.color.a, 0.45f, 0.55f));
    }

    [Fact]
    public void CaptureMovesItsScreenshotAndHidesTheCanvasesForTwoSeconds() {
        var capture = Make("manager").AddComponent<Capture>();
        capture.HideCanvasElements = Make("Canvas");
        capture.HideBackButtonCanvas = Make("BackButtonCanvas");
        Engine.Step(Frame);
        var moved = "/mnt/sdcard/1952/Screenshot__1" + DateTime.Now.ToString("__yyyy-MM-dd") + ".png";
        File.Delete(moved);

        // ImageID is set to 1 at once. The next frame hides both canvases and writes an 854×480
        // file, and the canvases return 2 s later.
        capture.captureScreenshot();
        Assert.Equal(1, PlayerPrefs.GetInt("ImageID"));
        Engine.Step(Frame);
        Assert.False(capture.HideCanvasElements.activeSelf || capture.HideBackButtonCanvas.activeSelf);
        Assert.Equal((854, 480), PngSize(moved));
        Run(2);
        Assert.True(capture.HideCanvasElements.activeSelf && capture.HideBackButtonCanvas.activeSelf);
    }

    [Fact]
    public void ScreenShotWritesAnImageWithTheCanvasHiddenMeanwhile() {
        var canvas = Make("Canvas").AddComponent<Canvas>();
        Make("Main Camera").AddComponent<Camera>();
        var shot = Make("shooter").AddComponent<ScreenShot>();
        Engine.Step(Frame);
        // One second is taken off so that timestamp resolution cannot make a fresh file look older
        // than the start.
        var started = DateTime.Now.AddSeconds(-1);
        bool hiddenDuring = false;
        // Probe resumes one frame after it starts, so it samples the canvas while the capture is
        // under way.
        IEnumerator Probe() { yield return null; hiddenDuring = !canvas.enabled; }

        shot.Snapshot();
        shot.StartCoroutine(Probe());
        Engine.Step(Frame);
        Assert.True(hiddenDuring);
        Assert.True(canvas.enabled);
        // The newest matching file is taken because the folder can hold files from earlier runs.
        var written = new DirectoryInfo("/mnt/sdcard/21st_February").GetFiles("21February*")
            .OrderBy(f => f.LastWriteTime).Last();
        Assert.True(written.LastWriteTime >= started);
        Assert.EndsWith(PlayerPrefs.GetInt("ImageID") + ".png", written.Name);
        Assert.Equal((854, 480), PngSize(written.FullName));
    }

    [Fact]
    public void ScreenShot2WritesEachCaptureIntoDcimFourFoldersUp() {
        var shot = Make("shooter").AddComponent<ScreenShot2>();
        Engine.Step(Frame);
        for (int i = 0; i < 2; i++) {
            shot.captureScreenshot();
            Engine.Step(Frame);
        }
        // persistentDataPath ends in a/b/c/d, so four levels up is the fresh temporary folder.
        // [^5..] keeps the last five characters, such as "1.png".
        var dcim = new DirectoryInfo(Path.GetFullPath(Path.Combine(Application.persistentDataPath, "../../../../DCIM")));
        Assert.Equal(new[] { "1.png", "2.png" }, dcim.GetFiles("21February*").Select(f => f.Name[^5..]).OrderBy(n => n));
        Assert.Equal((854, 480), PngSize(dcim.GetFiles()[0].FullName));
    }

    [Fact]
    public void HoldingEscapeQuits() {
        // A second without Escape leaves the engine running.
        Make("manager").AddComponent<LevelManagerV2>();
        Run(1);
        Assert.True(Engine.Running);
        Engine.Hold(KeyCode.Escape);
        Engine.Step(Frame);
        Assert.False(Engine.Running);
    }
}
