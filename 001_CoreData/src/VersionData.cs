using Core.Sys.NoRes;

namespace Core.Data
{
    public static class VersionData
    {
        #region public methods

        /// <summary>
        /// Gets the Current Db Version stored value.
        /// </summary>
        public static string CurrentDbVersionStoredValue
        {
            // The stored value uses the base minor version, while the actual value uses the
            // current minor version, so the two can differ.
            get { return FormatVersionStoredValue(BuildNo.DB_MAJOR_VERSION.ToString(), BuildNo.DB_BASE_MINOR_VERSION); }
        }

        /// <summary>
        /// Gets the Current Db Version actual value.
        /// </summary>
        public static string CurrentDbVersionActualValue
        {
            get { return FormatVersionActualValue( BuildNo.DB_MAJOR_VERSION.ToString(), BuildNo.DB_MINOR_VERSION.ToString() ); }
        }

        /// <summary>
        /// Formats the version strings.
        /// </summary>
        /// <param name="major">The major version.</param>
        /// <param name="minor">The minor version.</param>
        /// <returns></returns>
        public static string FormatVersionStoredValue( [NotNull]string  major, [NotNull]string minor )
        {
            // The minor part is zero-padded to three digits, so major "12" and minor "7" give
            // "12.007".
            return major + "." + FormatMinor(minor);
        }

        private static string FormatMinor( [NotNull]string minor )
        {
            // PadLeft never truncates: "1234" stays "1234", and an empty string becomes "000".
            return minor.PadLeft( 3, '0' );
        }

        /// <summary>
        /// Uses the same format as the stored value, so the two outputs differ only in the numbers
        /// passed in.
        /// </summary>
        public static string FormatVersionActualValue ([NotNull] string  major, [NotNull] string minor)
        {
            return FormatVersionStoredValue( major, minor );
        }
        #endregion
    }
}
