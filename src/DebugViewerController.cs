/*
 * Shows a frame-rate counter that averages frames over real-time windows of at least half a
 * second, so the reading ignores Time.timeScale.
 */
using UnityEngine;

public class DebugViewerController : MonoBehaviour
{
	public tk2dTextMesh text;
    public tk2dTextMesh debugText;

    public string Text = "FPS:";

	private const float INTERVAL = 0.5f;
	private float oldTime;
	private int frame;
	private float frameRate;

	// Use this for initialization
	void Awake ()
	{
	}

	void Start ()
	{
		oldTime = Time.realtimeSinceStartup;
	}

	// Update is called once per frame
	void Update ()
	{
		frame++;

		float time = Time.realtimeSinceStartup - oldTime;

		if (time >= INTERVAL)
		{
			// For example, 31 frames in 0.52 s gives about 59.6, which is truncated and shown as
			// "FPS:59"; "{0:00}" pads 7 to "07".
			frameRate = frame / time;

			text.text = Text + string.Format("{0:00}", (int)frameRate);

			oldTime = Time.realtimeSinceStartup;
			frame = 0;
		}
	}

	public void SetDebugText(string text){
	}
}
