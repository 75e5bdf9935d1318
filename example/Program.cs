// The start, and a stand-in for the engine's player: it builds the scene that the engine's scene
// file would hold, runs the player loop in 0.02 s frames, turns typed lines into input and prints
// what the screen would show. What happens is the scripts' own doing. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tour builds one scene in the engine's static lists and turns each command line into input for
/// the next frame or frames. A new Tour clears that scene first, so only the latest Tour's objects
/// take part in frames; roots holds the top-level objects that All and Pick search by name.
/// </summary>
public class Tour
{
    /// <summary>
    /// Seconds per frame: "wait 1" steps Math.Round(1 / 0.02) = 50 frames, and drag and pinch
    /// touches report it as their deltaTime.
    /// </summary>
    public const float Frame = 0.02f;

    /// <summary>The panoramas of each park, the first one first.</summary>
    public static readonly string[][] Parks =
    {
        new[] { "Independence Outdoors", "Independence Indoors", "Liberty Bell" },
        new[] { "Mather Gorge", "Fishermans Eddy", "Patowmack" },
        new[] { "Forest", "Rocky Terrain", "Snow" },
        new[] { "Alcatraz Outside", "Cell Block", "Operating Room" },
    };

    /// <summary>
    /// The buttons made at the top level, one object per name; Status lists, in this order, those
    /// that GameObject.Find still locates.
    /// </summary>
    public static readonly string[] Buttons =
    {
        "ButtonMap", "ButtonRequestFinger", "ButtonRequestGyro", "ButtonRequestCardboard",
        "ButtonRequestParkMenu", "ButtonRequestHome",
    };

    /// <summary>
    /// Numbers are parsed and printed with a '.' decimal point whatever the machine's culture, so
    /// "wait 0.5" reads the same everywhere.
    /// </summary>
    private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    /// <summary>
    /// Objects made with no parent; lookups walk down from these, so an object created later is
    /// found only if it hangs under one of them.
    /// </summary>
    private readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// Prints the first status, then one line per command until input ends; blank and '#' lines
    /// print nothing.
    /// </summary>
    public static void Main()
    {
        Tour tour = new Tour();
        Console.WriteLine(tour.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = tour.Run(line);
            if (output != null) Console.WriteLine(output);
        }
    }

    /// <summary>A fresh scene, built and run for its first frame.</summary>
    public Tour()
    {
        // Marks every object of an earlier scene destroyed and resets time, input and waiting
        // coroutines to zero before anything is built.
        Engine.NewScene();
        // All fields are wired before the first Step, because Awake and Start are sent only inside
        // Engine.Step.
        Build();
        // One frame runs Awake and Start, so the first status already shows t=0.02 and whatever
        // those scripts set up.
        Engine.Step(Frame);
    }

    // ---The scene---

    private GameObject Make(string name, GameObject parent = null, Vector3 localPosition = default(Vector3))
    {
        // A null parent makes a root; otherwise the object is attached first, so localPosition is
        // then relative to that parent.
        GameObject o = new GameObject(name);
        if (parent == null) roots.Add(o);
        else o.transform.parent = parent.transform;
        o.transform.localPosition = localPosition;
        return o;
    }

    /// <summary>
    /// A point on a horizontal circle measured from +Z toward +X: Bearing(90, 8, 0) is about (8, 0,
    /// 0), Bearing(180, 7, 1) about (0, -1, -7) and Bearing(0, 6, 3) is (0, -3, 6).
    /// </summary>
    private static Vector3 Bearing(float degrees, float distance, float down)
    {
        return new Vector3(Mathf.Sin(degrees * Mathf.Deg2Rad) * distance, -down, Mathf.Cos(degrees * Mathf.Deg2Rad) * distance);
    }

    /// <summary>
    /// Returns the component itself so a field such as destinationScene can be set in the same
    /// expression.
    /// </summary>
    private static T WithCollider<T>(T component, float radius) where T : Component
    {
        component.gameObject.AddComponent<SphereCollider>().radius = radius;
        return component;
    }

