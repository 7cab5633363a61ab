/*
 * Holds one phone entry: number, extension, type text and a primary flag.
 */
namespace Shared.Data
{
    #region Documents
    public class PhoneDataObsolete
    {
        /// <summary>
        /// Sets the three strings to empty rather than null and the flag to false, through the same
        /// Init the full constructor uses.
        /// </summary>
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
    #endregion
}
