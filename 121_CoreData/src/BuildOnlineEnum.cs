namespace Core.Data
{
    /// <summary>
    /// The values are implicit, so NotOnline is the default zero value.
    /// </summary>
    public enum BuildOnlineEnum
    {
        NotOnline,
        OnlineServer,
        OnlineClient
    }

    /// <summary>
    /// Value 5 is skipped; Global is 6.
    /// </summary>
    public enum BuildProductEnum
    {
        Unknown = 0,
        Jalterel = 1,
        Remodelers = 2,
        SolveLio = 3,
        Online = 4,
        Global = 6,
        Practice = 7,
        PatientManagement = 8,
        HOM = 9,
        Pocket = 10,
        Envision = 11,
        None = 12,
        EasyJalterel = 13,
        Standalone = 14,
        RealManage = 15,
        AdEx = 16,
    }
}
