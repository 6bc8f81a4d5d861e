/*
 * Provides array null-or-empty helpers and coroutine bodies, meant to be run as coroutines, that
 * delay a callback by time, wait until a condition holds, or report progress over a duration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Utility
{

	public static bool IsNullOrEmpty( Array _array )
	{
		return _array == null || _array.Length <= 0;
	}

	public static int GetArrayLength( Array _array )
	{
		return IsNullOrEmpty( _array ) ? 0 : _array.Length;
	}

	//コルーチンのメソッド群
	public class Enumerator
	{
		/// <summary>
		/// 指定した秒後にコールバックを呼ぶ
		/// </summary>
		/// <param name="_sec">待機秒数</param>
		/// <param name="_act">終了時コールバック</param>
		public static IEnumerator DelayAction( float _sec, Action _act )
		{
			if( _act == null )
				yield break;

			float elapsed_time = 0.0f;
			// Time.deltaTime is scaled, so with a timeScale of 0 the wait never ends; a _sec of 0
			// or less runs _act on the first step.
			while( elapsed_time < _sec )
			{
				elapsed_time += Time.deltaTime;
				yield return null;
			}

			_act();
		}


		/// <summary>
		/// 指定条件が満たされたらコールバックを呼ぶ
		/// </summary>
		/// <param name="_cond">条件</param>
		/// <param name="_act">コールバック</param>
		public static IEnumerator CondAction(Func<bool> _cond, Action _act )
		{
			if( _act == null )
				yield break;

			while( !_cond() ) {  yield return null; }

			_act();
		}


		/// <summary>
		/// 指定した時間処理を挟む
		/// </summary>
		/// <param name="_sec">指定秒数</param>
		/// <param name="_act">経過による処理(経過時間, 割合)</param>
		/// <param name="_on_end">終了コールバック</param>
		public static IEnumerator TimeAction( float _sec, Action<float, float> _act, Action _on_end )
		{
			if( _act != null )
			{
				// 即終わったら直値で進行処理を呼ぶ
				if( _sec <= 0.0f )
					_act( 0.0f, 1.0f );
				else
				{
					float past_sec = 0.0f;
					while( past_sec < _sec )
					{
						// Clamping makes the last call exactly (_sec, 1): with _sec 1 and steps of
						// 0.4, the calls are (0.4, 0.4), (0.8, 0.8) and (1, 1), and _on_end then
						// runs on the following step.
						past_sec = Math.Min( past_sec + TimeManager.DeltaTime, _sec );
						float rat = past_sec / _sec;

						_act( past_sec, rat );

						yield return null;
					}
				}
			}

			if( _on_end != null )
				_on_end();

			yield break;
		}
	}
}
