/*
 * One general loss note: a heading and its text.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IGLNoteDoc
    {
        string Heading { get; set; }
        string Text { get; set; }
    }
}