    private void Build()
    {
        GameObject cameras = Make("Cameras");
        // The three control components share one object, and each gets the fader below.
        Controls[] controls = { cameras.AddComponent<ControlsNormal>(), cameras.AddComponent<ControlsGyro>(), cameras.AddComponent<ControlsCardboard>() };
        Make("Simple Camera", cameras).AddComponent<Camera>();
        GameObject dive = Make("Dive_Camera", cameras);
        Make("Left Eye", dive).AddComponent<Camera>();
        Make("Right Eye", dive).AddComponent<Camera>();
        // The reticle sits 2 units ahead of the dive camera, and its four arcs sit at its corners.
        GameObject reticle = Make("TargetIndicator", dive, new Vector3(0, 0, 2));
        reticle.AddComponent<ReticleBehavior>();
        string[] arcs = { "QuarterArcTopLeft", "QuarterArcTopRight", "QuarterArcBottomRight", "QuarterArcBottomLeft" };
        // i = 0 gives (-1, 1), i = 1 gives (1, 1), i = 2 gives (1, -1) and i = 3 gives (-1, -1),
        // matching the names top-left, top-right, bottom-right and bottom-left.
        for (int i = 0; i < arcs.Length; i++)
            Make(arcs[i], reticle, new Vector3(i == 0 || i == 3 ? -1 : 1, i < 2 ? 1 : -1, 0)).AddComponent<Renderer>();

        GameObject fader = Make("Fader");
        // Fully transparent black, so Status starts with "fader: on 0".
        fader.AddComponent<Renderer>().material.color = new Color(0, 0, 0, 0);
        foreach (Controls c in controls) c.fader = fader;

        Text score = Make("Score").AddComponent<Text>();
        GameObject box = Make("Box", null, new Vector3(-500, 300, 0));
        Make("Button", Make("Panel")).AddComponent<Animator>();
        // One root per name, keyed by that name, so the menu's fields below can take two of them.
        Dictionary<string, GameObject> buttons = Buttons.ToDictionary(b => b, b => Make(b));

        GameModeMenu menu = Make("MenuScreen").AddComponent<GameModeMenu>();
        menu.buttonGyro = buttons["ButtonRequestGyro"];
        menu.buttonCardboard = buttons["ButtonRequestCardboard"];
        // A second menu with no button fields set; Status lists every GameModeMenu it finds by
        // name.
        Make("Park Options Menu").AddComponent<GameModeMenu>();

        GameObject prefab = Make("Content-Sample");
        // Taken out of roots so that Pick never returns the template or its children.
        roots.Remove(prefab);
        GameObject content = Make("Content", prefab);
        content.AddComponent<UIContentManager>();
        content.AddComponent<Canvas>();
        content.AddComponent<Animator>();
        WithCollider(content.AddComponent<SelectableContent>(), 1.5f);
        // Status reads a panel's first two Text components as title and body; here they are Title
        // and Text, in the order made.
        Make("Title", content).AddComponent<Text>();
        Make("Image", content).AddComponent<Image>();
        Make("Text", content).AddComponent<Text>();
        WithCollider(Make("Pin", content, new Vector3(0, -2, 0)).AddComponent<SelectableContentPin>(), 0.5f);
        // The template and its children leave the engine's object and behaviour lists, so their
        // scripts get no Awake, Start or Update.
        Engine.KeepOutOfScene(prefab);

        GameModeSphere navigation = Sphere("Park Navigation", 1);
        // Panorama i of park p gets index 2 + 3p + i: Liberty Bell (0, 2) sits at x = 400 and
        // Operating Room (3, 2) at x = 1300, each 100 apart, with navigation at x = 100.
        GameModeSphere[][] parks = Parks.Select((park, p) => park.Select((name, i) => Sphere(name, 2 + 3 * p + i)).ToArray()).ToArray();
        for (int p = 0; p < parks.Length; p++)
        {
            // Four pins at 0, 90, 180 and 270 degrees, 8 units around the navigation sphere, each
            // leading to its park's first panorama.
            WithCollider(Make("Park Pin", navigation.gameObject, Bearing(90 * p, 8, 0)).AddComponent<SelectablePin>(), 0.5f).destinationScene = parks[p][0];
            for (int i = 0; i < parks[p].Length; i++)
            {
                GameObject panorama = parks[p][i].gameObject;
                panorama.AddComponent<CreateContent>().UITemplate = prefab;
                // An arrow behind each panorama leads to the next one and wraps around: for i = 2,
                // (2 + 1) % 3 = 0 goes back to the first.
                WithCollider(Make("Arrow", panorama, Bearing(180, 7, 1)).AddComponent<SelectableArrow>(), 0.5f).destinationScene = parks[p][(i + 1) % parks[p].Length];
                WithCollider(Make("Reset", panorama, Bearing(0, 6, 3)).AddComponent<ResetObject>(), 0.5f);
            }
        }

        GameObject map = Make("Map", null, new Vector3(0, 0, 9));
        map.transform.eulerAngles = new Vector3(90, 180, 0);
        map.AddComponent<GameModeMap>();
        map.AddComponent<Renderer>();
        // A flat 10 by 10 square made of two triangles.
        map.AddComponent<MeshFilter>().mesh = new Mesh
        {
            vertices = new[] { new Vector3(-5, 0, -5), new Vector3(5, 0, -5), new Vector3(5, 0, 5), new Vector3(-5, 0, 5) },
            triangles = new[] { 0, 2, 1, 0, 3, 2 },
        };

        GameObject directorObject = Make("Director");
        Director director = directorObject.AddComponent<Director>();
        director.scoreText = score;
        director.box = box;
        director.fader = fader;
        director.menuScreen = menu;
        // The tour's first panorama is the first one of the first park.
        director.initialSphere = parks[0][0];
        directorObject.AddComponent<InputHandler>();
    }

