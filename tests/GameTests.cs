// The stand-in's state is static, so these tests of one class run one at a time.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {
    /// <summary>
    /// The platform flag must be set before LoadScene, and the one frame run here is the one that
    /// sends Start.
    /// </summary>
    static Transform Load(bool mobile = false) {
        Application.isMobilePlatform = mobile;
        Program.LoadScene();
        Program.RunFrame();
        return GameObject.Find("Player").transform;
    }

    static void Run(int frames) {
        for (; frames > 0; frames--) Program.RunFrame();
    }

    static Quaternion Course => GameObject.Find("Level").transform.rotation;
    // The course turns about one axis here, so the angle comes from that axis's part and w.
    static float Degrees(float part) => 2 * MathF.Atan2(part, Course.w) * 180 / MathF.PI;
    static float Alpha => GameObject.Find("Canvas/Ball Out").transform.GetComponent<Image>().color.a;

    [Fact]
    public void CameraFollowsTheBallFromAboveAndLooksAtIt() {
        // The ball is moved after Start, and one more frame lets the camera catch up.
        Load().position = new Vector3(3, 1, -2);
        Run(1);
        Transform camera = GameObject.Find("Main Camera").transform;
        // The camera sits 10 up and 5 behind the ball at (3, 1, -2). Facing the ball means facing
        // -(0, 10, 5) / √125 = (0, -0.894, -0.447).
        Assert.Equal("(3, 11, 3) (0, -0.894, -0.447)", camera.position + " " + camera.forward);
    }

    [Fact]
    public void KeysTiltTheCourseTowardThirtyFiveDegrees() {
        Load();
        Input.axes["Horizontal"] = 1;
        Run(2);
        // Each frame closes 4% of the gap to 35: 1.4 after the first frame, then 1.4 + 0.04 × 33.6
        // = 2.744, which is 35 × (1 − 0.96²).
        Assert.Equal(35 * (1 - 0.96f * 0.96f), Degrees(Course.z), 3);
        // Loading again clears the axes, so only Vertical is set now. It turns the course about x
        // the other way: −1.4 after one frame.
        Load();
        Input.axes["Vertical"] = 1;
        Run(1);
        Assert.Equal(-35 * 0.04f, Degrees(Course.x), 3);
    }

    [Fact]
    public void MouseTiltsTheCourseOnlyWhileSpaceIsHeld() {
        Load();
        Input.axes["Mouse X"] = 1;
        Run(1);
        // w of exactly 1 means no turn at all.
        Assert.Equal(1, Course.w);
        Input.keysHeld.Add("space");
        Run(1);
        Assert.Equal(35 * 0.02f, Degrees(Course.z), 3);
    }

    [Fact]
    public void PhoneTiltIsMeasuredFromTheReadingAtStart() {
        // Set before loading, because Start takes this reading as level.
        Input.acceleration = new Vector3(0.1f, 0, -0.9f);
        Load(mobile: true);
        Assert.Equal(1, Course.w);
        Input.acceleration.x += 0.2f;
        Run(1);
        Assert.Equal(7 * 0.02f, Degrees(Course.z), 3);
    }

    [Fact]
    public void BallOutOfTheBandGoesBackToTheStartAndTheNoticeFades() {
        // 49.5 lies inside the band and is kept; −50.5 and 50.5 lie outside it and send the ball
        // back to (0, 1, 0), standing still, with the notice fully shown.
        foreach (float y in new[] { 49.5f, -50.5f, 50.5f }) {
            Transform ball = Load();
            ball.position = new Vector3(2, y, 0);
            ball.rigidbody.velocity = new Vector3(0, -9, 0);
            Run(1);
            string expected = y < 50 && y > -50 ? "(2, 49.5, 0) (0, -9, 0) 0" : "(0, 1, 0) (0, 0, 0) 1";
            Assert.Equal(expected, ball.position + " " + ball.rigidbody.velocity + " " + Alpha);
        }
        // From 1 s after, 0.005 a frame: 148 steps by frame 198, then 0.
        Run(197);
        // Compared to one decimal place.
        Assert.Equal(0.26f, Alpha, 1);
        Run(60);
        // By now the fade has reached 0 and stays there.
        Assert.Equal(0, Alpha, 2);
    }

    [Fact]
    public void OnlyThePlayerReachingTheGoalIsLogged() {
        Collider ball = Load().GetComponent<Collider>();
        StringWriter log = new();
        // Debug.Log in the stub writes to the console, so the log captures the script's message.
        Console.SetOut(log);
        // The rock is not tagged Player, so it adds nothing to the log.
        GameObject.Find("Goal").SendMessage("OnTriggerEnter", new GameObject("Rock").AddComponent<Collider>());
        GameObject.Find("Goal").SendMessage("OnTriggerEnter", ball);
        Assert.Equal("Player Hit Goal", log.ToString().Trim());
    }

    [Fact]
    public void StartHidesTheMarkerAndTheNoticeAndTurnsTheScreen() {
        // LoadScene does not reset the orientation, so starting from Unknown shows that Start
        // changed it.
        Screen.orientation = ScreenOrientation.Unknown;
        Load();
        // Find skips inactive objects, so null means Start turned the marker off.
        Assert.Null(GameObject.Find("Marker"));
        Assert.Equal(0, Alpha);
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
    }

    [Fact]
    public void EscapeQuitsOnAPhoneOnly() {
        // LoadScene never clears quitRequested, so the desktop case runs first, while it is still
        // false.
        foreach (bool mobile in new[] { false, true }) {
            Load(mobile);
            // Added after Load, so only the next frame sees the press.
            Input.keysDown.Add("Escape");
            Run(1);
            Assert.Equal(mobile, Application.quitRequested);
        }
    }

    [Fact]
    public void TimesAddUpAndOnlyKnownIndexesSetTheState() {
        Load();
        GameController game = GameObject.Find("Game Controller").transform.GetComponent<GameController>();
        // Reads a private field, whether it belongs to the instance or is static.
        object Field(string name) => typeof(GameController).GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).GetValue(game);
        game.addTime(12.5f);
        game.addTime(7.25f);
        Assert.Equal(19.75f, Field("totalTime"));
        for (int index = 0; index <= 5; index++) {
            game.setGameState(index);
            Assert.Equal(index, (int)Field("currentState"));
        }
        StringWriter log = new();
        Console.SetOut(log);
        // 9 is outside 0 to 5, so it is only logged and the state stays at 5.
        game.setGameState(9);
        Assert.Equal("GameController.setGameState Error: Invalid State Index", log.ToString().Trim());
        Assert.Equal(5, (int)Field("currentState"));
    }
}
