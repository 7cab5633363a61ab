/*
 * Holds the callbacks that price-list controls use to reach their host screen. Through them a
 * control can navigate, post status text, refresh or rename nodes, delete item nodes, switch
 * category and change focus. They also get and set shared options such as kept prices, search
 * criteria and results, paste-duplicate handling, labor efficiencies and read-only mode. Each
 * field is a public delegate slot that starts null until something assigns it, and invoking a null
 * slot throws NullReferenceException.
 */
namespace Ixrerio.UI.PLControls
{
	public class PLDelegates {
		public NavDelegate Navigate;
		public StatMsgDelegate StatusMsg;
		public RefreshDelegate RefreshNodes;
		public SetCurrNodeNameDelegate SetCurrNodeName;
		public ChgCurrPathDelegate ChgCurrPath;
		public ChgPLNameDelegate ChgPLName;
		public EndNameChangesDelegate EndNameChanges;
		public DelItmNodeDelegate DelItmNode;
		public SetKeepPricesDelegate SetKeepPrices;
		public GetKeepPricesDelegate GetKeepPrices;
		public SetSearchCriteriaDelegate SetSearchCriteria;
		public GetSearchCriteriaDelegate GetSearchCriteria;
		public SetSearchResultsDelegate SetSearchResults;
		public GetSearchResultsDelegate GetSearchResults;
        public SetPasteDuplicatesDelegate SetPasteDuplicates;
        public GetPasteDuplicatesDelegate GetPasteDuplicates;
		public IsUndoingDelegate IsUndoing;
		public SetReadOnlyDelegate SetReadOnly;
		public GetLaborEfficienciesDelegate GetLaborEfficiencies;
		public SetLaborEfficienciesDelegate SetLaborEfficiencies;
		public SetFocusPLScreenDelegate SetFocusPLScreen;
		public GetGridSearchFormDelegate GetGridSearchForm;
		public ChangeCatDelegate ChangeCat;

		/// <summary>
		/// MemberwiseClone makes a shallow copy, so the copy starts out invoking the same targets.
		/// Delegates are immutable, so assigning a field on the copy later leaves the original's
		/// field as it was, and the reverse also holds.
		/// </summary>
		public PLDelegates GetCopy () {
			return (PLDelegates) this.MemberwiseClone ();
		}

		public delegate void NavDelegate (PLPath plPath);
		public delegate void StatMsgDelegate (string msg);
		public delegate void RefreshDelegate (RefNodes refresh);
		public delegate void SetCurrNodeNameDelegate (string name, string text);
		public delegate void ChgCurrPathDelegate (PLPath path);
		public delegate void ChgPLNameDelegate (string name);
		public delegate void EndNameChangesDelegate ();
		public delegate bool DelItmNodeDelegate (string[] hdrChain, string name);
		public delegate void SetKeepPricesDelegate (KeepUnitPrices keepPrices);
		public delegate KeepUnitPrices GetKeepPricesDelegate ();
		public delegate void SetSearchCriteriaDelegate (SearchCriteria searchCriteria);
		public delegate SearchCriteria GetSearchCriteriaDelegate ();
		public delegate void SetSearchResultsDelegate (Busi.PLData.SearchResults searchResults);
		public delegate Busi.PLData.SearchResults GetSearchResultsDelegate ();
        public delegate void SetPasteDuplicatesDelegate(PasteDuplicates pasteDuplicates);
        public delegate PasteDuplicates GetPasteDuplicatesDelegate();
		/// <summary>
		/// The bool result and the redo out parameter come back from the same call, so the callee
		/// fills in both at once.
		/// </summary>
		public delegate bool IsUndoingDelegate (out bool redo);
		public delegate void SetReadOnlyDelegate ();
		public delegate Data.LaborEfficienciesType GetLaborEfficienciesDelegate ();
		public delegate void SetLaborEfficienciesDelegate (Data.LaborEfficienciesType type);
		public delegate void SetFocusPLScreenDelegate ();
		public delegate Core.UI.Extended.GridSearch GetGridSearchFormDelegate ();
        /// <summary>
        /// Passes both the old and new category in two forms: the plain pair and the pair prefixed
        /// with "real".
        /// </summary>
        public delegate void ChangeCatDelegate(string oldCat, string newCat, string realOldCat, string realNewCat);
	}
}
