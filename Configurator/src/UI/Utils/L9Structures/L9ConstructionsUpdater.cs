/*
 * Keeps, per updater, the list of L9 constructions parsed from a text, reparsing only from just
 * before the point where the text changed. Requests are queued and handled by one static
 * background thread named "Parsing". The queue holds at most one pending entry per updater: a
 * newer request replaces the older one, and urgent requests move to the front. Readers get a copy
 * of the list taken under a lock, and Updated tells them when a queued update has run or been
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Configurator.Configuration;
using L9Analysis;

namespace Configurator.UI.Utils.L9Structures
{
	class L9ConstructionsUpdater
	{
		#region Async updates management
		private class ConstructionsUpdateInfo
		{
			public readonly string UpdatedText;
			public readonly int BeginUpdatePosition;
			public readonly int CodeBeginPosition;
			public readonly int CodeBeginLine;
			public readonly L9ConstructionsUpdater Updater;

			public ConstructionsUpdateInfo(L9ConstructionsUpdater updater, string updatedText, int beginUpdatePosition, int codeBeginPosition, int codeBeginLine)
			{
				Updater = updater;
				UpdatedText = updatedText;
				BeginUpdatePosition = beginUpdatePosition;
				CodeBeginPosition = codeBeginPosition;
				CodeBeginLine = codeBeginLine;
			}
		}

		/// <summary>
		/// Auto-reset signal raised on every enqueue and by Stop; the worker blocks on it while the
		/// queue is empty.
		/// </summary>
		private static readonly AutoResetEvent _taskAdded;
		private static object _updatesQueueSync;
		private static readonly List<ConstructionsUpdateInfo> _updatesQueue;
		private static volatile bool _stopped;

		static L9ConstructionsUpdater()
		{
			_taskAdded = new AutoResetEvent(false);
			_updatesQueueSync = new object();
			_updatesQueue = new List<ConstructionsUpdateInfo>();
			_stopped = false;
			new Thread(UpdateAll) { Name = "Parsing" }.Start();

			ConfigurationDocument.BeforeCurrentConfigurationChanged += ConfigurationDocument_BeforeCurrentConfigurationChanged;
		}

		/// <summary>
		/// Pending updates for the old configuration are dropped and marked done, so nothing waits
		/// on them.
		/// </summary>
		static void ConfigurationDocument_BeforeCurrentConfigurationChanged(object sender, EventArgs e)
		{
			lock (_updatesQueueSync)
			{
				MarkQueuedUpdatesDone();
				_updatesQueue.Clear();
			}
		}

		/// <summary>
		/// The flag is set before signalling, so the worker wakes from WaitOne, sees it and leaves
		/// its loop. An update already running still finishes.
		/// </summary>
		public static void Stop()
		{
			_stopped = true;
			lock (_updatesQueueSync)
				MarkQueuedUpdatesDone();
			_taskAdded.Set();
		}

		/// <summary>
		/// An update that will never run counts as done, so no reader waits for it. Called under
		/// the queue's lock.
		/// </summary>
		private static void MarkQueuedUpdatesDone()
		{
			_updatesQueue.ForEach(info => info.Updater._updated = true);
		}
		
		/// <summary>
		/// Example with queue [A,B,C]: an urgent B gives [B',A,C], a non-urgent C gives [A,B,C'].
		/// An entry already at the head is replaced in place whether or not it is urgent.
		/// </summary>
		private static void AddUpdateToQueue(ConstructionsUpdateInfo updateInfo, bool asFirst)
		{
			lock (_updatesQueueSync)
			{
				int index = _updatesQueue.FindIndex(info => info.Updater == updateInfo.Updater);
				if (index == 0)
				{
					_updatesQueue[index] = updateInfo;
				}
				else
				{
					if (asFirst)
					{
						if (index >= 0)
							_updatesQueue.RemoveAt(index);
						_updatesQueue.Insert(0, updateInfo);
					}
					else
					{
						if (index >= 0)
							_updatesQueue[index] = updateInfo;
						else
							_updatesQueue.Add(updateInfo);
					}	
				}
				_taskAdded.Set();
			}
		}
		/// <summary>
		/// Takes the head under the lock but parses outside it, so callers can keep queueing during
		/// a long parse.
		/// </summary>
		private static void UpdateAll()
		{
			while (!_stopped)
			{
				ConstructionsUpdateInfo updateInfo;
				lock (_updatesQueueSync)
				{
					updateInfo = _updatesQueue.FirstOrDefault();
					if (updateInfo != null)
						_updatesQueue.RemoveAt(0);
				}
				if (updateInfo != null)
					updateInfo.Updater.UpdateConstructionsNow(updateInfo.UpdatedText, updateInfo.BeginUpdatePosition, updateInfo.CodeBeginPosition, updateInfo.CodeBeginLine);
				else
					_taskAdded.WaitOne();
			}
		}
		#endregion
		#region Syncronious updates methods
    	public bool Updated { get { return _updated; } }
		private readonly IL9Construction _parentConstruction;
        private List<IL9Construction> _constructions;
    	private volatile bool _updated;
		private readonly object _constructionsSync = new object();

		public L9ConstructionsUpdater(IL9Construction parentConstruction)
		{
			_parentConstruction = parentConstruction;
			_constructions = new List<IL9Construction>();
		}
		public L9ConstructionsUpdater(IL9Construction parentConstruction, string updatedText, int beginUpdatePosition, int codeBeginPosition, int codeBeginLine)
		{
			_parentConstruction = parentConstruction;
			lock (_constructionsSync)
			{
				_constructions = new List<IL9Construction>();
			}
		}

		public IEnumerable<IL9Construction> GetLastUpdatedConstructions()
		{
			lock (_constructionsSync)
			{
				return _constructions.ToArray();
			}
		}
		public void UpdateConstructions(string updatedText, int beginUpdatePosition, int codeBeginPosition, int codeBeginLine, bool urgently)
		{
			AddUpdateToQueue(new ConstructionsUpdateInfo(this, updatedText, beginUpdatePosition, codeBeginPosition, codeBeginLine), urgently);
		}
		/// <summary>
		/// Keeps the old constructions before the one ahead of the first construction ending past
		/// the edit, and reparses from the end of the last kept one, or from codeBeginPosition.
		/// Example with ends at 10, 25 and 40: an edit at 30 finds index 2, steps back to 1, keeps
		/// the first construction and reparses from 10. An edit at 12 keeps nothing.
		/// </summary>
		private void UpdateConstructionsNow(string updatedText, int beginUpdatePosition, int codeBeginPosition, int codeBeginLine)
		{
			int start, startline;
			var oldConstructions = new List<IL9Construction>();

			lock (_constructionsSync)
			{
				oldConstructions.AddRange(_constructions);
			}

			
			int index = oldConstructions.FindIndex(c => c.RelativeLocation.EndPosition > beginUpdatePosition);
			if (index < 0)
				index = oldConstructions.Count - 1;
			else
				index--;

			List<IL9Construction> unChangedConstructions;

			if (index > 0)
			{
				unChangedConstructions = new List<IL9Construction>(oldConstructions.Take(index));
				start = unChangedConstructions.Last().RelativeLocation.EndPosition;
				startline = unChangedConstructions.Last().RelativeLocation.LastLine;
			}
			else
			{
				unChangedConstructions = new List<IL9Construction>();
				start = codeBeginPosition;
				startline = codeBeginLine;
			}

			// start must not exceed the text length, or Substring throws.
			updatedText = updatedText.Substring(start);

			if (_parentConstruction != null)
			{
				start += _parentConstruction.GetAbsoluteLocation().BeginPosition;
				startline += _parentConstruction.GetAbsoluteLocation().FirstLine;
			}

			if (updatedText.Length >= 1 && updatedText[0] == '/')
				updatedText = "/" + updatedText;

			var constructions = L9Analyzer.GetConstructions(updatedText).ToList();

			foreach (var c in constructions)
			{
				// The shift includes the parent's absolute begin position and first line; at zero
				// there is nothing to move.
				if (start > 0)
					c.RelativeLocation = c.RelativeLocation.Moove(start, startline);

				if (_parentConstruction != null)
					c.Parent = _parentConstruction;
			}

			unChangedConstructions.AddRange(constructions);

			// The list is swapped whole under the lock, so a reader's snapshot is either fully old
			// or fully new; _updated is set only after the swap.
			lock (_constructionsSync)
			{
				_constructions = unChangedConstructions;
			}
			_updated = true;
		} 
		#endregion
	}
}
