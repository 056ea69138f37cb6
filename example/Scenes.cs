// The host's part: builds the three scenes the scripts name (Splash, Intro, main2) from the
// project's classes, as the engine would from its scene files, and wires their buttons.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Velbenix;
using Vuforia;

public static class Scenes {
    /// <summary>What a tap on each button of the running scene calls.</summary>
    public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();

    public static void Register() {
        // Splash is one object with a Splash component and no buttons.
        Engine.AddScene("Splash", () => Make("Splash").AddComponent<Splash>());
        Engine.AddScene("Intro", Intro);
        Engine.AddScene("main2", Main2);
    }

    /// <summary>
    /// The parent is set before SetActive, so activeInHierarchy already counts the parent.
    /// Components added later to an active object are woken by AddComponent. Those on an inactive
    /// object wait until it is set active.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true) {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each named clip starts stopped, at time 0 and speed 1.
    /// </summary>
    static Animation Clips(GameObject go, params string[] names) {
        var anim = go.AddComponent<Animation>();
        foreach (var name in names) anim.AddClip(name);
        return anim;
    }

    /// <summary>
    /// The Renderer carries one material of colour (1, 1, 1, 1), which FadeMaterials and similar
    /// components can change.
    /// </summary>
    static GameObject Painted(string name, GameObject parent) {
        var go = Make(name, parent);
        go.AddComponent<Renderer>();
        return go;
    }

    static void Intro() {
        // Clearing the map drops the previous scene's buttons, so a tap cannot reach a handler
        // left over from a destroyed scene.
        Buttons.Clear();
        var canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        // global:: is needed because inside this class, Intro names the builder method, not the
        // Intro component type.
        var intro = Make("Intro").AddComponent<global::Intro>();
        intro.StartButton = Make("StartButton", canvas);
        // LoadingButton starts hidden, so a "tap LoadingButton" would report that it is not on the
        // screen.
        intro.LoadingButton = Make("LoadingButton", canvas, false);
        // A tap calls StartScan directly, as the button's click would.
        Buttons["StartButton"] = intro.StartScan;
    }

    public static void Main2() {
        Buttons.Clear();
        Make("ARCamera").AddComponent<Camera>();
        // The TrackableBehaviour and its DetectionHandler share this object, because the handler
        // finds the tracker with GetComponent on its own object.
        var target = Make("ImageTarget");
        target.AddComponent<TrackableBehaviour>();
        target.AddComponent<DetectionHandler>();

        // AnimationManagerV2, Voice21, Capture and LevelManagerV2 share one object.
        var manager = Make("ARManager");
        var story = manager.AddComponent<AnimationManagerV2>();
        manager.AddComponent<Voice21>();
        var capture = manager.AddComponent<Capture>();
        manager.AddComponent<LevelManagerV2>();

        var canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        story.ScanningBg = Make("ScanningBg", canvas);
        story.screenShotButton = Make("ScreenShotButton", canvas);
        story.pausePlayHolder = Make("PausePlayHolder", canvas);
        story.playButton = Make("PlayButton", story.pausePlayHolder);
        story.pauseButton = Make("PauseButton", story.pausePlayHolder);
        var debug = Make("DebugText", canvas);
        debug.AddComponent<Text>();
        debug.AddComponent<DebugScript>();
        // The back button has its own canvas, so Capture is given the main canvas and this one as
        // two separate things to hide.
        var backCanvas = Make("BackButtonCanvas");
        backCanvas.AddComponent<Canvas>();
        story.backButton = Make("BackButton", backCanvas);
        capture.HideCanvasElements = canvas;
        capture.HideBackButtonCanvas = backCanvas;

        // The four scene roots are top-level and active, each holding the objects of one stage of
        // the story.
        story.scene = new GameObject[4];
        for (int i = 0; i < 4; i++) story.scene[i] = Make("scene[" + i + "]");
        Clips(story.scene[0], "animation1");
        story._21TextAnimation = Make("_21TextAnimation", story.scene[0]);
        Clips(story._21TextAnimation, "animationC", "animationH");
        story.TextCurPos = Make("TextCurPos", story._21TextAnimation).transform;
        story.TextOriginalPos = Make("TextOriginalPos", story.scene[0]).transform;
        var walker = Make("AnimationPlayV2", story.scene[0]);
        var walk = walker.AddComponent<AnimationPlayV2>();
        // The walker's anim field points at the Animation added to its own object, which has a
        // single clip, "animation".
        walk.anim = Clips(walker, "animation");

        story.bulletPos = new Transform[5];
        for (int i = 0; i < 5; i++) story.bulletPos[i] = Make("bulletPos[" + i + "]", story.scene[1]).transform;
        // The prefab is not in Engine.objects. Find cannot see it, Step never ticks it, and Load
        // does not destroy it. Only its Instantiated copies run.
        story.bulletSpark = Engine.Prefab("bulletSpark");
        story.bulletSpark.AddComponent<SelfDestroy>();
        // Car is made inactive, so its components get no Awake until it is set active.
        story.Car = Make("Car", story.scene[1], false);

        story.roadText = Painted("roadText", story.scene[2]);
        story.roadText.AddComponent<FadeMaterials>();
        story.man1 = Painted("man1", story.scene[2]);
        story.man2 = Painted("man2", story.scene[2]);
        story.man3 = Painted("man3", story.scene[2]);
        story.man4 = Painted("man4", story.scene[2]);
        // women1, like ModifiedMinar and lastTree, has no Renderer, unlike the Painted figures
        // beside it.
        story.women1 = Make("women1", story.scene[2]);
        story.women2 = Painted("women2", story.scene[2]);
        story.ModifiedMinar = Make("ModifiedMinar", story.scene[2]);

        story.RoadTextS4 = Painted("RoadTextS4", story.scene[3]);
        story.RoadTextS4.AddComponent<FadeMaterials>();
        story.lastTree = Make("lastTree", story.scene[3]);
        story.BrickScale = Make("BrickScale", story.scene[3]).transform;
        story.BrickRootPosition = Make("BrickRootPosition", story.scene[3]).transform;
        story.BrickFakePosition = Make("BrickFakePosition", story.scene[3]).transform;
        // BrickFakePosition is the only transform here moved off the origin, to (0, -1, 0).
        story.BrickFakePosition.position = new Vector3(0, -1, 0);
        story.DLight = Make("DLight", story.scene[3]);
        story.DLight.AddComponent<Light>();
        story.ExtraSound = Make("ExtraSound");
        story.ExtraSound.AddComponent<AudioSource>();

        Buttons["ScreenShotButton"] = capture.captureScreenshot;
        // The pause and play buttons both call playPauseButton.
        Buttons["PauseButton"] = story.playPauseButton;
        Buttons["PlayButton"] = story.playPauseButton;
        Buttons["BackButton"] = story.backButtonFunc;
    }
}
