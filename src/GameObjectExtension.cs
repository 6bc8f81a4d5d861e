/*
 * Adds GameObject extension helpers that search components up the parent chain, reparent with
 * transform resets, add missing components, and set active state or layer on children.
 */
using UnityEngine;
using System.Collections;

internal static class GameObjectExtension 
{
	/// <summary>
	/// 指定したコンポーネントを自身から順番に親以上に検索する
	/// </summary>
	public static T GetComponentInParent<T>(this GameObject obj) where T : Component
	{
		// Returns the first match, starting with obj itself. The break at the root stops the step
		// expression from reading the parent of null.
		for(GameObject target_obj = obj;target_obj!=null;target_obj = target_obj.transform.parent.gameObject){
			T component = target_obj.GetComponent<T> ();
			if (component != null) {
				return component;
			}
			if(target_obj.transform.parent == null){break;}
		}
		return null;
	}
	
	/// <summary>
	/// 指定したコンポーネントを自身から順番に親以上に検索する
	/// </summary>
	public static T[] GetComponentsInParent<T>(this GameObject obj) where T : Component
	{
		GameObject target_obj = obj;
		System.Collections.ArrayList a = new System.Collections.ArrayList ();
		// Collects every T from obj up to the root into one array, nearest objects first.
		for(;target_obj!=null;target_obj = target_obj.transform.parent != null ? target_obj.transform.parent.gameObject : null){
			T[] components = target_obj.GetComponents<T> ();
			if (components != null) {
				foreach (T component in components) {
					a.Add(component);
				}
			}
		}
		return a.ToArray(typeof(T)) as T[];
	}
	
	/// <summary>
	/// 養子にする
	/// </summary>
	public static void AdoptedChild(this GameObject obj, GameObject parent)
	{
		// Assigning parent keeps the world pose, so the local values are reset afterwards to put
		// the object exactly on the parent's origin with the parent's rotation and scale.
		obj.transform.parent = parent.transform;
		obj.transform.localPosition = new Vector3 (0, 0, 0);
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// 養子にする
	/// </summary>
	public static void AdoptedChildAndResetPosition(this GameObject obj, GameObject parent)
	{
		// Only the position is reset; rotation and scale keep whatever local values the
		// world-preserving reparent produced.
		obj.transform.parent = parent.transform;
		obj.transform.localPosition = new Vector3 (0, 0, 0);
	}
	
	/// <summary>
	/// コンポーネントが無ければaddする
	/// </summary>
	public static T ReliableGetComponent<T>(this GameObject obj)where T : Component
	{
		T component = obj.GetComponent<T> ();
		if (component == null) {
			component = obj.AddComponent<T>();
		} 
		return component;
	}
	
	/// <summary>
	/// すべての子供をアクティブにする
	/// </summary>
	public static void SetActiveAllChilds(this GameObject obj, bool state)
	{
		// Affects direct children only; deeper descendants keep their own active state.
		for(int child_count=obj.transform.childCount,i=0;i<child_count;++i)
		{
			obj.transform.GetChild(i).gameObject.SetActive(state);
		}
	}
	/// <summary>
	/// レイヤーを変更する
	/// </summary>
	public static void ChangeLayer(this GameObject obj, int layer)
	{
		// Recurses through every descendant, so the whole subtree ends up on the layer.
		obj.layer = layer;
		for(int i=0;i<obj.transform.childCount;i++)
		{
			GameObject child = obj.transform.GetChild(i).gameObject;
			child.layer = layer;
			child.ChangeLayer(layer);
		}
	}
}