    /// <summary>A panorama's sphere, 100 units along x for each index, with a small closed mesh.</summary>
    private GameModeSphere Sphere(string name, int index)
    {
        GameObject o = Make(name, null, new Vector3(100 * index, 0, 0));
        GameModeSphere sphere = o.AddComponent<GameModeSphere>();
        o.AddComponent<SphereCollider>().radius = 10;
        o.AddComponent<Renderer>();
        o.AddComponent<MeshFilter>().mesh = new Mesh
        {
            vertices = new[] { new Vector3(0, 10, 0), new Vector3(10, -5, -5), new Vector3(-10, -5, -5), new Vector3(0, -5, 10) },
            triangles = new[] { 0, 1, 2, 0, 2, 3, 0, 3, 1, 1, 3, 2 },
            uv = new[] { new Vector2(0.5f, 1), new Vector2(0.1f, 0), new Vector2(0.4f, 0), new Vector2(0.8f, 0) },
        };
        o.AddComponent<FlipNormals>();
        return sphere;
    }

    // ---The commands---

    private class CommandException : Exception
    {
        /// <summary>
        /// Its message becomes the command's output in place of the status, and no frame is
        /// stepped, because it is thrown before the Step loop.
        /// </summary>
        public CommandException(string message) : base(message) { }
    }

    /// <summary>Runs one command line; gives what is printed for it, or null for a skipped line.</summary>
    public string Run(string line)
    {
        List<string> words = Split(line);
        // Skipped lines neither print nor step a frame.
        if (words.Count == 0 || words[0].StartsWith("#")) return null;
        try
        {
            // Every command but wait steps one frame, so input added here is seen by that frame's
            // Update and is then cleared by Engine.Step.
            int frames = 1;
            GameObject shown = null;
            switch (words[0])
            {
                // "wait 0.5" gives 25 frames; a negative or very short wait rounds to zero or
                // fewer and steps none, but still prints the status.
                case "wait": frames = (int)Math.Round(Number(words, 1) / Frame); break;
                case "key": Input.keysDown.Add(Word(words, 1)); break;
                case "click":
                    Input.mousePosition = ScreenPoint(words);
                    Input.mouseButtonsDown.Add(0);
                    break;
                case "tap": Input.touches.Add(new Touch { position = ScreenPoint(words), phase = TouchPhase.Began }); break;
                case "drag":
                    Vector2 delta = new Vector2(Number(words, 1), Number(words, 2));
                    // A one-finger move offset from the screen centre: "drag 10 0" touches (650,
                    // 360) with delta (10, 0), using integer halves of 1280 and 720.
                    Input.touches.Add(new Touch { position = new Vector2(Screen.width / 2 + delta.x, Screen.height / 2 + delta.y), deltaPosition = delta, deltaTime = Frame, phase = TouchPhase.Moved });
                    break;
                case "pinch":
                    float d = Number(words, 1);
                    // The left finger moves by -d while the right one stays at centre + 100, so
                    // the gap goes from 200 to 200 + d; a positive d spreads the fingers.
                    Input.touches.Add(new Touch { position = new Vector2(Screen.width / 2 - 100 - d, Screen.height / 2), deltaPosition = new Vector2(-d, 0), deltaTime = Frame, phase = TouchPhase.Moved });
                    Input.touches.Add(new Touch { position = new Vector2(Screen.width / 2 + 100, Screen.height / 2), deltaTime = Frame, phase = TouchPhase.Stationary });
                    break;
                // With the stub's Euler order, positive yaw turns toward +X as Bearing 90 does,
                // and the negated pitch makes "head 0 10" look up, since a positive x angle tilts
                // forward downward.
                case "head": GameObject.Find("Dive_Camera").transform.localEulerAngles = new Vector3(-Number(words, 2), Number(words, 1), 0); break;
                case "look": GameObject.Find("Dive_Camera").transform.LookAt(Pick(words, 1, true).transform); break;
                case "tilt":
                    string way = Word(words, 1);
                    if (way != "portrait" && way != "landscape") throw new CommandException("tilt takes portrait or landscape, not " + way);
                    Input.deviceOrientation = way == "portrait" ? DeviceOrientation.Portrait : DeviceOrientation.LandscapeLeft;
                    break;
                case "call": Call(words); break;
                // Inactive objects may be shown too; the frame still steps first, so the line
                // shows the state after that frame.
                case "show": shown = Pick(words, 1, false); break;
                default: throw new CommandException("unknown command: " + words[0]);
            }
            for (int i = 0; i < frames; i++) Engine.Step(Frame);
            return shown == null ? Status() : Show(shown) + Environment.NewLine + Status();
        }
        catch (CommandException e)
        {
            return e.Message;
        }
    }

