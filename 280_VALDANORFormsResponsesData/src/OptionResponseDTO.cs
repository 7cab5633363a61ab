/*
 * Identifies a selected option by Id, alongside an OtherText string.
 */
namespace VALDANOR.Forms.Responses.Data
{
    public class OptionResponseDTO
    {
        public string Id { get; set; }
        public string OtherText { get; set; }
    }
}
