/*
 * Keeps the tk2dCamera viewport clipped to a rectangle given in game-screen units, moved along
 * with an anchor's on-screen position. SetPositions stores new corners and recomputes at once, and
 * Update recomputes every frame, in the editor too.
 */
using UnityEngine;

[RequireComponent(typeof(tk2dCamera))]
[ExecuteInEditMode]
public class tk2dClippedCamera:MonoBehaviour {
    public GameObject CameraCenterAnchor;
    private Vector3 CameraCenter;
    private tk2dCamera tkCamera;
    private Vector4 newRect;
    [SerializeField]
    private Vector2 topLeft = Vector2.zero;
    [SerializeField]
    private Vector2 bottomRight = Vector2.one;

    private enum eScaleMode {
        Height,
        Width,
        Visible
    }

	private void Awake () {
        CameraCenter = new Vector3();
    }

    private void Start () {

    }

    public void SetPositions (Vector2 tl, Vector2 br) {
        topLeft = tl;
        bottomRight = br;
        Update();
    }

    private void CenterUpdate () {
        if (CameraCenterAnchor != null)
        {
            CameraCenter = CameraCenterAnchor.transform.position;
        }
        else
        {
            // With no anchor, the world origin is the reference point.
            CameraCenter = Vector3.zero;
        }

    }

    private void Update () {
        CenterUpdate();
        tkCamera = gameObject.GetComponent<tk2dCamera>();
        float x, y, w, h;
        var pos = tkCamera.ScreenCamera.WorldToScreenPoint(CameraCenter);
        // This is the anchor's distance from the screen centre in pixels, which the next lines
        // rescale into game units.
        pos.x -= Screen.width / 2f;
        pos.y -= Screen.height / 2f;
        var offsetX = NewGameManager.GetInstance().ScreenMaxWidth * (pos.x / Screen.width);
        var offsetY = NewGameManager.GetInstance().ScreenMaxHeight * (pos.y / Screen.height);

        x = (topLeft.x - offsetX) / NewGameManager.GetInstance().ScreenMaxWidth;
        y = (topLeft.y - offsetY) / NewGameManager.GetInstance().ScreenMaxHeight;
        // The offset cancels here, so the width and height depend only on the difference between
        // the corners.
        w = ((bottomRight.x - offsetX) - (topLeft.x - offsetX)) / NewGameManager.GetInstance().ScreenMaxWidth;
        h = ((bottomRight.y - offsetY) - (topLeft.y - offsetY)) / NewGameManager.GetInstance().ScreenMaxHeight;
        var bSize = 1f / (Screen.height / (float)NewGameManager.GetInstance().ScreenMaxHeight);
        // bSize times Screen.height is ScreenMaxHeight, so orSize is the game height.
        var orSize = Screen.height * bSize;
        newRect.x = x * NewGameManager.GetInstance().ScreenMaxWidth;
        newRect.z = w * NewGameManager.GetInstance().ScreenMaxWidth;
        // The y axis is flipped to count from the bottom. With ScreenMaxHeight 768, topLeft.y 100,
        // bottomRight.y 300 and no offset, y is 468 and the height is 200.
        newRect.y = orSize - (h + y) * orSize;
        newRect.w = h * orSize;
        tkCamera.viewportRegion = newRect;
    }
}
