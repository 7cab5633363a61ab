using Core.Sys;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.Proj.Model.App
{
	/// <summary>
	/// Project preview estimate data retrieved delegate.
	/// </summary>
	/// <param name="estData">
	/// Additional estimate data from retrieval.
	/// </param>
	/// <param name="projectUserCode">The user who retrieved the data.</param>
	/// <param name="profileCode">The profile that was retrieved.</param>
	/// <param name="projectCode">The project that was retrieved.</param>
	public delegate void EstimateDataRetrieved(
		[CanBeNull]EstData estData,
		string projectUserCode,
		string profileCode,
		string projectCode);
	/// <summary>
	/// Defines a project preview model.
	/// </summary>
	public interface IProjectPreviewModel : IModel
	{
		/// <summary>
		/// Connects to the web service and gets the estimate.
		/// </summary>
		/// <param name="projectUserCode">The project user's user code.</param>
		/// <param name="profile">The profile.</param>
		/// <param name="projectCode">The project code.</param>
		/// <param name="onComplete">Callback to execute when the estimate has been retrieved.</param>
		void GetEstimateDataAsync(
			[NotNull]string projectUserCode,
			[NotNull]string profile,
			[NotNull]string projectCode,
			[NotNull]EstimateDataRetrieved onComplete);
		/// <summary>
		/// Gets the user code.
		/// </summary>
		/// <returns>The user's user code.</returns>
		string GetUserCode();
		/// <summary>
		/// Users the can view any estimate.
		/// </summary>
		/// <returns>True if the user can see at least one estimate in the department.</returns>
		bool UserCanViewAnyEstimate();
	}
}
