/*
 * Resets the ball when it leaves the playable height band: the GameController shows Ball Out, and
 * the ball returns to Start Point at rest.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    Transform startPoint;
    Transform gameOverlord;

    // Use this for initialization
    void Start () {
        gameOverlord = GameObject.Find("Game Controller").transform;
        startPoint = GameObject.Find("Start Point").transform;

    }
	
	// Update is called once per frame
	void Update () {

        // The allowed band is y from -50 to 50 inclusive, checked every frame.
        if (transform.position.y < -50 || transform.position.y > 50) {
            gameOverlord.GetComponent <GameController>().BallOut();
            transform.position=startPoint.position;
            transform.rigidbody.velocity = Vector3.zero;
        }

    }
}
