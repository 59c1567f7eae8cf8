/*
 * Shows progress in a ProgressBarForm while a separate thread runs the export. StartWork hooks the
 * project's stage and progress events, starts a thread that raises OnStartWork, and polls every
 * 500 ms until that thread ends. It then closes the last step and unhooks the events. Project and
 * ProgressForm must be set before StartWork runs.
 */
using System.Threading;
using System.Windows.Forms;

using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Diff.UI
{
	class ExportingToSnapProgressInfo : IProgressInfo2
	{
		ProgressBarForm pbf;
		Engine.CoreProject project;

		/// <summary>
		/// Holds the last stage shown, so a repeated stage event does not restart its step.
		/// </summary>
		public Engine.ProgressStage stage;

		Thread worker;


		internal event DelegateOnStartWork OnStartWork;

		/// <summary>
		/// Initializes a new instance of the <see cref="ExportingToSnapProgressInfo"/> class.
		/// </summary>
		internal ExportingToSnapProgressInfo()
		{
			this.stage = Engine.ProgressStage.Undefined;
		}

		#region IProgressInfo2 Members

		public void CancelWork()
		{
            if(worker != null)
            {
                worker.Abort();

                // Join throws on a thread that was never started, so it is skipped in that state.
                if (worker.ThreadState != ThreadState.Unstarted)
                {
                    worker.Join();
                }
            }
		}

		public string[] InitializeSteps()
		{
			return new string[]{
				Properties.strings.ReloadingMetadata,
				Properties.strings.GeneratingSnapshot	
			};
		}

		public ProgressBarForm ProgressForm
		{
			set
			{
				pbf = value;
				
				pbf.WorkingMessage = Properties.strings.ExportingToSnapshotPleaseWait;
				pbf.ErrorMessage = Properties.strings.ExportingToSnapshotFailed;
			}
		}

		internal Engine.CoreProject Project
		{
			get { return project; }
			set { project = value; }
		}

		private void catalogOnStageStart(Engine.ProgressStage stage, long countItems)
		{
			// Ignores repeated events for the current stage, so the form's step is started only
			// once.
			if (stage == this.stage)
				return;

			switch (stage)
			{
				case Engine.ProgressStage.Reloading:
					pbf.StartStep(Properties.strings.ReloadingMetadataPleaseWait);
					this.stage = Engine.ProgressStage.Reloading;
					System.Windows.Forms.Application.DoEvents();
					break;

				case Engine.ProgressStage.GenerationSnapshot:
					// Closes the reloading step before opening the next one, in the order given by
					// InitializeSteps.
					pbf.FinishStep();
					pbf.StartStep(Properties.strings.GeneratingSnapshotPleaseWait);
					this.stage = Engine.ProgressStage.GenerationSnapshot;
					System.Windows.Forms.Application.DoEvents();
					break;
			}
		}

		private void catalogOnUpdateProgress(string text)
		{
				pbf.SetStepProgress(text);
		}

		public void StartWork()
		{
			Project.OnStageStart += new Engine.CoreProject.DelegateOnStageStart(catalogOnStageStart);
			Project.OnUpdateProgress += new Engine.CoreProject.DelegateOnUpdateProgress(catalogOnUpdateProgress);

            worker = new Thread(StartWorkInternal);
            worker.Name = "ExportingToSnapshotThread";
            worker.Start();

            // The caller is blocked here until the worker ends.
            while (worker.IsAlive)
            {
                Thread.Sleep(500);
            }

			pbf.FinishStep();
			
			// Removal works with a new delegate instance, because delegates compare equal by
			// target and method.
			Project.OnStageStart -= new Engine.CoreProject.DelegateOnStageStart(catalogOnStageStart);
			Project.OnUpdateProgress -= new Engine.CoreProject.DelegateOnUpdateProgress(catalogOnUpdateProgress);
		}
        internal delegate void DelegateOnStartWork();

		/// <summary>
		/// Runs on the worker thread, so OnStartWork subscribers do the export there.
		/// </summary>
		private void StartWorkInternal()
		{
			if (OnStartWork != null)
				OnStartWork();
		}
		#endregion
	}
}
