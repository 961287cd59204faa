using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Does the engine's part, and no more: registers the scenes, loads the main menu, and runs frames
/// and feeds input on typed commands, one a line (README.md lists them).
/// </summary>
public class Host
{
    /// <summary>
    /// 1/32 s, so that times add up exactly.
    /// </summary>
    public const float frame = 1f / 32;

    public bool quit { get; private set; }
    public int scene { get; private set; }

    /// <summary>
    /// Order matters: the scene list and the sceneLoaded handler are set before LoadScene(0), so
    /// the main menu's load is printed and recorded in scene like every later one.
    /// </summary>
    public Host()
    {
        Engine.Reset();
        // 1/32 is exact in binary, so 32 frames add up to exactly one second with no drift.
        Time.deltaTime = frame;
        SceneManager.sceneBuilders.AddRange(Scenes.builders);
        SceneManager.sceneLoaded += (loaded, mode) => Console.WriteLine("Scene " + (scene = loaded.buildIndex) + " loaded");
        Application.quitting += () => quit = true;
        SceneManager.LoadScene(0);
        Engine.Step();
    }

    /// <summary>
    /// Runs one command; false, with the error printed, where it fails.
    /// </summary>
    public bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A blank line splits to no words, so FirstOrDefault gives null and the line does
            // nothing but succeed.
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    // Frames are rounded to the nearest count: "wait 0.1" is 3.2, so 3 frames;
                    // "wait 0.3" is 9.6, so 10; "wait 1" is 32. Zero or negative times run none,
                    // and the loop stops early once the game quits.
                    for (int frames = (int)Math.Round(Number(words[1]) / frame); frames > 0 && !quit; frames--)
                        Engine.Step();
                    break;
                case "axis":
                    CrossPlatformInputManager.SetAxis(words[1], Number(words[2]));
                    break;
                case "button":
                    CrossPlatformInputManager.SetButtonDown(words[1]);
                    break;
                case "key":
                    // The key is given by its KeyCode member name, matched case-sensitively.
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
                    break;
                case "click":
                    Input.PressMouseButton(0);
                    break;
                case "move":
                    Named(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]));
                    break;
                case "touch":
                case "leave":
                    // "touch" and "leave" share this path; the command word chooses start or stop.
                    Contact(Named(words[1]).GetComponent<Collider>(), words[0] == "touch");
                    break;
                case "call":
                    Call(words[1], words[2], words.Skip(3).ToArray());
                    break;
                case "slide":
                    Named(words[1]).GetComponent<Slider>().value = Number(words[2]);
                    break;
                case "show":
                    // With a name, that object and all its descendants, active or not; without
                    // one, every active object that has a Text, Slider or Button.
                    IEnumerable<GameObject> shown = words.Length > 1
                        ? Named(words[1]).GetComponentsInChildren<Transform>().Select(t => t.gameObject)
                        : Engine.objects.Where(o => o.activeInHierarchy && HasUI(o));
                    foreach (GameObject o in shown)
                        Console.WriteLine(Describe(o));
                    break;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
            return true;
        }
        catch (Exception e)
        {
            // Invoke wraps an exception thrown by the called method in a
            // TargetInvocationException, so the inner one holds the real message. A missing word
            // fails as an index error and lands here too.
            Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            return false;
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same on any machine locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Throws rather than giving null, so a mistyped name fails the command with a message.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);

    // The player's collider starts or stops touching another: both sides hear of it, as in Unity.
    static void Contact(Collider other, bool touching)
    {
        Collider player = Named("Player").GetComponent<Collider>();
        string message = other.isTrigger ? (touching ? "OnTriggerEnter" : "OnTriggerExit") : (touching ? "OnCollisionEnter" : "OnCollisionExit");
        player.gameObject.SendMessage(message, other.isTrigger ? other : new Collision(other));
        other.gameObject.SendMessage(message, other.isTrigger ? player : new Collision(player));
    }

    // As a UI button's listener: the first public method of that name whose parameters take the
    // arguments, optional ones left out.
    static void Call(string typeName, string methodName, string[] args)
    {
        // The name is looked up in the assembly that holds PlaySessionManager, and must include
        // any namespace.
        Type type = typeof(PlaySessionManager).Assembly.GetType(typeName) ?? throw new ArgumentException("unknown type " + typeName);
        UnityEngine.Object target = UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no " + typeName + " in the scene");
        // Overloads are tried in the order GetMethods gives; the first that fits is invoked, and
        // arguments that fail to parse move on to the next.
        foreach (MethodInfo method in type.GetMethods().Where(m => m.Name == methodName))
        {
            ParameterInfo[] parameters = method.GetParameters();
            // Skips a method when there are more arguments than parameters, or when a parameter
            // left over is not optional.
            if (args.Length > parameters.Length || parameters.Skip(args.Length).Any(p => !p.IsOptional))
                continue;
            object[] values;
            try
            {
                values = parameters.Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            }
            catch (Exception)
            {
                continue;
            }
            method.Invoke(target, values);
            return;
        }
        throw new ArgumentException("no " + typeName + "." + methodName + " takes " + string.Join(" ", args));
    }

    /// <summary>
    /// Enums parse by member name, for example "FUEL"; other types parse in invariant culture.
    /// </summary>
    static object Parse(string text, Type type) => type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    static bool HasUI(GameObject o) => o.GetComponent<Text>() != null || o.GetComponent<Slider>() != null || o.GetComponent<Button>() != null;

    static string Describe(GameObject o)
    {
        List<string> parts = new List<string> { o.activeInHierarchy ? "active" : "inactive" };
        // UI objects are described by their text, value or state, not their position.
        if (!HasUI(o))
            parts.Add("position " + o.transform.position);
        Rigidbody body = o.GetComponent<Rigidbody>();
        if (body != null)
            parts.Add("velocity " + body.velocity + ", gravity " + (body.useGravity ? "on" : "off"));
        Animator animator = o.GetComponent<Animator>();
        if (animator != null)
            parts.AddRange(animator.bools.Select(b => b.Key + " " + b.Value));
        Text text = o.GetComponent<Text>();
        if (text != null)
            parts.Add("text \"" + text.text + "\"");
        Slider slider = o.GetComponent<Slider>();
        if (slider != null)
            parts.Add("value " + slider.value.ToString(CultureInfo.InvariantCulture));
        Button button = o.GetComponent<Button>();
        if (button != null)
            parts.Add("interactable " + button.interactable);
        return o.name + ": " + string.Join(", ", parts);
    }
}
