using System;
using System.Threading;
using System.Windows.Forms;
using VCC = NORREFEN.Data.VCCCommunication;
using NORREFEN.Helper.GUI;

namespace NORREFEN.SelraTor.PowerboxManager
{
	/// <summary>
	/// Form that runs one operation on a background thread and asks before aborting it when the
	/// form closes while the operation is flagged in progress.
	/// </summary>
	internal class FrmWorker : Form
	{
		#region Private management

		private Thread Worker;

		private bool mActionInProgress;
		public bool ActionInProgress
		{
			get { return mActionInProgress; }
			private set
			{
				// Skipping equal values raises the changed event only on a real transition.
				if (mActionInProgress == value) return;

				mActionInProgress = value;

				OnActionInProgressChanged();
			}
		}
		public bool CanCancel
		{
			get { return mCanCancel; }
			set { mCanCancel = value; }
		}
		public event EventHandler ActionInProgressChanged;
		private void OnActionInProgressChanged()
		{
			if (ActionInProgressChanged != null) ActionInProgressChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Needed to wait while a certain dialog box is closed before something to happens.
		/// This is required because some of the dialog boxes used needs to be opened in main GUI thread.
		/// </summary>
		private ManualResetEvent DialogBoxClosedWaitHandle = new ManualResetEvent(true);

		#endregion

		#region Constructor/Destructor

		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public FrmWorker()
			: base()
		{
		}

		#endregion

		#region Event handling

		protected bool mCanCancel = true;

		protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
		{
			if (!mCanCancel)
			{
				e.Cancel = true;
				return;
			}

			if (Worker != null)
			{
				if (mActionInProgress)
				{
					// Reset before the question box so WaitForAbortQuestionDialogBoxClosed blocks
					// while the user decides.
					DialogBoxClosedWaitHandle.Reset();

					if (CustomMessageBox.Show(WindowType.Question, HeaderImage.Question, "There is still an operation in progress" + Environment.NewLine + "Do you really want to abort this operation?", null, false, false) != DialogResult.Yes)
					{
						e.Cancel = true;
					}

					// Set again before any return, so a waiting thread is released whichever
					// answer was given.
					DialogBoxClosedWaitHandle.Set();

					if (e.Cancel)
					{
						return;
					}
				}

				// Reached when no action is flagged in progress or the user chose Yes; the thread
				// is aborted without a further question.
				Worker.Abort();

				Worker = null;
			}

			// Always call default behaviour.
			base.OnFormClosing(e);
		}

		#endregion

		#region Worker management

		public void StartAction(Action action)
		{
			// Each call replaces Worker, so only the last started thread is aborted on close.
			Worker = new Thread(new ThreadStart(action));
			Worker.Start();
		}

		public void StartAction<T>(Action<T> action, T arg)
		{
			Worker = new Thread(new ThreadStart(() => action(arg)));
			Worker.Start();
		}

		/// <summary>
		/// Sets internal usage variable for action started.
		/// </summary>
		public virtual void SetActionStarted()
		{
			ActionInProgress = true;

			SetGuiElementsRunningState(mActionInProgress);
		}

		/// <summary>
		/// Sets internal usage variable for action finished.
		/// </summary>
		public virtual void SetActionFinished()
		{
			ActionInProgress = false;

			SetGuiElementsRunningState(mActionInProgress);
		}

		/// <summary>
		/// Depenpend on started boolean variable the GUI elements, e.g. buttons and tool bar buttons.
		/// </summary>
		/// <param name="started">Boolean indicating of the action is progress or not.</param>
		protected virtual void SetGuiElementsRunningState(bool started)
		{
		}

		/// <summary>
		/// Needed to Wait while a certain dialog box closed before something happens.
		/// Require as some of the dialog boxes opened in main GUI thread.
		/// </summary>
		public void WaitForAbortQuestionDialogBoxClosed()
		{
			// Returns at once unless the abort question is showing, because the handle starts
			// signalled.
			DialogBoxClosedWaitHandle.WaitOne();
		}
		#endregion
	}
}
