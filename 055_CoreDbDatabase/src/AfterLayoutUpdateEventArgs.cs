/*
 * Carries an old and a new version number plus a layout flag, all fixed at construction because
 * the fields are readonly.
 */
using System;

namespace Core.Db.Database
{
	public class AfterLayoutUpdateEventArgs : EventArgs
	{
		public readonly int OldVersion;
		public readonly int NewVersion;
		public readonly bool Layout;

		public AfterLayoutUpdateEventArgs(int oldVersion, int newVersion, bool layout)
		{
			OldVersion = oldVersion;
			NewVersion = newVersion;
			Layout = layout;
		}
	}
}
