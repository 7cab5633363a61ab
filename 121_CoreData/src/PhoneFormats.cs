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
        FreeForm = 1
    };
}
