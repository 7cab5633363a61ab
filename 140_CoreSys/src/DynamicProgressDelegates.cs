/*
 * Holds optional handlers for opening and closing a progress display. Opening returns null, and
 * closing does nothing, when the matching handler has not been assigned.
 */
#region Using directives



#endregion

namespace Core.Sys
{
	public class DynamicProgressDelegates
	{
		public OpenDynamicProgressHandler OpenDynamicProgressFunction;
		public CloseDynamicProgressHandler CloseDynamicProgressFunction;

		public IDynamicProgress OnOpenDynamicProgress()
		{
			if (OpenDynamicProgressFunction != null)
			{
				return OpenDynamicProgressFunction();
			}
			return null;
		}

		public void OnCloseDynamicProgress(IDynamicProgress prog)
		{
			if (CloseDynamicProgressFunction != null)
			{
				CloseDynamicProgressFunction(prog);
			}
		}
	}
}
