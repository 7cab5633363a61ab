/*
 * Holds a loss type's code, display code, translated description and untranslated description as
 * plain settable properties.
 */
namespace Shared.Data
{
    public class LossTypeData
    {
        public LossTypeData()
        {
        }

        public string Code { get; set; }
        public string DisplayCode { get; set; }

        public string Desc { get; set; }

        public string UntranslatedDesc { get; set; }
    }
}
