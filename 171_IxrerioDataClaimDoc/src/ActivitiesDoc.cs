/*
 * Holds the activities of a claim as a container of ActivityDoc children. Add keeps them ordered
 * by completion date, and both Add and Remove stamp LastUpdated. Expense totals are produced on
 * demand by walking every activity and summing the totals its ExpensesDoc computes, so no total is
 * stored. SortByFinishDate reorders existing children in place. Explicit interface members expose
 * the same children and dates through the IActivitiesDoc contract, converting between XWDateTime
 * and DateTime.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// Define the activities tag/element within an XML ClaimPak XactDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = false)]
	public class ActivitiesDoc : XactDocContainer<ActivityDoc>, Jalterel.Core.Project.ClaimDoc.IActivitiesDoc
	{
		/// <summary>
		/// Builds a new list wrapper over this container on each access rather than holding one.
		/// </summary>
		System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.IActivityDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IActivityDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.IActivityDoc, ActivityDoc>(this); } }
		/// <summary>
		/// The new ActivityDoc is built with the parameterless constructor and is not appended
		/// here; adding it to the container is left to the caller.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.IActivityDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IActivityDoc>.CreateItem() { return new ActivityDoc(); }

		/// <summary>
		/// The getter returns the wrapped DateTime; the setter wraps the incoming DateTime in an
		/// XWDateTime saved with SaveFormat.DateTime.
		/// </summary>
		System.DateTime Jalterel.Core.Project.ClaimDoc.IActivitiesDoc.LastUpdated { get { return LastUpdated.DateTime; } set { LastUpdated = new XWDateTime(value, SaveFormat.DateTime); } }

		#region fields
		/// <summary/>                                                            
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ACTIVITIES");

		/// <summary/>                                                            
		internal static readonly XMLTag ATTR_UPDATED	 	= XMLTagStrings.GetTag("updated");
		#endregion fields

		#region constructors
		/// <summary>   </summary>                                                            
		public ActivitiesDoc() : base(ActivitiesDoc.TAG_NAME) {
		}

		// $BLOCK copy	
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>	Copy constructor.
		/// </summary>			
		public ActivitiesDoc(ActivitiesDoc peer) : base(peer) {
		}
		// $ENDBLOCK copy

		/////////////////////////////////////////////////////////////////////////////
		/// <summary>	Shadow constructor.  Doc is the parent of 'this' instance of this class.
		/// </summary>	
		public ActivitiesDoc(XactDoc parent) : base(parent, ActivitiesDoc.TAG_NAME) {
		}
		#endregion

		#region properites
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                 
		public XWDateTime LastUpdated {
			[SchemaMethod(SchemaType = Core.Sys.SchemaType.Element, TypeOfData = Core.Sys.TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
			get {
				return base.ReadDateTime(ActivitiesDoc.ATTR_UPDATED);
			}
			set {
				base.Write(ActivitiesDoc.ATTR_UPDATED, value);
			}
		}

		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public double TotalExpensesAmount {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				return this.GetTotalExpenseAmount();
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public double TotalExpenseHours {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				return this.GetTotalExpenseHours();
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public double TotalExpenseMiles {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				return this.GetTotalExpenseMiles();
			}
		}
		#endregion properties

		#region virtual && overridden methods
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		protected override XMLTag EleTag {
			get {
				return ActivitiesDoc.TAG_NAME;
			}
		}
		#endregion

		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public void Add(ActivityDoc childDoc) {
			// LastUpdated is set first, before any placement, on every path through Add.
			this.LastUpdated = new XWDateTime(true);
			XWDateTime completed = childDoc.GetCompleted();
			// An activity with no completion date goes straight to the end without scanning the
			// existing children.
			if (completed == null) {
				base.AppendChild(childDoc);
				return;
			}
			// One ActivityDoc serves as a reusable cursor that GetFirstChild and GetNextChild fill
			// with each child in turn.
			ActivityDoc currChildDoc = new ActivityDoc();
			// Scans from the first child and inserts before the first one whose completion date
			// equals or is later than the new one. Example: children completed on days 2, 5 and 9,
			// and a new activity on day 5. Day 2 is passed, day 5 matches, so the new activity
			// lands between 2 and the existing day-5 entry. A new day-12 activity matches nothing
			// and falls through to the append.
			if (base.GetFirstChild(currChildDoc)) {
				do {
					XWDateTime currChildCompleted = currChildDoc.GetCompleted();
					if (currChildCompleted == completed || currChildCompleted > completed) {
						base.AddChildBefore(currChildDoc, childDoc);
						return;
					} else {
						// keep going to next nodes to match dates (or end).
					}
				} while (base.GetNextChild(currChildDoc, currChildDoc));
			}
			// if we are this far, then append new child to sequence.
			base.AppendChild(childDoc);
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary/>
		public void Remove(ActivityDoc doc) {
			base.RemoveChild(doc);
			// Stamped after the removal, matching the stamp in Add.
			this.LastUpdated = new XWDateTime(true);
		}

		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		private double GetTotalExpenseAmount() {
			// Adds up each activity's Expenses.TotalAmount; the loop ends when GetNext leaves the
			// cursor null. Example: activities whose expenses total 120.5 and 30 give 150.5. The
			// hours and miles methods below use the same walk.
			ActivityDoc activityDoc = null;
			base.GetFirst(out activityDoc);

			double result = 0;
			while (activityDoc != null) {
				result = result + activityDoc.Expenses.TotalAmount;
				base.GetNext(ref activityDoc);
			}
			return result;
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		private double GetTotalExpenseHours() {
			ActivityDoc activityDoc = null;
			base.GetFirst(out activityDoc);

			double result = 0;
			while (activityDoc != null) {
				result = result + activityDoc.Expenses.TotalHours;
				base.GetNext(ref activityDoc);
			}
			return result;
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		private double GetTotalExpenseMiles() {
			ActivityDoc activityDoc = null;
			base.GetFirst(out activityDoc);

			double result = 0;
			while (activityDoc != null) {
				result = result + activityDoc.Expenses.TotalMiles;
				base.GetNext(ref activityDoc);
			}
			return result;
		}

		/// <summary/>
		public void SortByFinishDate() {
			// Bubble-style passes over the children. For each i from the last index down to 1,
			// adjacent pairs up to i are compared by Completed, and MoveToNext is called on the
			// earlier element when its date compares greater. Both dates are read fresh through
			// the indexer on every comparison, so each comparison sees the effect of earlier
			// moves. With fewer than two children the outer loop does not run.
			for (int i = Count-1; i > 0; --i) {
				for (int j=1; j<=i; ++j) {
					XWDateTime rowBackDate = this[j - 1].Completed;
					XWDateTime compareDate = this[j].Completed;
					if (rowBackDate.CompareTo(compareDate) > 0) {
						this[j-1].MoveToNext();
					}
				}
			}
		} 
	}
}
