/*
 * Builds the set of category selection lists shown in one dialog and keeps the dialog's result and
 * title. The constructor copies the params, works out the starting list index and whether editing
 * price lists is allowed, then calls CreateSmartLists, which uses the params to choose among the
 * price-list category, all-items, component and MIL lists. Each list gets a model with flags from
 * GetFlags and a presenter whose CloseForm is routed to CloseForm, which stores the result and
 * raises Close. SelectionChanged rebuilds the title from the active list's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.Data;

using PriceList = Ixrerio.Busi.PL.PriceList;
using Core.Busi.SmartObjects;
using static Core.MP.Model.SmartListModel;

namespace Ixrerio.MP.Proj.Model.CategorySL
{
	public class CategorySLModel : MultiSmartListModel
	{
		protected bool _fromPriceListModule;
		protected CategorySLParams _params;
		protected bool _priceListExists;
		protected IXm8State _xm8State;
		private string _defaultKey = string.Empty;
		private bool _allowAddingToPL;
		private bool _hasItems;
		private bool _hasComponents;
		/// <summary>
		/// CreateCategoryModel sets this to the price-list or estimate categories name. It is
		/// static, so all instances share it, and SetTitle compares against the latest value
		/// stored.
		/// </summary>
		internal static string PL_CAT_SL = string.Empty;
		public static int PL_CAT_SL_INDEX = 0;
		public static int ALL_PL_SL_INDEX = 1;
		public static int MIL_SL_INDEX = 2;
		public static int CMP_SL_INDEX = 3;
		internal string ALL_PL_SL = RS.EWD2_ALL_PL_SL;
		internal string CMP_SL = RS.EWD2_GRID_LIST_COMP;
		internal string MIL_SL = RS.XACTCONTENTS;

		public CategorySLModel(IXm8State xm8State, CategorySLParams slParams,
			bool fromPL, int selectedSmartListIndex)
		{
			// Stays Cancel unless a presenter reports a result through CloseForm, so a dialog
			// closed any other way reads as cancelled.
			DialogResult = Core.MP.Model.Result.Cancel;
			_xm8State = xm8State;
			_params = slParams;
			_fromPriceListModule = fromPL;
			_defaultKey = _xm8State.Translator.CatCodeToDisplay(_params._defPos);
			// Zero or a negative index selects the price-list category list: -1 gives 0, and 2
			// keeps 2.
			this.SelectedSmartListIndex = selectedSmartListIndex > 0 ? selectedSmartListIndex : CategorySLModel.PL_CAT_SL_INDEX;
			if (_params._pl != null)
				_priceListExists = true;

			// Outside the price list module, the labor efficiencies type is copied from the
			// estimate data and the right to edit price lists is checked. From the module,
			// _allowAddingToPL stays false, so GetFlags makes every list read-only.
			if (fromPL == false)
			{
				this._params._laborEfficienciesType = this._params._EDPL.ED.LaborEfficienciesType;
				_allowAddingToPL = this._xm8State.IsAvailable(AvailableEnum.EditPriceLists);
			}

			// Must run last, because GetFlags, called while each list is built, reads
			// _allowAddingToPL and the params set above.
			CreateSmartLists();
		}

		public CategorySLParams SLParams { get { return _params; } }

		public Result DialogResult { get; private set; }

		private string _title;
			internal string Title
		{
			get { return _title; }

			set
			{
				_title = value;
				OnChange("Title");
			}
		}

		public IXm8State Xm8State { get { return _xm8State; } }

		# region "SmartPresenters ===================="
			private Presenter.CategorySL.PLCatPresenter _plCatPresenter;
		internal Presenter.CategorySL.PLCatPresenter PLCatPresenter
		{
			get { return this._plCatPresenter;}
		}

		private Presenter.CategorySL.SelPresenter _selPresenter;
		internal Presenter.CategorySL.SelPresenter SelPresenter
		{
			get { return this._selPresenter;}
		}

		private Presenter.CategorySL.CmpPresenter _cmpPresenter;
		internal Presenter.CategorySL.CmpPresenter CmpPresenter
		{
			get { return this._cmpPresenter; }
		}

		private Presenter.CategorySL.MILPresenter _milPresenter;
		internal Presenter.CategorySL.MILPresenter MILPresenter
		{
			get { return this._milPresenter; }
		}
		# endregion

		/// <summary>
		/// Multi-select follows _allowMultipleItemSelection for the all-items and component lists
		/// and _allowMultipleCatSelection for the category list. The all-items and component lists
		/// are always read-only, and every list is read-only when adding to price lists isn't
		/// allowed or the params are read-only. Example: the category list with multiple categories
		/// allowed, adding allowed and not read-only gets SL_OK_MULTIPLE alone.
		/// </summary>
		protected virtual SLFlags GetFlags(SmartListIDEnum id)
		{
			SLFlags viewStyle = SLFlags.SL_NONE; // BackgroundInColOrder: 196's SLFlags has no such flag and nothing reads it

			if (_params._fromReadOnlyEst)
				viewStyle |= SLFlags.SL_NONE; // ForEstimate: no such flag in 196, nothing reads it

			if (((id == SmartListIDEnum.XM8CategoryAllID || id == SmartListIDEnum.XM8CategoryAllCmpID) && _params._allowMultipleItemSelection)
				|| (id == SmartListIDEnum.XM8CategoryID && _params._allowMultipleCatSelection))
				viewStyle |= SLFlags.SL_OK_MULTIPLE;

			if (!_allowAddingToPL || _params._isReadOnly || id == SmartListIDEnum.XM8CategoryAllID || id == SmartListIDEnum.XM8CategoryAllCmpID)
				viewStyle |= SLFlags.SL_READ_ONLY;

			if (this._params._filter != LabelFilters.All)
				viewStyle |= SLFlags.SL_NONE; // FilterDisplay: no such flag in 196, nothing reads it
			return viewStyle;
		}

		internal event Action<string> PropertyChanged;
		internal event EventHandler Close;

		private void OnChange(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(propName);
		}

		private void CreateCategoryModel(string slName)
		{
			PL_CAT_SL = slName;
			bool isDefaultSL = this.SelectedSmartListIndex == CategorySLModel.PL_CAT_SL_INDEX;

			// The default category key is passed as a one-row, one-key selection, or as null when
			// _defPos translated to nothing.
			PLCatModel plCatModel = new PLCatModel(_xm8State, _params, PL_CAT_SL,
				GetFlags(SmartListIDEnum.XM8CategoryID),
				(string.IsNullOrEmpty(_defaultKey)) ? null : new List<object[]>() { new object[] { _defaultKey } },
				_allowAddingToPL, _fromPriceListModule, isDefaultSL);
			_plCatPresenter = new PLCatPresenter(plCatModel);
			_plCatPresenter.CloseForm += new CategorySLModel.CloseFormDelegate(CloseForm);
		}

		private void CreateALLPLView()
		{
			bool isDefaultSL = this.SelectedSmartListIndex == CategorySLModel.ALL_PL_SL_INDEX;
			SelModel selModel = new SelModel(_xm8State, _params, ALL_PL_SL, GetFlags(SmartListIDEnum.XM8CategoryAllID), isDefaultSL);
			_selPresenter = new SelPresenter(selModel);
			_selPresenter.CloseForm += new CategorySLModel.CloseFormDelegate(CloseForm);
		}

		private void CreateCMPView()
		{
			bool isDefaultSL = this.SelectedSmartListIndex == CategorySLModel.CMP_SL_INDEX;
			CmpModel cmpModel = new CmpModel(_xm8State, _params, CMP_SL, GetFlags(SmartListIDEnum.XM8CategoryAllCmpID), isDefaultSL);
			_cmpPresenter = new CmpPresenter(cmpModel);
			_cmpPresenter.CloseForm += new CategorySLModel.CloseFormDelegate(CloseForm);
		}

		private void CreateMILView()
		{
			_params._allowMultipleCatSelection = false;
			bool isDefaultSL = this.SelectedSmartListIndex == CategorySLModel.MIL_SL_INDEX;
			MILModel mILModel = new MILModel(_xm8State, _params, MIL_SL, GetFlags(SmartListIDEnum.MILDepartment), false, isDefaultSL);
			_milPresenter = new MILPresenter(mILModel);
			_milPresenter.CloseForm += new CategorySLModel.CloseFormDelegate(CloseForm);
		}

		public delegate void CloseFormDelegate(Result dialogResult);
		/// <summary>
		/// Every presenter's CloseForm lands here; the result is stored before Close fires so
		/// handlers can read DialogResult.
		/// </summary>
		private void CloseForm(Result dialogResult)
		{
			this.DialogResult = dialogResult;
			if (this.Close != null)
				this.Close(this, EventArgs.Empty);
		}

		/// <summary>
		/// MIL-only skips the price-list lists entirely. When a price list is in use, the category
		/// list is always built, the all-items list only when no label filter is set, and the
		/// component list only for TAM estimate data. Without a price list, a read-only estimate
		/// category list is built instead. Example: a price list present, filter All, IsTAM true
		/// and _noMIL false builds all four lists.
		/// </summary>
		private void CreateSmartLists()
		{
			if (!_params._milOnly)
			{
				if (_params._usePl && _priceListExists)
				{
					CreateCategoryModel(RS.EWD2_PL_CATS);

					if (_params._filter == LabelFilters.All)
					{
						CreateALLPLView();
						this._hasItems = true;
					}

					if (_params._EDPL.ED.IsTAM)  // Cat sheets with Usr filter only show MIL. LabelFilters has no Usr (all 32 bits taken) and nothing in this tree sets one, so the "!= Usr" test (always true here) is left out
					{
						CreateCMPView();
						this._hasComponents = true;
					}
				}
				else
				{
					_params._isReadOnly = true;  // for estimate cats
					CreateCategoryModel(RS.EWD2_EST_CATS);
				}
			}

			// With no MIL list built, nothing can return a MIL selection, so _selIsMIL is cleared.
			if (_params._noMIL == false)
				CreateMILView();
			else
				_params._selIsMIL = false;

		}

		/// <summary>
		/// The title is the list's name, and the MIL list, or any unmatched name, gets the XC
		/// categories title instead. Outside the price list module, the price list name is appended
		/// when the list has price-list content; otherwise the estimate categories title is used.
		/// </summary>
		private void SetTitle(string slName)
		{
			string title = string.Empty;
			if (slName == PL_CAT_SL)
			{
				title = PL_CAT_SL;
			}
			else if (slName == ALL_PL_SL)
			{
				title = ALL_PL_SL;
			}
			else if (slName == CMP_SL)
			{
				title = CMP_SL;
			}
			else
			{
				Title = RS.EWD2_CAT_XC;
				return;
			}

			if (!_fromPriceListModule)
			{
				// _hasItems and _hasComponents are set only where _pl is non-null, so they guard
				// the PLDoc access below. Example: a category list under a label filter leaves
				// _hasItems false and shows the estimate categories title.
				if (((slName == PL_CAT_SL || slName == ALL_PL_SL) && _hasItems == true)
					|| (slName == CMP_SL) && _hasComponents == true)
				{
					title += string.Format(" ({0})", _params._pl.PLDoc.PLInfo.Name);
				}
				else
				{
					// There is an Estimate, but no PL, so it says Categories.
					title = RS.EWD2_EST_CAT_SL;
				}
			}

			Title = title;
		}

		public override void SelectionChanged(string slName)
		{
			SetTitle(slName);
		}
	}
}
