/*
 * Each frame, places the camera 10 units above and 5 units along z from the object named Player,
 * then turns it to face that object.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
    private GameObject thePlayer;
    private void Start() {
        // Looked up only once, so a missing Player object makes every Update call fail.
        thePlayer = GameObject.Find("Player");
    }

    private void Update() {
        Vector3 newCameraPosition;
        newCameraPosition = new Vector3 ();

        newCameraPosition.x = thePlayer.transform.position.x;
        newCameraPosition.y = thePlayer.transform.position.y + 10;
        newCameraPosition.z = thePlayer.transform.position.z + 5;

        transform.position = newCameraPosition;

        transform.LookAt(thePlayer.transform);
    }
}
