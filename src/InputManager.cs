/*
 * Polls the left mouse button once per frame and publishes a read-only TouchStatus snapshot that
 * other code reads through TouchInfo. The flags step through a fixed sequence across frames, so
 * readers can tell the start of a press, a hold and a release apart.
 */
using UnityEngine;

public class InputManager : AbstractManager<InputManager>
{
	private TouchStatus touchInfo;
	public TouchStatus TouchInfo { get { return touchInfo; } }

	protected override void Awake()
	{
		TouchInfoInit();
	}

	private void Update()
	{
		InputUpdate();
	}

	/// <summary>
	/// First pressed frame sets Touched only, and each later pressed frame also sets Hold. The
	/// first unpressed frame sets Released, keeps the last point and clears the other two. The next
	/// unpressed frame clears Released.
	/// </summary>
	private void InputUpdate()
	{
		Vector2 touch = new Vector2();
				
		//引数0：左クリック, 1：右クリック, 2：中央クリック
		bool hold = touchInfo.Hold;
		bool touched = touchInfo.Touched;
		bool released = touchInfo.Released;
				
		//マウス左クリック入力
		if (Input.GetMouseButton(0))
		{
			if (touched)
				hold = true;
			else
				touched = true;
					
			touch = Input.mousePosition;
		}
		else
		{
			if (touched || hold)
			{
				released = true;
				touch = touchInfo.TouchPoint;
			}
			else
				released = false;
			touched = false;
			hold = false;
		}
				
		// A new object is made each frame, so a reference taken earlier keeps its old values.
		touchInfo = new TouchStatus(touch, hold, touched, released);
	}

	private void TouchInfoInit()
	{
		touchInfo = new TouchStatus(Vector2.zero, false, false, false);
	}

	public class TouchStatus
	{
		public TouchStatus(Vector2 point, bool hold, bool touched, bool released)
		{
			TouchPoint = new Vector2(point.x, point.y);
			Hold = hold;
			Touched = touched;
			Released = released;
		}

		public Vector2 TouchPoint { get; private set; }
		public bool Hold { get; private set; }
		public bool Touched { get; private set; }
		public bool Released { get; private set; }
	}
}
