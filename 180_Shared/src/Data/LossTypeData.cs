/*
 * Carries a loss type's code, display code, and translated and untranslated descriptions.
 */
namespace Shared.Data
{
    public class LossTypeData
    {
        public LossTypeData() { }

        public string Code { get; set; }
        public string DisplayCode { get; set; }
        public string Desc { get; set; }
        public string UntranslatedDesc { get; set; }
    }
}
