using UnityEngine;

/// <summary>
/// Camera helper class that makes it safe to use rotation and scale on cameras.
/// It's an invaluable tool if you want to have 3D objects obscured by UI (like in the case of a 3D inventory).
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;
	
	// Cached for speed
	Camera mCam;
	
	void Start ()
	{
		// Cache the component we'll be adjusting
		mCam = GetComponent<Camera>();
		
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		// No point in continuing if we don't have the transforms we need
		if (topLeft != null && bottomRight != null)
		{
			// Screen coordinates of the two corners
			Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// The 4 corners, properly sorted
			Rect screenRect = new Rect(a.x / Screen.width, b.y / Screen.height,
				(b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);

			// Make sure that the aspect ratio of the rectangle is always the same
			float orthographicSize = fullSize * screenRect.height;

			// Adjust the camera's properties 'only' if they have actually changed
			// Setting rect or orthographic size triggers a screen resolution change event
			// thus causing UI anchors to be recalculated. It's bad to do this every frame!
			if (screenRect != mCam.rect) mCam.rect = screenRect;
			if (mCam.orthographicSize != orthographicSize) mCam.orthographicSize = orthographicSize;
		}
	}
}
