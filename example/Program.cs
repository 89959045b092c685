// The start: does the host's part. It registers the scenes it builds in code, loads the menu,
// plays frames and reads a player's commands from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static void Main()
    {
        // The boot output is captured and written before the first command is read.
        Console.Write(Capture(Boot));
        string line;
        // The loop ends when Engine.quit is set or input ends, at which point ReadLine returns
        // null.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped without an echo.
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            Console.Write(Do(line));
        }
    }

    /// <summary>A new launch: the scenes registered, the menu loaded and one frame played.</summary>
    public static void Boot()
    {
        Engine.Reset();
        Engine.AddScene(0, "Menu", MenuScene.Build);
        // Build indices 1 to 3 are named Level1 to Level3 and all use GameplayScene.Build, so they
        // produce the same scene.
        for (int i = 1; i <= 3; i++) Engine.AddScene(i, "Level" + i, GameplayScene.Build);
        SceneManager.LoadScene(0);
        // The requested load takes effect at the end of the first frame, so the second frame is
        // the first played on the loaded menu.
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>Runs one command and returns what it wrote.</summary>
    public static string Do(string line) => Capture(() => Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)));

    /// <summary>
    /// The finally restores the console even if the action throws. The exception still propagates,
    /// and whatever was written before it is lost because the return is never reached.
    /// </summary>
    static string Capture(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static void Run(string[] words)
    {
        // The or-pattern tests words[0] against all three words. A plain "show" with no name is
        // not named and falls through to the whole-scene listing.
        bool named = words.Length > 1 && words[0] is "click" or "call" or "show";
        // GameObject.Find returns only active objects, hence the message.
        var target = named ? GameObject.Find(words[1]) : null;
        if (named && target == null)
        {
            Console.WriteLine("no active object " + words[1]);
            return;
        }
        switch (words[0])
        {
            case "click":
                var button = target.GetComponent<Button>();
                // A frame is played whether or not the button answered.
                if (button == null || !Engine.Click(button)) Console.WriteLine(words[1] + " does not answer");
                Engine.Frame();
                break;
            case "key":
                // The do-while always holds the key for at least one frame. If Step were 0.1, "key
                // W 0.3" would hold for three frames, and the 0.001 margin keeps a float sum such
                // as 0.2999 from adding a fourth. One more frame without Hold follows.
                float seconds = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0, held = 0;
                do
                {
                    // An unknown key name makes Enum.Parse throw, and nothing in Run catches it.
                    Engine.Hold(Enum.Parse<KeyCode>(words[1]));
                    Engine.Frame();
                } while ((held += Engine.Step) < seconds - 0.001f);
                Engine.Frame();
                break;
            case "wait":
                // Invariant culture parses "0.5" the same way in every locale.
                Engine.Play(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "call":
                Call(target, words[2], words.Length > 3 ? words[3] : null);
                Engine.Frame();
                break;
            // The guarded case is tested first, so a "show" with a name prints fields and never
            // reaches the plain case.
            case "show" when words.Length > 1:
                ShowFields(target);
                break;
            case "show":
                foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects()) Show(root.transform, 0);
                break;
            case "offline" or "online":
                Application.internetReachability = words[0] == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                Engine.Frame();
                break;
            case "coins":
                // The number is added to the static count, so a negative number subtracts.
                ScoreScript.coins += int.Parse(words[1]);
                Engine.Frame();
                break;
            case "prefs":
                foreach (var pref in Engine.Prefs) Console.WriteLine($"{pref.Key} = {pref.Value}");
                break;
            default:
                Console.WriteLine("commands: click NAME, key NAME [SECONDS], wait SECONDS, call NAME METHOD [ARG], show [NAME], offline, online, coins N, prefs");
                break;
        }
    }

    /// <summary>A public method of a component on the object, as a kit's script or a scene event calls it.</summary>
    static void Call(GameObject target, string name, string argument)
    {
        // Only methods with exactly this many parameters match: none, or one when an argument was
        // given.
        int count = argument == null ? 0 : 1;
        // The first component with a matching public method wins, and later components are never
        // tried. Among overloads with the same count, FirstOrDefault takes the first one returned.
        foreach (var component in target.GetComponents<MonoBehaviour>())
        {
            var method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
            if (method == null) continue;
            var parameter = count == 0 ? null : method.GetParameters()[0].ParameterType;
            // A Transform or GameObject parameter is looked up by name. Anything else goes through
            // Convert.ChangeType, so "2.5" becomes a float and "3" an int. Conversion errors are
            // outside the try and propagate.
            object value = parameter == null ? null
                : parameter == typeof(Transform) ? GameObject.Find(argument).transform
                : parameter == typeof(GameObject) ? GameObject.Find(argument)
                : Convert.ChangeType(argument, parameter, CultureInfo.InvariantCulture);
            // Invoke wraps a thrown exception in TargetInvocationException. The catch prints the
            // inner exception's type and message, and the loop goes on.
            try { method.Invoke(component, count == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}"); }
            return;
        }
        Console.WriteLine($"no method {name} on {target.name}");
    }

    static void Show(Transform transform, int depth)
    {
        var go = transform.gameObject;
        // An inactive object is skipped along with its whole subtree.
        if (!go.activeSelf) return;
        var line = new string(' ', 2 * depth) + go.name;
        if (go.GetComponent<Text>() is Text text) line += $" \"{text.text}\"";
        if (go.GetComponent<Button>() is Button button && !button.interactable) line += " [not interactable]";
        if (go.GetComponent<Slider>() is Slider slider) line += $" value {slider.value:0.##}";
        if (go.GetComponent<Scrollbar>() is Scrollbar scrollbar) line += $" value {scrollbar.value:0.##}";
        if (go.GetComponent<Image>() is Image image)
        {
            // Fill is printed only when it is not 1, and colour only when it is not white, so
            // default values stay out of the listing.
            if (image.fillAmount != 1) line += $" fill {image.fillAmount:0.##}";
            if (!image.color.Equals(Color.white)) line += $" colour {image.color}";
        }
        Console.WriteLine(line);
        foreach (Transform child in transform) Show(child, depth + 1);
    }

    static void ShowFields(GameObject target)
    {
        var t = target.transform;
        Console.WriteLine($"position {t.position} rotation {t.rotation} scale {t.localScale}");
        // Transform is left out because its values are printed above. Only public instance fields
        // of value type, string or Material are listed, so properties such as fillAmount and value
        // never appear here.
        foreach (var component in target.GetComponents<Component>().Where(c => c is not Transform))
            foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.FieldType.IsValueType || field.FieldType == typeof(string) || field.FieldType == typeof(Material))
                    Console.WriteLine($"{component.GetType().Name}.{field.Name} = {field.GetValue(component)}");
    }
}

