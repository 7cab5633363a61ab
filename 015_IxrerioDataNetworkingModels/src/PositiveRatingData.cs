/*
 * Two yes-or-no choices: AllowPromotionalContact and StoreRating.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class PositiveRatingData
    {
        public bool AllowPromotionalContact { get; set; }
        public bool StoreRating { get; set; }
    }
}
