using System;

namespace Sketch.Sys
{
	/// <summary>
	/// Scope guard: runs one action on creation and another when disposed.
	/// </summary>
	public struct Cage : IDisposable
	{
		System.Action Later;

		public Cage(Action now, Action later)
		{
			Later = later;
			// If now throws, no instance is produced, so later never runs.
			now?.Invoke();
		}
		
		public void Dispose()
		{
			Later?.Invoke();
		}
	}
}
