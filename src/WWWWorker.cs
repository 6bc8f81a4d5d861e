/*
 * Runs one WWW request per GameObject: each entry coroutine waits for Unity's cache to be ready,
 * builds the WWW and hands it to UpdateWWW. UpdateWWW polls progress through CheckWWWState,
 * reports a success, failure or timeout result to the operator, then destroys the worker. The mWWW
 * and operation fields hold the single active request, so a worker serves one call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class WWWWorker : MonoBehaviour
{
	public delegate	WWW		CreateWWWDelegate(string url);

	private WWW			mWWW	= null;
	private IWWWOperator		operation = null;

	public WWWWorker()
	{
	}

	public IEnumerator Run(IWWWOperator wwwOperator, Optional<float> timeOut)
	{
		// 캐쉬 준비될 때까지 대기함. localization bundle 다운로드땜에
		while (Caching.ready == false)
			yield return 0;

		operation		= wwwOperator;
		mWWW			= new WWW(AbstractManager<WWWManager>.GetInstance().GetHostURL() + wwwOperator.RequestURL);

		StartCoroutine(UpdateWWW(wwwOperator, timeOut));
	}

	// use operator's host url
	public IEnumerator RunDownloadOrCache(IWWWOperator wwwOperator, int version, Optional<float> timeOut)
	{
		// 캐쉬 준비될 때까지 대기함. localization bundle 다운로드땜에
		while (Caching.ready == false)
			yield return 0;

		operation		= wwwOperator;
		string url		= string.Empty;
		url				= wwwOperator.RequestURL;
		// Unlike Run, the operator's URL is used without a host prefix, and the version number
		// decides whether a cached copy can be reused.
		mWWW			= WWW.LoadFromCacheOrDownload(url, version);

		StartCoroutine(UpdateWWW(wwwOperator, timeOut));
	}

	// use operator's request url. old..
	public IEnumerator Post(IWWWOperator wwwOperator, CreateWWWDelegate createWWWDelegate, Optional<float> timeOut, Dictionary<string, string> headers = null)
	{
		// 캐쉬 준비될 때까지 대기함. localization bundle 다운로드땜에
		while (Caching.ready == false)
			yield return 0;

		operation		= wwwOperator;

		// www 에서는 웹 주소가 적혀있는 경우에는 그대로 사용하고, 그게 아니면 api host 에 붙여서 사용한다.
		string url = string.Empty;

		// Any URL containing "http" is treated as absolute; anything else is appended to the API
		// host.
		if (wwwOperator.RequestURL.Contains("http"))
		{
			url = wwwOperator.RequestURL;
		}
		else
		{
			url = AbstractManager<WWWManager>.GetInstance().APIHostURL() + wwwOperator.RequestURL;
		}

		yield return null;

		mWWW			= createWWWDelegate(url);

		yield return null;

		StartCoroutine(UpdateWWW(wwwOperator, timeOut));
	}
	
	// WWW에서 넘어온 값들 처리 
	private IEnumerator UpdateWWW(IWWWOperator wwwOperator, Optional<float> timeOut)
	{
		yield return StartCoroutine(CheckWWWState(wwwOperator, timeOut));

		wwwOperator.Progress(mWWW.progress);

		StopCoroutine("CheckProgress");

		HttpTransaction tr = default(HttpTransaction);

		// A WWW still unfinished here means CheckWWWState stopped on the timeout.
		if (false == mWWW.isDone)
		{
			tr.State		= eHttpState.TimeOut;
			tr.RetCode		= "TimeOut";
			tr.Reason		= "TimeOut";

			if (wwwOperator is WWWPostBaseModel)
			{
				((WWWPostBaseModel)wwwOperator).Receive.SetHeaderRes(10001);
			}
		}
		else if (null == mWWW.error)
		{
			tr.State		= eHttpState.Success;
		}
		else
		{
			tr.State		= eHttpState.Failed;
			tr.Reason		= mWWW.error;
			tr.RetCode		= string.Empty;

			if (string.IsNullOrEmpty(tr.Reason) == false)
			{
				// The return code is the first space-separated word of the error, e.g. "404 Not
				// Found" gives "404".
				string[] split = tr.Reason.Split(' ');
				tr.RetCode = split[0];
			}

			if (wwwOperator is WWWPostBaseModel)
			{
				((WWWPostBaseModel)wwwOperator).Receive.SetHeaderRes(10004);
			}
		}

		yield return 0;

		// Progress polling stops before the response is sent; Kill starts its own coroutine
		// afterwards, so that coroutine is not stopped by this call.
		StopAllCoroutines();

		if (mWWW.isDone)
		{
			wwwOperator.Response(tr, mWWW);
		}
		else
		{
			wwwOperator.Response(tr, null);
		}

		Kill();
	}

	private IEnumerator CheckWWWState(IWWWOperator wwwOperator, Optional<float> timeOut)
	{
		float	elapsedTime		= 0.0f;

		while (false == mWWW.isDone)
		{
			wwwOperator.Progress(mWWW.progress);
			// Elapsed time sums Time.deltaTime, so the timeout counts scaled frame time; with no
			// valid timeOut the loop waits until the request finishes.
			elapsedTime			+= Time.deltaTime;

			if (timeOut.IsValid == true && timeOut.Value <= elapsedTime)	break;

			yield return 0;
		}
	}

	private void Kill()
	{
		// Disposal and GameObject destruction wait until the request is done, even after a timeout
		// or Cancel.
		StartCoroutine(Utility.Enumerator.CondAction(() => mWWW.isDone, () => 
		{
			mWWW.Dispose();
			mWWW = null;

			Destroy(gameObject);
		}));
	}

	public void Cancel()
	{
		StopAllCoroutines();

		HttpTransaction	tr = new HttpTransaction();
		tr.State		= eHttpState.Cancel;
		operation.Response(tr, mWWW);

		Kill();
	}

	private void OnDestroy()
	{
		mWWW			= null;
		operation		= null;
	}
}
