/*
 * Attachment field token holding the attachment count and a has-attachments flag.
 */
namespace VALDANOR.Forms.Busi.Calc.Tokens.Model
{
    public class AttachmentToken : FieldToken
    {
        public int Count { get; set; }
        public bool Value { get; set; }
    }
}
