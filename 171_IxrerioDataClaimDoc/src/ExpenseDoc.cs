/*
 * Represents one expense entry under an activity's expenses. Amounts, hours, miles, codes and four
 * flags are read and written as named values on the element. Description and CompletedDate are not
 * stored here; they are fetched from an enclosing ActivityDoc located by GetActivityDoc. WorkType
 * is translated both ways through a lazily built list of four work types, and WorkTypeCode returns
 * the first two characters of the stored text. The copy constructor runs the base copy and then
 * CopyFrom. ExpensesDoc relies on CompletedDate to decide which expenses enter its totals.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Defines the expense tag/element within the ClaimPak Xact doc
	/// for a particular Activity.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ExpenseDoc : XactDocContained, Jalterel.Core.Project.ClaimDoc.IExpenseDoc
	{
		/// <summary>
		/// Converts between this assembly's WorkTypeEnum and the interface's enum by casting, so
		/// the two are matched by underlying numeric value, not by name.
		/// </summary>
		Jalterel.Core.Project.WorkTypeEnum Jalterel.Core.Project.ClaimDoc.IExpenseDoc.WorkType { get { return (Jalterel.Core.Project.WorkTypeEnum)WorkType; } set { WorkType = (WorkTypeEnum)value; } }

		#region members
		/// <summary>
		/// Element name returned by EleTag and passed to the parameterless constructor.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EXPENSE");

		// attributes
		internal static readonly XMLTag ATTR_AMT	= XMLTagStrings.GetTag("amount");
		/// <summary>
		/// Keys for stored values; each is used by one property's getter and setter pair, and
		/// CopyFrom goes through those properties rather than these keys.
		/// </summary>
		internal static readonly XMLTag ATTR_CAR	= XMLTagStrings.GetTag("personalCar");
		internal static readonly XMLTag ATTR_CODE	= XMLTagStrings.GetTag("code");
		internal static readonly XMLTag ATTR_EMP	= XMLTagStrings.GetTag("paidByEmp");
		internal static readonly XMLTag ATTR_HOURS	= XMLTagStrings.GetTag("hours");
		internal static readonly XMLTag ATTR_MILES	= XMLTagStrings.GetTag("miles");
		internal static readonly XMLTag ATTR_NOCHARGE = XMLTagStrings.GetTag("noCharge");
		internal static readonly XMLTag ATTR_PRORATED = XMLTagStrings.GetTag("prorated");
		/// <summary>
		/// The work-type key holds the text produced by WorkTypeList.GetDbValue rather than the
		/// enum's number, and both WorkType and WorkTypeCode read that text.
		/// </summary>
		internal static readonly XMLTag ATTR_WORKTYPE = XMLTagStrings.GetTag("workType");
		internal static readonly XMLTag ATTR_CODE_DESC = XMLTagStrings.GetTag("codeDesc");
		/// <summary>
		/// Per-instance cache for the work-type list, built on first access to WorkTypeList.
		/// </summary>
		private EnumDbUIList<WorkTypeEnum> _workTypeList;
		#endregion members

		/////////////////////////////////////////////////////////////////////////////
		/// <summary/>                                                            
		public EnumDbUIList<WorkTypeEnum> WorkTypeList {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				if (_workTypeList == null) {
					// Each entry pairs a WorkTypeEnum value with a text and an RS resource.
					// WorkType maps an enum to stored text with GetDbValue and maps stored text
					// back with GetEnumValue.
					_workTypeList = new EnumDbUIList<WorkTypeEnum>((WorkTypeEnum)0, new EnumDbUI<WorkTypeEnum>(WorkTypeEnum.CostPlus,
						"CP - Cost Plus", RS.CLMDOC_CP), new EnumDbUI<WorkTypeEnum>(WorkTypeEnum.FlatRate, "FR - Flat Rate", RS.CLMDOC_FR),
						new EnumDbUI<WorkTypeEnum>(WorkTypeEnum.LimitedAssignment, "LA - Limited Assignment", RS.CLMDOC_LA),
						new EnumDbUI<WorkTypeEnum>(WorkTypeEnum.TimeAndExpenses, "TE - Time &amp; Expense", RS.CLMDOC_TE));
				}
				return _workTypeList;
			}
		}

		/// <summary/>                                                            
		public ExpenseDoc() : base(ExpenseDoc.TAG_NAME) {
		}

		// $BLOCK copy	
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>	Copy constructor.  
		/// </summary>			
		public ExpenseDoc(ExpenseDoc peer) : base(peer) {
			// The base copy runs first, then CopyFrom writes the peer's stored values through this
			// object's setters.
			this.CopyFrom(peer);
		}
		// $ENDBLOCK copy	

		#region properties

		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string CodeDesc {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ExpenseDoc.ATTR_CODE_DESC);
			}
			set {
				base.Write(ExpenseDoc.ATTR_CODE_DESC, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public double Amount {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadDouble(ExpenseDoc.ATTR_AMT);
			}
			set {
				base.Write(ExpenseDoc.ATTR_AMT, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string Code {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ExpenseDoc.ATTR_CODE);
			}
			set {
				base.Write(ExpenseDoc.ATTR_CODE, value);
			}
		}
		
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string Description {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, ExcludeFromSchema = true)]
			get {
				ActivityDoc activityDoc;
				// Returns the enclosing activity's description; when no enclosing activity is
				// found, the result is an empty string.
				if (this.GetActivityDoc(out activityDoc)) {
					return activityDoc.Description;
				}
				return "";
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public virtual XWDateTime CompletedDate {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				ActivityDoc activityDoc;
				// Returns the enclosing activity's Completed, or else a new default XWDateTime.
				// ExpensesDoc compares this value against XWDateTime.MinValue to filter its
				// totals.
				if (this.GetActivityDoc(out activityDoc)) {
					return activityDoc.Completed;
				}
				return new XWDateTime();
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public decimal Hours {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				// Hours and miles are read as decimal even though their schema attributes declare
				// type_double; ExpensesDoc converts them to double when summing.
				return base.ReadDecimal(ExpenseDoc.ATTR_HOURS);
			}
			set {
				base.Write(ExpenseDoc.ATTR_HOURS, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public decimal Miles {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadDecimal(ExpenseDoc.ATTR_MILES);
			}
			set {
				base.Write(ExpenseDoc.ATTR_MILES, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public bool NoCharge {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadBool(ExpenseDoc.ATTR_NOCHARGE);
			}
			set {
				base.Write(ExpenseDoc.ATTR_NOCHARGE, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public bool PaidByEmployee {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadBool(ExpenseDoc.ATTR_EMP);
			}
			set {
				base.Write(ExpenseDoc.ATTR_EMP, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public bool PersonalCar {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadBool(ExpenseDoc.ATTR_CAR);
			}
			set {
				base.Write(ExpenseDoc.ATTR_CAR, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public bool Prorated {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadBool(ExpenseDoc.ATTR_PRORATED);
			}
			set {
				base.Write(ExpenseDoc.ATTR_PRORATED, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public WorkTypeEnum WorkType {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				// Reads the stored text and maps it back to an enum through WorkTypeList; the
				// setter writes the list's text for the given enum.
				return WorkTypeList.GetEnumValue(base.ReadString(ExpenseDoc.ATTR_WORKTYPE));
			}
			set {
				base.Write(ExpenseDoc.ATTR_WORKTYPE, WorkTypeList.GetDbValue(value));
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string WorkTypeCode {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				// Returns the first two characters of the stored work-type text. Example: stored
				// text "TEX" gives "TE"; a one-character or empty text gives an empty string.
				string make = this.ReadString(ExpenseDoc.ATTR_WORKTYPE);
				if (make.Length > 1) {
					return make.Substring(0, 2);
				}
				return "";
			}
		}
		#endregion properties

		#region virtual && overridden methods
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		protected override XMLTag EleTag {
			get {
				return ExpenseDoc.TAG_NAME;
			}
		}

		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public void CopyFrom([Core.Sys.NotNull] ExpenseDoc source) {
			// A null source is ignored without error, despite the NotNull marker on the parameter.
			// Otherwise hours, amount, code, code description, miles and the four flags are copied
			// through the setters in that order.
			if (source != null) {
				this.Hours = source.Hours;
				this.Amount = source.Amount;
				this.Code = source.Code;
				this.CodeDesc = source.CodeDesc;
				this.Miles = source.Miles;
				this.PersonalCar = source.PersonalCar;
				this.PaidByEmployee = source.PaidByEmployee;
				this.NoCharge = source.NoCharge;
				this.Prorated = source.Prorated;
			}
		}
		#endregion


		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		private bool GetActivityDoc(out ActivityDoc actDoc) {
			// A scratch ActivityDoc is filled by GetParent called with 2 as its second argument.
			// The result is true only when that call succeeds and the element found carries the
			// ACTIVITY tag name; in any other case the caller returns its fallback value.
			actDoc = new ActivityDoc();
			bool empty = base.GetParent(actDoc, 2);
			return (empty && actDoc.DocTagName.Equals(XMLTagStrings.GetTagName(ActivityDoc.TAG_NAME)));
		}
	}
}
