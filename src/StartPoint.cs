using UnityEngine;

public class StartPoint : MonoBehaviour {

    // Use this for initialization
    void Start () {

        // Hides the start point's child objects when play begins.
        foreach (Transform child in transform) {
            child.gameObject.SetActive (false);
        }


    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
