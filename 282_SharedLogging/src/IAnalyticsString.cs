/// <summary>
/// Contract for the text that an analytics value object supplies through Value.
/// </summary>
public interface IAnalyticsString
{
    string Value { get;}
}
