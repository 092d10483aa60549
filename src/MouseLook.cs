/*
 * Turns the object from mouse movement every frame: yaw and pitch together, yaw only, or pitch
 * only, as chosen by axes.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour
{
	public enum RotationAxes
	{
		MouseXAndY,
		MouseX,
		MouseY
	}

	public RotationAxes axes;
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	public float minimumX = -360f;
	public float maximumX = 360f;
	public float minimumY = -60f;
	public float maximumY = 60f;
	/// <summary>
	/// Accumulated pitch is kept here because localEulerAngles reads back in the 0 to 360 range,
	/// which would defeat the clamp to minimumY..maximumY.
	/// </summary>
	private float rotationY;

	private void Update()
	{
		if (axes == RotationAxes.MouseXAndY)
		{
			float y = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
			// Pitch is negated because a positive X rotation tilts down in Unity, so moving the
			// mouse up looks up.
			transform.localEulerAngles = new Vector3(-rotationY, y, 0f);
		}
		else if (axes == RotationAxes.MouseX)
		{
			transform.Rotate(0f, Input.GetAxis("Mouse X") * sensitivityX, 0f);
		}
		else
		{
			// Pitch-only mode keeps the current yaw and clamps the same way as the combined mode.
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
			transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0f);
		}
	}

	private void Start()
	{
		// Freezing physics rotation stops collisions from spinning the body against the
		// mouse-driven rotation.
		if (GetComponent<Rigidbody>())
		{
			GetComponent<Rigidbody>().freezeRotation = true;
		}
	}
}
