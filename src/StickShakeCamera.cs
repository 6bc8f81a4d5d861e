/*
 * Subscribes to the CameraManager's ShakeEvent on Awake and unsubscribes on disable, keeping the
 * camera passed to SetCamera until then.
 */
using UnityEngine;

public class StickShakeCamera : MonoBehaviour
{
	private Camera ViewCamera;

	private void Awake()
	{
		AbstractManager<CameraManager>.GetInstance().ShakeEvent += ShakeEvent;
	}

	public void SetCamera(Camera viewCamera)
	{
		ViewCamera = viewCamera;
	}

	private void ShakeEvent()
	{
	}

	private void OnDisable()
	{
		// The null check skips unsubscribing when no CameraManager instance is returned.
		if (AbstractManager<CameraManager>.GetInstance() != null)
		{
			AbstractManager<CameraManager>.GetInstance().ShakeEvent -= ShakeEvent;
		}
		ViewCamera = null;
	}
}
