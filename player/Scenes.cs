/*
 * The scenes, which the engine would load from its scene files: the Entry scene and one level
 * scene a group (Level0..Level5), built in code with each script of the game where it runs, its
 * fields wired, its buttons joined to their handlers and its animators given their clips.
 * Art is blank: sprites are empty placeholders and nothing is drawn.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every object gets a plain name, and Commands finds buttons, "ball" and "redball" by those names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// There is one level scene per group, which matches the six entries of
    /// Levels.GROUP_FIRST_LEVELS.
    /// </summary>
    private const int GROUPS = 6;
    /// <summary>
    /// This collider radius is used for the ball and red balls of the level scenes. The Entry
    /// colliders keep their default radius.
    /// </summary>
    private const float BALL_RADIUS = 0.115f;

    /// <summary>A clean start: no objects, the scenes registered, "Entry" loaded and run for two frames.</summary>
    public static void StartGame()
    {
        Engine.Reset();
        Engine.RegisterScene("Entry", BuildEntry);
        for (int group = 0; group < GROUPS; group++)
        {
            // A for loop shares one variable across all its iterations. Without this copy, every
            // lambda would see 6 and build "Level6".
            int g = group;
            // Only the builder is registered here; BuildLevel runs when the scene is loaded.
            Engine.RegisterScene("Level" + g, () => BuildLevel(g));
        }
        SceneManager.LoadScene("Entry");
        Engine.Step();
        Engine.Step();
    }

    private static void BuildEntry()
    {
        Entry entry = Make<Entry>("entry");
        entry.mBackgroundAudio = Make<AudioSource>("music");
        // ClickAudio keeps the first instance across scene loads and removes any later one.
        // Reloading Entry therefore does not stack click sounds.
        Make<AudioSource>("click").gameObject.AddComponent<ClickAudio>();
        Make<AudioSource>("levelend").gameObject.AddComponent<LevelEndAudio>();

        // With no parent, the local position (-2, 0.5) is also the world position.
        EntryBall ball = Make<EntryBall>("ball", null, -2f, 0.5f);
        ball.mAnimator = ball.gameObject.AddComponent<Animator>();
        ball.mAnimator.AddClip("Normal");
        ball.mAnimator.AddClip("AfraidStart", 0.3f, "AfraidNormal");
        ball.mAnimator.AddClip("AfraidNormal");
        ball.mAnimator.AddClip("AfraidBack", 0.3f, "Normal");
        ball.gameObject.AddComponent<CircleCollider2D>();
        Make<BallShine>("shine", ball.transform);
        entry.mBallTransform = ball.transform;

        EntryRedBall redBall = Make<EntryRedBall>("redball");
        redBall.gameObject.AddComponent<Rigidbody2D>();
        redBall.gameObject.AddComponent<CircleCollider2D>();
        redBall.mLifeCenterTransform = Make("lifecenter", redBall.transform).transform;
        redBall.mLifeTransform = Make("life", redBall.mLifeCenterTransform).transform;
        redBall.mLifeLight = Make("lifelight", redBall.mLifeTransform);
        // MakePrefab is called only after the red ball's children are attached.
        Engine.MakePrefab(redBall.gameObject);
        entry.mEntryRedBall = redBall.gameObject;

        GameObject world = Make("world");
        world.AddComponent<WorldRotate>();
        Make<Clouds>("clouds", world.transform, 0f, 3f);
        Arrows arrows = Make<Arrows>("arrows", world.transform);
        // The three arrows sit at local x 0, 1 and 2 under "arrows".
        for (int i = 0; i < 3; i++)
        {
            arrows.mLights.Add(Make<SpriteRenderer>("arrow", arrows.transform, i));
        }

        Transform canvas = MakeCanvas();
        MakeButton("pause", canvas, entry.OnClickPause);
        MakeButton("rate", canvas, entry.OnClickRate);
        entry.mResturePurchasesButton = MakeButton("restore", canvas, entry.OnClickResturePurchases).gameObject;
        entry.mRestureOk = MakeText("restoreok", canvas, "PURCHASES RESTORED").gameObject;
        entry.mQuitDialog = MakeQuitDialog(canvas);
        // false leaves out the "menu" button in the Entry scene. Level scenes pass true.
        entry.mPauseDialog = MakePauseDialog(canvas, entry.mBackgroundAudio, entry.mQuitDialog, false);
    }

    /// <summary>A level scene; the group picks LevelN, BallN and RedBallN and adds its extras.</summary>
    private static void BuildLevel(int group)
    {
        Assembly game = typeof(Levels).Assembly;
        // The group number picks all three scripts by name. Group 3, for example, gives Level3,
        // Ball3 and RedBall3, looked up in the assembly that defines Levels.
        Levels level = (Levels)Make("level").AddComponent(game.GetType("Level" + group));

        // Make sets the position before the component is added, so Ball.Awake records (-4, 0) as
        // the place Reset returns to.
        Ball ball = (Ball)Make("ball", null, -4f, 0f).AddComponent(game.GetType("Ball" + group));
        ball.gameObject.AddComponent<Rigidbody2D>();
        ball.gameObject.AddComponent<CircleCollider2D>().radius = BALL_RADIUS;
        // The renderer is registered in mSpriteRenderers so that Ball.UpdateAlpha fades it in and
        // out.
        ball.mSpriteRenderers.Add(ball.gameObject.AddComponent<SpriteRenderer>());
        ball.mMoveAudio = Make<AudioSource>("move", ball.transform);
        Make<BallShine>("shine", ball.transform);
        // Levels resets this ball, fades it and reads its State and x position.
        level.mBall = ball;

        RedBall redBall = (RedBall)Make("redball").AddComponent(game.GetType("RedBall" + group));
        redBall.gameObject.AddComponent<CircleCollider2D>().radius = BALL_RADIUS;
        redBall.mSpriteRenderers.Add(redBall.gameObject.AddComponent<SpriteRenderer>());
        Make<RedBallReflection>("reflection", redBall.transform).mFixedY = -0.6f;
        // This object is the template that Levels.LoadLevel instantiates once for each red ball it
        // needs.
        level.mRedBall = redBall.gameObject;

        GameObject world = Make("world");
        world.AddComponent<WorldMove>().mBallTransform = ball.transform;
        Make<Clouds>("clouds", world.transform, 0f, 3f);

        Transform canvas = MakeCanvas();
        Control control = canvas.gameObject.AddComponent<Control>();
        control.mLevels = level;
        control.mLoopAudio = Make<AudioSource>("music");
        control.mLevelText = MakeText("level", canvas);
        control.mLeftRedBallsText = MakeText("left", canvas);
        control.mSkipCountText = MakeText("skips", canvas);
        // The face text is a child of the face, so it hides whenever Levels deactivates the face
        // after FACE_TIME.
        level.mFace = Make("face", canvas);
        control.mFaceLevelText = MakeText("facetext", level.mFace.transform);
        MakeButton("pause", canvas, control.OnClickPause);
        control.mNextButton = MakeButton("next", canvas, control.OnClickNextLevel);
        control.mPrevButton = MakeButton("prev", canvas, control.OnClickPrevLevel);
        control.mSkipButton = MakeButton("skip", canvas, control.OnClickSkip);
        MakeButton("share", canvas, control.OnClickShare);
        control.mRemoveAdsButton = MakeButton("removeads", canvas, control.OnClickRemoveAds);
        control.mQuitDialog = MakeQuitDialog(canvas);
        control.mPauseDialog = MakePauseDialog(canvas, control.mLoopAudio, control.mQuitDialog, true);
        control.mSkipDialog = MakeSkipDialog(canvas, level);

        // Each type test is separate and adds one group's extras on top of the common layout.
        if (ball is Ball2 ball2)
        {
            ball2.mAnimator = ball.gameObject.AddComponent<Animator>();
            ball2.mAnimator.AddClip("BallStop");
            ball2.mAnimator.AddClip("BallBeforeRun", 0.2f, "BallRun");
            ball2.mAnimator.AddClip("BallBeforeStop", 0.2f, "BallStop");
        }
        if (ball is Ball3 ball3)
        {
            ball3.mReflectionMeshRenderer = Make<MeshRenderer>("reflection", ball.transform, 0f, -0.6f);
            ball3.mReflectionMeshRenderer.gameObject.AddComponent<MeshRendererSortingLayer>().mSortingLayer = "Reflection";
            RandomStarFly stars = Make<RandomStarFly>("starfly", world.transform);
            stars.mSunTrasform = Make("sun", world.transform, 3f, 4f).transform;
            stars.mParentTransform = world.transform;
            // The star has no parent and becomes a prefab handed to RandomStarFly.
            StarFly star = Make<StarFly>("star");
            star.mTrailRenderer = star.gameObject.AddComponent<TrailRenderer>();
            Engine.MakePrefab(star.gameObject);
            stars.mStarFly = star.gameObject;
        }
        if (level is Level4 level4)
        {
            level4.mGroundLight = Make("groundlight", world.transform);
            // The ground light starts inactive.
            level4.mGroundLight.SetActive(false);
            level4.mRedBallShineLookAtTransform = Make("shinetarget", world.transform, 0f, 6f).transform;
            ((RedBall4)redBall).mLookAtPoint = Make<LookAtToPoint>("shine", redBall.transform);
        }
        if (ball is Ball5 ball5)
        {
            // Both scripts come from the same group number, so a Ball5 is paired with a Level5.
            ball5.mLevel = (Level5)level;
            Level5BallLife life = Make<Level5BallLife>("life", ball.transform);
            life.mBall = ball5;
            // The Animator goes on the "life" child rather than the ball, which is why
            // Commands.Show also looks under "life".
            ball5.mAnimator = life.gameObject.AddComponent<Animator>();
            ball5.mAnimator.AddClip("BallIdle");
            ball5.mAnimator.AddClip("BallStart", 0.3f, null, "OnEndStartAnimation");
            ball5.mAnimator.AddClip("BallStopSmall", 0.3f, null, "OnEndStopSmallAnimation");
            ball5.mAnimator.AddClip("BallStop", 0.3f, null, "OnEndStopAnimation");
            ball5.mAnimator.AddClip("BallCompleted", 1f, null, "OnEndCompletedAnimation");
            Level5BallStar stars = Make<Level5BallStar>("stars", ball.transform);
            stars.mStars = new List<GameObject>();
            // Four stars are made, each under its own "rotator", at local (0, 0.8). All start
            // hidden.
            for (int i = 0; i < 4; i++)
            {
                GameObject star = Make("star", Make("rotator", stars.transform).transform, 0f, 0.8f);
                star.SetActive(false);
                stars.mStars.Add(star);
            }

            // Group 5 adds a RedBall5, so this cast matches the type added above.
            RedBall5 redBall5 = (RedBall5)redBall;
            redBall5.mLifeCenterTransform = Make("lifecenter", redBall.transform).transform;
            redBall5.mLifeTransform = Make("life", redBall5.mLifeCenterTransform).transform;
            redBall5.mLifeLight = Make("lifelight", redBall5.mLifeTransform);
        }
        // The prefab is made last, after any Level4 or group 5 children are attached to the red
        // ball.
        Engine.MakePrefab(redBall.gameObject);
    }

    private static Dialog MakeQuitDialog(Transform canvas)
    {
        Dialog dialog = Make<Dialog>("quitdialog", canvas);
        MakeText("title", dialog.transform, "QUIT?");
        MakeButton("exit", dialog.transform, dialog.OnClickExit);
        // Hide runs whatever onQuit was passed to Dialog.Show.
        MakeButton("stay", dialog.transform, dialog.Hide);
        // Dialogs are built inactive until Dialog.Show activates them, so Commands.Show lists none
        // of them at first.
        dialog.gameObject.SetActive(false);
        return dialog;
    }

    private static Dialog MakePauseDialog(Transform canvas, AudioSource music, Dialog quitDialog, bool withMenu)
    {
        Dialog dialog = Make<Dialog>("pausedialog", canvas);
        PauseDialog pause = dialog.gameObject.AddComponent<PauseDialog>();
        pause.mBackgroundAudio = music;
        pause.mQuitDialog = quitDialog;
        // Only the names are set. The art is blank, so these sprites draw nothing.
        pause.mSprites = new List<Sprite>();
        foreach (string name in new[] { "sound_on", "sound_off", "music_on", "music_off" })
        {
            pause.mSprites.Add(new Sprite { name = name });
        }
        // The sound and music buttons also carry an Image, so "show" lists them under images with
        // their sprite.
        pause.mSoundImage = MakeButton("sound", dialog.transform, pause.OnClickSound).gameObject.AddComponent<Image>();
        pause.mMusicImage = MakeButton("music", dialog.transform, pause.OnClickMusic).gameObject.AddComponent<Image>();
        if (withMenu)
        {
            MakeButton("menu", dialog.transform, pause.OnClickBack);
        }
        MakeButton("quit", dialog.transform, pause.OnClickQuit);
        MakeButton("resume", dialog.transform, dialog.Hide);
        dialog.gameObject.SetActive(false);
        return dialog;
    }

    private static Dialog MakeSkipDialog(Transform canvas, Levels level)
    {
        Dialog dialog = Make<Dialog>("skipdialog", canvas);
        SkipDialog skip = dialog.gameObject.AddComponent<SkipDialog>();
        skip.mLevels = level;
        skip.mYouHaveText = MakeText("youhave", dialog.transform);
        // The label is a child of the unlock button.
        skip.mButtonText = MakeText("buttontext", MakeButton("unlock", dialog.transform, skip.OnClickButton).transform);
        MakeButton("cancel", dialog.transform, dialog.Hide);
        dialog.gameObject.SetActive(false);
        return dialog;
    }

    private static Transform MakeCanvas()
    {
        GameObject canvas = new GameObject("canvas", typeof(RectTransform));
        canvas.AddComponent<CanvasResizer>();
        return canvas.transform;
    }

    private static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition, so x and y are relative to the parent. With a
        // null parent they are world coordinates.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    private static T Make<T>(string name, Transform parent = null, float x = 0f, float y = 0f) where T : Component
    {
        // The position is already set when the component's Awake runs.
        return Make(name, parent, x, y).AddComponent<T>();
    }

    private static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        Button button = Make<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    private static Text MakeText(string name, Transform parent, string text = "")
    {
        Text t = Make<Text>(name, parent);
        t.text = text;
        return t;
    }
}
