/*
 * Grabs a 120x120 pixel picture around a world point for the game-over screen. MakeShot only
 * records the point and sets a flag. The next OnPostRender of this component's camera reads the
 * pixels from the finished frame and hands the texture to GlobalController. Instance is registered
 * while enabled so other code can request a shot.
 */
using UnityEngine;

public class MakeScreenShot : MonoBehaviour {
	public static MakeScreenShot Instance;
	public bool grab;
	public Renderer display;
	public Vector3 targetPosition;
	/// <summary>
	/// Despite their names, x and y are world coordinates that MakeShot copies in; z is taken as 0.
	/// </summary>
	public float x = 300, y = 300;

	void OnEnable()
	{
		Instance = this;
	}

	void OnDisable()
	{
		Instance = null;
	}

	Vector3 calculateWorldPosition(Vector3 position, Camera camera) {
		Vector3 cameraDirectionForward = camera.transform.forward;
		Vector3 directionToPosition = camera.transform.position - position;
		if(Vector3.Dot(cameraDirectionForward, directionToPosition.normalized) <= 0.0f) {
			float projectionCameraOnCameraForwardDirection = Vector3.Dot(cameraDirectionForward, directionToPosition);
			Vector3 pointOnPlane = cameraDirectionForward * projectionCameraOnCameraForwardDirection * 1.01f;
			position = camera.transform.position + (directionToPosition - pointOnPlane);
		}
		return position;
	}

	public void MakeShot(Vector3 pos)
	{
		x = pos.x;
		y = pos.y;
		grab = true;
	}

	void OnPostRender()
	{
		if (grab) {
			// The world point is projected with the main camera, whichever camera this component
			// is attached to.
			targetPosition = Camera.main.WorldToScreenPoint (new Vector3(x, y, 0f));

			Texture2D txt = new Texture2D (120, 120, TextureFormat.RGB24, false, false);
			// The rectangle is centred on the projected point; for example, a screen point of
			// (400,300) reads from (340,240) to (460,420).
			txt.ReadPixels(new Rect(targetPosition.x-60, targetPosition.y-60, 120, 120), 0, 0, false);
			txt.Apply(false);
			AdvanceSingleton<GlobalController>.Instance.GameOverPic = txt;
			// Clearing the flag limits each MakeShot call to one capture.
			grab = false;
		}
	}
}
