/*
 * Each physics step, eases the board toward a target tilt built from input. On mobile the target
 * comes from accelerometer offsets against the readings taken at startup; elsewhere from mouse
 * movement while space is held, or from the Horizontal and Vertical axes otherwise.
 */
using UnityEngine;

public class LevelController : MonoBehaviour {

    //Tilt variables
    private float tiltAroundX;
    private float tiltAroundZ;
    private float calibrateX;
    private float calibrateZ;
    private float clampDegrees = 35.0f;
    private float speedOfRotation = 2.0f;
    // Use this for initialization
    void Start () {
        // These first readings act as the neutral pose, so however the device is held at start
        // counts as level.
        calibrateX = Input.acceleration.x;
        calibrateZ = Input.acceleration.z;


    }

    // Physics updates within FixedUpdate
    void FixedUpdate () {
        Quaternion gyroTilt;
        Quaternion rotationUpdate;
        Quaternion keyboardTilt;

        //Use accelerometer if running on mobile
        if (Application.isMobilePlatform) {
            // The offset is scaled by 35; a z change of 0.5 gives a 17.5 degree tilt around x.
            tiltAroundX =(Input.acceleration.z-calibrateZ) *clampDegrees;
            tiltAroundZ =(Input.acceleration.x-calibrateX) *clampDegrees;
            gyroTilt = Quaternion.Euler (tiltAroundX,0f,tiltAroundZ);
            // Slerp by Time.deltaTime moves only part of the way each step, so the board lags
            // smoothly behind the input.
            transform.rotation = Quaternion.Slerp (transform.rotation,gyroTilt,Time.deltaTime);
        }
        else {
            // Otherwise check for WASD and Mouse interrupt
            if (Input.GetKey ("space")) {
                tiltAroundZ =Input.GetAxis("Mouse X") * clampDegrees;
                tiltAroundX =-Input.GetAxis("Mouse Y") * clampDegrees;
                rotationUpdate = Quaternion.Euler (tiltAroundX, 0f, tiltAroundZ);
                transform.rotation = Quaternion.Slerp(transform.rotation, rotationUpdate, Time.deltaTime);
            }
            else {
                tiltAroundZ =Input.GetAxis ("Horizontal") * clampDegrees;
                tiltAroundX =-Input.GetAxis ("Vertical") * clampDegrees;
                keyboardTilt = Quaternion.Euler (tiltAroundX, 0f, tiltAroundZ);
                // Keyboard tilt eases twice as fast as the other modes because of speedOfRotation.
                transform.rotation = Quaternion.Slerp (transform.rotation, keyboardTilt, Time.deltaTime * speedOfRotation);
            }
        }
        

    }
}
