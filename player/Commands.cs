/*
 * The player's typed commands, one a line: tap [Y], hold S, wait S, back, click NAME and show.
 * Y is a screen height in pixels from the bottom (mid-screen by default); S is seconds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>Runs one command; returns what it has to say, or an empty string.</summary>
    public static string Run(string line)
    {
        // Splitting on single spaces and dropping empty entries turns "  tap   300" into ["tap",
        // "300"]; any words after the second are ignored. A blank line gives no words and falls to
        // the empty case below.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        switch (words.Length == 0 ? string.Empty : words[0])
        {
            case "":
                return string.Empty;
            case "tap":
                // "tap" alone presses at half the screen height, and "tap 100" presses 100 pixels
                // up from the bottom. The press lasts Engine.FRAME, and Engine.Step then runs once
                // more after the release.
                Press(Engine.FRAME, arg == null ? Screen.height / 2f : Number(arg));
                Engine.Step();
                return string.Empty;
            case "hold":
                // Hold always presses at mid-height. A bare "hold" lasts 1 s, because Number falls
                // back to "1".
                Press(Number(arg), Screen.height / 2f);
                return string.Empty;
            case "wait":
                // Nothing is pressed during a wait. A bare "wait" also lasts 1 s.
                Engine.Run(Number(arg));
                return string.Empty;
            case "back":
                Input.PressKey(KeyCode.Escape);
                Engine.Step();
                return string.Empty;
            case "click":
                return Click(arg);
            case "show":
                return Show();
            default:
                // Matching is case-sensitive, so "Tap" or any unknown word returns this usage
                // line.
                return "commands: tap [Y], hold S, wait S, back, click NAME, show";
        }
    }

    private static float Number(string text)
    {
        // A missing argument counts as 1. InvariantCulture makes "0.5" parse the same on any
        // locale. Text that is not a number throws from float.Parse, and Run does not catch it.
        return float.Parse(text ?? "1", CultureInfo.InvariantCulture);
    }

    private static void Press(float seconds, float y)
    {
        // The press is always at mid-width. The release happens at wherever the mouse is after the
        // run.
        Input.SetMouse(true, new Vector3(Screen.width / 2f, y));
        Engine.Run(seconds);
        Input.SetMouse(false, Input.mousePosition);
    }

    /// <summary>Clicks a visible button by its object's name, then runs a frame.</summary>
    private static string Click(string name)
    {
        // Only the first object that matches by name, has a Button and is active in the hierarchy
        // is used. Later objects with the same name are never reached.
        foreach (GameObject go in Engine.Objects)
        {
            Button button = go.GetComponent<Button>();
            if (go.name == name && button != null && go.activeInHierarchy)
            {
                // A matching but disabled button ends the search here, even if a later button with
                // the same name is enabled.
                if (!button.interactable)
                {
                    return name + " is not interactable";
                }
                // The listeners that Scenes attached through MakeButton are called directly,
                // without any pointer input. One frame is then stepped.
                button.onClick.Invoke();
                Engine.Step();
                return string.Empty;
            }
        }
        return "no visible button " + name;
    }

    /// <summary>What the screen shows, one line a kind.</summary>
    public static string Show()
    {
        // Texts, buttons, images and dialogs are listed only when active in the hierarchy. Red
        // balls are matched by name whatever their state, and they are listed in Engine.Objects
        // order.
        List<string> texts = new List<string>(), buttons = new List<string>(), images = new List<string>();
        List<string> dialogs = new List<string>(), redBalls = new List<string>();
        string ball = "none";
        foreach (GameObject go in Engine.Objects)
        {
            if (go.activeInHierarchy && go.GetComponent<Text>() != null)
            {
                texts.Add(go.name + " \"" + go.GetComponent<Text>().text + "\"");
            }
            if (go.activeInHierarchy && go.GetComponent<Button>() != null)
            {
                buttons.Add(go.name + (go.GetComponent<Button>().interactable ? string.Empty : " (off)"));
            }
            if (go.activeInHierarchy && go.GetComponent<Image>() != null)
            {
                // The sprite is joined by string concatenation, so a null sprite leaves nothing
                // after the space.
                images.Add(go.name + " " + go.GetComponent<Image>().sprite);
            }
            if (go.activeInHierarchy && go.GetComponent<Dialog>() != null)
            {
                dialogs.Add(go.name);
            }
            if (go.name == "redball")
            {
                // The check uses activeSelf, not activeInHierarchy, so a red ball under an
                // inactive parent still reports its position. A ball at (3.5, 1.25) prints
                // "3.5,1.25".
                redBalls.Add(go.activeSelf ? Format(go.transform.position.x) + "," + Format(go.transform.position.y) : "off");
            }
            if (go.name == "ball")
            {
                Ball b = go.GetComponent<Ball>();
                // The Animator is looked up on the ball first, then on its child "life", which is
                // where Scenes puts it for group 5. If that child is missing, Find returns null
                // and ?. yields null.
                Animator animator = go.GetComponent<Animator>() ?? go.transform.Find("life")?.gameObject.GetComponent<Animator>();
                // If several objects are named "ball", the last one wins. A typical line is "state
                // 2, x -3.5, clip BallRun"; the state part is dropped when there is no Ball
                // component.
                ball = (b == null ? string.Empty : "state " + b.State + ", ") + "x " + Format(go.transform.position.x)
                    + (animator == null ? string.Empty : ", clip " + animator.currentClip);
            }
        }
        // The result always has seven lines. Only dialogs print "none" when empty; the other lists
        // are left blank after the colon.
        return string.Join(Environment.NewLine,
            "scene " + Engine.SceneName + ", time scale " + Format(Time.timeScale),
            "texts: " + string.Join(", ", texts),
            "buttons: " + string.Join(", ", buttons),
            "images: " + string.Join(", ", images),
            "dialogs: " + (dialogs.Count == 0 ? "none" : string.Join(", ", dialogs)),
            "ball: " + ball,
            "red balls (x,y): " + string.Join(" ", redBalls));
    }

    private static string Format(float value)
    {
        // Values are shown with at most two decimals and no trailing zeros, using a "." separator:
        // -3.456 gives "-3.46" and 2 gives "2".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
