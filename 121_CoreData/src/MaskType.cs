namespace Core.Data
{
    /// <summary>
    /// Default is zero, and the members after it number up from there.
    /// </summary>
    public enum MaskType
    {
        Default = 0,
        PhoneExt,
        PhoneExtLong,
        PhoneNumber,
        PhoneNumberWithExt,
        ZipCode5,
        ZipCode9,
        ZipCodeCanadian,
        UserID,
        Password,
        SFPolicyNumber,
        JalterelKeyCode,
        PhoneNumberFreeForm,
        PhoneNumberWithExtFreeForm,

        // Zip+extra region format - although this is based on structure, it's labelled ZipCode
        // to group it with the others.
        ZipCodeUnitedKingdom,
        /// <summary>
        /// These region codes continue the implicit numbering, so adding a member above them
        /// renumbers every value after it.
        /// </summary>
        ZipCodeNetherlands,
        ZipCodeFrance,
        ZipCodeBelgium,
        ZipCodeGermany,
        ZipCodeSpain,
        ZipCodeBrazil,
        ZipCodeAustralia,
        ZipCodeNewZealand,
        
        // Custom mask specified by user via preferences
        Custom,
        // Named by 109 (Core.UI) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        None = Default,
        // Named by 281 (Shared's PhoneModel) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        PH_EXT = PhoneExt,
        PH_NA = PhoneNumber,
        // Named by 281 (Shared's MaskedTextModel: a mask the caller sets) for a member this enum holds under another name; added at the end as the same number, no number moved.
        User = Custom,
        // Named by 281 (Shared's PhoneModel: the Australian phone mask, used when the state offers AustralianPhoneNumber), which no version of the enum held; added at the end, no number moved (MaskConstants.MaskDefs holds no mask for it).
        PH_AU = Custom + 1,
        // Named by 182 (Core.UI.WinForms' SelectionGrid: its search box, which then takes a 500-character mask of the same kind) for the member this enum holds as Default (any characters, "256c"); added at the end as the same number, no number moved.
        SaneString = Default,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        InstanceData7Char,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        PolicyNumber,
    }
}
