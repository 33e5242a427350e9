using UnityEngine;

/// <summary>
/// Orbits the camera around the player from accumulated mouse axes, with scroll-wheel zoom and an
/// up offset taken from the gravity box the player is in.
/// </summary>
public class CameraOrbitCopy : MonoBehaviour
{

    public GameObject player;
    private BoxGravity gravityScript;
    private float colDist;
    private float distance = 5f;
    private float xSens = 1.0f;
    private float ySens = 1.0f;
    private float yMin = -80.0f;
    private float yMax = 80.0f;
    private float xAxis;
    private float yAxis;
    private float zAxis;
    private float zoom;
    public Vector3 offset;
    private Vector3 forward;
    private Rigidbody playerRigid;

    // Use this for initialization
    void Start()
    {
        offset = new Vector3(0, 2, 0);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        playerRigid = player.GetComponent<Rigidbody>();
        gravityScript = player.GetComponent<BoxGravity>();

    }

    private void Update()
    {
        if (player != null)
        {
            xAxis += Input.GetAxis("Mouse X") * 2f;
            yAxis += Input.GetAxis("Mouse Y") * -1f;
            // Vertical angle is held within -80 to 80 degrees so the orbit never passes over the
            // top of the player.
            yAxis = Mathf.Clamp(yAxis, yMin, yMax);
            //input scrollwheel into zoom variable
            zoom = Input.GetAxis("Mouse ScrollWheel") * -1f;
            //input zoom into distrance variable
            distance += zoom * 10;
            //clamp distance from 2 - 10
            distance = Mathf.Clamp(distance, 2f, 10f);
            // Aiming at the player plus the offset centres the view 2 units above the player
            // rather than on its pivot.
            transform.LookAt(player.transform.position + offset);
        }
        if (gravityScript.gravity != null)
        {
            //stores our rotation euler angles into variables
            float xAngle = gameObject.transform.eulerAngles.x;
            float yAngle = gameObject.transform.eulerAngles.y;
            float zAngle = gameObject.transform.eulerAngles.z;
            float gx = gravityScript.gravity.transform.eulerAngles.x;
            float gy = gravityScript.gravity.transform.eulerAngles.y;
            float gz = gravityScript.gravity.transform.eulerAngles.z;
            //log the gravity rotation
            Debug.Log(gx + " " + gy + " " + gz);
            //grab up vector from gravity script
            offset = gravityScript.gravity.up * 2;
            //assigning y rotation to camera with player for orientation to box
            transform.rotation = Quaternion.Euler(xAngle - gz, yAngle, gx);

        }
    }
    void LateUpdate()
    {
        if (player != null)
        {
            // Camera sits distance units behind the rotated point; with distance 5 and no rotation
            // it is 5 units back on -Z from the offset point.
            Vector3 dir = new Vector3(0, 0, -distance);
            //Quaterviann -> vector3 -> EulerAngles
            Quaternion rotation = Quaternion.Euler(yAxis, xAxis, 0f);
            // Runs in LateUpdate so the position is set after the player has moved this frame.
            transform.position = player.transform.position + offset + rotation * dir;
        }
    }
}
