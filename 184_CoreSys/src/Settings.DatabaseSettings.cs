// Do not localize
namespace Core.Sys
{
	public class DatabaseSettings
	{
		public Settings Normal { get; set; }
		public Settings Common { get; set; }

		/// <summary>
		/// Normal wins over Common whenever it is set; with neither set, the result is false.
		/// </summary>
		public bool Remote
		{
			get
			{
				if (Normal != null)
					return Normal.Remote;
				if (Common != null)
					return Common.Remote;
				return false;
			}
		}
	}

}
