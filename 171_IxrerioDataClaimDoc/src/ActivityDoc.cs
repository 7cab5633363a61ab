/*
 * Represents one activity element. Most properties read and write named values on the element
 * through the base class. EstCode, Insured and ProfileCode live only in private fields and are
 * excluded from the schema. The child ExpensesDoc is created lazily on first access with this
 * activity as its parent, and DestroySubElements drops it again. Setting LastUpdated also pushes
 * the same value to a containing ActivitiesDoc when one is found. GetCompleted exposes the finish
 * date that ActivitiesDoc uses to place activities, and explicit interface members convert the
 * XWDateTime properties to and from DateTime.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Defines the Activity XML document that lives inside a ContextualXactDoc (usually
	///	a ClaimPakXact) 
	/// </summary>
	public class ActivityDoc : XactDocContained, Jalterel.Core.Project.ClaimDoc.IActivityDoc
	{
		/// <summary>
		/// Interface setters wrap the incoming DateTime with SaveFormat.DateTime; the Expenses
		/// member hands back the same lazily created child as the class property.
		/// </summary>
		System.DateTime Jalterel.Core.Project.ClaimDoc.IActivityDoc.Completed { get { return Completed.DateTime; } set { Completed = new XWDateTime(value, SaveFormat.DateTime); } }
		System.DateTime Jalterel.Core.Project.ClaimDoc.IActivityDoc.Due { get { return Due.DateTime; } set { Due = new XWDateTime(value, SaveFormat.DateTime); } }
		Jalterel.Core.Project.ClaimDoc.IExpensesDoc Jalterel.Core.Project.ClaimDoc.IActivityDoc.Expenses { get { return Expenses; } }
		System.DateTime Jalterel.Core.Project.ClaimDoc.IActivityDoc.LastUpdated { get { return LastUpdated.DateTime; } set { LastUpdated = new XWDateTime(value, SaveFormat.DateTime); } }

		#region members
		/// <summary/>                                                            
		internal static readonly XMLTag TAG_NAME   = XMLTagStrings.GetTag("ACTIVITY");

		/// <summary>
		/// Keys for stored values. Due is stored under the "start" key and Completed under the
		/// "finish" key, so searching by property name will not find them.
		/// </summary>
		internal static readonly XMLTag ATTR_ACT	= XMLTagStrings.GetTag("activity");
		internal static readonly XMLTag ATTR_DESC   = XMLTagStrings.GetTag("desc");
		internal static readonly XMLTag ATTR_FINISH = XMLTagStrings.GetTag("finish");
		internal static readonly XMLTag ATTR_LONGDESC = XMLTagStrings.GetTag("longDesc");
		internal static readonly XMLTag ATTR_PROC   = XMLTagStrings.GetTag("process");
		internal static readonly XMLTag ATTR_START  = XMLTagStrings.GetTag("start");
		internal static readonly XMLTag ATTR_UPDATED  = XMLTagStrings.GetTag("updated");
		internal static readonly XMLTag ATTR_ACTION_ITEM	= XMLTagStrings.GetTag("actionItem");
		internal static readonly XMLTag ATTR_UPDATED_BY_XN_ADDR = XMLTagStrings.GetTag("updatedByXnAddress");

		/// <summary>
		/// The three string fields live only in this object; their setters write nothing to the
		/// element. _expensesDoc caches the child wrapper.
		/// </summary>
		private string		_estCode;
		private string		_insured;
		private ExpensesDoc	_expensesDoc;
		private string _profileCode;

		#endregion members

		#region constructors
		/// <summary/>                                                            
		public ActivityDoc() : base(ActivityDoc.TAG_NAME) {
		}

		// $BLOCK copy	
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>	Copy constructor.
		/// </summary>			
		public ActivityDoc(ActivityDoc peer) : base(peer) {
		}
		// $ENDBLOCK copy

		#endregion constructors

		/////////////////////////////////////////////////////////////////////////////	
		/// <summary>   </summary>                                                            
		protected override void DestroySubElements() {
			// Dropping the cached wrapper means the next Expenses access builds a fresh one
			// against this element.
			_expensesDoc = null;
		}

		#region properties

		/// <summary>   </summary>                                                            
		public string Activity {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ActivityDoc.ATTR_ACT);
			}
			set {
				base.Write(ActivityDoc.ATTR_ACT, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string Description {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ActivityDoc.ATTR_DESC);
			}
			set {
				base.Write(ActivityDoc.ATTR_DESC, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                                                                                    	
		public ExpensesDoc Expenses {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, Recurrance = Core.Sys.Recurrance.ZeroToMany, RequiresReview = true)]
			get {
				// Created on first use with this activity as parent, and the same instance is
				// returned until DestroySubElements clears it.
				if (_expensesDoc == null) {
					_expensesDoc = new ExpensesDoc(this);
				}
				return _expensesDoc;
			}
			set {
				// Goes through the getter, creating the child if needed, and passes value to its
				// Assign; the cached reference in _expensesDoc is kept rather than replaced.
				this.Expenses.Assign(value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string EstCode {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				return _estCode;
			}
			set {
				_estCode = value;
			}
		}
		/// <summary>   </summary>                                                            
		public string ProfileCode
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return this._profileCode;
			}
			set
			{
				this._profileCode = value;
			}
		}
		/// <summary>   </summary>                                                            
		public XWDateTime Completed {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				// ActivitiesDoc.Add and SortByFinishDate order activities by this value, and
				// ExpenseDoc.CompletedDate returns it for expenses under this activity.
				return base.ReadDateTime(ActivityDoc.ATTR_FINISH);
			}
			set {
				base.Write(ActivityDoc.ATTR_FINISH, value);
			}
		}
		/// <summary>   </summary>                                                            
		public string Insured {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				return _insured;
			}
			set {
				_insured = value;
			}
		}
		/// <summary>   </summary>                                                            
		public XWDateTime LastUpdated {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadDateTime(ActivityDoc.ATTR_UPDATED);
			}
			set {
				base.Write(ActivityDoc.ATTR_UPDATED, value);
				// After writing its own value, the setter probes for a containing ActivitiesDoc
				// using a scratch instance filled by GetParent. When a container is found, it
				// receives the same timestamp; with no container, only this element is written.
				ActivitiesDoc activitiesDoc = new ActivitiesDoc();
				if (base.GetParent(activitiesDoc)) {
					activitiesDoc.LastUpdated = value;
				}
			}
		}
		/// <summary>   </summary>                                                            
		public string LongDescription
		{
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.ZeroToMany, RequiresReview = true)]
			get
			{
				// The long description goes through the editor-text read and write pair rather
				// than ReadString and Write. Its schema entry is zero-to-many rather than
				// optional.
				return base.ReadEditorText(ActivityDoc.ATTR_LONGDESC);
			}
			set
			{
				base.WriteEditorText(ActivityDoc.ATTR_LONGDESC, value);
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public string Process {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadString(ActivityDoc.ATTR_PROC);
			}
			set {
				base.Write(ActivityDoc.ATTR_PROC, value);
			}
		}
		/// <summary>   </summary>                                                            
		public XWDateTime Due {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadDateTime(ActivityDoc.ATTR_START);
			}
			set {
				base.Write(ActivityDoc.ATTR_START, value);
			}
		}
		/// <summary/>
		public bool ActionItem
		{
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return base.ReadBool(ActivityDoc.ATTR_ACTION_ITEM);
			}
			set
			{
				base.Write(ActivityDoc.ATTR_ACTION_ITEM, value);
			}
		}
		/// <summary/>
		public string UpdatedByXnAddress
		{
			[SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return base.ReadString(ActivityDoc.ATTR_UPDATED_BY_XN_ADDR);
			}
			set
			{
				base.Write(ActivityDoc.ATTR_UPDATED_BY_XN_ADDR, value);
			}
		}
		#endregion properties

		#region virtual & override methods

		/// <summary/>
		protected override XMLTag EleTag
		{
			get
			{
				return ActivityDoc.TAG_NAME;
			}
		}

		#endregion

		/// <summary>   </summary>                                                            
		public XWDateTime GetCompleted() {
			// Plain accessor over Completed that ActivitiesDoc.Add calls on the new child and on
			// each existing child it passes.
			return this.Completed;
		}
	}
}
