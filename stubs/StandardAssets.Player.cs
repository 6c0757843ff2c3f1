// Stand-in for the standard-asset components on the player prefab that the game's code looks up
// by name: MouseLook (the body turns with the mouse's X axis, the camera node pitches with its Y
// axis; the walker sets sensitivityX/sensitivityY and enabled) and MotionBlur (the camera image
// effect; the walker sets enabled, blurAmount and extraBlur, read back, nothing is drawn).
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -60f;
    public float maximumY = 60f;
    float rotationY = 0f;

    void Update()
    {
        if (axes == RotationAxes.MouseXAndY)
        {
            float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
        else if (axes == RotationAxes.MouseX)
        {
            transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
        }
        else
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
        }
    }

    void Start()
    {
        // A rigidbody must not turn the body on its own.
        if (rigidbody) rigidbody.freezeRotation = true;
    }
}

public class MotionBlur : MonoBehaviour
{
    public float blurAmount = 0.8f;
    public bool extraBlur = false;
}