    private static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        // Pieces at odd indices were between quotes and stay whole: look "Park Pin" 2 gives look,
        // Park Pin, 2, and an unclosed quote takes the rest of the line as one word.
        string[] parts = line.Split('"');
        for (int i = 0; i < parts.Length; i++)
        {
            if (i % 2 == 1) words.Add(parts[i]);
            else words.AddRange(parts[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
        }
        return words;
    }

    private static string Word(List<string> words, int index)
    {
        // words[0] always exists here, because Run returns early on an empty line.
        if (index >= words.Count) throw new CommandException(words[0] + ": a word is missing");
        return words[index];
    }

    private static float Number(List<string> words, int index)
    {
        string word = Word(words, index);
        if (!float.TryParse(word, NumberStyles.Float, Invariant, out float value)) throw new CommandException("not a number: " + word);
        return value;
    }

    /// <summary>X Y, or where object NAME [K] is on the active camera.</summary>
    private Vector2 ScreenPoint(List<string> words)
    {
        // Two numbers after the command are screen coordinates; otherwise the second word is an
        // object name, so "click 5" looks for an object named 5.
        if (words.Count > 2 && float.TryParse(Word(words, 1), NumberStyles.Float, Invariant, out _))
            return new Vector2(Number(words, 1), Number(words, 2));
        GameObject target = Pick(words, 1, true);
        Vector3 point = CameraOperator.GetActiveCamera().WorldToScreenPoint(target.transform.position);
        // z <= 0 means behind the camera; the rest rejects points outside the 1280 by 720 screen.
        if (point.z <= 0 || point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height)
            throw new CommandException(target.name + " is not on the screen");
        return new Vector2(point.x, point.y);
    }

    private IEnumerable<GameObject> All()
    {
        // Distinct drops an object reached twice, as when one root has been placed under another
        // root's tree.
        return roots.SelectMany(r => Walk(r.transform)).Distinct();
    }

    /// <summary>
    /// Depth-first, each parent before its children; the sort in Pick is stable, so exact ties keep
    /// this order.
    /// </summary>
    private static IEnumerable<GameObject> Walk(Transform t)
    {
        yield return t.gameObject;
        foreach (Transform child in t)
            foreach (GameObject o in Walk(child)) yield return o;
    }

    /// <summary>
    /// The K-th object of that name (K after the name, else 1), nearest to the active camera first;
    /// of two as near, the one nearer the middle of the view.
    /// </summary>
    private GameObject Pick(List<string> words, int index, bool activeOnly)
    {
        string name = Word(words, index);
        // In "call" the word after a name is a method or another name, so K is always 1 there;
        // elsewhere it is truncated, so 2.7 picks the second.
        int k = words.Count > index + 1 && words[0] != "call" ? (int)Number(words, index + 1) : 1;
        Transform eye = CameraOperator.GetActiveCamera().transform;
        // Distances are rounded to 2 places so float noise doesn't break ties, and among equal
        // ones the object most straight ahead (largest dot) comes first.
        List<GameObject> found = All().Where(o => o.name == name && (o.activeInHierarchy || !activeOnly))
            .OrderBy(o => Math.Round((o.transform.position - eye.position).magnitude, 2))
            .ThenBy(o => -Vector3.Dot((o.transform.position - eye.position).normalized, eye.forward)).ToList();
        if (k < 1 || k > found.Count) throw new CommandException("no " + (activeOnly ? "active " : "") + "object " + name + (k > 1 ? " number " + k : ""));
        return found[k - 1];
    }

    /// <summary>As a button's event does: a public method of a component on NAME, given ARG's component.</summary>
    private void Call(List<string> words)
    {
        GameObject target = Pick(words, 1, true);
        string methodName = Word(words, 2);
        GameObject arg = words.Count > 3 ? Pick(words, 3, true) : null;
        foreach (Component component in target.GetComponents<Component>())
        {
            foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Only methods with no parameter, or with exactly one when an argument object is
                // given, are tried.
                if (method.Name != methodName || parameters.Length != (arg == null ? 0 : 1)) continue;
                // The parameter's type decides which component of the argument object is passed;
                // an overload whose type isn't there is skipped.
                Component given = arg == null ? null : arg.transform.GetComponent(parameters[0].ParameterType);
                if (arg != null && given == null) continue;
                try
                {
                    method.Invoke(component, arg == null ? null : new object[] { given });
                }
                catch (TargetInvocationException e)
                {
                    // A method that throws is logged to standard error and still counts as called,
                    // as an engine event would be.
                    UnityEngine.Debug.Log(e.InnerException);
                }
                return;
            }
        }
        // Reached only when no public method matched, by name, parameter count or argument type,
        // on any component.
        throw new CommandException("no public " + methodName + " on " + target.name + (arg == null ? "" : " that takes " + arg.name));
    }

