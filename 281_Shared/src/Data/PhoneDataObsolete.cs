/*
 * Holds one phone entry: number, extension, phone type and a primary flag. Both constructors go
 * through Init, so a default instance starts with empty strings and IsPrimary false rather than
 * nulls.
 */
namespace Shared.Data
{
    public class PhoneDataObsolete
    {
        public PhoneDataObsolete()
        {
            Init("", "", "", false);
        }

        public PhoneDataObsolete(string number, string extension, string phoneType, bool isPrimary)
        {
            Init(number, extension, phoneType, isPrimary);
        }

        private void Init(string number, string extension, string phoneType, bool isPrimary)
        {
            Number = number;
            Extension = extension;
            PhoneType = phoneType;
            IsPrimary = isPrimary;
        }

        public string Number { get; set; }
        public string Extension { get; set; }
        public string PhoneType { get; set; }
        public bool IsPrimary { get; set; }
    }
}
