/*
 * Contexts for the labor, material and equipment components of a price list, sharing one base for
 * code, description and taxable handling. Plain fields are written at once between PreChange and
 * PostChange. Cost fields, namely unit price, contractor-supplied flag, labor base and labor
 * markup, are only staged in private _new fields, with _changesPending marking that staging
 * happened. HandleCostChanges compares the staged values with the document. On commit it applies
 * them through the price list between PreDeepChange and PostDeepChange; whether or not it commits,
 * it then re-seeds the staging from the document. Each subclass sets _view and seeds its staging
 * in its constructor, and its GetNext walks its own component collection.
 */
using System.Diagnostics;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using PriceListImp = Ixrerio.Busi.PL.PriceList;

namespace Ixrerio.Busi.PLData
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class Cmp_Context : BaseContext
	{
		/// <summary>
		/// Assigned by each subclass constructor, not the base constructor, so it is still unset
		/// while the base constructor runs.
		/// </summary>
		[NotNull] protected CmpDocView _view;
		protected PL_Context _parent;
		/// <summary>
		/// Becomes true when a staged cost setter changes a value, and is cleared by
		/// ResetCostChanges. It alone does not prove a change: HasCostChanges also compares the
		/// staged values with the document.
		/// </summary>
		protected bool _changesPending;

		internal Cmp_Context([NotNull]PriceListImp pl, PLDataType dataType, PL_Context parent, UndoList undoList) : base(pl, dataType, undoList)
		{
			_parent = parent;
		}

		public override DocView GetView()
		{
			return _view;
		}

		public override DocView CloneView(bool deepCopy)
		{
			// The base type makes no copy; each subclass overrides this to return a typed copy of
			// its view.
			return null;
		}

		public override int GetSiblingCount()
		{
			// The base reports -1; each subclass overrides this with the count of its own
			// component collection.
			return -1;
		}

		public override BaseContext GetParent()
		{
			return _parent;
		}
		public override BaseContext GetNext(out ContextResult result, ProgressInfo progInfo)
		{
			// The base does not iterate; subclasses override this to walk their collection.
			result = null;
			return null;
		}

		public override bool DeleteCurrent()
		{
			// Components are not deleted through a context: in debug builds the assert fires, and
			// the method returns false.
			Debug.Assert(false, "Should call PL_Data2.DeleteCmp???() to delete Components");
			return false;
		}


		[NotNull] public T GetView<T>() where T:CmpDocView
		{
			// A direct cast: asking for a view type that the stored view is not throws
			// InvalidCastException.
			return (T)_view;
		}

		/// <summary>
		/// Subclasses override this to re-seed their staged values from the document before the
		/// flag is cleared here.
		/// </summary>
		protected virtual void ResetCostChanges()
		{
			_changesPending = false;
		}
		
		/// <summary>
		/// Writes the three shared fields and adds their results at the front of the caller's
		/// array, so callers size their arrays to include these three slots.
		/// </summary>
		protected void SetDocResults([NotNull] CmpDocView view, [NotNull] ContextResult[] results, ref int count)
		{
			AddResult(results, ref count, SetCmp(view._doc.Code));
			AddResult(results, ref count, SetDesc(view._doc.Desc));
			if (view._doc.TaxableIsDefault)
				AddResult(results, ref count, SetTaxableIsDefault(true));
			else
				AddResult(results, ref count, SetTaxable(view._doc.Taxable));
		}

		public string Cmp { get { return _view._doc.Code; } }

		public ContextResult SetCmp(string cmp)
		{
			ContextResult result = null;

			if (_view._doc.Code != cmp)
			{
				PreChange();
				try
				{
					// Div picks the price-list setter and the document cast: "L" is labor, "M" is
					// material, "E" is equipment. Any other Div matches no case, so the code is
					// left unchanged, yet PreChange and PostChange still run.
					switch (_view._doc.Div)
					{
						case "L":
							_pl.SetLaborComponentCode((LaborComponentDoc)_view._doc, cmp);
							break;
						case "M":
							_pl.SetMaterialComponentCode((MaterialComponentDoc)_view._doc, cmp);
							break;
						case "E":
							_pl.SetEquipmentComponentCode((EquipmentComponentDoc)_view._doc, cmp);
							break;
					}
				}
				catch (DuplicateException de)
				{
					// A duplicate code is returned as an Error result rather than thrown. The
					// PostChange below still balances the PreChange.
					result = new ContextResult(ContextResult.Severity.Error, 
						ContextResult.ErrorNumber.Duplicate, 
						RS.PLD_ALREADY_EXISTS(GetDataTypeDisplayText(false), cmp), de );
				}
				PostChange("Cmp");
			}

			return result;
		}

		public string Desc { get { return _view._doc.Desc; } }

		public ContextResult SetDesc(string desc)
		{
			if (_view._doc.Desc != desc)
			{
				PreChange();
				_view._doc.Desc = desc;
				PostChange("Desc");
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
			// The value is written even if it is equal while the document still uses the default,
			// so the setting becomes explicit.
			if (_view._doc.Taxable != taxable || _view._doc.TaxableIsDefault)
			{
				PreChange();
				_view._doc.Taxable = taxable;
				PostChange("Taxable");
			}
			return null;
		}
	}
	[ClassCertified(NoMonetaryCalculations = true)]
	public class CmpMat_Context : Cmp_Context
	{
		/// <summary>
		/// These hold the staged cost values. They mirror the document until SetUnitPrice or
		/// SetContractorSupplied changes them, and they reach the document only through
		/// HandleCostChanges with commit set.
		/// </summary>
		private double _newUnitPrice;
		private bool _newContractorSupplied;

		internal CmpMat_Context([NotNull]PriceListImp pl, [NotNull]CmpMatDocView view, PL_Context parent, UndoList undoList) : base(pl, PLDataType.CmpMat, parent, undoList)
		{
			_view = view;
			// Seeding the staging from the document at construction means HasCostChanges starts
			// out false.
			ResetCostChangesPrivate();
		}

		public override DocView CloneView(bool deepCopy)
		{
			return new CmpMatDocView(GetView<CmpMatDocView>(), deepCopy);
		}

		public override int GetSiblingCount()
		{
			return ((PlDocView)_parent.GetView())._pl.PLDoc.Components.MaterialComponents.Count;
		}

		public override BaseContext GetNext(out ContextResult result, ProgressInfo progInfo)
		{
			result = null;

			MaterialComponentDoc doc;

			//Get the next component that comes after the current one
			if (((PlDocView)_parent.GetView())._pl.PLDoc.Components.MaterialComponents.GetNext(_view.GetDoc<MaterialComponentDoc>(), out doc))
			{
				//If success, return a new Context of this component
				_currentSibling++;
				if (progInfo != null)
					progInfo(_currentSibling, -1);
				return new CmpMat_Context(_pl, new CmpMatDocView(doc), _parent, _undoList);
			} 
			else 
			{
				//Else return null
				return null;
			}
		}

		internal ContextResult[] SetFromView([NotNull] CmpMatDocView view, bool allowCostChanges)
		{
			if (view.DeepCopy)
			{
				_view._doc.Assign(view._doc);
			} 
			else 
			{
				int count = 0;
				// Six slots: three from SetDocResults plus Unit, UnitPrice and ContractorSupplied.
				ContextResult[] results = new ContextResult[6];

				SetDocResults(view, results, ref count);
				MaterialComponentDoc doc = view.GetDoc<MaterialComponentDoc>();
				AddResult(results, ref count, SetUnit(doc.Unit));
				AddResult(results, ref count, SetUnitPrice(doc.UnitPrice));
				AddResult(results, ref count, SetContractorSupplied(doc.ContractorSupplied));

				if (count > 0) return results;
			}

			// Without permission for cost changes, the staging is re-seeded from the document,
			// dropping the price and flag staged just above. An early return with results skips
			// this step. In the deep-copy path, the step picks up the newly assigned values.
			if (!allowCostChanges)
				ResetCostChanges();
			return null;
		}


		private void ResetCostChangesPrivate()
		{
			MaterialComponentDoc doc = _view.GetDoc<MaterialComponentDoc>();
			_newUnitPrice = doc.UnitPrice;
			_newContractorSupplied = doc.ContractorSupplied;
			base.ResetCostChanges();
		}

		protected override void ResetCostChanges()
		{
			ResetCostChangesPrivate();
		}
		
		public bool HasCostChanges()
		{
			// The flag is not enough on its own. For example, with a document price of 10,
			// SetUnitPrice(12) and then SetUnitPrice(10) leave the flag true, yet the values
			// compare equal, so the result is false.
			if (_changesPending)
			{
				MaterialComponentDoc doc = _view.GetDoc<MaterialComponentDoc>();
				if (_newUnitPrice != doc.UnitPrice ||
					_newContractorSupplied != doc.ContractorSupplied)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Always returns null. With commit false, the staged values are simply thrown away by the
		/// reset. keepItemUnitPrices is passed on to the price list unchanged.
		/// </summary>
		public ContextResult HandleCostChanges(bool commit, PriceListImp.ComponentModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
		{
			if (HasCostChanges())
			{
				if (commit)
				{
					// Unlike the plain fields, the price-list update sits between PreDeepChange
					// and PostDeepChange, and it is given the progress callback.
					PreDeepChange();
					_pl.SetUnitPrice(_view.GetDoc<MaterialComponentDoc>(), notifyFunc, _newUnitPrice, _newContractorSupplied, keepItemUnitPrices);
					PostDeepChange("Material Component Price");
				}
				// The reset runs whether or not a commit happened; after a commit, it re-reads the
				// values that were just applied.
				ResetCostChanges();
			}
			return null;
		}

		public string Unit { get { return _view.GetDoc<MaterialComponentDoc>().Unit; } }

		public ContextResult SetUnit(string unit)
		{
			if (_view.GetDoc<MaterialComponentDoc>().Unit != unit)
			{
				PreChange();
				_view.GetDoc<MaterialComponentDoc>().Unit = unit;
				PostChange("Unit");
			}
			return null;
		}

		public double UnitPrice { get { return _view.GetDoc<MaterialComponentDoc>().UnitPrice ; } }

		public ContextResult SetUnitPrice(double unitPrice)
		{
			// The comparison is against the staged value, not the document, so calling again with
			// the same value changes nothing.
			if (_newUnitPrice != unitPrice)
			{
				_changesPending = true;
				_newUnitPrice = unitPrice;
			}
			return null;
		}

		public bool ContractorSupplied { get { return _view.GetDoc<MaterialComponentDoc>().ContractorSupplied; } }

		public ContextResult SetContractorSupplied(bool contractorSupplied)
		{
			if (_newContractorSupplied != contractorSupplied)
			{
				_changesPending = true;
				_newContractorSupplied = contractorSupplied;
			}
			return null;
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class CmpLab_Context : Cmp_Context
	{
		/// <summary>
		/// Staged labor markup and base. Like the material staging, they reach the document only
		/// through HandleCostChanges.
		/// </summary>
		private double _newMarkup;
		private double _newBase;

		internal CmpLab_Context([NotNull]PriceListImp pl, [NotNull]CmpLabDocView view, PL_Context parent, UndoList undoList) : base(pl, PLDataType.CmpLab, parent, undoList)
		{
			_view = view;
			// Seeds _newBase and _newMarkup from the document so that no cost change is pending at
			// first.
			ResetCostChangesPrivate();
		}

		public override DocView CloneView(bool deepCopy)
		{
			return new CmpLabDocView(GetView<CmpLabDocView>(), deepCopy);
		}

		public override int GetSiblingCount()
		{
			return ((PlDocView)_parent.GetView())._pl.PLDoc.Components.LaborComponents.Count;
		}

		public override BaseContext GetNext(out ContextResult result, ProgressInfo progInfo)
		{
			result = null;

			LaborComponentDoc doc;

			//Get the next component that comes after the current one
			if (((PlDocView)_parent.GetView())._pl.PLDoc.Components.LaborComponents.GetNext(_view.GetDoc<LaborComponentDoc>(), out doc))
			{
				//If success, return a new Context of this component
				_currentSibling++;
				if (progInfo != null)
					progInfo(_currentSibling, -1);
				return new CmpLab_Context(_pl, new CmpLabDocView(doc), _parent, _undoList);
			} 
			else 
			{
				//Else return null
				return null;
			}
		}

		internal ContextResult[] SetFromView([NotNull] CmpLabDocView view, bool allowCostChanges)
		{
			if (view.DeepCopy)
			{
				_view._doc.Assign(view._doc);
			} 
			else 
			{
				int count = 0;
				ContextResult[] results = new ContextResult[11];

				SetDocResults(view, results, ref count);
				LaborComponentDoc doc = view.GetDoc<LaborComponentDoc>();
				AddResult(results, ref count, SetBase(doc.LabBase));
				AddResult(results, ref count, SetMarkup(doc.LabMarkup));
				AddResult(results, ref count, SetBSCQty(doc.BSCQty));
				AddResult(results, ref count, SetBSCDesc(doc.BSCDesc));
				AddResult(results, ref count, SetFringeBenefitsPercent(doc.FringeBenefitsPercent));
				AddResult(results, ref count, SetFringeBenefitsAmount(doc.FringeBenefitsAmount));
				AddResult(results, ref count, SetWorkersCompType(doc.WorkersCompType));
				AddResult(results, ref count, SetWorkersCompAmount(doc.WorkersCompAmount));
				AddResult(results, ref count, SetGeneralLiabilityPercent(doc.GeneralLiabilityPercent));
				
				if (count > 0) return results;
			}

			// Same reset rule as for material: it runs only on the deep-copy path or when no
			// results were collected.
			if (!allowCostChanges)
				ResetCostChanges();
			return null;
		}

		
		private void ResetCostChangesPrivate()
		{
			_newBase = _view.GetDoc<LaborComponentDoc>().LabBase;
			_newMarkup = _view.GetDoc<LaborComponentDoc>().LabMarkup;
			base.ResetCostChanges();
		}

		protected override void ResetCostChanges()
		{
			ResetCostChangesPrivate();
		}
		
		public bool HasCostChanges()
		{
			if (_changesPending)
			{
				// A change to either value counts. For example, with base 20 and markup 5 in the
				// document, staging base 22 makes this true even though the markup is unchanged.
				if (_newBase != _view.GetDoc<LaborComponentDoc>().LabBase ||
					_newMarkup != _view.GetDoc<LaborComponentDoc>().LabMarkup)
				{
					return true;
				}
			}
			return false;
		}
		
		public ContextResult HandleCostChanges(bool commit, PriceListImp.ComponentModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
		{
			if (HasCostChanges())
			{
				if (commit)
				{
					PreDeepChange();
					// Base and markup are applied together in one price-list call, with the
					// progress callback and keepItemUnitPrices passed through.
					_pl.SetCosts(_view.GetDoc<LaborComponentDoc>(), notifyFunc, _newBase, _newMarkup, keepItemUnitPrices);
					PostDeepChange("Labor Component Price");
				}
				ResetCostChanges();
			}
			return null;
		}

		/// <summary>
		/// Burden is worked out by the price list for the given base amount; the Burden property
		/// below uses the overload that takes no base.
		/// </summary>
		public double GetBurden(double baseAmt)
		{
			LaborComponentDoc labComp = _view.GetDoc<LaborComponentDoc>();
			return _pl.GetLaborBurden(labComp, baseAmt);
		}

		public double Burden { get { LaborComponentDoc labComp = _view.GetDoc<LaborComponentDoc>(); return _pl.GetLaborBurden(labComp); } }

		public string Unit { get { return _view.GetDoc<LaborComponentDoc>().Unit; } }

		public ContextResult SetUnit(string unit)
		{
			if (_view.GetDoc<LaborComponentDoc>().Unit != unit)
			{
				PreChange();
				_view.GetDoc<LaborComponentDoc>().Unit = unit;
				PostChange("Unit");
			}
			return null;
		}

		public double Base { get { return _view.GetDoc<LaborComponentDoc>().LabBase ; } }

		public ContextResult SetBase(double baseIn)
		{
			// Only the staged value changes here; Base keeps returning the document value until a
			// commit.
			if (_newBase != baseIn)
			{
				_changesPending = true;
				_newBase = baseIn;
			}
			return null;
		}

		public double Markup { get { return _view.GetDoc<LaborComponentDoc>().LabMarkup ; } }

		public ContextResult SetMarkup(double markup)
		{
			if (_newMarkup != markup)
			{
				_changesPending = true;
				_newMarkup = markup;
			}
			return null;
		}
		
		public double BSCQty { get { return _view.GetDoc<LaborComponentDoc>().BSCQty ; } }

		public ContextResult SetBSCQty(double bSCQty)
		{
			if (_view.GetDoc<LaborComponentDoc>().BSCQty != bSCQty)
			{
				PreChange();
				_view.GetDoc<LaborComponentDoc>().BSCQty = bSCQty;
				PostChange("BSCQty");
			}
			return null;
		}

		public string BSCDesc { get { return _view.GetDoc<LaborComponentDoc>().BSCDesc ; } }

		public ContextResult SetBSCDesc(string bSCDesc)
		{
			if (_view.GetDoc<LaborComponentDoc>().BSCDesc != bSCDesc)
			{
				PreChange();
				_view.GetDoc<LaborComponentDoc>().BSCDesc = bSCDesc;
				PostChange("BSCDesc");
			}
			return null;
		}

		public double FringeBenefitsPercent{ get { return _view.GetDoc<LaborComponentDoc>().FringeBenefitsPercent;} }

		public ContextResult SetFringeBenefitsPercent(double fringeBenefitsPercent)
		{
			if (_view.GetDoc<LaborComponentDoc>().FringeBenefitsPercent != fringeBenefitsPercent)
			{
				PreChange();
				// Fringe benefits, workers' comp and general liability are written through the
				// price list, not set on the document directly.
				_pl.SetLaborComponentFringeBenefitsPercent(_view.GetDoc<LaborComponentDoc>(), fringeBenefitsPercent);
				PostChange("FringeBenefitsPercent");
			}
			return null;
		}

		public double FringeBenefitsAmount { get { return _view.GetDoc<LaborComponentDoc>().FringeBenefitsAmount;} }

		public ContextResult SetFringeBenefitsAmount(double fringeBenefitsAmount)
		{
			if (_view.GetDoc<LaborComponentDoc>().FringeBenefitsAmount != fringeBenefitsAmount)
			{
				PreChange();
				_pl.SetLaborComponentFringeBenefitsAmount(_view.GetDoc<LaborComponentDoc>(), fringeBenefitsAmount);
				PostChange("FringeBenefitsAmount");
			}
			return null;
		}

		public WorkersCompType WorkersCompType{ get { return _view.GetDoc<LaborComponentDoc>().WorkersCompType;} }

		public ContextResult SetWorkersCompType(WorkersCompType workersCompType)
		{
			if (_view.GetDoc<LaborComponentDoc>().WorkersCompType != workersCompType)
			{
				PreChange();
				_pl.SetLaborComponentWorkersCompType(_view.GetDoc<LaborComponentDoc>(), workersCompType);
				PostChange("WorkersCompType");
			}
			return null;
		}


		public double WorkersCompAmount { get { return  _view.GetDoc<LaborComponentDoc>().WorkersCompAmount;} }

		public ContextResult SetWorkersCompAmount(double workersCompAmount)
		{
			if (_view.GetDoc<LaborComponentDoc>().WorkersCompAmount != workersCompAmount)
			{
				PreChange();
				_pl.SetLaborComponentWorkersCompAmount(_view.GetDoc<LaborComponentDoc>(), workersCompAmount);
				PostChange("WorkersCompAmount");
			}
			return null;
		}

		public double GeneralLiabilityPercent { get { return _view.GetDoc<LaborComponentDoc>().GeneralLiabilityPercent;} }

		public ContextResult SetGeneralLiabilityPercent(double generalLiabilityPercent)
		{
			if (_view.GetDoc<LaborComponentDoc>().GeneralLiabilityPercent != generalLiabilityPercent)
			{
				PreChange();
				_pl.SetLaborComponentGeneralLiabilityPercent(_view.GetDoc<LaborComponentDoc>(), generalLiabilityPercent);
				PostChange("GeneralLiabilityPercent");
			}
			return null;
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class CmpEqu_Context : Cmp_Context
	{
		/// <summary>
		/// Only the unit price is staged for equipment; there is no contractor-supplied flag.
		/// </summary>
		private double _newUnitPrice;

		internal CmpEqu_Context([NotNull]PriceListImp pl, [NotNull]CmpEquDocView view, PL_Context parent, UndoList undoList) : base(pl, PLDataType.CmpEqu, parent, undoList)
		{
			_view = view;
			// Seeds the staged price from the document, so HasCostChanges starts out false.
			ResetCostChangesPrivate();
		}

		public override DocView CloneView(bool deepCopy)
		{
			return new CmpEquDocView(GetView<CmpEquDocView>(), deepCopy);
		}

		public override int GetSiblingCount()
		{
			return ((PlDocView)_parent.GetView())._pl.PLDoc.Components.EquipmentComponents.Count;
		}

		public override BaseContext GetNext(out ContextResult result, ProgressInfo progInfo)
		{
			result = null;

			EquipmentComponentDoc doc;

			//Get the next component that comes after the current one
			if (((PlDocView)_parent.GetView())._pl.PLDoc.Components.EquipmentComponents.GetNext(_view.GetDoc<EquipmentComponentDoc>(), out doc))
			{
				//If success, return a new Context of this component
				_currentSibling++;
				if (progInfo != null)
					progInfo(_currentSibling, -1);
				return new CmpEqu_Context(_pl, new CmpEquDocView(doc), _parent, _undoList);
			} 
			else 
			{
				//Else return null
				return null;
			}
		}

		internal ContextResult[] SetFromView([NotNull] CmpEquDocView view, bool allowCostChanges)
		{
			if (view.DeepCopy)
			{
				_view._doc.Assign(view._doc);
			} 
			else 
			{
				int count = 0;
				// Five slots: three from SetDocResults plus Unit and UnitPrice.
				ContextResult[] results = new ContextResult[5];

				SetDocResults(view, results, ref count);
				EquipmentComponentDoc doc = view.GetDoc<EquipmentComponentDoc>();
				AddResult(results, ref count, SetUnit(doc.Unit));
				AddResult(results, ref count, SetUnitPrice(doc.UnitPrice));

				if (count > 0) return results;
			}

			if (!allowCostChanges)
				ResetCostChanges();
			return null;
		}

		private void ResetCostChangesPrivate()
		{
			_newUnitPrice = _view.GetDoc<EquipmentComponentDoc>().UnitPrice;
			base.ResetCostChanges();
		}
		protected override void ResetCostChanges()
		{
			ResetCostChangesPrivate();
		}
		
		public bool HasCostChanges()
		{
			if (_changesPending)
			{
				// True only when a price was staged and it still differs from the document's
				// price.
				if (_newUnitPrice != _view.GetDoc<EquipmentComponentDoc>().UnitPrice)
				{
					return true;
				}
			}
			return false;
		}

		public ContextResult HandleCostChanges(bool commit, PriceListImp.ComponentModifyProgressNotify notifyFunc, bool keepItemUnitPrices)
		{
			if (HasCostChanges())
			{
				if (commit)
				{
					PreDeepChange();
					// This unit-price overload takes no contractor flag, unlike the material one.
					_pl.SetUnitPrice(_view.GetDoc<EquipmentComponentDoc>(), notifyFunc, _newUnitPrice, keepItemUnitPrices);
					PostDeepChange("Equipment Component Price");
				}
				ResetCostChanges();
			}
			return null;
		}

		public string Unit { get { return _view.GetDoc<EquipmentComponentDoc>().Unit; } }

		public ContextResult SetUnit(string unit)
		{
			if (_view.GetDoc<EquipmentComponentDoc>().Unit != unit)
			{
				PreChange();
				_view.GetDoc<EquipmentComponentDoc>().Unit = unit;
				PostChange("Unit");
			}
			return null;
		}

		public double UnitPrice { get { return _view.GetDoc<EquipmentComponentDoc>().UnitPrice ; } }

		public ContextResult SetUnitPrice(double unitPrice)
		{
			// The comparison is against the staged price, so repeated calls with the same value
			// leave the pending flag as it is.
			if (_newUnitPrice != unitPrice)
			{
				_changesPending = true;
				_newUnitPrice = unitPrice;
			}
			return null;
		}
	}
}
