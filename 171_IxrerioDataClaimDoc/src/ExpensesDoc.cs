/*
 * Collects the ExpenseDoc entries of one activity and computes amount, hours and miles totals on
 * demand by walking the children. Only expenses whose CompletedDate is not XWDateTime.MinValue are
 * counted. No total is cached, so each one reflects the current children. The explicit interface
 * members expose the children through a fresh list wrapper on each access and create new
 * ExpenseDoc items without adding them here.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
	/// <summary>
	/// ExpensesDoc is the collection of expenses for a particular activity.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = false)]       
	public class ExpensesDoc : XactDocContainer<ExpenseDoc>, Jalterel.Core.Project.ClaimDoc.IExpensesDoc
	{
		System.Collections.Generic.IList<Jalterel.Core.Project.ClaimDoc.IExpenseDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IExpenseDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.ClaimDoc.IExpenseDoc, ExpenseDoc>(this); } }
		Jalterel.Core.Project.ClaimDoc.IExpenseDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.ClaimDoc.IExpenseDoc>.CreateItem() { return new ExpenseDoc(); }

		/// <summary>
		/// Element name used by the parameterless and shadow constructors and by EleTag.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EXPENSES");

		/// <summary/>                                                            
		public ExpensesDoc() : base(ExpensesDoc.TAG_NAME) {
		}

		// $BLOCK copy	
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>	Copy constructor.  
		/// </summary>			
		public ExpensesDoc(ExpensesDoc peer) : base(peer) {
		}
		// $ENDBLOCK copy

		/////////////////////////////////////////////////////////////////////////////
		/// <summary>	Shadow constructor.  Doc is the parent of 'this' instance of this class.
		/// </summary>	
		public ExpensesDoc(XactDoc parent) : base(parent, ExpensesDoc.TAG_NAME) {
		}

		#region properties
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public double TotalAmount {
			// Recomputed on every read; ActivitiesDoc adds this value across its activities for
			// its own amount total.
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				return this.GetTotalAmount();
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public double TotalHours {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				return this.GetTotalHours();
			}
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		public double TotalMiles {
			[SchemaMethod(ExcludeFromSchema = true)]
			get {
				return this.GetTotalMiles();
			}
		}

		#endregion properties

		#region virtual && overridden methods
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		protected override XMLTag EleTag {
			get {
				return ExpensesDoc.TAG_NAME;
			}
		}

		#endregion

		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
		private double GetTotalAmount() {
			// The cursor starts at the first child and GetNext advances it until it is null, which
			// ends the loop.
			ExpenseDoc oDoc = null;
			base.GetFirst(out oDoc);

			double result = 0;
			while (oDoc != null) {
				// Only expenses whose CompletedDate differs from XWDateTime.MinValue are summed.
				// Example: amounts 100 and 40.5 under an activity with a finish date give 140.5;
				// an entry whose CompletedDate equals MinValue adds nothing.
				if (oDoc.CompletedDate != XWDateTime.MinValue) {
					result = result + oDoc.Amount;
				}
				base.GetNext(ref oDoc);
			}
			return result;
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		private double GetTotalHours() {
			ExpenseDoc oDoc = null;
			base.GetFirst(out oDoc);

			double result = 0;
			while (oDoc != null) {
				if (oDoc.CompletedDate != XWDateTime.MinValue) {
					// Hours are stored as decimal and converted to double before adding; miles are
					// handled the same way in the next method.
					result = result + Convert.ToDouble(oDoc.Hours);
				}
				base.GetNext(ref oDoc);
			}
			return result;
		}
		/////////////////////////////////////////////////////////////////////////////
		/// <summary>   </summary>                                                            
		private double GetTotalMiles() {
			ExpenseDoc oDoc = null;
			base.GetFirst(out oDoc);

			double result = 0;
			while (oDoc != null) {
				if (oDoc.CompletedDate != XWDateTime.MinValue) {
					result = result + Convert.ToDouble(oDoc.Miles);
				}
				base.GetNext(ref oDoc);
			}
			return result;
		}
	}
}
