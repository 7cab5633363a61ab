/*
 * A Connection whose framing starts on the control delimiters.
 */
namespace Core.Data.VelmeRo
{

    public class ControlConnection : Connection
	{
		#region Constructor

		public ControlConnection()
		{
			UseControlDelimiters();
		}

		#endregion
	}

}
