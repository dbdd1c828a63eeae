using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PrineRo.Common.Abstractions.Factories;
using PrineRo.Common.BusinessEntities;
using PrineRo.Common.Enums;
using PrineRo.Common.Global.Diagnostic;
using PrineRo.Common.Global.Preferences;
using PrineRo.Models.Abstractions;
using PrineRo.Models.Constants;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.AutomationRuns;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.BusinessModels
{
	/// <summary>
	/// State of one run item. The first finishing call (Fail, Error, Cancel, Done, Pass) freezes
	/// it. After that, status changes and new keyframes are ignored and Completed carries that
	/// first status.
	/// </summary>
	public class AutomationRunItemStateBM
	{
		private readonly Guid testRunItemId;
		private readonly AutomationRunStores stores;
		private readonly IWebInspectorFactory webFactory;
		private readonly IAutomationRunProgress progress;
		private readonly ReaderWriterLockSlim lockSlim = new ReaderWriterLockSlim();
		private readonly TaskCompletionSource<CaseStatusEnum> tcs ;
		private bool finished;
		private readonly ConcurrentQueue<AutomationRunItemKeyframeBM> keyframes;
		public EventHandler<CaseStatusEnum> StatusChanged;

		public AutomationRunItemStateBM(Guid testRunItemId, CancellationToken token, AutomationRunItemContextBM context)
		{
			this.testRunItemId = testRunItemId;
			this.Token = token;
			this.stores = context.Stores;
			this.progress = context.Progress;
			this.keyframes = new ConcurrentQueue<AutomationRunItemKeyframeBM>();
			this.tcs = new TaskCompletionSource<CaseStatusEnum>();
			this.finished = false;
			this.Watch = new Stopwatch();

			var workers = context.Workers;
			this.ImageWorker = workers.ImageWorker;
			this.VariablesWorker = workers.VariablesWorker;
			this.ScreenshotWorker = workers.ScreenshotWorker;
			this.DiagnosticWorker = workers.DiagnosticWorker;

			this.webFactory = context.WebInspectorFactory;

			var miscSettings = context.MiscSettings;
			this.PreferencesSmtp = miscSettings.PreferencesSmtp;
			this.CountOfRangeResultKeyframes = miscSettings.CountOfRangeResultKeyframes;
			this.DebugMode = miscSettings.DebugMode;
			this.Display = miscSettings.Display;
			this.IgnoreIESecurity = miscSettings.IgnoreIESecurity;
			this.WebProxy = miscSettings.WebProxy;
			this.HttpProxy = miscSettings.HttpProxy;
			this.WebOnlyMode = miscSettings.WebOnlyMode;
			this.VideoRecording = miscSettings.VideoOptions.Recording;
			this.LoggingLevel = miscSettings.LoggingLevel;
		}

		public string WebSessionInfo
		{
			get { return this.webFactory?.SessionInfo ?? string.Empty; }
		}

		public int CountOfRangeResultKeyframes { get; }

		public Stopwatch Watch { get; }

		public CancellationToken Token { get; }
		
		public IEnvironmentConnection Connection { get; set; }

		public bool DebugMode { get; }

		public bool WebOnlyMode { get; }
		
		public VideoRecordingEnum VideoRecording { get; }

		public LoggingLevelEnum LoggingLevel { get; }

		public Resolution Resolution { get; set; }

		public Task Completed { get { return this.tcs.Task; } }

		/// <summary>
		/// Returns a copy of the queue, so callers can enumerate it while other threads keep adding
		/// frames.
		/// </summary>
		public IEnumerable<AutomationRunItemKeyframeBM> Keyframes => this.keyframes.ToList();

		public CaseStatusEnum Status { get; private set; }

		public ImageBM GetImage(Guid id)
		{
			if (!this.ContainsImage(id))
			{
				return null;
			}

			return this.stores.Images[id];
		}

		public ImageBM GetImage(LImage image)
		{
			return this.GetImage(image.Value);
		}

		public bool IsNormalImage(LImage image)
		{
			return this.GetImage(image)?.Raw != null;
		}
		public WebElementBM GetWebElement(Guid id)
		{
			if (!this.stores.WebElements.ContainsKey(id))
			{
				return null;
			}

			// An id stored with a null value gives null instead of throwing.
			return this.stores.WebElements[id]?.GetCopy(true);
		}

		public DesktopElementBM GetDesktopElement(Guid id)
		{
			if (!this.stores.DesktopElements.ContainsKey(id))
			{
				return null;
			}

			return this.stores.DesktopElements[id]?.GetCopy(true);
		}

		public bool ContainsImage(Guid id)
		{
			return this.stores.Images.ContainsKey(id);
		}
		
		public DataFileBM GetDataFile(Guid id)
		{
			if (!this.stores.Files.ContainsKey(id))
			{
				return null;
			}

			return this.stores.Files[id];
		}

		/// <summary>
		/// Returns the stored list itself, not a copy, or null when the id is unknown.
		/// </summary>
		public List<Guid> GetCollectionImages(Guid id)
		{
			if (!this.stores.ImageCollections.ContainsKey(id))
			{
				return null;
			}

			return this.stores.ImageCollections[id];
		}
		
		public void SetStatus(CaseStatusEnum status, string message, Guid? blockId = null, Guid? parentBlockId = null)
		{
			// The stopwatch starts only on Connected. Until then every keyframe records a zero
			// Elapsed. Calling Start again while it runs does nothing.
			if (status == CaseStatusEnum.Connected)
			{
				this.Watch.Start();
			}
			
			this.SetStatus(status, blockId, parentBlockId, message, false);
		}

		public void Fail(string message, Guid? blockId = null, Guid? parentBlockId = null)
		{
			this.SetStatus(CaseStatusEnum.Failed, blockId, parentBlockId, message, true);
		}

		public void Error(string message, Guid? blockId = null, Guid? parentBlockId = null)
		{
			this.SetStatus(CaseStatusEnum.Error, blockId, parentBlockId, message, true);
		}

		public void Cancel(string message)
		{
			this.SetStatus(CaseStatusEnum.Cancelled, null, null, message, true);
		}

		public void Done(string message, Guid? blockId = null, Guid? parentBlockId = null)
		{
			this.SetStatus(CaseStatusEnum.Done, blockId, parentBlockId, message, true);
		}

		public void Pass(string message, Guid? blockId, Guid? parentBlockId)
		{
			this.SetStatus(CaseStatusEnum.Passed, blockId, parentBlockId, message, true);
		}

		/// <summary>
		/// The finished flag, checked and set under the write lock, keeps SetResult to a single
		/// call. A second call would throw.
		/// </summary>
		private void SetStatus(CaseStatusEnum status, Guid? blockId, Guid? parentBlockId, string message, bool finish)
		{
			this.lockSlim.EnterWriteLock();
			var oldStatus = this.Status;
			try
			{
				if (this.finished) { return; }

				this.Status = status;
				// Runs while the write lock is held. The inner AddKeyframe sees IsWriteLockHeld
				// and does not enter the lock again, which this non-recursive lock would reject.
				// The frame is stamped with the new status.
				this.AddKeyframe(LevelEnum.Info, message, blockId, parentBlockId);
				if (finish)
				{
					this.Watch.Stop();
					this.finished = true;
					this.tcs.SetResult(status);
				}
			}
			finally
			{
				this.lockSlim.ExitWriteLock();
			}

			// Raised after the lock is released, so handlers can call back into this object. It is
			// skipped when the status is unchanged or the item had already finished.
			if (oldStatus != this.Status)
			{
				this.OnStatusChanged();
			}

		}
		
		private void OnStatusChanged()
		{
			this.StatusChanged?.Invoke(this, this.Status);
		}

		public LSignal GetVariable(string name, VariableScope scope)
		 => this.VariablesWorker.Get(name, scope, this.Token);

		public bool SaveVariable(string name, LSignal value, VariableScope scope)
		 => this.VariablesWorker.Set(name, value, scope, this.Token);

		public IImageWorker ImageWorker { get; }
		public IDiagnosticDataSender DiagnosticWorker { get; }
		public VariablesWorkerBase VariablesWorker { get; }
		public IScreenshotWorker ScreenshotWorker { get; }
		public PreferencesSmtp PreferencesSmtp { get; }

		public bool IsCancellationRequested => this.Token.IsCancellationRequested;

		public int Display { get; }

		public bool IgnoreIESecurity { get; }

		public Common.Global.Preferences.WebProxy WebProxy { get; }

		public PreferencesHttpProxy HttpProxy { get; }

		/// <summary>
		/// Status and Elapsed are read when the frame is created inside the lock, not when this
		/// method is called.
		/// </summary>
		public void AddKeyframe(LevelEnum level, string message, Guid? blockId = null, Guid? parentBlockId = null, params IKeyframeMetaData[] metaData)
		=> this.AddKeyframe(() => new AutomationRunItemKeyframeBM(this.testRunItemId, level, DateTime.UtcNow, this.Status, message, this.Watch.Elapsed, blockId, parentBlockId, metaData));
		
		public void AddScreenshotKeyframe(LevelEnum level, string message, Guid screenshotId, byte[] thumbnail, Guid? blockId = null, Guid? parentBlockId = null)
			=> this.AddKeyframe(() => new Keyframes.ScreenshotAutomationRunItemKeyframeBusinessModel(this.testRunItemId, level, DateTime.UtcNow, this.Status, message, this.Watch.Elapsed, screenshotId, thumbnail, blockId, parentBlockId));


		/// <summary>
		/// The frame is created under the write lock so the finished check and the status it
		/// records agree. Queueing and progress reporting happen outside the lock.
		/// </summary>
		private void AddKeyframe(Func<AutomationRunItemKeyframeBM> create)
		{
			bool readLock = false;
			if (!this.lockSlim.IsWriteLockHeld)
			{
				readLock = true;
				this.lockSlim.EnterWriteLock();
			}

			AutomationRunItemKeyframeBM frame = null;
			try
			{
				if (!this.finished)
				{
					frame = create();
				}
			}
			finally
			{
				if (readLock)
				{
					this.lockSlim.ExitWriteLock();
				}
			}

			this.AddKeyframe(frame);
		}

		private void AddKeyframe(AutomationRunItemKeyframeBM frame)
		{
			// A null frame means the item had already finished. With Limited logging, frames whose
			// status is Running are neither stored nor reported.
			if (frame == null || (this.LoggingLevel == LoggingLevelEnum.Limited && frame.Status == CaseStatusEnum.Running))
			{
				return;
			}

			this.keyframes.Enqueue(frame);
			this.progress.Report(frame);
		}
		
	}
}
