namespace RulesEngine.Interfaces
{
    /// <summary>
    /// <para>Indicates how an inspection went.</para>
    /// </summary>
    public enum InspectionStatus
    {
        /// <summary>
        /// <para>Indictates the inspection found no violations.</para>
        /// </summary>
        Passed,

        /// <summary>
        /// <para>Indictates the inspection found violations that require action.</para>
        /// </summary>
        Failed,

        /// <summary>
        /// <para>Indictates the inspection found violations that might need action, but were bypassed by a user, or inpsection level settings.</para>
        /// </summary>
        PassedWithWarningsOrBypassedFailures
    }
}
