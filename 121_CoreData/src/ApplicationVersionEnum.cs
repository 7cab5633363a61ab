namespace Core.Data
{
    /// <summary>
    /// An enumeration that defines the supported application versions.
    /// </summary>
    public enum ApplicationVersionEnum
    {
        /// <summary>
        /// The application version is unknown because it has not been defined solely by us
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Qualifies the entries as being of type Remodeler 2.3
        /// </summary>
        Remodeler23 = 1,

        /// <summary>
        /// Qualifies the entries as being of type Remodeler 2.3.1
        /// </summary>
        Remodeler23_1 = 2,

        /// <summary>
        /// Qualifies the entries as being of type Remodeler 2.4
        /// </summary>
        Remodeler24 = 3,

        /// <summary>
        /// Qualifies the entries as being of type Remodeler 2.5
        /// </summary>
        Remodeler25 = 4,

        /// <summary>
        /// Qualifies the entries as being of type Remodeler 2.7
        /// </summary>
        Remodeler27 = 5,

        /// <summary>
        /// Qualifies the entries as being of type Remodeler 2.8
        /// </summary>
        Remodeler28 = 6,

        /// <summary>
        /// Qualifies the entries as being of type SolveLio 6.0
        /// </summary>
        SolveLio6 = 7,

        /// <summary>
        /// Qualifies the entries as being of type XM7
        /// </summary>
        SolveLio7 = 8,

        /// <summary>
        /// Qualifies the entries as being of type IXRERIO
        /// </summary>
        SolveLio8 = 9,

        /// <summary>
        /// Qualifies the entries as being of type SolveLio 2.7
        /// </summary>
        SolveLio27 = 10,

        /// <summary>
        /// Qualifies the entries as being of type Jalterel 2002
        /// </summary>
        Jalterel2002 = 11,

        /// <summary>
        /// Qualifies the entries as being of type Jalterel 2.3
        /// </summary>
        Jalterel23 = 12,

        /// <summary>
        /// Qualifies the entries as being of type Jalterel 2.4
        /// </summary>
        Jalterel24 = 13,

        /// <summary>
        /// Qualifies the entries as being of type Jalterel 2.4i
        /// </summary>
        Jalterel24i = 14,

        /// <summary>
        /// Qualifies the entries as being of type Jalterel 2.5
        /// </summary>
        Jalterel25 = 15,

        /// <summary>
        /// Qualifies the entries as being of type Jalterel 2.7
        /// </summary>
        Jalterel27 = 16,


        /// <summary>
        /// Qualifies the entries as being of type Jalterel 2.8
        /// </summary>
        Jalterel28 = 17,

        // Named by 107 (Ixrerio.App.Helper's FirstTime), which no version of the enum held; added at the end, no number moved.
        CMS2FS_60 = 18,
        CMS2FS_65 = 19,
        CMS2FS_70 = 20,
        CMS2FS_75 = 21,
        CMS2FS_80 = 22,
        CMS2FS_81 = 23,
        CMS2FS_83 = 24,
        CMS2FS_99 = 25
    }
}
