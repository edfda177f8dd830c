/*
 * Mouse look for a camera parented to the character: mouse motion pitches this camera and yaws the
 * parent, with smoothing, and is skipped while the "Paused" PlayerPrefs integer is not 0. Cursor
 * lock and visibility follow cursorLock every frame.
 */
using UnityEngine;

public class CamMouseLook : MonoBehaviour 
{
	public float sensitivity = 2f;
	public float smoothing = 2f;
	public bool cursorLock = false;
	Vector2 mouseLook;
	Vector2 smoothV;

	GameObject character;
	
	void Start () 
	{
		character = transform.parent.gameObject;
	}
	
	void Update () 
	{
		updateLockState();
	}

	void LateUpdate()
	{
		if(PlayerPrefs.GetInt("Paused") == 0)
		{
			var mouseDir = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"));
			// Input is scaled by sensitivity times smoothing, then moved 1/smoothing of the way
			// toward it each frame, e.g. at 2 and 2 a full value of 4 is approached in halves.
			mouseDir = Vector2.Scale(mouseDir, new Vector2(sensitivity * smoothing, sensitivity * smoothing));
			smoothV.x = Mathf.Lerp(smoothV.x, mouseDir.x, 1f / smoothing);
			smoothV.y = Mathf.Lerp(smoothV.y, mouseDir.y, 1f / smoothing);
			mouseLook += smoothV;
			// Pitch stays between -66 and 66 degrees, while yaw accumulates without a limit.
			mouseLook.y = Mathf.Clamp(mouseLook.y, -66f, 66f);
        
			transform.localRotation = Quaternion.AngleAxis(-mouseLook.y, Vector3.right);
			character.transform.localRotation = Quaternion.AngleAxis(mouseLook.x, character.transform.up);
        }
	}

	/// <summary>
	/// Sets yaw to an absolute angle and, when b is true, levels the pitch; smoothV is kept, so
	/// remaining smoothed motion still applies.
	/// </summary>
	public void rotatePlayer(float f, bool b)
	{
		mouseLook.x = f;
		if(b)
		{
			mouseLook.y = 0;
		}
	}

	public void lockCursor(bool b)
	{
		cursorLock = b;
	}

	void updateLockState()
	{
		if (cursorLock)
		{
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		else if (!cursorLock)
		{
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}
}
