/*
 * When an object tagged Player enters this trigger collider, reports it to the GameController on
 * Game Controller.
 */
using UnityEngine;

public class GoalPoint : MonoBehaviour {

    Transform gameOverlord;

    // Use this for initialization
    void Start () {
        gameOverlord = GameObject.Find("Game Controller").transform;
    }

    void OnTriggerEnter (Collider other){

        if (other.CompareTag ("Player")) {
            gameOverlord.GetComponent <GameController>().hitGoal();
        }

    }
}
