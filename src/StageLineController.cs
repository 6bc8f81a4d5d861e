/*
 * Keeps an ordered list of points and one connector line segment per neighbouring pair, created
 * through the effect factory. Callers reset and add positions, then call LineRenderUpdate, which
 * reuses, creates or deletes segments so the count matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageLineController : MonoBehaviour {

	public GameObject LineAnchor;
	
	List<StageLineStatus> LineStageList;
	List<Vector2> posList;

	// Use this for initialization
	void Awake () {
		LineStageList = new List<StageLineStatus>();
		posList = new List<Vector2>();
	}
	
	void Start () {
		
	}
	void Update () {
	}
	
	public void AddPosition(Vector2 position)
	{
		posList.Add(position);
	}
	
	public void PositionReset()
	{
		posList.Clear();
	}
	
	/// <summary>
	/// Segment i joins point i and point i+1. With 4 points, 3 segments are needed: existing ones
	/// are moved, missing ones are created, and if 5 existed, indices 4 and 3 are removed.
	/// </summary>
	public void LineRenderUpdate()
	{
		LineAnchor.SetActive (true);
		// fail safe.
		if(posList.Count < 2)
		{
			// Fewer than two points leaves no pair, so every segment is destroyed.
			for( int i = 0;i< LineStageList.Count;i++)
			{
				LineStageList[i].DeleteObject();
			}
			LineStageList.Clear();
			return;
		}
		
		for(int index = 0;index<posList.Count-1;index++)
		{
			if(LineStageList.Count>index)
			{
				LineStageList[index].SetLineStatus(posList[index],posList[index+1]);
			}
			else
			{
				SetPoint(posList[index],posList[index+1]);
			}
		}
		
		if(posList.Count -1 < LineStageList.Count)
		{
			for(int i = LineStageList.Count -1 ;i > posList.Count - 2; i--)
			{
				LineStageList[i].DeleteObject();
				LineStageList.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// The segment joins the list only when the factory callback runs, so its index matches its
	/// point pair only if callbacks arrive in request order.
	/// </summary>
	void SetPoint(Vector2 StartPosition, Vector2 EndPosition)
	{
		AbstractManager<StageEffectFactory>.GetInstance().CreateEffect(StageEffectFactory.EffectName.Connect,
			(GameObject obj)=>
			{
				LineStageList.Add(new StageLineStatus(obj,LineAnchor,StartPosition,EndPosition));
			});
	}
	public void SetLineActive(bool active)
	{
		LineAnchor.SetActive (active);
	}
}
