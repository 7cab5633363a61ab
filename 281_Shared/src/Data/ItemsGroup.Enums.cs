namespace Shared.Data
{
    /// <summary>
    /// These values are fixed integers and may be stored or compared as numbers. Do not renumber
    /// existing entries; only append new ones.
    /// </summary>
    public enum PLCategoryType : int
    {
        /// <summary>
        /// Indicates that the PLCategoryCode() method could not determine a category type for the line item.
        /// 
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is an appliances line item category.
        /// 
        /// </summary>
        Appliances = 1,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is finish carpentry line item category.
        /// 
        /// </summary>
        FinishCarpentry = 2,
    
        /// <summary>
        /// This value is used when a line item code is compared to see if it is fencing line item category.
        /// 
        /// </summary>
        Fencing = 3,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is rough carpentry line item category.
        /// 
        /// </summary>
        RoughCarpentry = 4,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is cleaning line item category.
        /// 
        /// </summary>
        Cleaning = 5,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is concrete line item category.
        /// 
        /// </summary>
        Concrete = 6,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is earthworkLandscape line item category.
        /// 
        /// </summary>
        EarthworkLandscape = 7,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is contentsHandling line item category.
        /// 
        /// </summary>
        ContentsHandling = 8,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is tileMarble line item category.
        /// 
        /// </summary>
        TileMarble = 9,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is paintWallpaper line item category.
        /// 
        /// </summary>
        PaintWallpaper = 10,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is doors/windows line item category.
        /// 
        /// </summary>
        DoorsWindows = 11,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is electricalLighting line item category.
        /// 
        /// </summary>
        ElectricalLighting = 12,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is equipment line item category.
        /// 
        /// </summary>
        Equipment = 13,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is exteriorAddons line item category.
        /// 
        /// </summary>
        ExteriorAddons = 14,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is roofing line item category.
        /// 
        /// </summary>
        Roofing = 15,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is exteriorFinishes line item category.
        /// 
        /// </summary>
        ExteriorFinishes = 16,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is floorCovering line item category.
        /// 
        /// </summary>
        FloorCovering = 17,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is hardware line item category.
        /// 
        /// </summary>
        Hardware = 18,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is insulation line item category.
        /// 
        /// </summary>
        Insulation = 19,
        
        /// <summary>
        /// This value is used when a line item code is compared to see if it is demolition line item category.
        /// 
        /// </summary>
        Demolition = 20,
        
        /// <summary>
        /// This value is used when a line item code is compared to see if it is labor line item category.
        /// 
        /// </summary>
        Labor = 21,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is mobile home line item category.
        /// 
        /// </summary>
        MobileHome = 22,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is HVAC line item category.
        /// 
        /// </summary>
        HVAC = 23,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is plumbing line item category.
        /// 
        /// </summary>
        Plumbing = 24,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is remediation line item category.
        /// 
        /// </summary>
        Remediation = 25,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is fire line item category.
        /// 
        /// </summary>
        Fire = 26,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is permitsFees line item category.
        /// 
        /// </summary>
        PermitsFees = 27,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is specialty line item category.
        /// 
        /// </summary>
        Specialty = 28,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is PRM line item category.
        /// 
        /// </summary>
        PRM = 29,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is steel line item category.
        /// 
        /// </summary>
        Steel = 30,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is temporary line item category.
        /// 
        /// </summary>
        Temporary = 31,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is wallAndCeilingFinishes line item category.
        /// 
        /// </summary>
        WallCeilingFinishes = 32,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is userEnteredMISC line item category.
        /// 
        /// </summary>
        UserEnteredMISC = 33,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is eBay line item category.
        /// 
        /// </summary>
        EbayItem = 34,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is amazon item line item category.
        /// 
        /// </summary>
        AmazonItem = 35,

        /// <summary>
        /// This value is used when a line item code is compared to see if it is a Furniture line item category.
        /// 
        /// </summary>
        Furniture = 36,

        // Named by 145 (Shared.Project's common items: no category asked for), which no version of the enum held;
        // added at the end, no number moved.
        None = 37,
    }

    public enum SelectedListTypeIndex
    {
        CloudProjectList = 0, LocalList, NewAssignmentsList
    }

    public enum ProjectFilterType
    {
        Local, Server, OutsideVendor
    }

    /// <summary>
    /// The numbers are explicit and may be persisted, so they must stay stable.
    /// </summary>
    public enum TransferStatus
    {
        TransferStatusSent = 0, // We've sent the project
        TransferStatusDownloaded = 1, // The project has been downloaded (and opened) but not submitted
        TransferStatusReturnedAndImported = 2, // The project has been imported, this applies to a return because all we want to see is Originals not returns
        TransferStatusReturned = 3, // The project has been returned
    }
}
