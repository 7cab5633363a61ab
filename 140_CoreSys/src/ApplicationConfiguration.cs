/*
 * Keeps a process-wide configuration: reading Current creates a default instance on first use
 * unless one was assigned, and assigning null makes the next read create a new one.
 */
#region Using directives

using Core.Sys;

#endregion

namespace Core.Sys
{
	public class ApplicationConfiguration : IApplicationConfiguration
	{
		static IApplicationConfiguration _current;
		public static IApplicationConfiguration Current
		{
			get
			{
				if (_current == null)
				{
					_current = new ApplicationConfiguration();
				}
				return _current;
			}
			set
			{
				_current = value;
			}
		}

		public int? XssTimeoutSeconds { get; private set; }

		public ApplicationConfiguration()
		{
		}
	}
}
