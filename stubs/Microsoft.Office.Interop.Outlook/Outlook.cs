// A stand-in for the Outlook interop assembly (Microsoft.Office.Interop.Outlook), written for this
// project from the calls in 101_JalterelMSOffice: only the members those calls use. Outlook itself
// (the host program behind these COM interfaces) is not here; Jalterel.MSOffice creates it by its
// COM class id and takes its own "not installed" path when that fails.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0
    }

    public enum OlMailRecipientType
    {
        olCC = 2
    }

    public interface Application
    {
        string Version { get; }
        object CreateItem(OlItemType ItemType);
    }

    public interface Inspector
    {
    }

    public interface Recipient
    {
        int Type { get; set; }
        bool Resolve();
    }

    public interface Recipients
    {
        Recipient Add(string Name);
    }

    public interface Attachments
    {
        object Add(object Source, object Type, object Position, object DisplayName);
    }

    public interface _MailItem
    {
        Inspector GetInspector { get; }
        Recipients Recipients { get; }
        Attachments Attachments { get; }
        string Subject { get; set; }
        string HTMLBody { get; set; }
        void Display(object Modal);
    }

    public interface MailItem : _MailItem
    {
    }
}
