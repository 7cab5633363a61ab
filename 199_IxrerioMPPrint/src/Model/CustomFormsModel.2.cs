#region Usings
using Core.Sys.Windows;
#endregion

namespace Ixrerio.MP.Print.Model
{
	/// <summary>
	/// Model for handling printing of forms such as report and imaging filters
	/// </summary>
	public class CustomFormsModel : IModel
	{
		#region Constructors

		/// <summary>
		/// Creates a new instance of <see cref="CustomFormsModel"/>
		/// </summary>
		public CustomFormsModel()
		{
		}
		#endregion Constructors
	}
}
