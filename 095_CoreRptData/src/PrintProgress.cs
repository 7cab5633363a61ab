/*
 * Event data for a progress report, made of an action text, a count and a KeepRelative flag. The
 * flag is true unless the three-argument constructor sets it. PrintProgressCanceledException adds
 * no members of its own.
 */
using System;

namespace Core.Rpt.Data
{
	public class PrintProgress : EventArgs
	{
		private string _action;
		private int _count;

		public PrintProgress()
		{
			this.KeepRelative = true;
		}

		public PrintProgress(string action, int count)
		{
			this._action = action;
			this._count = count;
			this.KeepRelative = true;
		}
		public PrintProgress(string action, int count, bool keepRelative)
		{
			this._action = action;
			this._count = count;
			this.KeepRelative = keepRelative;
		}

		public string Action
		{
			get { return _action; }
			set { _action = value; }
		}

		public int Count
		{
			get { return _count; }
			set { _count = value; }
		}

		public bool KeepRelative { get; set; }
	}

	public class PrintProgressCanceledException : ApplicationException { }
}
