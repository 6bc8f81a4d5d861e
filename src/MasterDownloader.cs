/*
 * Wraps the master-data download in a reusable GameObject component: Factory creates it, and
 * DownloadMasters stores the completion callback and starts the request step. The success handlers
 * then chain the steps until Finish reports true to that callback.
 */
using System;
using UnityEngine;

public class MasterDownloader : MonoBehaviour
{
	private Action<bool> m_onFinishedEvent;

	private bool m_isMasterExists;
	
	public static MasterDownloader Factory()
	{
		// 再利用できるようにGameObject + Componentにすること
		GameObject obj = new GameObject("Downloader");
		MasterDownloader script = obj.AddComponent<MasterDownloader>();
		return script;
	}
	
	public void DownloadMasters(Action<bool> onFinished)
	{
		m_isMasterExists = true;
		
		m_onFinishedEvent = onFinished;
		
		GetDataBaseRetry();
	}
	
	private void Finish(bool result)
	{
		m_onFinishedEvent(result);
	}
	
	private void GetDataBaseRetry()
	{
	}

	private void GetDataBaseSuccess(WWWReceivedBaseModel received)
	{
		MasterDownloadRetry();
	}

	private void MasterDownloadRetry()
	{
	}
	
	// 失敗できる可能性があるため、ここは何度でも実行される.
	private void MasterDownloadSuccess(WWWReceivedBaseModel receive)
	{
		Finish(true);
	}
}
