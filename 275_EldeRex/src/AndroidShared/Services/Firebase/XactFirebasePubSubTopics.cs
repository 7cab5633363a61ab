/*
 * Static helpers that subscribe to, or unsubscribe from, each given topic in turn on the Firebase
 * Messaging instance; passing no topics does nothing.
 */
using Firebase.Messaging;

namespace EldeRex.AndroidShared.Services.Firebase
{
  public static class XactFirebasePubSubTopics 
  {
    public const string Global = "global"; // for non customer specific notifications

    public static void SubscribeToTopics(params string[] topics)
    {
      foreach (var topic in topics)
        FirebaseMessaging.Instance.SubscribeToTopic(topic);
    }

    public static void UnsubscribeFromTopics(params string[] topics)
    {
      foreach (var topic in topics)
        FirebaseMessaging.Instance.UnsubscribeFromTopic(topic);
    }
  }
}
