using System;

namespace Sketch.UI.Logic
{
	/// <summary>
	/// Shows a wait indicator for as long as the object is alive.
	/// 
	/// Usage:
	///
	///   using (new SktWaitIndicator())
	///   {
	///     doSomethingThatTakesALongTime();
	///   }
	///
	/// The extra scoping causes the displayed WAIT indicator to be automatically 
	/// hidden once it goes out of scope. Indicators can be nested.
	///
	/// WaitImpl is set per thread; when it is not set nothing is shown.
	/// </summary>
	public class SktWaitIndicator : IDisposable
	{
		public interface IWaitIndicator
		{
			void Push();
			void Pop();
		}

		/// <summary>
		/// ThreadStatic: each thread sets its own implementation, and indicators on other threads
		/// show nothing.
		/// </summary>
		[ThreadStatic]
		public static IWaitIndicator WaitImpl;

		private bool _disposed;

		public SktWaitIndicator()
		{
			if (WaitImpl != null)
			{
				WaitImpl.Push();
			}
		}

		~SktWaitIndicator()
		{
			Dispose(false);
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		/// <summary>
		/// _disposed ensures at most one Pop per indicator, even if Dispose is called again or the
		/// finalizer runs. Pop goes to the calling thread's WaitImpl.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (WaitImpl != null)
				{
					WaitImpl.Pop();
				}
			}
			_disposed = true;
		}
	}
}
