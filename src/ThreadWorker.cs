/*
 * Runs one delegate on a dedicated background thread, then calls the finish handler on that same
 * thread rather than on the caller's.
 */
using System;
using System.Threading;

public class ThreadWorker
{
	Thread m_thread;
	Action<System.Object> m_threadWork;
	Handler m_onFinished;

	public ThreadWorker(Action<System.Object> threadWork, Handler onFinished)
	{
		m_threadWork = threadWork;
		m_onFinished = onFinished;
		// The thread is only created here. StartThread starts it, and a later StartThread call is
		// ignored because the state is no longer Unstarted.
		m_thread = new Thread(ThreadWork);
	}

	public bool IsRunning
	{
		get{ return m_thread != null && m_thread.ThreadState == ThreadState.Running; }
	}

	public ThreadState ThreadState
	{
		get{ return m_thread.ThreadState; }
	}

	public void StartThread(System.Object arg = null)
	{
		if(m_thread == null || m_thread.ThreadState != ThreadState.Unstarted)
		{ return; }
		m_thread.Start(arg);
	}

	private void ThreadWork(System.Object obj)
	{
		if( m_threadWork != null) {
			m_threadWork(obj);
		}
		if (m_onFinished != null) {
			m_onFinished();
		}
	}
}
