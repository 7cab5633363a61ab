/*
 * Edits one category of a price list: getters read its document, and each setter changes a field
 * only when the new value differs. Each change sits between the inherited PreChange and PostChange
 * calls, with PostChange given the field's name. GetNext walks the parent price list's category
 * collection, making a fresh context for each category on the same price list, parent and undo
 * list. SetFromView either replaces the whole document in one Assign or replays every field
 * through its setter and collects the results. DeleteCurrent snapshots the category into the undo
 * list before removing it.
 */
using Core.Sys;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using PriceListImp = Ixrerio.Busi.PL.PriceList;

namespace Ixrerio.Busi.PLData
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class Cat_Context : BaseContext
	{
		/// <summary>
		/// The view being edited; every getter and setter reaches the category document through its
		/// _doc.
		/// </summary>
		[NotNull] private CatDocView _view;
		/// <summary>
		/// Its view's price list document holds the category collection used for sibling counting
		/// and for GetNext.
		/// </summary>
		private PL_Context _parent;
		
		internal Cat_Context([NotNull]PriceListImp pl, [NotNull]CatDocView view, PL_Context parent, UndoList undoList) : base(pl, PLDataType.Cat, undoList)
		{
			_view = view;
			_parent = parent;
		}

		public override DocView GetView()
		{
			return _view;
		}

		public override DocView CloneView(bool deepCopy)
		{
			return new CatDocView(_view, deepCopy);
		}

		public override int GetSiblingCount()
		{
			// This counts every category in the parent price list, not only the ones after this
			// one.
			return ((PlDocView)_parent.GetView())._pl.PLDoc.Categories.Count;
		}

		public override BaseContext GetParent()
		{
			return _parent;
		}

		//This function will return next instance of category objects. It will
		// return null if there is no next category obj.
		public override BaseContext GetNext(out ContextResult result, ProgressInfo progInfo)
		{
			result = null;

			CategoryDoc doc;

			//Get the next category that comes after the current one
			if (((PlDocView)_parent.GetView())._pl.PLDoc.Categories.GetNext(_view._doc, out doc)) {
				//If success, return a new Context of this category
				_currentSibling++;
				// progInfo is optional; when given, it gets the new sibling index and -1 as its
				// second argument.
				if (progInfo != null)
					progInfo(_currentSibling, -1);
				// The new context shares this context's undo list, so edits through either one go
				// into the same undo history.
				return new Cat_Context(_pl, new CatDocView(doc), _parent, _undoList);
			} else 
				//Else return null
				return null;
		
		}


		public override bool DeleteCurrent()
		{
			// A deep copy of the view is stored before removal, so the undo entry holds the
			// category as it was; After is then called with null.
			_undoList.Before(GetDataPath(), new CatDocView(_view, true));
			((PlDocView)_parent.GetView())._pl.RemoveCategory(_view._doc);
			_undoList.After(null);

			return true;
		}

		internal ContextResult[] SetFromView([NotNull] CatDocView view)
		{
			// A deep-copy view replaces the document through a single Assign, with no per-field
			// PreChange or PostChange and no duplicate-code check.
			if (view.DeepCopy) {
				_view._doc.Assign(view._doc);
			} else {
				int count = 0;
				// Eight slots match the eight setter calls below, since each if/else pair makes
				// only one of its two calls.
				ContextResult[] results = new ContextResult[8];

				AddResult(results, ref count, SetCat(view._doc.Code));
				AddResult(results, ref count, SetDesc(view._doc.Desc));
				AddResult(results, ref count, SetLabDist(view._doc.LabDistPercent));
				AddResult(results, ref count, SetMatDist(view._doc.MatDistPercent));
				AddResult(results, ref count, SetEquDist(view._doc.EquDistPercent));
				// When the source uses the default, the default flag is restored instead of
				// copying the source's current Taxable value as an explicit setting.
				if (view._doc.TaxableIsDefault)
					AddResult(results, ref count, SetTaxableIsDefault(true));
				else
					AddResult(results, ref count, SetTaxable(view._doc.Taxable));
				if (view._doc.OPableIsDefault)
					AddResult(results, ref count, SetOPableIsDefault(true));
				else
					AddResult(results, ref count, SetOPable(view._doc.OPable));
				AddResult(results, ref count, SetShowPrefix(view._doc.ShowPrefix));

				// Results are returned only when count grew; otherwise the method falls through to
				// null.
				if (count > 0) return results;
			}
			return null;
		}

		public string Cat { get { return _view._doc.Code; } }

		public ContextResult SetCat(string cat)
		{
			ContextResult result = null;

			// Setting the same code again skips the rename, so it can never raise a duplicate
			// error.
			if (_view._doc.Code != cat)
			{
				PreChange();
				try
				{
					_pl.SetCategoryCode(_view._doc, cat);
				}
				catch (DuplicateException de)
				{
					// A duplicate code becomes an Error result naming the data type and the code,
					// instead of an exception reaching the caller.
					result = new ContextResult(ContextResult.Severity.Error, 
						ContextResult.ErrorNumber.Duplicate, 
						RS.PLD_ALREADY_EXISTS(GetDataTypeDisplayText(false), cat), de );
				}
				// PostChange runs even after a duplicate error, so every PreChange has its
				// matching PostChange.
				PostChange("Cat");
			}

			return result;
		}

		public string Desc { get { return _view._doc.Desc; } }

		public ContextResult SetDesc([NotNull] string desc)
		{
			if (_view._doc.Desc != desc)
			{
				PreChange();
				_view._doc.Desc = desc;
				PostChange("Desc");
			}
			return null;
		}
		
		public int LabDist { get { return _view._doc.LabDistPercent; } }

		public ContextResult SetLabDist(int labDist)
		{
			if (_view._doc.LabDistPercent != labDist)
			{
				PreChange();
				// The distribution percents are written through the price list, not set on the
				// document the way Desc is.
				_pl.SetCategoryLabDistPercent(_view._doc, labDist);
				PostChange("LabDist");
			}
			return null;
		}

		public int MatDist { get { return _view._doc.MatDistPercent; } }

		public ContextResult SetMatDist(int matDist)
		{
			if (_view._doc.MatDistPercent != matDist)
			{
				PreChange();
				_pl.SetCategoryMatDistPercent(_view._doc, matDist);
				PostChange("MatDist");
			}
			return null;
		}
		
		public int EquDist { get { return _view._doc.EquDistPercent; } }

		public ContextResult SetEquDist(int equDist)
		{
			if (_view._doc.EquDistPercent != equDist)
			{
				PreChange();
				_pl.SetCategoryEquDistPercent(_view._doc, equDist);
				PostChange("EquDist");
			}
			return null;
		}

		public bool TaxableIsDefault { get { return _view._doc.TaxableIsDefault; } }

		public ContextResult SetTaxableIsDefault(bool taxableIsDefault)
		{
			if (_view._doc.TaxableIsDefault != taxableIsDefault)
			{
				PreChange();
				_view._doc.SetTaxableToDefault();
				PostChange("TaxableIsDefault");
			}
			return null;
		}

		public bool TaxableDefault { get { return _view._doc.TaxableDefault; } }

		public bool Taxable { get { return _view._doc.Taxable; } }

		public ContextResult SetTaxable(bool taxable)
		{
			// A write also goes ahead when the document still uses the default, even if the value
			// is equal, so an explicit value gets recorded.
			if (_view._doc.Taxable != taxable || _view._doc.TaxableIsDefault)
			{
				PreChange();
				_view._doc.Taxable = taxable;
				PostChange("Taxable");
			}
			return null;
		}

		public bool OPableIsDefault { get { return _view._doc.OPableIsDefault; } }

		public ContextResult SetOPableIsDefault(bool oPableIsDefault)
		{
			if (_view._doc.OPableIsDefault != oPableIsDefault)
			{
				PreChange();
				_view._doc.SetOPableToDefault();
				PostChange("OPableIsDefault");
			}
			return null;
		}

		public bool OPableDefault { get { return _view._doc.OPableDefault; } }

		public bool OPable { get { return _view._doc.OPable; } }

		public ContextResult SetOPable(bool oPable)
		{
			// As with Taxable, a value equal to the current one is still written while OPable uses
			// its default.
			if (_view._doc.OPable != oPable || _view._doc.OPableIsDefault)
			{
				PreChange();
				_view._doc.OPable = oPable;
				PostChange("OPable");
			}
			return null;
		}

		public bool ShowPrefix { get { return _view._doc.ShowPrefix; } }

		public ContextResult SetShowPrefix(bool showPrefix)
		{
			if (_view._doc.ShowPrefix != showPrefix)
			{
				PreChange();
				_view._doc.ShowPrefix = showPrefix;
				PostChange("ShowPrefix");
			}
			return null;
		}
	}
}
