namespace Shared.Logging
{
    /// <summary>
    /// Anonymous is value 0, so an unset sensitivity defaults to Anonymous.
    /// </summary>
    public enum MessageSensitivity
    {
        Anonymous,              // Won't contain PII so can safely be logged anywhere
        ContainsPII,            // Could contain PII so should only be logged to secure places that require authentication, etc
        Unknown
    }
}
