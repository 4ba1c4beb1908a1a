/*
 * Provides a form base that runs one action on a background thread and tracks whether an action is
 * underway, so subclasses can restyle controls when it starts and ends. Closing is refused while
 * cancellable is false. If a worker thread exists and an action is running, closing asks the user
 * first, and a confirmed close aborts the thread. promptCompleted is reset while that question is
 * open, so WaitForCompletion blocks until the user answers.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using NORREFEN.Helper.GUI;

internal class BusyForm : Form
{
	private Thread workerThread;

	private bool actionInProgress;

	/// <summary>
	/// Starts signalled, so WaitForCompletion returns at once unless a closing prompt is open.
	/// </summary>
	private ManualResetEvent promptCompleted = new ManualResetEvent(true);

	protected bool cancellable = true;

	public bool ActionInProgress
	{
		get
		{
			return this.actionInProgress;
		}
		private set
		{
			// The event is raised only on a real change, so calling BeginAction twice raises it
			// once.
			if (this.actionInProgress != value)
			{
				this.actionInProgress = value;
				this.OnActionInProgressChanged();
			}
		}
	}

	public bool CanCancel
	{
		get
		{
			return this.cancellable;
		}
		set
		{
			this.cancellable = value;
		}
	}

	public event EventHandler ActionInProgressChanged;

	private void OnActionInProgressChanged()
	{
		if (this.ActionInProgressChanged != null)
		{
			this.ActionInProgressChanged(this, EventArgs.Empty);
		}
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		if (!this.cancellable)
		{
			e.Cancel = true;
			return;
		}
		// If no background run was ever started, the form closes with no prompt.
		if (this.workerThread != null)
		{
			if (this.actionInProgress)
			{
				this.promptCompleted.Reset();
				if (CustomMessageBox.Show(WindowType.YesNo, HeaderImage.Question, Module.cz<string>(1634488126u) + Environment.NewLine + Module.cy<string>(1015142712u), null, false, false) != DialogResult.Yes)
				{
					e.Cancel = true;
				}
				this.promptCompleted.Set();
				if (e.Cancel)
				{
					return;
				}
			}
			// Reached when no action is running or the user answered Yes.
			this.workerThread.Abort();
			this.workerThread = null;
		}
		base.OnFormClosing(e);
	}

	public void RunInBackground(Action action)
	{
		// Each call replaces workerThread, so only the latest thread is aborted on close.
		this.workerThread = new Thread(new ThreadStart(action.Invoke));
		this.workerThread.Start();
	}

	public void RunInBackground<T>(Action<T> action, T arg)
	{
        this.workerThread = new Thread(()=>action.Invoke(arg));
		this.workerThread.Start();
	}

	public virtual void BeginAction()
	{
		this.ActionInProgress = true;
		this.ApplyRunningState(this.actionInProgress);
	}

	public virtual void EndAction()
	{
		this.ActionInProgress = false;
		this.ApplyRunningState(this.actionInProgress);
	}

	protected virtual void ApplyRunningState(bool started)
	{
	}

	public void WaitForCompletion()
	{
		this.promptCompleted.WaitOne();
	}
}
