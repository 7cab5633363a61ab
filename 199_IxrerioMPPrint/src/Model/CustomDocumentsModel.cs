using Core.Sys.NoRes;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.Print.Model
{
	/// <summary>
	/// Model for handling printing of custom forms
	/// </summary>
	public class CustomDocumentsModel : PrintFormChildModel
	{
		/// <summary>
		/// Gets a reference to the <see cref="EstData"/>
		/// </summary>
		[NotNull]
		public EstData EstData => _estData;

		/// <summary>
		/// Creates a new instance of <see cref="CustomDocumentsModel"/>
		/// </summary>
		public CustomDocumentsModel([NotNull] EstData estData) : base(estData)
		{
		}
	}
}
