/*
 * Persists across scene loads as a hub that other scripts find by the object name Game Controller
 * and call into. BallOut shows the Ball Out image at full opacity and stamps the time; Update
 * waits one second, then fades the image a little each frame until it is transparent. It also
 * records level times, holds a static game state chosen by integer index, and quits on the Escape
 * key on mobile.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

    /// <summary>
    /// One entry per addTime call, in call order; totalTime keeps their running sum.
    /// </summary>
    List <float> levelTimes = new List<float> ();
    private float totalTime;

    enum Difficulty {easy, medium, hard};
    enum GameState {menu, paused, intro, levelStarting, levelPlaying, levelEnding};

    /// <summary>
    /// Static, so every instance of this component shares one state.
    /// </summary>
    private static GameState currentState;

    private string[] levelsEasy={"E1", "E2", "E3"};
    private string[] levelsMedium={"M1", "M2", "M3"};
    private string[] levelsHard={"H1", "H2", "H3"};

    private GameObject uiCanvas;
    private GameObject ballOutSprite;

    //timers
    private float ballOutTimer;
    /// <summary>
    /// Alpha of the Ball Out image during its fade, from 1 (opaque) to 0; ballOutTimer holds the
    /// Time.time of the last BallOut call, with 0 meaning no fade pending.
    /// </summary>
    private float ballOutTrans = 1;

    // Use this for initialization
    void Start () {
        // Keeps this object alive when a new scene loads, so recorded times and state carry across
        // levels.
        DontDestroyOnLoad (this);
        Screen.orientation=ScreenOrientation.LandscapeLeft;
        uiCanvas= GameObject.Find("Canvas");

        ballOutSprite = GameObject.Find("Canvas/Ball Out");
        ballOutSprite.transform.GetComponent <UnityEngine.UI.Image>().color=new Color (1,1,1,0); //Hide it

    }
	
	// Update is called once per frame
	void Update () {

        //Quit on Android Back button
        if (Application.isMobilePlatform) {
            if (Input.GetKeyDown (KeyCode.Escape)) {
                Application.Quit ();
            }
        }
        //ballOut fade sprite
        if (ballOutTimer!=0 && Time.time > ballOutTimer+1) {
            ballOutTrans-=0.005f;
            ballOutSprite.transform.GetComponent <UnityEngine.UI.Image>().color=new Color (1,1,1,ballOutTrans);

            // Zeroing the timer stops further fading; alpha is reset for the next call.
            if (ballOutTrans<=0) {
                ballOutTimer=0;
                ballOutTrans=1;
            }
        }

	
	}


    // Public Functions
    public void BallOut() {
        ballOutSprite.transform.GetComponent <UnityEngine.UI.Image>().color=new Color (1,1,1,1);
        ballOutTimer = Time.time;
        // Resetting alpha here means a second ball-out during a fade shows the image fully opaque
        // again.
        ballOutTrans = 1;
    }

    public void hitGoal() {
        Debug.Log ("Player Hit Goal");
    }

    public void addTime(float levelTime) {
        levelTimes.Add (levelTime);
        totalTime += levelTime;
    }

    /// <summary>
    /// Indices 0 to 5 map to menu, paused, intro, levelStarting, levelPlaying and levelEnding; any
    /// other value only logs and leaves the state unchanged.
    /// </summary>
    public void setGameState (int gameStateIndex) {

        switch (gameStateIndex) {
        case 0:
            currentState = GameState.menu;
            break;
        case 1:
            currentState = GameState.paused;
            break;
        case 2:
            currentState = GameState.intro;
            break;
        case 3:
            currentState = GameState.levelStarting;
            break;
        case 4:
            currentState = GameState.levelPlaying;
            break;
        case 5:
            currentState = GameState.levelEnding;
            break;
        default:
            Debug.Log ("GameController.setGameState Error: Invalid State Index");
            break;
        }
    }



}
