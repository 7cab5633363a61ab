namespace Core.Data
{
    /// <summary>
    /// Identifies the possible Layouts for Phone and Fax Masks. Changing the value of these enums will result in operational/data failure due to database dependencies.
    /// </summary>
    public enum PhoneFormats
    {
        /// <summary>
        /// These values are stored, so renumbering them would break saved data.
        /// </summary>
        NorthAmerica = 0,
        FreeForm = 1,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        unknown = 2,
        // Named by 109 (Core.UI), which no version of the enum held; added at the end, no number moved.
        Null = 3,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        Default = 4,
        PhoneFormatOnly = 5,
        PhoneFormatsAsWell = 6,
    };
}
