// Does the engine's part for src/: the objects that the scripts find, the frames and the device input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene that the scripts in src/ run in, steps it frame by frame, and drives it from
/// text commands read on standard input.
/// </summary>
public static class Program {
    /// <summary>
    /// Counts the RunFrame calls since the last LoadScene; Start goes out only while it is still 0.
    /// </summary>
    static int frame;

    /// <summary>
    /// The scene can be loaded again and again, as the tests do, so the shared static state is
    /// emptied first. Send later visits objects in the order they are made here, so Game Controller
    /// gets each message first.
    /// </summary>
    public static void LoadScene() {
        GameObject.all.Clear();
        // Input.acceleration is not reset, so a tilt reading set before loading is still there
        // when Start runs on the first frame.
        Input.axes.Clear();
        Input.keysHeld.Clear();
        frame = 0;
        // Time.time starts again from 0 for the new scene.
        Time.time = 0;
        new GameObject("Game Controller").AddComponent<GameController>();
        // Ball Out is a child of Canvas, so its path for GameObject.Find is "Canvas/Ball Out".
        new GameObject("Ball Out") { transform = { parent = new GameObject("Canvas").transform } }.AddComponent<Image>();
        GameObject start = new GameObject("Start Point") { transform = { position = new Vector3(0, 1, 0) } };
        start.AddComponent<StartPoint>();
        new GameObject("Marker").transform.parent = start.transform;
        // The player starts where Start Point is, at (0, 1, 0). Its tag is what CompareTag checks.
        GameObject player = new GameObject("Player") { tag = "Player", transform = { position = start.transform.position } };
        player.AddComponent<PlayerController>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        new GameObject("Level").AddComponent<LevelController>();
        new GameObject("Goal") { transform = { position = new Vector3(0, 1, -20) } }.AddComponent<GoalPoint>();
        new GameObject("Main Camera").AddComponent<CameraController>();
    }

    /// <summary>
    /// Each frame is a fixed 0.02 s, and Time.time grows before any message, so the first frame
    /// already reads 0.02. Start goes out once, ahead of that frame's FixedUpdate and Update.
    /// keysDown is emptied last, so a press is seen by exactly one frame.
    /// </summary>
    public static void RunFrame() {
        Time.deltaTime = 0.02f;
        Time.time += Time.deltaTime;
        if (frame++ == 0) Send("Start");
        Send("FixedUpdate");
        Send("Update");
        Input.keysDown.Clear();
    }

    static void Send(string message) {
        // The array is a copy, so an object that a script makes during a message does not break
        // the loop; that object first gets messages on the next frame.
        foreach (GameObject o in GameObject.all.ToArray()) o.SendMessage(message);
    }

    /// <summary>
    /// GameObject.Find gives null for a missing or inactive object, and reading its transform then
    /// throws.
    /// </summary>
    static Transform Find(string name) => GameObject.Find(name).transform;

    public static void Main(string[] args) {
        // With the invariant culture, float.Parse and the printed numbers use a dot whatever the
        // machine's locale is.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.isMobilePlatform = args.Contains("--mobile");
        LoadScene();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
            // Extra spaces are dropped, and a blank line gives no words, which reaches case null.
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Reads words 1 to 3 as x, y and z, so "tilt 0.1 0 -0.9" gives (0.1, 0, -0.9).
            Vector3 V() => new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]));
            switch (w.FirstOrDefault()) {
            case null: break;
            // An axis name such as "Mouse X" holds a space, so the value is the last word.
            case "axis": Input.axes[string.Join(" ", w[1..^1])] = float.Parse(w[^1]); break;
            case "key":
                // "key space 1" holds the key and marks it pressed this frame; any other value
                // releases it.
                if (w[2] == "1") {
                    Input.keysHeld.Add(w[1]);
                    Input.keysDown.Add(w[1]);
                } else Input.keysHeld.Remove(w[1]);
                break;
            case "tilt": Input.acceleration = V(); break;
            case "ball": Find("Player").position = V(); break;
            // For example, "goal Player" hands the player's Collider to the goal as if the physics
            // had reported the contact.
            case "goal": GameObject.Find("Goal").SendMessage("OnTriggerEnter", Find(w[1]).GetComponent<Collider>()); break;
            case "wait":
                // "wait 0" prints the state without running a frame.
                for (int i = int.Parse(w[1]); i > 0; i--) RunFrame();
                Transform camera = Find("Main Camera");
                Console.WriteLine($"time {Time.time:0.##} course {Find("Level").rotation} ball {Find("Player").position} camera {camera.position} forward {camera.forward} notice alpha {Find("Canvas/Ball Out").GetComponent<Image>().color.a:0.###}");
                break;
            default: Console.Error.WriteLine("Skipped unknown command: " + w[0]); break;
            }
        }
        if (Application.quitRequested) Console.WriteLine("The scripts called Application.Quit; ending.");
    }
}
