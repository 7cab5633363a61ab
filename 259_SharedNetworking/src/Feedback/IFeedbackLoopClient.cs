/*
 * Sends object-recognition feedback: an image with its file name, the model's output, and the
 * confirmed output. The useProdBU flag defaults to true.
 */
using System.Threading.Tasks;

namespace Shared.Networking.Feedback
{
    public interface IFeedbackLoopClient
    {
        Task ObjectRecognitionFeedback(string fileName, byte[] imageData, string modelOutput, string confirmedOutput, bool useProdBU = true);
    }
}
