using System.Collections.Generic;

namespace Shared.Data
{
    /// <summary>
    /// This static class handles keeping track of any pricelists that are in the middle of
    /// being downloaded, replaced, or deleted. Currently the feature that uses this is the
    /// Pricelist search page. This class should be used only on pricelists that are not
    /// installed yet. Once a PriceList is marked as installed, please remove the code for
    /// the InProgressPriceLists.
    /// </summary>
    public static class InProgressPriceLists
    {
        /// <summary>
        /// List of codes that are being processed
        /// </summary>
        private static List<string> _inProgressPriceLists = new List<string>();

        /// <summary>
        /// Count of price lists that are being processed, 0 if none are being processed
        /// </summary>
        public static int Count => _inProgressPriceLists.Count;

        /// <summary>
        /// Method used to add a code to the list. If the code already exists, it will do nothing.
        /// </summary>
        public static void Add(string code)
        {
            // Codes are compared lowercased and trimmed, so " ABC " and "abc" are the same entry.
            // Blank codes are ignored.
            if (string.IsNullOrWhiteSpace(code))
            {
                return;
            }

            // ToLower uses the current culture, so the same code can lower differently under
            // different cultures.
            string trimmedCode = code.ToLower().Trim();

            if (!_inProgressPriceLists.Contains(trimmedCode))
            {
                _inProgressPriceLists.Add(trimmedCode);
            }
        }

        /// <summary>
        /// Method used to remove a code from the list. If the code doesn't exist, it will do
        /// nothing.
        /// </summary>
        public static void Remove(string code)
        {
            // The Count check returns early when the list is empty; the result is the same without
            // it.
            if (Count == 0 || string.IsNullOrWhiteSpace(code))
            {
                return;
            }

            string trimmedCode = code.ToLower().Trim();

            if (_inProgressPriceLists.Contains(trimmedCode))
            {
                _inProgressPriceLists.Remove(trimmedCode);
            }
        }

        /// <summary>
        /// Method used to remove all codes from the list
        /// </summary>
        public static void RemoveAll()
        {
            if (Count == 0)
            {
                return;
            }

            // Same as Clear; removes every entry.
            _inProgressPriceLists.RemoveRange(0, Count);
        }

        /// <summary>
        /// Method used to check if a specific code is in the list or not
        /// </summary>
        public static bool IsInProgress(string code)
        {
            // Blank codes are never reported as in progress.
            if (Count == 0 || string.IsNullOrWhiteSpace(code))
            {
                return false;
            }

            string trimmedCode = code.ToLower().Trim();

            return _inProgressPriceLists.Contains(trimmedCode);
        }
    }
}
