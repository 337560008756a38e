/*
 * Start resets the engine, routes its log into a shared buffer, points the Application paths at a
 * data folder and builds the scene by reflection. It then ticks one frame. By default the data
 * folder is a fresh temp copy of the shipped data. Run takes one typed line and dispatches it to a
 * handler (click, set, call, frames, mouse, key, show). These handlers find objects by slash path
 * and usually tick a frame. Engine.Log, Print and Take all share the output buffer, and Take
 * drains it, so each Start or Run returns only the text produced during that call. Start has to
 * come before Run, because it installs the log, the paths and the scene loader.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using ResourcesNamespace;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: points the Application paths at a data folder, builds the scene (every
/// Scene.Build* method), runs frames and runs typed commands, returning what was printed.
/// </summary>
public static class HostApp
{
    /// <summary>
    /// Seconds per tick. With RealTime set, Frame also sleeps (int)(0.02f * 1000) = 20 ms.
    /// </summary>
    public const float FrameTime = 0.02f;
    public static string DataDir;
    /// <summary>
    /// Null only before the first DropTemp, which uses that to hook process exit once. After that
    /// it holds "" or the path of the current temp copy.
    /// </summary>
    static string tempDir;
    /// <summary>
    /// Shared by Engine.Log, Print and Take. Take empties it, so output never carries over from one
    /// call to the next.
    /// </summary>
    static readonly StringBuilder output = new StringBuilder();
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    /// <summary>Starts a fresh scene on a copy of the shipped data (or on dataDir); returns the start-up log.</summary>
    public static string Start(string dataDir = null)
    {
        Engine.Reset();
        output.Clear();
        // Routing the log here means messages printed during the build and the first tick come
        // back from the final Take.
        Engine.Log = s => output.AppendLine(s);
        string bin = AppContext.BaseDirectory;
        // Removes the previous copy before a new one is made. DropTemp leaves tempDir as "", so a
        // folder passed in by the caller is never deleted.
        DropTemp();
        if (dataDir == null)
        {
            // The GUID in "N" format is 32 hex digits with no hyphens, so repeated starts never
            // share a folder.
            dataDir = tempDir = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));
            // Copy returns quietly when a source folder is absent, so either shipped folder may be
            // missing.
            Copy(Path.Combine(bin, "data"), dataDir);
            Copy(Path.Combine(bin, "StreamingAssets"), Path.Combine(dataDir, "Assets", "StreamingAssets"));
        }
        DataDir = dataDir;
        Application.dataPath = Path.Combine(dataDir, "Assets");
        Application.streamingAssetsPath = Path.Combine(dataDir, "Assets", "StreamingAssets");
        Application.persistentDataPath = Path.Combine(dataDir, "persistent");
        // These folders are created even when nothing was copied or the given folder lacks them.
        Directory.CreateDirectory(Application.streamingAssetsPath);
        Directory.CreateDirectory(Application.persistentDataPath);
        // Resources always come from the executable's folder, never from the data folder.
        Resources.Root = Path.Combine(bin, "Resources");
        // Resource loader: files under StreamingAssets, Resources from the output's Resources/; set
        // once, as a scene load keeps them.
        ResourcesManger.Instance.mLocalPath = Application.streamingAssetsPath;
        ResourcesManger.Instance.mResourcesType = ResourcesType.Resources;
        ResourcesManger.Instance.mAssetbundlesLoadType = AssetbundlesLoadType.AssetBundleLoadFromMemory;
        // Any scene load rebuilds the same scene; the requested name is ignored.
        Engine.SceneLoader = name => Build();
        Engine.BeginLoad();
        Build();
        Engine.EndLoad();
        // This tick runs before Take, so anything it prints is part of the start-up log.
        Engine.Tick(FrameTime);
        return Take();
    }

    // Every Scene.Build* method in name order; a scene load runs them again beside the kept objects.
    static void Build()
    {
        // While the Build methods run, kept holds the root objects that already exist (those
        // surviving a scene load); afterwards it is emptied.
        Scene.kept = Engine.RootObjects();
        // Ordinal order compares character codes, so numbered prefixes must be zero-padded. For
        // example, "Build_04_EditorCore" comes before "Build_06_Colour", but "Build_10" would sort
        // before "Build_9".
        foreach (MethodInfo m in typeof(Scene).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name.StartsWith("Build")).OrderBy(m => m.Name, StringComparer.Ordinal))
        {
            // Invoked with no arguments, so every static method whose name starts with "Build"
            // must take no parameters.
            m.Invoke(null, null);
        }
        Scene.kept = new GameObject[0];
    }

    // The previous temp copy of the data goes on the next start and when the process ends.
    static void DropTemp()
    {
        // On the first call there is no copy yet. The handler is registered once, and at exit it
        // deletes whichever copy is current then.
        if (tempDir == null)
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) => DropTemp();
        }
        else if (Directory.Exists(tempDir))
        {
            // Only IOException is swallowed; other failures, such as denied access, propagate to
            // the caller.
            try { Directory.Delete(tempDir, true); } catch (IOException) { }
        }
        tempDir = "";
    }

    /// <summary>Runs one command line and returns everything printed meanwhile.</summary>
    public static string Run(string line)
    {
        // Discards anything printed since the last call, so the result holds only this command's
        // output.
        Take();
        try
        {
            Do(line.Trim());
        }
        catch (Exception e)
        {
            // Reflection wraps thrown exceptions, possibly several levels deep through Build or
            // Call, so the innermost one is reported.
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            // The failure becomes text instead of propagating, so one bad line does not end the
            // command loop in Program.
            Print("Error: " + e.GetType().Name + ": " + e.Message);
        }
        return Take();
    }

    public static void Print(string s)
    {
        output.AppendLine(s);
    }

    static string Take()
    {
        string s = output.ToString();
        output.Clear();
        return s;
    }

    static void Do(string line)
    {
        // Blank lines and lines starting with '#' do nothing and tick no frame.
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return;
        }
        // The command word runs up to the first space. Split then breaks the rest into arguments,
        // keeping quoted ones whole: `call X.Y "a b" 2` gives args ["X.Y", "a b", "2"].
        int sp = line.IndexOf(' ');
        string cmd = sp < 0 ? line : line.Substring(0, sp);
        string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        List<string> args = Split(rest);
        switch (cmd)
        {
            case "click":
                Click(Need(Unquote(rest)));
                Frame();
                break;
            case "set":
                // The value is everything after the path. For `set Panel/Name "Ann Lee"`, args[0]
                // is "Panel/Name" (10 chars); Substring(10) trimmed is `"Ann Lee"`, and Unquote
                // turns it into Ann Lee. With a quoted path, the value starts after its closing
                // quote.
                Set(Need(args[0]), Unquote(rest.Substring(rest.StartsWith("\"") ? rest.IndexOf('"', 1) + 1 : args[0].Length).Trim()));
                Frame();
                break;
            case "call":
                Call(args[0], args.Skip(1).ToList());
                Frame();
                break;
            case "frames":
                // With no count, exactly one frame runs. The count is read with the invariant
                // culture.
                int n = args.Count > 0 ? int.Parse(args[0], inv) : 1;
                for (int i = 0; i < n; i++)
                {
                    Frame();
                }
                break;
            case "mouse":
                Mouse(float.Parse(args[0], inv), float.Parse(args[1], inv), args.Count > 2 ? args[2] : "", args.Count > 3 ? int.Parse(args[3], inv) : 0);
                break;
            case "key":
                // The key name is matched case-insensitively. The key is held for exactly one
                // frame; its release is seen by the next tick.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), args[0], true);
                Input.SetKey(key, true);
                Frame();
                Input.SetKey(key, false);
                break;
            case "show":
                Show(Unquote(rest), Need(Unquote(rest)));
                break;
            default:
                Print("Unknown command: " + cmd + " (click, set, call, frames, mouse, key, show)");
                break;
        }
    }

    /// <summary>Frames take their real time (the interactive host), so server answers arrive as in play.</summary>
    public static bool RealTime;

    public static void Frame()
    {
        Engine.Tick(FrameTime);
        if (RealTime)
        {
            // Only the interactive host sleeps, so frames advance at play speed; without RealTime,
            // frames run back to back.
            System.Threading.Thread.Sleep((int)(FrameTime * 1000));
        }
    }

    // ---- objects by path ----

    /// <summary>The object at a slash path, inactive ones too; "Name#2" is the second sibling of that name.</summary>
    public static GameObject Find(string path)
    {
        // Leading and trailing slashes are ignored. Each root with a matching name is tried in
        // turn, and the first one under which the whole path resolves wins.
        string[] parts = path.Trim('/').Split('/');
        foreach (GameObject root in Pick(Engine.RootObjects(), parts[0]))
        {
            Transform t = root.transform;
            for (int i = 1; i < parts.Length && t != null; i++)
            {
                // Below the root, only the first matching child is followed, with no backtracking
                // to later siblings of the same name.
                t = Pick(Children(t).Select(c => c.gameObject), parts[i]).Select(g => g.transform).FirstOrDefault();
            }
            if (t != null)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    static IEnumerable<GameObject> Pick(IEnumerable<GameObject> objs, string part)
    {
        // hash > 0 keeps a name that starts with '#' whole. A suffix that is not an integer leaves
        // the whole part, '#' included, to be matched literally.
        int hash = part.LastIndexOf('#');
        int nth;
        if (hash > 0 && int.TryParse(part.Substring(hash + 1), out nth))
        {
            // The count starts at 1: "Item#2" skips one match. Skip with 0 or a negative count
            // skips nothing, so "Item#0" gives the same object as "Item#1".
            return objs.Where(g => g.name == part.Substring(0, hash)).Skip(nth - 1).Take(1);
        }
        return objs.Where(g => g.name == part);
    }

    public static IEnumerable<Transform> Children(Transform t)
    {
        foreach (Transform c in t)
        {
            yield return c;
        }
    }

    /// <summary>Every object of the scene, inactive ones too, parents before children.</summary>
    public static IEnumerable<GameObject> AllObjects()
    {
        // Roots are pushed in reverse so the first root pops first. Children get the same
        // treatment, giving a depth-first walk in sibling order: roots A and B, with A having A1
        // and A2, yield A, A1, A2, B.
        var stack = new Stack<Transform>(Engine.RootObjects().Select(g => g.transform).Reverse());
        while (stack.Count > 0)
        {
            Transform t = stack.Pop();
            yield return t.gameObject;
            foreach (Transform c in Children(t).Reverse())
            {
                stack.Push(c);
            }
        }
    }

    static GameObject Need(string path)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            throw new ArgumentException("no object at " + path);
        }
        return go;
    }

    public static Component[] Comps(GameObject go)
    {
        return go.GetComponents<Component>();
    }

    static object CompOf(GameObject go, Type type)
    {
        // Lets a type of GameObject address the object itself, for example `call
        // GameObject.SetActive @Panel false`.
        if (type == typeof(GameObject))
        {
            return go;
        }
        // Returns the first component of that type or a subclass, or null when none matches.
        return Comps(go).FirstOrDefault(c => type.IsInstanceOfType(c));
    }

    // ---- commands ----

    static void Click(GameObject go)
    {
        if (!go.activeInHierarchy)
        {
            Print(go.name + " is not active");
            return;
        }
        // Every click handler on the object is called, each with its own fresh event data on the
        // current EventSystem.
        var handlers = Comps(go).OfType<IPointerClickHandler>().ToList();
        if (handlers.Count == 0)
        {
            Print("nothing to click on " + go.name);
        }
        foreach (IPointerClickHandler h in handlers)
        {
            h.OnPointerClick(new PointerEventData(EventSystem.current));
        }
    }

    static void Set(GameObject go, string value)
    {
        InputField field = go.GetComponent<InputField>();
        Slider slider = go.GetComponent<Slider>();
        Toggle toggle = go.GetComponent<Toggle>();
        Dropdown dropdown = go.GetComponent<Dropdown>();
        // When several controls share an object, the precedence is InputField, then Slider, then
        // Toggle, then Dropdown.
        if (field != null)
        {
            field.text = value;
            // onEndEdit is raised with the new text, as if editing had just been finished by hand.
            field.onEndEdit.Invoke(field.text);
        }
        else if (slider != null)
        {
            slider.value = float.Parse(value, inv);
        }
        else if (toggle != null)
        {
            toggle.isOn = ParseBool(value);
        }
        else if (dropdown != null)
        {
            int i;
            // A whole number is used directly as the option index. Any other value is looked up by
            // option text, and an unmatched text gives FindIndex's -1, which is assigned as it is.
            if (!int.TryParse(value, out i))
            {
                i = dropdown.options.FindIndex(o => o.text == value);
            }
            dropdown.value = i;
        }
        else
        {
            Print("nothing to set on " + go.name);
        }
    }

    /// <summary>
    /// call TYPE.MEMBER [@PATH] ARGS: a method (or field/property: no args reads, one arg writes) of
    /// the scene's component of TYPE (the one at PATH with @PATH), of TYPE's static Instance, or a
    /// static one. Args are converted to the parameter types; the result is printed after "=> ".
    /// </summary>
    static void Call(string what, List<string> args)
    {
        // The split is at the last dot, so "ResourcesNamespace.ResourcesManger.Load" names type
        // "ResourcesNamespace.ResourcesManger" and member "Load".
        int dot = what.LastIndexOf('.');
        Type type = FindType(what.Substring(0, dot));
        string member = what.Substring(dot + 1);
        if (type == null)
        {
            throw new ArgumentException("no type " + what.Substring(0, dot));
        }
        object target = null;
        // An @PATH target must be the first argument, and it is removed before overloads are
        // matched by argument count.
        if (args.Count > 0 && args[0].StartsWith("@"))
        {
            target = CompOf(Need(args[0].Substring(1)), type);
            args.RemoveAt(0);
        }
        else if (typeof(Component).IsAssignableFrom(type))
        {
            // Without @PATH, a component type resolves to its first instance in AllObjects order,
            // parents before children.
            target = AllObjects().Select(g => CompOf(g, type)).FirstOrDefault(c => c != null);
        }
        if (target == null)
        {
            // The fallback is a public static Instance property, then an Instance or instance
            // field. Static members still work when none of these exist.
            PropertyInfo inst = type.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            FieldInfo instField = type.GetField("Instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                ?? type.GetField("instance", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            target = inst != null ? inst.GetValue(null) : instField != null ? instField.GetValue(null) : null;
        }
        const BindingFlags all = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        // An overload qualifies when its parameters beyond the given arguments are all optional.
        // Candidates are tried in GetMethods order, and the first whose arguments all convert is
        // called. A string or object parameter accepts any text, so its position in that order
        // matters.
        foreach (MethodInfo m in type.GetMethods(all).Where(m => m.Name == member && !m.IsGenericMethod && m.GetParameters().Length >= args.Count
            && m.GetParameters().Skip(args.Count).All(p => p.IsOptional)))
        {
            object[] values;
            if (Convert(args, m.GetParameters().Take(args.Count).Select(p => p.ParameterType).ToArray(), out values))
            {
                // Omitted optional parameters take their declared defaults: `call T.M 3` on M(int
                // n, string s = "a") passes [3, "a"].
                values = values.Concat(m.GetParameters().Skip(args.Count).Select(p => p.DefaultValue)).ToArray();
                // A static method needs no target. An instance method with no target found fails
                // with "no TYPE in the scene".
                object result = m.Invoke(m.IsStatic ? null : Need(target, what), values);
                if (m.ReturnType != typeof(void))
                {
                    Print("=> " + Format(result));
                }
                return;
            }
        }
        // This is reached only when no method matched: with no arguments the field or property is
        // read and printed, with one argument it is written and nothing is printed.
        FieldInfo f = type.GetField(member, all);
        PropertyInfo p = type.GetProperty(member, all);
        Type ft = f != null ? f.FieldType : p != null ? p.PropertyType : null;
        // A property counts as static when its getter is static.
        bool isStatic = f != null ? f.IsStatic : p != null && p.GetMethod.IsStatic;
        object[] one;
        if (ft != null && args.Count == 0)
        {
            Print("=> " + Format(f != null ? f.GetValue(isStatic ? null : Need(target, what)) : p.GetValue(isStatic ? null : Need(target, what))));
        }
        else if (ft != null && args.Count == 1 && Convert(args, new[] { ft }, out one))
        {
            if (f != null)
            {
                f.SetValue(isStatic ? null : Need(target, what), one[0]);
            }
            else
            {
                p.SetValue(isStatic ? null : Need(target, what), one[0]);
            }
        }
        else
        {
            throw new ArgumentException("no " + member + " of " + type.Name + " taking " + args.Count + " argument(s) like those");
        }
    }

    static object Need(object target, string what)
    {
        if (target == null)
        {
            throw new ArgumentException("no " + what.Substring(0, what.LastIndexOf('.')) + " in the scene");
        }
        return target;
    }

    static Type FindType(string name)
    {
        var asms = new[] { typeof(ResourcesNamespace.ResourcesManger).Assembly, typeof(GameObject).Assembly, typeof(HostApp).Assembly };
        return asms.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.FullName == name)
            ?? asms.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name);
    }

    static bool Convert(List<string> args, Type[] types, out object[] values)
    {
        // Only the first types.Length arguments are converted, and the first failure rejects the
        // whole overload.
        values = new object[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            if (!Convert(args[i], types[i], out values[i]))
            {
                return false;
            }
        }
        return true;
    }

    static bool Convert(string s, Type t, out object v)
    {
        v = null;
        // The literal "null" is accepted for reference types only.
        if (s == "null" && !t.IsValueType)
        {
            return true;
        }
        if (t == typeof(string) || t == typeof(object))
        {
            v = s;
            return true;
        }
        if (t.IsEnum)
        {
            // The name is matched case-insensitively. Enum.Parse also accepts numeric text.
            try { v = Enum.Parse(t, s, true); return true; } catch (ArgumentException) { return false; }
        }
        if (t == typeof(bool))
        {
            // Only true/false/on/off/True/False are accepted, so "1" and "TRUE" reject a bool
            // overload even though ParseBool would read them.
            v = ParseBool(s);
            return s == "true" || s == "false" || s == "on" || s == "off" || s == "True" || s == "False";
        }
        if (t == typeof(int) || t == typeof(float) || t == typeof(double) || t == typeof(long))
        {
            double d;
            // The text is parsed as an invariant double, and integer types must be whole: "3.0"
            // becomes 3, "3.5" is rejected.
            if (!double.TryParse(s, NumberStyles.Float, inv, out d) || (t == typeof(int) || t == typeof(long)) && d != Math.Floor(d))
            {
                return false;
            }
            // A value outside the target range throws OverflowException here, which Run reports as
            // an error.
            v = System.Convert.ChangeType(d, t, inv);
            return true;
        }
        if (t == typeof(Vector3) || t == typeof(Vector2))
        {
            // Accepts "(1,2,3)" or "1,2". A Vector3 takes z = 0 when it is missing, and a Vector2
            // ignores a third number. Bad numbers throw rather than rejecting the overload.
            float[] xs = s.Trim('(', ')').Split(',').Select(x => float.Parse(x, inv)).ToArray();
            v = t == typeof(Vector3) ? (object)new Vector3(xs[0], xs[1], xs.Length > 2 ? xs[2] : 0) : new Vector2(xs[0], xs[1]);
            return true;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            // An object by path (or a registered prefab), a component on it, or another asset from Resources.
            GameObject go = Find(s) ?? Resources.Load<GameObject>(s);
            // A scene object wins over a prefab of the same path. A type that accepts a GameObject
            // gets the object itself; any other type gets a matching component. Only when no
            // object is found is Resources searched for an asset of the type.
            v = go != null && t.IsAssignableFrom(typeof(GameObject)) ? go : go != null ? CompOf(go, t) : Resources.Load(s, t);
            return v != null;
        }
        if (typeof(Delegate).IsAssignableFrom(t) && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Action<>))
        {
            // The private generic Logger is closed over the parameter's element type. The argument
            // text becomes the callback's printed name, so an Action<string> given "onDone" prints
            // "onDone(value)".
            v = typeof(HostApp).GetMethod("Logger", BindingFlags.Static | BindingFlags.NonPublic).MakeGenericMethod(t.GetGenericArguments()).Invoke(null, new object[] { s });
            return true;
        }
        if (t == typeof(Action))
        {
            v = (Action)(() => Print(s + "()"));
            return true;
        }
        return false;
    }

    // A callback argument: prints "NAME(value)" when called.
    static Action<T> Logger<T>(string name)
    {
        return x => Print(name + "(" + Format(x) + ")");
    }

    static bool ParseBool(string s)
    {
        // Case-insensitive: "ON" and "True" count as true, and every other text counts as false.
        s = s.ToLowerInvariant();
        return s == "true" || s == "on" || s == "1";
    }

    public static string Format(object v)
    {
        UnityEngine.Object o = v as UnityEngine.Object;
        // Tested before the plain null check: a destroyed Unity object compares equal to null but
        // is still a UnityEngine.Object, so it prints as "null (destroyed)" instead of "null".
        if (v is UnityEngine.Object)
        {
            return o == null ? "null (destroyed)" : o.name;
        }
        if (v == null)
        {
            return "null";
        }
        if (v is Vector3)
        {
            Vector3 a = (Vector3)v;
            // F keeps at most three decimals: 0.5f gives "0.5", 1/3f gives "0.333", 2f gives "2".
            return "(" + F(a.x) + ", " + F(a.y) + ", " + F(a.z) + ")";
        }
        if (v is Vector2)
        {
            Vector2 a = (Vector2)v;
            return "(" + F(a.x) + ", " + F(a.y) + ")";
        }
        if (v is Color)
        {
            Color c = (Color)v;
            return "RGBA(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")";
        }
        if (v is System.Collections.IEnumerable && !(v is string))
        {
            // Collections print recursively as [a, b]. Strings are excluded because they are
            // IEnumerable too.
            return "[" + string.Join(", ", ((System.Collections.IEnumerable)v).Cast<object>().Select(Format)) + "]";
        }
        // The invariant culture makes 1.5 print as "1.5" whatever the machine's locale.
        return System.Convert.ToString(v, inv);
    }

    static string F(float f)
    {
        return f.ToString("0.###", inv);
    }

    /// <summary>Moves the mouse, presses/holds/releases a button (0 left, 1 right) and runs a frame (EventSystem sends enter/exit).</summary>
    static void Mouse(float x, float y, string action, int button)
    {
        Input.SetMousePosition(new Vector3(x, y, 0));
        // "hold" sets the button the same way as "down" but sends no OnMouseDown. Any other action
        // only moves the pointer.
        if (action == "down" || action == "hold")
        {
            Input.SetMouseButton(button, true);
        }
        else if (action == "up")
        {
            Input.SetMouseButton(button, false);
        }
        if (action == "down" && button == 0)
        {
            // Like Unity: the collider under the pointer (main camera's ray) gets OnMouseDown.
            GameObject cam = GameObject.Find("Main Camera");
            RaycastHit hit;
            // The camera is found by the name "Main Camera". Only the nearest collider hit by the
            // ray is sent the message.
            if (cam != null && Physics.Raycast(cam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit))
            {
                hit.collider.gameObject.SendMessage("OnMouseDown");
            }
        }
        Frame();
    }

    static void Show(string path, GameObject go)
    {
        // activeSelf is reported, with a note when the object's own flag is set but an inactive
        // parent hides it.
        Print(path + ": active " + go.activeSelf + (go.activeSelf && !go.activeInHierarchy ? " (parent inactive)" : ""));
        Text text = go.GetComponent<Text>();
        InputField field = go.GetComponent<InputField>();
        TextMesh mesh = go.GetComponent<TextMesh>();
        if (text != null || field != null || mesh != null)
        {
            // When more than one text source is present, the InputField's text is shown first,
            // then Text, then TextMesh.
            Print("  text: " + (field != null ? field.text : text != null ? text.text : mesh.text));
        }
        Selectable sel = go.GetComponent<Selectable>();
        if (sel != null)
        {
            Print("  interactable: " + sel.interactable);
        }
        Slider slider = go.GetComponent<Slider>();
        if (slider != null)
        {
            Print("  value: " + F(slider.value));
        }
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
        {
            Print("  isOn: " + toggle.isOn);
        }
        Graphic g = go.GetComponent<Graphic>();
        if (g != null)
        {
            Print("  colour: " + Format(g.color) + (g.raycastTarget ? "" : " (no raycast)"));
        }
        Print("  position: " + Format(go.transform.position) + " local " + Format(go.transform.localPosition));
        RectTransform rt = go.transform as RectTransform;
        if (rt != null)
        {
            Print("  size: " + Format(rt.sizeDelta));
        }
        Print("  scale: " + Format(go.transform.localScale));
    }

    // ---- helpers ----

    static List<string> Split(string s)
    {
        var list = new List<string>();
        int i = 0;
        while (i < s.Length)
        {
            if (s[i] == ' ')
            {
                i++;
                continue;
            }
            // A quoted token ends at the next quote, or at the end of the line if none follows: `a
            // "b c" d` splits into a, b c and d.
            int end = s[i] == '"' ? s.IndexOf('"', i + 1) : s.IndexOf(' ', i);
            if (end < 0)
            {
                end = s.Length;
            }
            list.Add(s[i] == '"' ? s.Substring(i + 1, end - i - 1) : s.Substring(i, end - i));
            i = end + 1;
        }
        return list;
    }

    static string Unquote(string s)
    {
        // Strips one pair of quotes only when the text both starts and ends with a quote; a lone
        // `"` stays unchanged.
        return s.Length > 1 && s.StartsWith("\"") && s.EndsWith("\"") ? s.Substring(1, s.Length - 2) : s;
    }

    static void Copy(string from, string to)
    {
        if (!Directory.Exists(from))
        {
            return;
        }
        // Copies files recursively, overwriting existing ones. Empty subfolders are not recreated.
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string dest = Path.Combine(to, Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(dest));
            File.Copy(f, dest, true);
        }
        // The destination is created even when the source folder holds no files.
        Directory.CreateDirectory(to);
    }
}
