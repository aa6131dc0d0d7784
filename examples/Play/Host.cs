// The host's commands, shared by the start and the tests: each command runs frames through the
// engine stand-in and prints what it read or did.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Host
{
    /// <summary>
    /// The one writer for command echoes and, through the hook set in the constructor, the engine's
    /// own lines, so both appear in the order they happen.
    /// </summary>
    readonly TextWriter output;

    public Host(TextWriter output)
    {
        this.output = output;
        Engine.Reset();
        Engine.output = line => output.WriteLine(line);
        // The pad starts disconnected; only "pad connect" turns it on, and only then does Frames
        // aim the pointer at the cursor.
        Moga_Input.isConnected = false;
        Scenes.Register();
    }

    public bool Quit
    {
        get { return Engine.quitRequested; }
    }

    public void Start(string scene)
    {
        Engine.Load(scene);
        // The scene's first frame runs before any command is read.
        Frames(1);
    }

    public void Frames(int count)
    {
        // The loop stops as soon as quit is requested, so a script that quits partway through
        // Frames(60) ends the run early.
        for (var i = 0; i < count && !Engine.quitRequested; i++)
        {
            // A finger down, or just lifted, keeps the object it touched.
            if (Moga_Input.isConnected && Input.touchCount == 0)
            {
                PointAtCursor();
            }
            Engine.Frame();
        }
    }

    /// <summary>
    /// Runs one command line; unknown commands and bad arguments print a message and change
    /// nothing.
    /// </summary>
    public void Do(string line)
    {
        // Empty entries are dropped, so "tap   Play  Button" gives tap, Play and Button, and Name
        // joins them back with single spaces.
        var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            // A blank or all-space line runs no frame.
            return;
        }
        try
        {
            Run(words[0], words.Skip(1).ToArray());
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is HostException)
        {
            // Other exception types reach the caller. A missing argument shows up here as an
            // IndexOutOfRangeException and a bad number as a FormatException.
            output.WriteLine("? " + e.Message);
        }
    }

    void Run(string command, string[] args)
    {
        switch (command)
        {
            case "tap":
                // The echo is printed before Target looks the object up, so a missing object
                // prints "tap NAME" and then the "?" line.
                output.WriteLine("tap " + Name(args));
                Engine.Press(Target(Name(args)));
                // The press and the release each get their own frame, so a tap takes two frames.
                Frames(1);
                Engine.Release();
                Frames(1);
                break;
            case "press":
                output.WriteLine("press " + Name(args));
                Engine.Press(Target(Name(args)));
                Frames(1);
                break;
            case "release":
                output.WriteLine("release");
                Engine.Release();
                Frames(1);
                break;
            case "drag":
                // The arguments are echoed as typed, before Number parses them.
                output.WriteLine("drag " + args[0] + " " + args[1]);
                Engine.Drag(Number(args[0]), Number(args[1]));
                Frames(1);
                break;
            case "key":
                var key = Input.ToKeyCode(args[0]);
                output.WriteLine("key " + key);
                Engine.Key(key, true);
                Frames(1);
                Engine.Key(key, false);
                Frames(1);
                break;
            case "pad":
                Pad(args);
                break;
            case "wait":
                var seconds = Number(args[0]);
                output.WriteLine("wait " + seconds.ToString(CultureInfo.InvariantCulture));
                // Frames per second of waiting, rounded to the nearest whole frame: with a step of
                // 0.02, "wait 1" runs 50 frames and "wait 0.005" runs none. A negative time also
                // runs none.
                Frames((int)Math.Round(seconds / Engine.FrameStep));
                break;
            case "text":
                var textObject = Existing(Name(args));
                var text = Engine.Peek<TextMesh>(textObject);
                // An object with no TextMesh prints empty quotes instead of failing.
                output.WriteLine(Name(args) + ": \"" + (text == null ? string.Empty : text.text) + "\"");
                break;
            case "show":
                output.WriteLine(Describe(Existing(Name(args))));
                break;
            case "get":
                output.WriteLine(args[0] + " = " + Show(Member(args[0]).Get()));
                break;
            case "set":
                var member = Member(args[0]);
                // The rest of the line is joined, so a string value may hold spaces. With no value
                // the text is empty. The member is read back afterwards to show what was actually
                // stored.
                member.Set(Convert(string.Join(" ", args.Skip(1)), member.MemberType));
                output.WriteLine(args[0] + " = " + Show(member.Get()));
                break;
            case "prefs":
                var value = PlayerPrefs.Peek(args[0]);
                // Peek gives null for a key that is not stored.
                output.WriteLine(args[0] + " = " + (value ?? "(missing)"));
                break;
            case "count":
                output.WriteLine(args[0] + ": " + GameObject.FindGameObjectsWithTag(args[0]).Length);
                break;
            case "call":
                CallStatic(args);
                break;
            case "send":
                var receiver = Existing(args[0]);
                output.WriteLine("send " + args[0] + " " + args[1] + (args.Length > 2 ? " " + args[2] : string.Empty));
                if (args.Length > 2)
                {
                    // The single argument is typed by Argument; with no third word the message is
                    // sent with no argument at all.
                    receiver.SendMessage(args[1], Argument(args[2]));
                }
                else
                {
                    receiver.SendMessage(args[1]);
                }
                Frames(1);
                break;
            case "spawn":
                GameObject prefab;
                if (!Scenes.prefabs.TryGetValue(args[0], out prefab))
                {
                    // The error lists every registered prefab name.
                    throw new HostException("no prefab " + args[0] + " (" + string.Join(", ", Scenes.prefabs.Keys) + ")");
                }
                // A position is used only when both x and y are given. "spawn Charger 1" uses the
                // prefab's own position, which for an enemy is y 8.
                var position = args.Length > 2 ? new Vector3(Number(args[1]), Number(args[2]), 0) : prefab.transform.position;
                var spawned = Scenes.Spawn(prefab, position);
                output.WriteLine("spawn " + spawned.name + " at " + spawned.transform.position);
                Frames(1);
                break;
            case "load":
                output.WriteLine("load " + args[0]);
                Application.LoadLevel(args[0]);
                Frames(1);
                break;
            case "scene":
                output.WriteLine("scene " + Application.loadedLevelName);
                break;
            case "quit":
                output.WriteLine("quit");
                // Frames checks this flag and so does the Quit property.
                Engine.quitRequested = true;
                break;
            default:
                // Do turns this into a "?" line.
                throw new HostException("unknown command " + command);
        }
    }

    /// <summary>
    /// pad connect | A | B | X | Y | Start | axis X Y: the buttons are pressed and released on
    /// separate frames; the axis stays until it is set again.
    /// </summary>
    void Pad(string[] args)
    {
        if (args[0] == "connect")
        {
            // Frames after this move the pointer with the cursor.
            Moga_Input.isConnected = true;
            output.WriteLine("pad connected");
            Frames(1);
            return;
        }
        var manager = GameObject.Find("MogaControllerManager(Clone)");
        // Key bindings come from the manager's clone when one exists, otherwise from the field
        // values of a new Moga_ControllerManager.
        var buttons = manager == null ? new Moga_ControllerManager() : manager.GetComponent<Moga_ControllerManager>();
        if (args[0] == "axis")
        {
            // The axis values stay set until the next "pad axis".
            Input.SetAxis(buttons.p1AxisHorizontal, Number(args[1]));
            Input.SetAxis(buttons.p1AxisVertical, Number(args[2]));
            output.WriteLine("pad axis " + args[1] + " " + args[2]);
            Frames(1);
            return;
        }
        KeyCode key;
        switch (args[0])
        {
            case "A": key = buttons.p1ButtonA; break;
            case "B": key = buttons.p1ButtonB; break;
            case "X": key = buttons.p1ButtonX; break;
            case "Y": key = buttons.p1ButtonY; break;
            case "Start": key = buttons.p1ButtonStart; break;
            // An unknown button throws before the echo or any frame.
            default: throw new HostException("no pad button " + args[0]);
        }
        output.WriteLine("pad " + args[0]);
        Engine.Key(key, true);
        Frames(1);
        Engine.Key(key, false);
        Frames(1);
    }

    /// <summary>
    /// With a gamepad, the pointer is the object under the cursor: the nearest collider whose
    /// bounds hold the cursor's x and y.
    /// </summary>
    static void PointAtCursor()
    {
        var cursor = Engine.Existing("cursor");
        if (cursor == null)
        {
            // With no cursor the pointer is left as it was.
            return;
        }
        var p = cursor.transform.position;
        // The cursor and its own children are skipped. Of the colliders whose bounds hold x and y,
        // the lowest z wins: of buttons at z 0 and -1, the one at -1 is pointed. If none hold the
        // point, the pointer becomes null.
        Engine.pointed = Engine.Colliding()
            .Where(go => go != cursor && go.transform.root != cursor.transform)
            .Where(go =>
            {
                var b = go.GetComponent<Collider>().bounds;
                return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
            })
            .OrderBy(go => go.transform.position.z)
            .FirstOrDefault();
        // The mouse position follows the cursor, so scripts that read Input.mousePosition see the
        // same place.
        Input.mousePosition = Camera.main.WorldToScreenPoint(p);
    }

    /// <summary>
    /// An object name is the rest of the line, since names may hold spaces ("Single Joystick").
    /// </summary>
    static string Name(string[] args)
    {
        if (args.Length == 0)
        {
            throw new HostException("write an object name");
        }
        return string.Join(" ", args);
    }

    static GameObject Target(string name)
    {
        var go = GameObject.Find(name);
        if (go == null)
        {
            throw new HostException("no object " + name);
        }
        return go;
    }

    static GameObject Existing(string name)
    {
        var go = Engine.Existing(name);
        if (go == null)
        {
            throw new HostException("no object " + name);
        }
        return go;
    }

    static string Describe(GameObject go)
    {
        var parts = new System.Collections.Generic.List<string>();
        parts.Add(go.name + ": active=" + go.activeInHierarchy);
        parts.Add("position=" + go.transform.position);
        var renderer = Engine.Peek<Renderer>(go);
        if (renderer != null)
        {
            // Each channel prints with at most two decimals in the invariant culture, so 1/3 shows
            // as 0.33 and 0.5 as 0.5.
            var c = renderer.sharedMaterial.color;
            parts.Add("renderer=" + (renderer.enabled ? "on" : "off"));
            parts.Add("colour=" + string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a));
            if (renderer.sharedMaterial.mainTexture != null)
            {
                parts.Add("texture=" + renderer.sharedMaterial.mainTexture.name);
            }
        }
        var collider = Engine.Peek<Collider>(go);
        if (collider != null)
        {
            parts.Add("collider=" + (collider.enabled ? "on" : "off"));
        }
        var text = Engine.Peek<TextMesh>(go);
        if (text != null)
        {
            parts.Add("text=\"" + text.text + "\"");
        }
        var animation = Engine.Peek<Animation>(go);
        if (animation != null)
        {
            parts.Add("playing=[" + string.Join(", ", animation.Playing()) + "]");
        }
        return string.Join(" ", parts);
    }

    /// <summary>
    /// A static field or property found by name. The field is used when both exist; Member ensures
    /// at least one of them is set.
    /// </summary>
    class StaticMember
    {
        public FieldInfo fieldInfo;
        public PropertyInfo propertyInfo;

        public Type MemberType
        {
            get { return fieldInfo != null ? fieldInfo.FieldType : propertyInfo.PropertyType; }
        }

        public object Get()
        {
            return fieldInfo != null ? fieldInfo.GetValue(null) : propertyInfo.GetValue(null);
        }

        public void Set(object value)
        {
            if (fieldInfo != null)
            {
                fieldInfo.SetValue(null, value);
            }
            else
            {
                propertyInfo.SetValue(null, value);
            }
        }
    }

    static StaticMember Member(string path)
    {
        // Splits at the last dot, so "UnityEngine.Time.timeScale" gives the type UnityEngine.Time
        // and the member timeScale.
        var dot = path.LastIndexOf('.');
        if (dot < 0)
        {
            throw new HostException("write Type.member");
        }
        var type = TypeOf(path.Substring(0, dot));
        var memberName = path.Substring(dot + 1);
        // Non-public static members are found too.
        const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
        var member = new StaticMember { fieldInfo = type.GetField(memberName, flags), propertyInfo = type.GetProperty(memberName, flags) };
        if (member.fieldInfo == null && member.propertyInfo == null)
        {
            throw new HostException("no static member " + path);
        }
        return member;
    }

    static Type TypeOf(string typeName)
    {
        // Each assembly is tried in order, first by the exact name and then with "UnityEngine." in
        // front; the first hit wins.
        var type = new[] { typeof(BeginScript).Assembly, typeof(Engine).Assembly, typeof(Moga_Input).Assembly }
            .Select(a => a.GetType(typeName) ?? a.GetType("UnityEngine." + typeName))
            .FirstOrDefault(t => t != null);
        if (type == null)
        {
            throw new HostException("no type " + typeName);
        }
        return type;
    }

    /// <summary>
    /// call Type.Method [ARG...]: a public static method with that many parameters, called as
    /// another script would call it; each argument is read as its parameter's type.
    /// </summary>
    void CallStatic(string[] args)
    {
        var dot = args[0].LastIndexOf('.');
        if (dot < 0)
        {
            throw new HostException("write Type.Method");
        }
        var name = args[0].Substring(dot + 1);
        // The method is chosen by name and parameter count only, so of two overloads with the same
        // count the first one GetMethods returns is used.
        var method = TypeOf(args[0].Substring(0, dot)).GetMethods(BindingFlags.Public | BindingFlags.Static)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length - 1);
        if (method == null)
        {
            throw new HostException("no static method " + args[0] + " with " + (args.Length - 1) + " arguments");
        }
        // Arguments are converted before the echo, so a bad argument prints only the "?" line.
        var values = method.GetParameters().Select((p, i) => Convert(args[i + 1], p.ParameterType)).ToArray();
        output.WriteLine("call " + string.Join(" ", args));
        try
        {
            var result = method.Invoke(null, values);
            if (method.ReturnType != typeof(void))
            {
                output.WriteLine(args[0] + " = " + Show(result));
            }
        }
        catch (TargetInvocationException e)
        {
            // An exception inside the called method is logged through Debug.LogException instead
            // of reaching Do, and the frame below still runs.
            Debug.LogException(e.InnerException);
        }
        Frames(1);
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(string))
        {
            return text;
        }
        if (type.IsEnum)
        {
            // Enum names are matched case-insensitively.
            return Enum.Parse(type, text, true);
        }
        if (type == typeof(bool))
        {
            // bool.Parse takes "true" or "False" but not "1".
            return bool.Parse(text);
        }
        // Other types parse in the invariant culture, so "1.5" is read with a dot whatever the
        // machine's culture.
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A send argument: an int, a float or a string, by how it is written.
    /// </summary>
    static object Argument(string text)
    {
        int i;
        // An integer is tried first, so "3" is an int, "3.5" a float and "left" a string.
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
        {
            return i;
        }
        float f;
        if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
        {
            return f;
        }
        return text;
    }

    static float Number(string text)
    {
        // The invariant culture rejects "1,5".
        return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    static string Show(object value)
    {
        if (value is Array)
        {
            // Arrays print as bracketed lists, with nested arrays shown the same way.
            return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Show)) + "]";
        }
        // null prints as "null".
        return System.Convert.ToString(value, CultureInfo.InvariantCulture) ?? "null";
    }

    /// <summary>
    /// Marks a command error; Do prints its message and runs nothing further for that line.
    /// </summary>
    class HostException : Exception
    {
        public HostException(string message) : base(message)
        {
        }
    }
}
