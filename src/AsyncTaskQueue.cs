using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System;

/// <summary>
/// Runs queued tasks in order on one background thread started by the constructor.
/// </summary>
public class AsyncTaskQueue
{
	private Queue<AsyncTask> queue_ = new Queue<AsyncTask>();

	private volatile bool itIsTimeToGo_ = false;

	private class AsyncTask
	{
		public Action<object> taskMethod { get; set; }
		public object taskParameters { get; set; }
		public Action<object> resultMethod { get; set; }
		public object resultParameters { get; set; }
		
		public AsyncTask Call()
		{
			taskMethod(taskParameters);
			
			return this;
		}
		
		public void onTaskDone()
		{
			if (resultMethod != null)
				resultMethod(resultParameters);
		}
	}

	public AsyncTaskQueue() 
	{
		Thread t = new Thread(worker);
		t.IsBackground = true;
		t.Start();
	}
	
	/// <summary>
	/// Ends the worker after the task in hand; tasks still queued are not run.
	/// </summary>
	public void stop()
	{
		itIsTimeToGo_ = true;
	}
	
	void worker(object parameters) 
	{
		while (!itIsTimeToGo_) 
		{
			// The count is read without the lock as a cheap check; it is read again under the lock
			// before dequeuing.
			if (queue_.Count > 0) 
			{
				AsyncTask task = null;
				
				lock (queue_) 
				{
					if (queue_.Count > 0)
					{
						task = queue_.Dequeue();
					}
				}
				
				if (task != null)
				{
					try
					{
						if (task.taskMethod != null)
						{
							task.taskMethod(task.taskParameters);
						}

						// The result callback is handed to HomeThreadHelper rather than called here,
						// so it runs off this worker thread; only the task method runs on the worker.
						if (task.resultMethod != null)
						{
							HomeThreadHelper.execute(task.resultMethod, task.resultParameters);
						}
					}
					catch (Exception e)
					{
						// A failed task is logged and gets no result call; the worker goes on.
						Debug.Log(e);
					}
				}
			}
			
			// Sleeping one millisecond per pass keeps the idle loop from spinning a core at full
			// load.
			Thread.Sleep(1); 
		}
	}

	/// <summary>
	/// Wraps parameterless delegates; a null result method schedules no result call.
	/// </summary>
	public void executeAsyncTask(Action taskMethod, Action resultMethod)
	{
		executeAsyncTask((object o) => { taskMethod();}, null, 
		                 resultMethod == null ? null : (object o) => { resultMethod();}, null);
	}

	public void executeAsyncTask(Action<object> taskMethod, object taskParameters, Action<object> resultMethod, object resultParameters)
	{
		AsyncTask task = new AsyncTask { 
			taskMethod = taskMethod, 
			taskParameters = taskParameters,
			resultMethod = resultMethod,
			resultParameters = resultParameters
		};

		lock (queue_)
		{
            queue_.Enqueue(task);
		}
    }
}