    // ---What the screen shows---

    private static string N(float f)
    {
        // Rounds to 2 places; adding 0.0 turns -0 into 0, so a tiny negative value doesn't print
        // as "-0".
        return (Math.Round(f, 2) + 0.0).ToString(Invariant);
    }

    private static string V(Vector3 v)
    {
        return "(" + N(v.x) + ", " + N(v.y) + ", " + N(v.z) + ")";
    }

    private static string List(IEnumerable<string> items)
    {
        return items.Any() ? string.Join(", ", items) : "-";
    }

    private static IEnumerable<T> Active<T>()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();
    }

    public string Show(GameObject o)
    {
        // Position and euler angles are world values; scale is local.
        string line = o.name + ": " + (o.activeInHierarchy ? "active" : "inactive") + " at " + V(o.transform.position)
            + " euler " + V(o.transform.eulerAngles) + " scale " + V(o.transform.localScale);
        Text text = o.GetComponent<Text>();
        Renderer renderer = o.GetComponent<Renderer>();
        if (text != null) line += " text \"" + text.text + "\"";
        if (renderer != null) line += " renderer " + (renderer.enabled ? "on" : "off") + " alpha " + N(renderer.material.color.a);
        return line;
    }

    /// <summary>One line of what the screen shows, its fields split by " | ".</summary>
    public string Status()
    {
        Transform camera = CameraOperator.GetActiveCamera().transform;
        GameObject fader = GameObject.Find("Fader");
        // A panel counts as open while its Canvas is enabled and its Animator's last trigger was
        // FadeIn.
        IEnumerable<string> panels = Active<UIContentManager>()
            .Where(u => u.GetComponent<Canvas>().enabled && u.GetComponent<Animator>().lastTrigger == "FadeIn")
            .Select(u => u.GetComponentsInChildren<Text>()).Select(texts => texts[0].text + ": " + texts[1].text);
        string[] fields =
        {
            "t=" + Time.time.ToString("0.00", Invariant),
            "shows: " + List(Active<GameModeSphere>().Where(s => s.GetComponent<Renderer>().enabled).Select(s => s.name)
                .Concat(Active<GameModeMenu>().Select(m => m.name))),
            "controls: " + CameraOperator.GetCurrentControls().GetType().Name,
            "score: " + GameObject.Find("Score").GetComponent<Text>().text,
            "box: " + (GameObject.Find("Box") != null ? "on" : "off"),
            "buttons: " + List(Buttons.Where(b => GameObject.Find(b) != null)),
            "camera: " + V(camera.eulerAngles) + " at " + V(camera.position),
            "reticle: " + (GameObject.Find("TargetIndicator").GetComponent<ReticleBehavior>().IsActive ? "on " : "off ")
                + V(GameObject.Find("QuarterArcTopLeft").transform.localPosition),
            "fader: " + (fader == null ? "off" : "on " + N(fader.GetComponent<Renderer>().material.color.a)),
            "orientation: " + Screen.orientation,
            "open: " + List(panels),
        };
        return string.Join(" | ", fields);
    }
}
