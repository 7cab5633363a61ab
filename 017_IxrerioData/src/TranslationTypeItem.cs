/*
 * Plain holder pairing a translated display value with the stored original value, plus item code,
 * filter and state strings.
 */
namespace Ixrerio.Data
{
    public class TranslationTypeItem
    {
        public string DisplayTranslatedValue { get; set; }
        public string StoredOriginalValue { get; set; }
        public string ItemCode { get; set; }
        public string Filter { get; set; }
        public string State { get; set; }
    }
}
