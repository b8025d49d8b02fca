/*
 * Drives the game from text: Start registers layer names, a quit flag, a sound recorder and the
 * two scene builders, then loads scene 0. Main prints the first snapshot and hands each input line
 * to Run until input ends or the application quits. Run turns a line into an action before
 * anything runs, so a malformed line costs no frame; the action sets input, steps the engine, and
 * Screen renders the state as text. Sounds collected by the played handler are shared with Screen,
 * which prints and then empties them, so each sound shows once, in the snapshot after the command
 * that played it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CinematicEffects;

/// <summary>
/// The start program: does the host's part, building the scenes, loading the main menu and playing
/// from typed input, one command a line, with the screen printed as text after each.
/// </summary>
public static class Program
{
    /// <summary>
    /// Filled by the AudioSource.played handler and emptied by Screen after each snapshot.
    /// </summary>
    static readonly List<string> sounds = new List<string>();
    /// <summary>
    /// Set by the Application.quitting handler; both the input loop and Frames stop on it, so a
    /// quit during a long wait ends the stepping early.
    /// </summary>
    public static bool quit;

    public static void Main()
    {
        Start();
        Console.Write(Screen());
        string line;
        // Ends when the application quits or when ReadLine returns null at the end of input.
        while (!quit && (line = Console.ReadLine()) != null)
            Console.Write(Run(line));
    }

    // The project's settings and the scene list, then scene 0.
    public static void Start()
    {
        // These names must exist before any scene is built, because Scenes.Game resolves layers
        // through LayerMask.NameToLayer.
        LayerMask.layerNames[8] = "Projectiles";
        LayerMask.layerNames[10] = "Player";
        LayerMask.layerNames[11] = "Enemies";
        Application.quitting += () => quit = true;
        // A clip named "shot" at volume 0.5 and pitch 1 is recorded as "shot volume 0.50 pitch
        // 1.00"; a source without a clip shows "none".
        AudioSource.played += s => sounds.Add((s.clip == null ? "none" : s.clip.name) + " volume " + F(s.volume) + " pitch " + F(s.pitch));
        // Registration order sets the build indexes: MainMenu is 0 and Game is 1, so the
        // LoadScene(0) below opens the menu.
        SceneManager.AddScene(Scenes.MainMenu);
        SceneManager.AddScene(Scenes.Game);
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Two decimals in the invariant culture, so 3.14159 prints as "3.14" whatever the machine's
    /// locale.
    /// </summary>
    static string F(float f) => f.ToString("0.00", CultureInfo.InvariantCulture);
    /// <summary>
    /// Text that is not a number throws FormatException, which Run turns into a "could not read"
    /// line.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Frames(float seconds)
    {
        // Each frame stands for 0.02 s, so "wait 1" runs 50 frames and "wait 0.5" runs 25; a value
        // under 0.01 rounds to no frames, and a negative value runs none.
        for (int i = (int)Math.Round(seconds / 0.02); i > 0 && !quit; i--)
            Engine.Step();
    }

    /// <summary>
    /// Besides the three aliases, names are parsed case-insensitively as KeyCode names, so "a"
    /// gives KeyCode.A; an unknown name throws ArgumentException, reported by Run.
    /// </summary>
    static KeyCode Key(string name)
    {
        switch (name)
        {
            case "mouse": return KeyCode.Mouse0;
            case "space": return KeyCode.Space;
            case "escape": return KeyCode.Escape;
            default: return Enum.Parse<KeyCode>(name, true);
        }
    }

    public static string Run(string line)
    {
        // Empty entries are dropped, so repeated or leading spaces do not shift the words.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        // Looked up for every command with a second word, but only click, type and slide use it; a
        // null result becomes the "no active object" reply.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        // The command's words are all read before it runs: a slip gets one line, no frame runs and the
        // game goes on. What the scripts throw while it runs is not caught.
        Action act;
        try
        {
            switch (words[0])
            {
                case "wait":
                    // A missing word throws IndexOutOfRangeException here, which Run reports as
                    // "too few words".
                    float seconds = Number(words[1]);
                    act = () => Frames(seconds);
                    break;
                case "hold":
                    // "hold a+d 0.5" presses A and D together, runs 25 frames, then releases both.
                    KeyCode[] keys = words[1].Split('+').Select(Key).ToArray();
                    float held = Number(words[2]);
                    act = () =>
                    {
                        foreach (KeyCode key in keys)
                            Input.SetKey(key, true);
                        Frames(held);
                        foreach (KeyCode key in keys)
                            Input.SetKey(key, false);
                    };
                    break;
                case "press":
                    // The key is down for exactly one frame and released before the snapshot.
                    KeyCode pressed = Key(words[1]);
                    act = () =>
                    {
                        Input.SetKey(pressed, true);
                        Engine.Step();
                        Input.SetKey(pressed, false);
                    };
                    break;
                case "aim":
                    // The point is in world units; it is converted to pixels only when the action
                    // runs, using the main camera's position at that moment.
                    Vector3 point = new Vector3(Number(words[1]), Number(words[2]), 0);
                    act = () => Input.mousePosition = Camera.main.WorldToScreenPoint(point);
                    break;
                case "scroll":
                    float steps = Number(words[1]);
                    act = () =>
                    {
                        Input.SetScroll(steps);
                        Engine.Step();
                    };
                    break;
                case "click":
                case "type":
                case "slide":
                    // Checked before any further word is read, so a missing object wins over a
                    // missing argument.
                    if (target == null)
                        return "no active object named " + (words.Length > 1 ? words[1] : "") + "\n";
                    Action use;
                    // For click, the third word names the method and an optional fourth is its
                    // argument; for type, every word after the object name is rejoined with single
                    // spaces, so "type NameInput a  b" sets "a b".
                    if (words[0] == "click")
                        use = Click(target, words[2], words.Length > 3 ? words[3] : null);
                    else if (words[0] == "type")
                        use = () => target.GetComponent<InputField>().text = string.Join(" ", words.Skip(2));
                    else
                    {
                        float value = Number(words[2]);
                        use = () => target.GetComponent<Slider>().value = value;
                    }
                    act = () =>
                    {
                        // One frame follows the change so its effect is in the snapshot.
                        use();
                        Engine.Step();
                    };
                    break;
                default:
                    return "unknown command: " + line + "\n";
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidCastException)
        {
            // Missing words surface as IndexOutOfRangeException; unreadable numbers, key names and
            // click arguments surface as the other three types.
            return (e is IndexOutOfRangeException ? "too few words: " : "could not read: ") + line + "\n";
        }
        // Runs outside the try, so anything a script throws here reaches Main.
        act();
        return Screen();
    }

    // As a Unity button's OnClick: the method on the object's components, with its argument, read now and
    // called when the returned action runs.
    static Action Click(GameObject target, string method, string argument)
    {
        // Starting from an empty delegate means a method found on no component gives a click that
        // only steps one frame.
        Action calls = () => { };
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // Only public methods are found by this lookup; each component that has one with this
            // name is called, in component order.
            var m = script.GetType().GetMethod(method);
            if (m == null)
                continue;
            // Every parameter gets the same argument converted to its type, so "1" becomes 1 for
            // an int parameter; with no argument, a value-type parameter throws
            // InvalidCastException, reported as "could not read".
            object[] args = m.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            calls += () => m.Invoke(script, args);
        }
        return calls;
    }

    /// <summary>
    /// Only x and y are printed: (1.5, -2, 0) gives "(1.50, -2.00)".
    /// </summary>
    static string At(Vector3 p) => "(" + F(p.x) + ", " + F(p.y) + ")";

    public static string Screen()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("--- scene " + SceneManager.activeSceneIndex + ", time " + F(Time.time) + " s, time scale " + F(Time.timeScale));
        // Disabled labels are skipped, and line breaks inside a text become " | " so each label
        // stays on one line.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            s.AppendLine(text.name + ": " + text.text.Replace("\n", " | "));
        // Only the game scene has a Player; this part also reads the Room object, which
        // Scenes.Game builds alongside the player.
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            PlayerStats stats = player.GetComponent<PlayerStats>();
            PlayerItemHolder holder = player.GetComponent<PlayerItemHolder>();
            // Hearts are counted as the heart images still enabled, out of the ten Scenes.Game
            // creates.
            s.AppendLine("hearts " + stats.img.Count(i => i.enabled) + ", mana bar " + F(stats.manaBar.fillAmount));
            s.AppendLine("active slot " + Name(holder.activeSlot.sprite) + ", gems " + string.Join(" ", holder.gems.Select(g => Name(g.sprite))));
            s.AppendLine("player " + At(player.transform.position));
            GameObject exit = GameObject.Find("Room").GetComponent<RoomGenerator>().door_out_instance;
            if (exit != null)
                s.AppendLine("exit door " + At(exit.transform.position) + (exit.GetComponent<Animator>().GetBool("isOpen") ? " open" : " shut"));
        }
        foreach (Transform enemy in Children("Enemies"))
            s.AppendLine("enemy " + enemy.name + " " + At(enemy.position) + " hp " + F(enemy.GetComponent<EnemyStats>().hp));
        foreach (Transform item in Children("Items"))
            s.AppendLine("item " + item.GetComponent<ItemHolder>().item.GetType().Name + " " + At(item.position));
        // The shots line appears only where the Projectiles container exists, so the menu shows
        // none.
        if (GameObject.Find("Projectiles") != null)
            s.AppendLine("shots " + Children("Projectiles").Count());
        Camera camera = Camera.main;
        if (camera != null)
        {
            LensAberrations lens = camera.GetComponent<LensAberrations>();
            // Shows the vignette colour while that effect is on, and "none" when it is off or the
            // camera lacks the component.
            string effect = lens == null || !lens.vignette.enabled ? "none" : lens.vignette.color.ToString();
            s.AppendLine("camera (" + F(camera.transform.position.x) + ", " + F(camera.transform.position.y) + ", " + F(camera.transform.position.z) + ") size " + F(camera.orthographicSize) + " effect " + effect);
        }
        s.AppendLine("cursor " + (Cursor.visible ? "shown" : "hidden"));
        foreach (string sound in sounds)
            s.AppendLine("sound " + sound);
        // Cleared so the next snapshot reports only sounds played after this one.
        sounds.Clear();
        return s.ToString();
    }

    static IEnumerable<Transform> Children(string name)
    {
        GameObject go = GameObject.Find(name);
        // A missing container gives an empty list, so the menu scene prints no enemies or items.
        return go == null ? Enumerable.Empty<Transform>() : go.transform.Cast<Transform>();
    }

    /// <summary>
    /// A missing sprite prints "none".
    /// </summary>
    static string Name(UnityEngine.Object o) => o == null ? "none" : o.name;
}
