using Shared.Interfaces;
using Shared.Networking.Api;
using Shared.Networking.Errors;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
	/// <summary>
	/// Model to handle network message for positive rating
	/// </summary>
	/// <seealso cref="Shared.Models.BaseNetworkModel" />
	public class PositiveRatingModel : BaseNetworkModel
	{
		/// <summary>
		/// Gets or sets a value indicating whether [allow promotional contact].
		/// </summary>
		/// <value>
		///   <c>true</c> if [allow promotional contact]; otherwise, <c>false</c>.
		/// </value>
		public bool AllowPromotionalContact { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to [store rating]
		/// </summary>
		/// <value>
		///   <c>true</c> to [store rating]; otherwise, <c>false</c>.
		/// </value>
		public bool StoreRating { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="PositiveRatingModel"/> class.
		/// </summary>
		/// <param name="preferences">The preferences.</param>
		public PositiveRatingModel(IPreferences preferences) : base(preferences)
		{

		}

		/// <summary>
		/// Sends the rating.
		/// </summary>
		/// <returns>Task for SendRating</returns>
		public async Task<string> SendRating()
		{
			// An empty string means the rating was sent; any other value is a readable message for
			// the network failure.
			string result;

			try
			{
				var feedback = NetworkApi.Resolve<IFeedbackApi>();

				var data = CreateRatingData();

				// The data is built before the call so both consent flags are captured as they
				// stand when sending starts.
				await feedback.Execute(feedbackApi => feedbackApi.PositiveRating(data));

				result = string.Empty;
			}
			catch (NetworkTaskException ex)
			{
				result = NetworkTaskException.GetMessageForNetworkError(ex.Error);
			}
			return result;
		}

		/// <summary>
		/// Creates the rating data.
		/// </summary>
		/// <returns><see cref="PositiveRatingData"/></returns>
		private PositiveRatingData CreateRatingData()
		{
			// Copies the two consent choices into the request object sent to the feedback service.
			return new PositiveRatingData
			{
				AllowPromotionalContact = AllowPromotionalContact,
				StoreRating = StoreRating
			};
		}
	}

}
