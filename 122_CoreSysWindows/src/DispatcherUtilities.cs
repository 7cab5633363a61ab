using System.Windows.Threading;

namespace Core.Sys.Windows
{
	/// <summary> A dispatcher utilities. </summary>
	public static class DispatcherUtilities
	{
		/// <summary> Processes the pending dispatcher operations down to background priority. </summary>
		public static void DoEvents()
		{
			var frame = new DispatcherFrame();
			Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), frame);
			Dispatcher.PushFrame(frame);
		}

		/// <summary> Exit frame. </summary>
		/// <param name="frame"> The frame. </param>
		/// <returns> An object. </returns>
		private static object ExitFrame(object frame)
		{
			((DispatcherFrame)frame).Continue = false;
			return null;
		}
	}
}
