/*
 * Carries the inputs and outputs of the category selection dialog as public fields. One instance
 * is passed by reference to CategorySLModel and to every list model it builds, so a change made by
 * one model is seen by the others. _usePl and _hasNoneItem start true.
 */
using System.Collections.Generic;

using Core.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Transfer;



namespace Ixrerio.MP.Proj.Model.CategorySL
{
	public class CategorySLParams
	{

		public string _defPos;
		public EDPL _EDPL;
		public PriceList _pl;
		public bool _usePl = true;
		public bool _fromReadOnlyEst;
		public bool _allowPLModifications;
		public bool _allowMultipleItemSelection;
		public bool _allowMultipleCatSelection;
		public bool _isPricingCatalog;
		public bool _hasNoneItem = true;
		public bool _keepMarks = false;
		public bool _milOnly;
		public bool _noMIL;
		public bool _selIsMIL;
		private List<CategoryResult> _catResults;
		public TransferContainerDoc _tr = null;
		public CategoryDoc _milCat = null;
		public List<string> _markedCats;
		public bool _isReadOnly;
		public bool _isLocalCopy;
		public LaborEfficienciesType _laborEfficienciesType;
		public int _grpID;
		public LabelFilters _filter;
		public bool _hideUSR;

		/// <summary>
		/// Created on first read, so callers never get null and can Clear or Add directly.
		/// </summary>
		[Core.Sys.NotNull]
		public List<CategoryResult> CatResults
		{
			get
			{
				if (_catResults == null)
					_catResults = new List<CategoryResult>();

				return _catResults;
			}
		}
	}

	public class CategoryResult
	{
		public string CatResult;
		public string SelResult;
		public string CatDesc;
		public string DivResult;
		public string CmpResult;
	}
}
