/*
 * Lets stage objects register callbacks for each StageObjectType that stop and resume their
 * animation, plus shadow-filter callbacks, and fires them together. StopInGameBuffDirection turns
 * the shadow filter on and then runs each type's stop callback. StopClearInGameBuffDirection
 * mirrors it with the off and clear callbacks. Awake must run before any registration, since it
 * creates the dictionaries, and DestroyEvent drops every callback.
 */
using System.Collections.Generic;

public class StageObjectAnimationSpeedManager : AbstractManager<StageObjectAnimationSpeedManager> {
	public enum StageObjectType{
		Drop,
		Enemy,
		BackGround,
		Object3D,
		EnemyKegare
	}

	/// <summary>
	/// Holds at most one callback per type; unlike the shadow handlers, these are never combined.
	/// </summary>
	Dictionary<StageObjectType, Handler> StopMethodDict;
	Dictionary<StageObjectType, Handler> StopClearMethodDict;

	Handler ShadowFilterOn;
	Handler ShadowFilterOff;

	void Awake()
	{
		StopMethodDict = new Dictionary<StageObjectType, Handler>();
		StopClearMethodDict = new Dictionary<StageObjectType, Handler>();
	}


	public void AddStopMethod(StageObjectType type, Handler Method)
	{
		// The first registration for a type wins; a later call for the same type is ignored rather
		// than replacing or adding to it.
		if (StopMethodDict.ContainsKey(type) == false) {
			StopMethodDict.Add(type, Method);
		}
	}
	public void AddStopClearMethod(StageObjectType type, Handler Method)
	{
		if (StopClearMethodDict.ContainsKey(type) == false) {
			StopClearMethodDict.Add(type, Method);
		}
	}
	public void AnimationStop(StageObjectType type)
	{
		// A type with no registered callback is skipped silently.
		if (StopMethodDict.ContainsKey(type)) {
			StopMethodDict[type]();
		}
	}
	public void AnimationStopClear(StageObjectType type)
	{
		if (StopClearMethodDict.ContainsKey(type)) {
			StopClearMethodDict[type]();
		}
	}

	public void AddShadowOnMethod(Handler Method)
	{
		// Handlers are combined as a multicast delegate, so registering the same method twice runs
		// it twice.
		ShadowFilterOn += Method;
	}
	public void AddShadowOffMethod(Handler Method)
	{
		ShadowFilterOff += Method;
	}

	public void DestroyEvent()
	{
		foreach(StageObjectType type in System.Enum.GetValues(typeof(StageObjectType)))
		{
			if(StopMethodDict.ContainsKey(type))
			{
				StopMethodDict[type] = null;
			}
		}
		StopMethodDict.Clear();

		foreach(StageObjectType type in System.Enum.GetValues(typeof(StageObjectType)))
		{
			if(StopClearMethodDict.ContainsKey(type))
			{
				StopClearMethodDict[type] = null;
			}
		}
		StopClearMethodDict.Clear();

		ShadowFilterOn = null;
		ShadowFilterOff = null;
	}

	public void StopInGameBuffDirection()
	{
		if(ShadowFilterOn != null)
		{
			ShadowFilterOn();
		}
		AnimationStop(StageObjectType.Drop);
		AnimationStop(StageObjectType.Enemy);
		AnimationStop(StageObjectType.BackGround);
		AnimationStop(StageObjectType.Object3D);
		AnimationStop(StageObjectType.EnemyKegare);
	}

	public void StopClearInGameBuffDirection()
	{
		if(ShadowFilterOff != null)
		{
			ShadowFilterOff();
		}
		AnimationStopClear(StageObjectType.Drop);
		AnimationStopClear(StageObjectType.Enemy);
		AnimationStopClear(StageObjectType.BackGround);
		AnimationStopClear(StageObjectType.Object3D);
		AnimationStopClear(StageObjectType.EnemyKegare);
	}

}
