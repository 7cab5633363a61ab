/*
 * Holds the RTF text for a style step; it stays null until set.
 */
namespace Ixrerio.MP.DataTransfer.Model
{
    public class SPStyleModel : Core.Sys.IModel
    {
        public string RtfText { get; set; }
    }
}
