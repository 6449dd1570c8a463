using UnityEngine;

public class GoalPoint : MonoBehaviour {

    Transform gameOverlord;

    // Use this for initialization
    void Start () {
        GameObject tempObj = GameObject.Find("Game Controller");
        gameOverlord = tempObj.transform;
    }

    /// <summary>
    /// Only a collider tagged "Player" counts as reaching the hole.
    /// </summary>
    void OnTriggerEnter (Collider other){

        if (other.CompareTag ("Player")) {
            gameOverlord.GetComponent <GameController>().hitGoal();
        }

    }
}
