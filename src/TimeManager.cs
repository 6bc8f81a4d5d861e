/*
 * Exposes Unity's scaled and unscaled clocks as static properties and keeps the current time scale
 * in a TimeSetting that is written to Time.timeScale on every change. Callers can save and restore
 * that setting with a stack. It also counts frames between Update calls and extrapolates a server
 * clock from the last value set, advanced by the local clock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

//=============================================================================
/// <summary>
/// 時間管理管理クラス
/// </summary>
//=============================================================================
public class TimeManager : AbstractManager<TimeManager>
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
	public struct TimeSetting
	{
		public float TimeScale {
			get;
			set;
		}
	}
	
	//ゲーム起動からの経過時間(s)
	public static float ElapsedTime { 
		get { return Time.time; }
	}
	
	//ゲーム起動からの実時間(s)
	public static float ElapsedRealTime { 
		get { return Time.realtimeSinceStartup; }
	}
	
	//前フレームからの経過時間(s)
	public static float DeltaTime { 
		get { return Time.deltaTime; }
	}

	//前フレームからの実経過時間(s)
	public static float DeltaRealTime { 
		get { return Time.unscaledDeltaTime; }
	}

	//前フレームからの経過フレーム数
	public static float DeltaFrame { 
		get { 
			TimeManager instance = TimeManager.GetInstance();
			// Difference of Time.frameCount between the last two Update calls, normally 1; for
			// example, 3 if Update ran at frame 41 and next at frame 44.
			return instance.m_cur_frame - instance.m_old_frame;
		} 
	}

	//タイムスケール
	public float TimeScale {
		get { return m_cur_setting.TimeScale; }
		set { m_cur_setting.TimeScale = value; ApplySetting( m_cur_setting ); }
	}

	/// <summary>
	/// サーバー時間のセット。起動ごとにアプリケーション側でセットする。
	/// 通信によって、このクラスに格納される。
	/// </summary>
	public long ServerTime {
		get {
			// Example: ServerTime set to 1000 when UnixTime.Now(true) read 5000; when Now later
			// reads 5030, the getter returns 1030.
			return m_server_time + (Eclair.UnixTime.Now(true) - m_server_time_set_at );
		}
		set {
			m_server_time = value;
			m_server_time_set_at = Eclair.UnixTime.Now(true);
		}
	}

	/// <summary>
	///　サーバー時間を変換して返す
	/// </summary>
	public DateTime GetServerTimeToDateTime
	{
		get{
			return Eclair.UnixTime.UnixTimeToDateTime(ServerTime, true);
		}
	}
	
	
	protected override void Awake()
	{
		base.Awake();
		m_cur_setting.TimeScale = 1.0f;
		// Until a server value is set, ServerTime follows the local UnixTime.Now(true).
		m_server_time = Eclair.UnixTime.Now(true);
		m_server_time_set_at = m_server_time;
	}

	/// <summary>
	/// 時間設定をStackに保存する
	/// </summary>
	/// <returns>現在の設定</returns>
	public TimeSetting PushSetting()
	{
		// TimeSetting is a struct, so the stack holds a copy; later changes to the current setting
		// leave the saved one unchanged, and nothing is applied here.
		m_setting_stack.Push( m_cur_setting );
		return m_cur_setting;
	}

	/// <summary>
	/// Stack から時間設定を取り出してくる
	/// </summary>
	/// <returns>取り出した後の現在の設定</returns>
	public TimeSetting PopSetting()
	{
		// An empty stack leaves the current setting in place and does not reapply it.
		if( m_setting_stack.Count > 0 )
		{
			m_cur_setting = m_setting_stack.Pop();
			ApplySetting( m_cur_setting );
		}
		return m_cur_setting;
	}
	
	/// <summary>
	/// 時間設定のパラメータセット
	/// </summary>
	/// <param name="_setting">時間設定のパラメータ</param>
	public void SetTimeSetting( TimeSetting _setting )
	{
		m_cur_setting = _setting;
		ApplySetting( _setting );	
	}

	/// <summary>
	/// 今現在の時間設定を取得

	/// </summary>
	/// <returns>時間設定のパラメータ</returns>
	public TimeSetting GetTimeSetting()
	{
		return m_cur_setting;
	}

	/// <summary>
	/// 時間設定のパラメータの実際の反映
	/// </summary>
	/// <param name="_setting">時間設定のパラメータ</param>	
	private void ApplySetting( TimeSetting _setting )
	{
		//Time.timescaleにタイムスケールを設定
		Time.timeScale = _setting.TimeScale;
	}
	
	void Update()
	{
		m_old_frame = m_cur_frame;
		m_cur_frame = Time.frameCount;
	}
	
	int m_cur_frame;
	int m_old_frame;
	
	Stack<TimeSetting> m_setting_stack = new Stack<TimeSetting>();
	TimeSetting m_cur_setting = new TimeSetting();

	long m_server_time;		//サーバーから取得した時間情報
	long m_server_time_set_at;	//現在の時刻 - ○○ = セットしてからの経過時間
}
