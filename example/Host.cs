/*
 * Builds every scene and prefab of the game from code and drives it from text commands. Start sets
 * the screen size and a scene-load hook, then registers the Splash, Title, Opening, Ending and
 * SelectScene builders plus the stage prefabs and scenes, and loads the requested scene. Command
 * parses one line and dispatches to Tap, Look, Engine.Wait or Engine.Pause. Tap and Look locate
 * objects through FindActive, which accepts a plain name, a slash path, or a path followed by a
 * 1-based index. The Obj, Add, Img, Btn, Txt and Popup helpers each create one object and build
 * every hierarchy in this partial class.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The engine host's part: registers the scenes and prefabs it builds, loads the first scene, and
/// carries out the commands tap, wait, look, pause and resume. Tests use the same scenes.
/// </summary>
public static partial class Host
{
    public static void Start(string scene)
    {
        // The screen size is set before the first scene is loaded.
        Screen.width = 1080;
        Screen.height = 1920;
        // The hook prints "scene " followed by the scene's name.
        Engine.SceneLoaded = name => Console.WriteLine("scene " + name);
        Engine.RegisterScene("Splash", BuildSplash);
        Engine.RegisterScene("Title", BuildTitle);
        // Opening and Ending share one builder, so both scenes get the same objects and the same
        // text.
        Engine.RegisterScene("Opening", BuildOpeningOrEnding);
        Engine.RegisterScene("Ending", BuildOpeningOrEnding);
        Engine.RegisterScene("SelectScene", BuildSelectScene);
        RegisterStages();
        Engine.LoadScene(scene);
    }

    public static void Command(string line)
    {
        // A split limit of 2 keeps everything after the first space as the argument: "tap BtnStage
        // 3" gives the command "tap" and the argument "BtnStage 3". A blank line gives an empty
        // command, which the empty case ignores.
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap": Tap(arg); break;
            // The invariant culture makes "0.5" parse the same under any locale; a non-number
            // throws, and Program.Main prints the exception's message.
            case "wait": Engine.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "look": Look(arg); break;
            case "pause": Engine.Pause(true); break;
            case "resume": Engine.Pause(false); break;
            case "": break;
            default: Console.WriteLine("commands: tap NAME_OR_PATH [N], wait SECONDS, look NAME_OR_PATH, pause, resume"); break;
        }
    }

    // "NAME_OR_PATH N" taps the N-th active object of that name (the stage buttons share one).
    public static void Tap(string target)
    {
        GameObject go = FindActive(target);
        // A missing target throws, unlike Look, which only prints.
        if (go == null) throw new ArgumentException("no active object " + target);
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        Image image = go.GetComponent<Image>();
        // A hidden image catches no tap, as on the device.
        if (image != null && !image.enabled) Console.WriteLine(target + " is hidden");
        else if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
        else if (toggle != null && toggle.enabled) toggle.isOn = !toggle.isOn;
        else Console.WriteLine(target + " does not answer a tap");
        // Runs after every outcome, including the hidden and unanswered cases.
        Engine.RunUntilIdle();
    }

    public static GameObject FindActive(string target)
    {
        string[] parts = target.Split(' ');
        // Only exactly two words with a numeric second word take the indexed route. "BtnStage 0",
        // or an index past the last match, gives null through ElementAtOrDefault. Any other input
        // goes to GameObject.Find unchanged.
        if (parts.Length == 2 && int.TryParse(parts[1], out int n))
        {
            string[] path = parts[0].Split('/');
            // Every Transform is tested against the path, so "Window/BtnClose 2" returns the
            // second BtnClose whose parent is named Window; ancestors above the path are not
            // checked.
            return UnityEngine.Object.FindObjectsOfType<Transform>()
                .Where(t => PathEndsAt(t, path))
                .Select(t => t.gameObject).ElementAtOrDefault(n - 1);
        }
        return GameObject.Find(target);
    }

    static bool PathEndsAt(Transform t, string[] path)
    {
        // Walks up from t while stepping back through the path; a path longer than the object's
        // ancestry reaches a null parent and fails.
        for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.gameObject.name != path[i]) return false;
        return true;
    }

    public static void Look(string target)
    {
        GameObject go = FindActive(target);
        if (go == null) Console.WriteLine("no active object " + target);
        else Look(go.transform, "");
    }

    static void Look(Transform t, string indent)
    {
        string line = indent + t.gameObject.name;
        Image img = t.GetComponent<Image>();
        if (img != null && img.enabled && img.sprite != null) line += " [" + img.sprite.name + "]";
        Text txt = t.GetComponent<Text>();
        // Newlines are escaped so that each object prints on one line.
        if (txt != null) line += " \"" + txt.text.Replace("\n", "\\n") + "\"";
        Console.WriteLine(line);
        // Inactive children and everything under them are left out; each level adds two spaces of
        // indent.
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) Look(child, indent + "  ");
    }

    //========================================
    // Helpers: about one line an object
    //========================================
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays is false, so the new object keeps its local transform relative to the
        // parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // Activity is set after parenting; an inactive object hides its whole subtree.
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Image Img(string name, GameObject parent, string sprite = null, bool active = true)
    {
        Image img = Add<Image>(name, parent, active);
        if (sprite != null) img.sprite = Sprite(sprite);
        return img;
    }

    public static Button Btn(string name, GameObject parent, UnityAction onClick, string sprite = null, bool active = true)
    {
        // The Button sits on the same object as its Image, so Tap's hidden-image check also blocks
        // buttons whose image is disabled. A null onClick leaves the button without a listener.
        Button btn = Img(name, parent, sprite, active).gameObject.AddComponent<Button>();
        if (onClick != null) btn.onClick.AddListener(onClick);
        return btn;
    }

    public static Text Txt(string name, GameObject parent, string text = "")
    {
        Text txt = Add<Text>(name, parent);
        txt.text = text;
        return txt;
    }

    public static Sprite Sprite(string name) { return Resources.Load<Sprite>("Textures/Game/" + name); }

    // A pop-up window and its mask, hidden until PopupPlay; the window's scale tween reports its end.
    public static PopupMgr Popup(string name, GameObject parent)
    {
        PopupMgr popup = Add<PopupMgr>(name, parent);
        popup.gMask = Img("Mask", popup.gameObject, null, false).gameObject;
        popup.gWindow = Obj("Window", popup.gameObject, false);
        uTools.TweenScale scale = popup.gWindow.AddComponent<uTools.TweenScale>();
        scale.from = new Vector3(0, 0, 0);
        scale.duration = 0.3f;
        scale.onFinished.AddListener(popup.PopupTweenEnd);
        // Body is where callers put popup content, as BuildCanvasUI does by finding it again by
        // name.
        Obj("Body", popup.gWindow);
        Btn("BtnClose", popup.gWindow, popup.OnCloseButton);
        return popup;
    }

    static NendAdMgr NendAd()
    {
        NendAdMgr nend = Add<NendAdMgr>("NendAdMgr");
        // The banner component goes on the same object as NendAdMgr and is stored in its field.
        nend.nendAdBanner = nend.gameObject.AddComponent<NendUnityPlugin.AD.NendAdBanner>();
        return nend;
    }
}