/// <summary>Small helpers that make a scene's objects, as an editor would.</summary>
static class Make
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true) =>
        Place(new GameObject(name), parent, active);

    /// <summary>A UI object, which carries a RectTransform.</summary>
    public static GameObject Ui(string name, GameObject parent = null, bool active = true) =>
        Place(new GameObject(name, typeof(RectTransform)), parent, active);

    static GameObject Place(GameObject go, GameObject parent, bool active)
    {
        // The null check goes through UnityEngine.Object's bool conversion, and a missing parent
        // leaves the object at the root.
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    public static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Ui(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button whose onClick runs the given calls, wired as in the inspector.</summary>
    public static Button Button(string name, GameObject parent, params UnityAction[] calls)
    {
        // Buttons always start active; callers that want them hidden turn them off afterwards.
        var button = Ui(name, parent).AddComponent<Button>();
        button.onClick = Event(calls);
        return button;
    }

    public static UnityEvent Event(params UnityAction[] calls)
    {
        var e = new UnityEvent();
        // Listeners are added in the given order, and UnityEvent.Invoke calls them in that order.
        foreach (var call in calls) e.AddListener(call);
        return e;
    }

    /// <summary>No sound files here: a clip is a blank placeholder with a name.</summary>
    public static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// z defaults to 0 for flat UI positions.
    /// </summary>
    public static Vector3 At(float x, float y, float z = 0) => new Vector3(x, y, z);
}
