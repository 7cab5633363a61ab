using Ixrerio.Data.Contact;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
/// <summary>
/// Provides a chunk of data that relates to a Service report of type:  Addl Living Expenses.
/// </summary>
[ClassCertified(NoMonetaryCalculations = false)]
public class AddlLivingExpDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc
{
	Jalterel.Core.Project.ClaimDoc.IALCircumstancesDoc Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc.Circumstances { get { return Circumstances; } }
	Jalterel.Core.Project.ClaimDoc.IALFamilyInfoDoc Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc.FamilyInfo { get { return FamilyInfo; } }
	Jalterel.Core.Project.ClaimDoc.IALFoodDoc Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc.Food { get { return Food; } }
	Jalterel.Core.Project.ClaimDoc.IALHousingDoc Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc.Housing { get { return Housing; } }
	Jalterel.Core.Project.ClaimDoc.IALServicesDoc Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc.Services { get { return Services; } }
	Jalterel.Core.Project.ClaimDoc.IALTransportDoc Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc.Transportation { get { return Transportation; } }
	Jalterel.Core.Project.ClaimDoc.IALUtilitiesDoc Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc.Utilities { get { return Utilities; } }

	/// <summary>
	/// This is the element tag shared by the parameterless and parent constructors and by EleTag.
	/// </summary>
	internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDL_LIVING_EXPENSES");
	internal static readonly XMLTag ATTR_START_DATE = XMLTagStrings.GetTag("startDate");
	internal static readonly XMLTag ATTR_END_DATE = XMLTagStrings.GetTag("endDate");

    /// <summary>
    /// Initializes a new instance of <see cref="T:AddlLivingExpDoc" /> class.
    /// </summary>
    public AddlLivingExpDoc()
        : base(TAG_NAME)
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="T:AddlLivingExpDoc" /> class.
    /// </summary>
    /// <param name="peer">The peer.</param>
    public AddlLivingExpDoc(AddlLivingExpDoc peer)
        : base(peer)
    {
    }

    /// <summary>
    /// Initializes a new instance of <see cref="T:AddlLivingExpDoc" /> class with a parent element and the associated tag name.
    /// </summary>
    /// <param name="parent">The parent XactDoc.</param>
    public AddlLivingExpDoc(XactDoc parent)
        : base(parent, TAG_NAME)
    {	
    }
    
