/*
 * Drives the "main2" AR story scene the way a user would: the constructor registers and loads the
 * scene, steps two frames, and then finds the story controller, the narration and the image marker
 * by object name. Each test sets the marker's tracking status and advances frames until the story
 * or voice clock reaches a chosen time. It then checks which scenes, props, buttons, preference
 * values and files the scripts have produced. The story and the narration are checked side by side
 * because the narration holds the story clock.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Velbenix;
using Vuforia;
using Xunit;

/// <summary>The AR story scene, built by the example's own scene builder and driven as a user would.</summary>
public class Main2Tests : World {
    readonly AnimationManagerV2 story;
    readonly Voice21 voice;
    readonly TrackableBehaviour marker;

    /// <summary>
    /// Obj uses First, so the lookups below throw unless the asynchronous load has produced these
    /// objects by the second stepped frame.
    /// </summary>
    public Main2Tests() {
        Scenes.Register();
        SceneManager.LoadSceneAsync("main2");
        Engine.Step(Frame);
        Engine.Step(Frame);
        story = Obj("ARManager").GetComponent<AnimationManagerV2>();
        voice = Obj("ARManager").GetComponent<Voice21>();
        marker = Obj("ImageTarget").GetComponent<TrackableBehaviour>();
    }

    /// <summary>
    /// Found and Lost set the marker's status directly, so tracking is simulated without a camera
    /// image.
    /// </summary>
    void Found() => marker.SetStatus(TrackableBehaviour.Status.TRACKED);
    void Lost() => marker.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
    /// <summary>
    /// At steps whole frames until the story clock reaches storyTime, so the clock can stand up to
    /// one frame past it. The checks that follow use ranges, or times a frame or more away from a
    /// change.
    /// </summary>
    void At(float storyTime) => RunUntil(() => story.time >= storyTime);
    /// <summary>
    /// The four scene flags in order, so {false, true, false, false} means only the second scene is
    /// shown.
    /// </summary>
    bool[] Scenes4() => story.scene.Select(s => s.activeSelf).ToArray();
    /// <summary>
    /// A property rather than a field, so the walk clip's state is read again at each use.
    /// </summary>
    AnimationState Walk => Obj("AnimationPlayV2").GetComponent<Animation>()["animation"];

    [Fact]
    public void DebugTextFollowsTheMarker() {
        var text = Obj("DebugText").GetComponent<Text>();
        // Before any tracking the marker counts as not found.
        Assert.Equal("Not Detected", text.text);
        Found();
        Engine.Step(Frame);
        Assert.Equal("Detected", text.text);
        Lost();
        Engine.Step(Frame);
        Assert.Equal("Not Detected", text.text);
    }

    [Fact]
    public void TheStoryPlaysOnItsClockAndStartsAgainAt100Seconds() {
        Found();
        At(1.5f);
        Assert.Equal(new[] { true, false, false, false }, Scenes4());
        Assert.Equal(0, PlayerPrefs.GetInt("EnableAnimation"));
        Assert.Equal(0, Walk.time);
        // Between 1.5 and 3 s the story sets EnableAnimation to 1, which starts the walk clip;
        // until then its time stays 0.
        At(3);
        Assert.Equal(1, PlayerPrefs.GetInt("EnableAnimation"));
        Assert.True(story.scene[0].GetComponent<Animation>()["animation1"].enabled);
        Assert.True(Walk.time > 0);
        Assert.False(story._21TextAnimation.activeSelf);
        At(14);
        Assert.True(story._21TextAnimation.activeSelf && story._21TextAnimation.GetComponent<Animation>()["animationC"].enabled);
        Assert.False(story._21TextAnimation.GetComponent<Animation>()["animationH"].enabled);
        At(18);
        Assert.True(story._21TextAnimation.GetComponent<Animation>()["animationH"].enabled);
        At(19);
        Assert.Equal(new[] { false, true, false, false }, Scenes4());
        Assert.False(story.Car.activeSelf);
        At(24);
        Assert.True(story.Car.activeSelf);
        At(33);
        // Two sparks exist at 33 s and are gone by 33.6 s, and then two more appear at 34 s, so
        // each burst lasts less than 0.6 s.
        Assert.Equal(2, Count("bulletSpark(Clone)"));
        At(33.6f);
        Assert.Equal(0, Count("bulletSpark(Clone)"));
        At(34);
        Assert.Equal(2, Count("bulletSpark(Clone)"));
        At(34.6f);
        Assert.Equal(0, Count("bulletSpark(Clone)"));
        At(39);
        Assert.False(story.Car.activeSelf);
        At(42);
        Assert.Equal(new[] { false, false, true, false }, Scenes4());
        At(44.9f);
        // The road text is fully opaque at 44.9 s and about half faded at 46 s.
        Assert.Equal(1, story.roadText.GetComponent<Renderer>().material.color.a);
        At(46);
        Assert.InRange(story.roadText.GetComponent<Renderer>().material.color.a, 0.3f, 0.7f);
        At(57.9f);
        Assert.True(story.man1.activeSelf && !story.ModifiedMinar.activeSelf);
        At(58);
        Assert.All(new[] { story.man1, story.man2, story.man3, story.man4, story.women2 }, go => Assert.False(go.activeSelf));
        Assert.True(story.ModifiedMinar.activeSelf);
        At(65);
        Assert.Equal(new[] { false, false, false, true }, Scenes4());
        // When scene four starts, the road text is reset to opaque white and the men return in
        // place of the minar.
        Assert.Equal(new Color(1, 1, 1, 1), story.roadText.GetComponent<Renderer>().material.color);
        Assert.True(story.man1.activeSelf && !story.ModifiedMinar.activeSelf);
        var roadTextS4 = story.RoadTextS4.GetComponent<Renderer>().material;
        Assert.True(roadTextS4.color.a < 0.1f);
        At(66);
        Assert.InRange(roadTextS4.color.a, 0.3f, 0.7f);
        At(67.1f);
        // By 67.1 s the fourth road text has faded from nearly transparent onto its stored colour.
        Assert.Equal(story.RoadTextS4Color, roadTextS4.color);
        At(92.7f);
        Assert.True(story.lastTree.activeSelf);
        At(92.8f);
        Assert.False(story.lastTree.activeSelf);
        // Near the end the brick shrinks towards zero width and sinks below y = 0.
        At(98.5f);
        Assert.InRange(story.BrickScale.localScale.x, -0.1f, 0.5f);
        Assert.True(story.BrickScale.position.y < 0);

        // Waiting for the clock to drop below 1 catches the wrap to the start; the reset restores
        // the brick's scale and position, the tree and EnableAnimation = 0.
        RunUntil(() => story.time < 1);
        Assert.Equal(new[] { true, false, false, false }, Scenes4());
        Assert.Equal(new Vector3(1, 1, 1), story.BrickScale.localScale);
        Assert.Equal(story.BrickRootPosition.position, story.BrickScale.position);
        Assert.True(story.lastTree.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("EnableAnimation"));
        At(3);
        Assert.Equal(1, PlayerPrefs.GetInt("EnableAnimation"));
    }

    [Fact]
    public void NarrationHoldsTheStoryAndHidesThePlayPauseButtons() {
        var holder = Obj("PausePlayHolder");
        Found();
        // The voice clock runs on while the story clock stays near 16 s from voice time 16.1 to
        // 23.9, so the story is held during that narration. By voice time 26 the story has moved
        // about two seconds and the play/pause holder is shown again.
        RunUntil(() => voice.time >= 16.1f);
        Assert.InRange(story.time, 15.9f, 16.1f);
        Assert.False(holder.activeSelf);
        RunUntil(() => voice.time >= 23.9f);
        Assert.InRange(story.time, 15.9f, 16.1f);
        Assert.False(holder.activeSelf);
        RunUntil(() => voice.time >= 26);
        Assert.InRange(story.time, 17.8f, 18.1f);
        Assert.True(holder.activeSelf);
    }

    [Fact]
    public void PauseFreezesTheStoryAndPlayResumesIt() {
        var sound = story.ExtraSound.GetComponent<AudioSource>();
        Found();
        At(5);
        Assert.True(sound.isPlaying);
        // Buttons are invoked by name through Scenes.Buttons rather than by a simulated click.
        Scenes.Buttons["PauseButton"]();
        var (storyAt, voiceAt, walkAt) = (story.time, voice.time, Walk.time);
        Run(1);
        // The tuple comparison proves that the story, the voice and the walk all stay still for a
        // whole second.
        Assert.Equal((storyAt, voiceAt, walkAt), (story.time, voice.time, Walk.time));
        Assert.False(sound.isPlaying);
        // GameObject.Find returns only active objects, so this shows that Pause hid itself and
        // showed Play.
        Assert.True(GameObject.Find("PlayButton") != null && GameObject.Find("PauseButton") == null);

        Scenes.Buttons["PlayButton"]();
        Run(1);
        Assert.True(story.time > storyAt && voice.time > voiceAt && Walk.time > walkAt);
        Assert.True(sound.isPlaying);
        Assert.True(GameObject.Find("PlayButton") == null && GameObject.Find("PauseButton") != null);
    }

    [Fact]
    public void LosingTheMarkerHidesTheStoryAndFindingItStartsOver() {
        Found();
        At(20);
        // Losing the marker hides all four scenes, shows the scanning background and zeroes the
        // clock. Finding it again counts from zero, so one second later the clock reads about 1.
        Lost();
        Engine.Step(Frame);
        Assert.Equal(new[] { false, false, false, false }, Scenes4());
        Assert.True(story.ScanningBg.activeSelf);
        Assert.Equal(0, story.time);
        Found();
        Run(1);
        Assert.InRange(story.time, 0.9f, 1.1f);
        Assert.True(story.scene[0].activeSelf && !story.ScanningBg.activeSelf);
    }

    [Fact]
    public void ScreenshotLandsOnTheCardEscapeQuitsAndBackGoesToIntro() {
        // The expected name is built from today's date, and the file is deleted first so that
        // File.Exists proves this run wrote it.
        var moved = "/mnt/sdcard/1952/Screenshot__1" + DateTime.Now.ToString("__yyyy-MM-dd") + ".png";
        File.Delete(moved);
        Found();
        Run(1);
        Scenes.Buttons["ScreenShotButton"]();
        Engine.Step(Frame);
        Assert.True(File.Exists(moved));

        // Holding Escape for one frame stops the engine, yet the Back button still loads Intro
        // afterwards.
        Engine.Hold(KeyCode.Escape);
        Engine.Step(Frame);
        Assert.False(Engine.Running);
        Scenes.Buttons["BackButton"]();
        Engine.Step(Frame);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
    }
}
