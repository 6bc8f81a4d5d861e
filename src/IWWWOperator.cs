/*
 * Contract for a WWW request: its URL, response and progress callbacks.
 */
using UnityEngine;

/// <summary>
/// WWW通信の操作
/// </summary>
public interface IWWWOperator
{
	string RequestURL { get; }

	void Response(HttpTransaction transaction, WWW www);

	void Progress(float progress);
}
