/*
 * Negative feedback from a user: whether it was sent, their name, email address and text.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class NegativeRatingData
    {
        public bool SentNegativeFeedback { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public string Feedback { get; set; }
    }
}
