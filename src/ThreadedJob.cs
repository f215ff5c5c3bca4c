using UnityEngine;
using System;
using System.Threading;

/// <summary>
/// Start runs ThreadFunction on a worker thread and then OnFinished there; IsDone turns true after
/// both, so a coroutine polling IsDone reads the job's results once it sees true.
/// </summary>
public class ThreadedJob
{
	private bool _isDone = false;
	private object _handle = new object();
	private Thread _thread = null;

	public bool IsDone
	{
		get
		{
			lock (_handle)
			{
				return _isDone;
			}
		}
		private set
		{
			lock (_handle)
			{
				_isDone = value;
			}
		}
	}

	public virtual void Start()
	{
		_thread = new Thread(Run);
		_thread.IsBackground = true;
		_thread.Start();
	}

	protected virtual void ThreadFunction() { }

	protected virtual void OnFinished() { }

	private void Run()
	{
		// An exception ends the job the way it ends a thread in the engine: it is logged and
		// IsDone stays false.
		try
		{
			ThreadFunction();
			OnFinished();
		}
		catch (Exception e)
		{
			Debug.LogError(e.ToString());
			return;
		}
		IsDone = true;
	}
}
