using UnityEngine;

/// <summary>
/// This script makes it possible for ortho cameras to use a viewport rectangle defined by two transforms.
/// If you like working with transforms, then think of it as being able to specify the top-left and bottom-right
/// coordinates of the camera's viewport using two transforms. If you don't like transforms, you can think of it
/// as being able to define a viewport rectangle using 2 arbitrary points. For instance, you can attach one end
/// of the viewport rectangle to the top left corner of a tower, and the other to its bottom right corner in
//  your isometric game. As the tower goes up and down on the screen, so would the viewport's rectangle.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Camera whose viewport rectangle will be updated to match the top left and bottom right transforms.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Position of the top-left corner of the viewport.
	/// </summary>

	public Transform topLeft;
	
	/// <summary>
	/// Position of the bottom-right corner of the viewport.
	/// </summary>

	public Transform bottomRight;
	
	/// <summary>
	/// What the camera's size would be if the size rectangle was (0, 0, 1, 1)
	/// </summary>

	public float fullSize = 1f;
	
	Camera mCam;

	/// <summary>
	/// Cache the camera.
	/// </summary>

	void Start ()
	{
		// Cache the camera that RequireComponent guarantees, so LateUpdate avoids a lookup each
		// frame.
		mCam = camera;
		// Fall back to the main camera; the two corners are projected through this camera.
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	/// <summary>
	/// Update the camera's rectangle and size.
	/// </summary>

	void LateUpdate ()
	{
		// Without both corners the rectangle and size keep their last values.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen pixels divided by screen size give viewport coordinates with the origin at
			// bottom-left, so y comes from the bottom-right corner. E.g. on 960x640 with corners
			// at (96,576) and (480,64), the rect is (0.1, 0.1, 0.4, 0.8).
			Rect rect = new Rect(
				topLeftPos.x / Screen.width, bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x) / Screen.width,
				(topLeftPos.y - bottomRightPos.y) / Screen.height );

			// Size scales with viewport height so world units per pixel match the full-screen
			// camera, e.g. fullSize 1 and height 0.8 give 0.8.
			float orthoSize = fullSize * rect.height;

			// Assign only on change instead of every frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != orthoSize) mCam.orthographicSize = orthoSize;
		}
	}
}
