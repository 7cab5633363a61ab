namespace Core.Data
{
    /// <summary>
    /// <para>Description: This is a temporary intermediate class to be used
    ///              until the user logon concept is rolled out.  When that
    ///              concept is rolled out, there should be a separate
    ///              solution, namely siedog.  For now, this allows us to
    ///              store something that we can base functionality on.</para>
    /// </summary>
    public class UserRecordInfo
    {
        public long Xid { get; set; }
        public int Instance { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Nullable, so "not set" stays distinct from zero.
        /// </summary>
        public long? As { get; set; }

        /// <summary>
        /// This is the value that you want to reference if code is in the base environment.
        /// </summary>
        public static UserRecordInfo Current { get; set; }
    }
}
