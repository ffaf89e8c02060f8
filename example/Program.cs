// The example host: Unity's part, and no more. It builds the scenes (Scenes.cs), loads the menu,
// and turns typed commands, one a line, into the clicks, joystick events, collisions and frames the
// engine would deliver.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public const float FrameLength = 0.02f;
    static string scene;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("MenuScene");
        Step();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Run(line);
        if (Engine.quit)
            Console.WriteLine("Application.Quit: the game has ended");
    }

    // One frame; a new active scene is named.
    public static void Step()
    {
        Engine.Frame(FrameLength);
        if (SceneManager.GetActiveScene().name != scene)
            Console.WriteLine("scene: " + (scene = SceneManager.GetActiveScene().name));
    }

    public static void Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        GameObject target = w.Length > 1 ? Engine.Find(w[1]) : null;
        if (target == null && new[] { "send", "hit", "trigger", "stay", "set", "show" }.Contains(w[0]))
        {
            Console.WriteLine("no object named " + (w.Length > 1 ? w[1] : "(none)"));
            return;
        }
        try
        {
            switch (w[0])
            {
                case "send": Send(target, w[2]); break;
                case "hit": Touch(target, w[2], "OnCollisionEnter", 0); break;
                case "trigger": Touch(target, w[2], "OnTriggerEnter", 0); break;
                case "stay": Touch(target, w[2], "OnTriggerStay", Number(w[3])); break;
                case "set":
                    if (w[2].EndsWith(".Locked") && w[3].ToLowerInvariant() != "true")
                    {
                        Console.WriteLine("a dragon is unlocked by a purchase, not by the host");
                        return;
                    }
                    Set(target, w[2], w[3]);
                    break;
                case "axis": ETCInput.SetAxis(w[1], Number(w[2])); Step(); break;
                case "wait": for (int i = (int)Math.Round(Number(w[1]) / FrameLength); i > 0 && !Engine.quit; i--) Step(); break;
                case "show": Show(target); return;
                case "prefs": Console.Write(File.Exists(PlayerPrefs.file) ? File.ReadAllText(PlayerPrefs.file) : "(none saved)\n"); return;
                default: Console.WriteLine("unknown command: " + w[0]); return;
            }
            Console.WriteLine("ok");
        }
        catch (IndexOutOfRangeException)
        {
            Console.WriteLine("missing a value: " + line);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is NullReferenceException)
        {
            Console.WriteLine("no such script, member or value: " + line);
        }
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // "Method" is sent to every script of the object, as NGUI's OnClick is; "Script.Method" calls
    // that script's public method, as a button's event does.
    static void Send(GameObject target, string message)
    {
        string[] parts = message.Split('.');
        if (parts.Length == 1)
            target.SendMessage(message);
        else
        {
            Component script = Script(target, parts[0]);
            try
            {
                script.GetType().GetMethod(parts[1]).Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
        Step();
    }

    static Component Script(GameObject target, string type)
    {
        Component c = target.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == type);
        if (c == null)
            throw new ArgumentException(type);
        return c;
    }

    // A collision, a trigger entered, or a trigger lingering each frame, from a new object with
    // that tag.
    static void Touch(GameObject target, string tag, string message, float seconds)
    {
        GameObject other = new GameObject(tag);
        other.tag = tag;
        Collider collider = other.AddComponent<Collider>();
        if (message == "OnCollisionEnter")
            target.SendMessage(message, new Collision(other));
        else if (message == "OnTriggerEnter")
            target.SendMessage(message, collider);
        for (int i = (int)Math.Round(seconds / FrameLength); i > 0; i--)
        {
            Step();
            target.SendMessage(message, collider);
        }
        UnityEngine.Object.Destroy(other);
        Step();
    }

    // What a player does to a slider or a popup list, or what the inspector would set.
    static void Set(GameObject target, string member, string value)
    {
        string[] parts = member.Split('.');
        Component c = Script(target, parts[0]);
        FieldInfo field = c.GetType().GetField(parts[1]);
        PropertyInfo property = c.GetType().GetProperty(parts[1]);
        Type type = field != null ? field.FieldType : property.PropertyType;
        object parsed = type == typeof(Vector3)
            ? new Vector3(Number(value.Split(',')[0]), Number(value.Split(',')[1]), Number(value.Split(',')[2]))
            : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        if (field != null)
            field.SetValue(c, parsed);
        else
            property.SetValue(c, parsed);
        Step();
    }

    // Whether the object is active, and the public state of each of its components.
    static void Show(GameObject g)
    {
        Console.WriteLine(g.name + (g.activeInHierarchy ? " (active)" : " (inactive)"));
        foreach (Component c in g.GetComponents<Component>())
        {
            var state = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))
                .Select(m => new { m.Name, Value = Value(m, c) })
                .Where(m => m.Value != null && !(m.Value is Array) && !(m.Value is Quaternion));
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", state.Select(m => m.Name + "=" + m.Value)));
        }
    }

    static object Value(MemberInfo m, Component c)
    {
        PropertyInfo property = m as PropertyInfo;
        object value = m is FieldInfo ? ((FieldInfo)m).GetValue(c)
            : property != null && property.CanRead && property.GetIndexParameters().Length == 0 ? property.GetValue(c) : null;
        if (value is Component)
            return ((Component)value).gameObject.name;
        return value is UnityEngine.Object ? ((UnityEngine.Object)value).name : value;
    }
}
