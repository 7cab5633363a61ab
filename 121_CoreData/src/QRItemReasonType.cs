namespace Core.Data
{
    /// <summary>
    /// The values start at 1; None is 5, not zero, so a default zero value matches no member.
    /// </summary>
    public enum QRItemReasonType
    {
        Calculations = 1,
        Depreciation = 2,   
        ItemCodes = 3,  
        Measurements = 4,   
        None = 5,   
        OAndP = 6,  
        Pricing = 7,    
        Waste = 8,   
        Added = 9,
        Removed = 10,
    }
}
