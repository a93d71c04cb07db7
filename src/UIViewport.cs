using UnityEngine;

/// <summary>
/// Viewport camera can be used to force the camera viewport to be of a specific size and placement relative to the given objects.
/// </summary>
[RequireComponent(typeof(Camera)), AddComponentMenu("NGUI/UI/Viewport Camera"), ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
    Camera mCam;
	void Start ()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null) sourceCamera = Camera.main;
    }
	void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 sp0 = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 sp1 = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Screen y grows upward, so the bottom-right marker gives the lower edge. On 1000x800
            // with markers at (100,700) and (500,300), the rect is (0.1, 0.375, 0.4, 0.5).
            Rect rect = new Rect(sp0.x / Screen.width, sp1.y / Screen.height, (sp1.x - sp0.x) / Screen.width, (sp0.y - sp1.y) / Screen.height);
            // Scaling by rect height keeps world units per pixel the same as a full-screen camera
            // of fullSize.
            float size = fullSize * rect.height;
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
