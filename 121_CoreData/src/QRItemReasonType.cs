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
        // Named by 190 (Ixrerio.MP.QualityReviewWizard: the default reasons of items the comparison matched, which
        // it tells from the reviewer's own by Reason >= NonOwned), which no version of the enum held; added at the end,
        // no number moved.
        NonOwned = 11,
        DepreciationRemain = 12,
        DepreciationRate = 13,
        Both = 14,
        Age_Life = 15,
        LifeRemain = 16,
        ManualRate = 17,
        PriorRoof = 18,
    }
}
