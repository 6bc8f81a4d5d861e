/*
 * Forwards a finished WWW to OnFinishedWWWHandler and then disposes it, so the handler must copy
 * any data it needs.
 */
using System;
using UnityEngine;


public class WWWClient : IWWWOperator
{
	public delegate void OnFinishedWWW(HttpTransaction transaction,WWW result);

	public OnFinishedWWW OnFinishedWWWHandler;
	public	string		RequestURL{get;set;}

	/*	接続画面表示. */
	public void ShowConnection()
	{
	}

	public void Response(HttpTransaction transaction,WWW www)
	{
		OnFinishedWWWHandler(transaction ,www);

		// リソース解放.
		www.Dispose();
		www = null;
	}

	public void Progress(float progress)
	{
	}
}