    /// <summary>
    /// First and last day of the additional living expense period.
    /// </summary>
    public XWDateTime StartDate
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
        get { return ReadDate(ATTR_START_DATE); }
        set { WriteDate(ATTR_START_DATE, value); }
    }

    public XWDateTime EndDate
    {
        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
        get { return ReadDate(ATTR_END_DATE); }
        set { WriteDate(ATTR_END_DATE, value); }
    }

    System.DateTime Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc.StartDate { get { return StartDate.DateTime; } set { StartDate = new XWDateTime(value, SaveFormat.Date); } }
    System.DateTime Jalterel.Core.Project.ClaimDoc.IAddlLivingExpDoc.EndDate { get { return EndDate.DateTime; } set { EndDate = new XWDateTime(value, SaveFormat.Date); } }

    /// <summary>
    /// Drops the cached section wrappers so that the next property access rebuilds each one against
    /// the current element. Any new cached wrapper field must be cleared here too, or it will keep
    /// pointing at stale data.
    /// </summary>
    protected override void DestroySubElements()
    {
        _circumstancesDoc = null;
        _familyInfoDoc = null;
        _foodDoc = null;
        _housingDoc = null;
        _servicesDoc = null;
        _transportDoc = null;
        _utilitiesDoc = null;
    }

    /// <summary>
    /// The wrapper is built on first access and kept until DestroySubElements clears it.
    /// </summary>
    private ALCircumstancesDoc _circumstancesDoc = null;
    /// <summary>
	/// Instantiate wrapper for data in the CIRCUMSTANCES tag.
	/// <see cref="ALCircumstancesDoc"/>
	/// <remarks>This property also provides "getter" functionality since wrappers cannot 
	/// return a value</remarks>
    /// </summary>
    public ALCircumstancesDoc Circumstances
    {
        [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
        get
        {
            if (_circumstancesDoc == null)
                _circumstancesDoc = new ALCircumstancesDoc(this);
            
            return _circumstancesDoc;
        }
        
        // The setter copies the given data into the existing wrapper through Assign and does not
        // replace the reference. Reading the getter first makes sure the target exists.
        set { Circumstances.Assign(value); }
    }

    private ALFamilyInfoDoc _familyInfoDoc = null;
    /// <summary>
	/// Instantiate wrapper for data in the FAMILY_INFO tag.
	/// <see cref="ALFamilyInfoDoc"/>
	/// <remarks>This property also provides "getter" functionality since wrappers cannot 
	/// return a value</remarks>
    /// </summary>
    public ALFamilyInfoDoc FamilyInfo
    {
        [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
        get
        {
            if (_familyInfoDoc == null)
                _familyInfoDoc = new ALFamilyInfoDoc(this);
            
            return _familyInfoDoc;
        }
        
        set { FamilyInfo.Assign(value); }
    }

    private ALFoodDoc _foodDoc = null;
    /// <summary>
	/// Instantiate wrapper for data in the FOOD tag.
	/// <see cref="ALFoodDoc"/>
	/// <remarks>This property also provides "getter" functionality since wrappers cannot 
	/// return a value</remarks>
    /// </summary>
    public ALFoodDoc Food
    {
        [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
        get
        {
            if (_foodDoc == null)
                _foodDoc = new ALFoodDoc(this);
            
            return _foodDoc;
        }
        
        set { Food.Assign(value); }
    }

    private ALHousingDoc _housingDoc = null;
    /// <summary>
	/// Instantiate wrapper for data in the HOUSING tag.
	/// <see cref="ALHousingDoc"/>
	/// <remarks>This property also provides "getter" functionality since wrappers cannot 
	/// return a value</remarks>
    /// </summary>
    public ALHousingDoc Housing
    {
        [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
        get
        {
            if (_housingDoc == null)
                _housingDoc = new ALHousingDoc(this);
            
            return _housingDoc;
        }
        
        set { Housing.Assign(value); }
    }

    /// <summary>
    /// Gets IncurredTotal.
    /// </summary>
	[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
    public double IncurredTotal
    {
        [SchemaMethod(ExcludeFromSchema = true)]
        get
        {
            // The sum reads the section properties, so a section that has not been accessed yet
            // is created on demand before its values are added.
            double result = 0;

            // Each section gives a general Incurred value plus its specific lines. For example,
            // housing 100 + temp 50 + other 0 adds 150.
            result += Housing.Incurred + Housing.TempIncurred + Housing.OtherIncurred;

            result += Utilities.Incurred + Utilities.HeatIncurred + Utilities.GasIncurred;

            result += Utilities.WaterIncurred + Utilities.PhoneIncurred + Utilities.OtherIncurred;

            result += Food.Incurred + Food.CostIncurred + Food.MotelIncurred + Food.OtherIncurred;

            result += Services.Incurred + Services.LaundryIncurred + Services.DryCleanIncurred;

            result += Services.OtherIncurred + Transportation.Incurred + Transportation.AutoIncurred;

            result += Transportation.TaxiIncurred + Transportation.OtherIncurred;

            return result;
        }
    }

    /// <summary>
    /// Gets Loss.
    /// </summary>
    public double Loss
    {
        [SchemaMethod(ExcludeFromSchema = true)]
        get
        {
            // Loss is the extra cost above normal spending, and it is never negative. For example,
            // incurred 900 and normal 600 give 300, while incurred 400 and normal 600 give 0.
            double result = IncurredTotal - NormalTotal;
            if (result > 0)
                return result;

            return 0;
        }
    }

    /// <summary>
    /// Gets NormalTotal.
    /// </summary>
	[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
    public double NormalTotal
    {
        [SchemaMethod(ExcludeFromSchema = true)]
        get
        {
            // This follows the same section order and the same property reads as
            // IncurredTotal, so it creates missing sections the same way. Keep both sums in step when a cost line
            // is added.
            double result = 0;
            
            result += Housing.Normal + Housing.TempNormal + Housing.OtherNormal;
            
            result += Utilities.Normal + Utilities.HeatNormal + Utilities.GasNormal;
            
            result += Utilities.WaterNormal + Utilities.PhoneNormal + Utilities.OtherNormal;
            
            result += Food.Normal + Food.CostNormal + Food.MotelNormal + Food.OtherNormal;
            
            result += Services.Normal + Services.LaundryNormal + Services.DryCleanNormal;
            
            result += Services.OtherNormal + Transportation.Normal + Transportation.AutoNormal;
            
            result += Transportation.TaxiNormal + Transportation.OtherNormal;

            return result;
        }
    }

    private ALServicesDoc _servicesDoc = null;
    /// <summary>
	/// Instantiate wrapper for data in the SERVICES tag.
	/// <see cref="ALServicesDoc"/>
	/// <remarks>This property also provides "getter" functionality since wrappers cannot 
	/// return a value</remarks>
    /// </summary>
    public ALServicesDoc Services
    {
        [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
        get
        {
            if (_servicesDoc == null)
                _servicesDoc = new ALServicesDoc(this);
            
            return _servicesDoc;
        }
        
        set { Services.Assign(value); }
    }

    private ALTransportDoc _transportDoc = null;
    /// <summary>
	/// Instantiate wrapper for data in the TRANSPORT tag.
	/// <see cref="ALTransportDoc"/>
	/// <remarks>This property also provides "getter" functionality since wrappers cannot 
	/// return a value</remarks>
    /// </summary>
    public ALTransportDoc Transportation
    {
        [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
        get
        {
            if (_transportDoc == null)
                _transportDoc = new ALTransportDoc(this);
            
            return _transportDoc;
        }
        
        set { Transportation.Assign(value); }
    }

    private ALUtilitiesDoc _utilitiesDoc = null;
    /// <summary>
	/// Instantiate wrapper for data in the UTILITIES tag.
	/// <see cref="ALUtilitiesDoc"/>
	/// <remarks>This property also provides "getter" functionality since wrappers cannot 
	/// return a value</remarks>
    /// </summary>
    public ALUtilitiesDoc Utilities
    {
        [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
        get
        {
            if (_utilitiesDoc == null)
                _utilitiesDoc = new ALUtilitiesDoc(this);
            
            return _utilitiesDoc;
        }
        
        set { Utilities.Assign(value); }
    }

    /// <summary>
    /// This returns the same tag the constructors pass to the base class, so the wrapper always
    /// reads and writes its own ADDL_LIVING_EXPENSES element.
    /// </summary>
    protected override XMLTag EleTag
    {
        get { return TAG_NAME; }
    }

}

}
