/*
 * Wraps one labour component document as a BSC row. Code, description, rate, ID and hours are read
 * from the document, and setting Hours writes BscQty back. Total is recomputed on every read. The
 * three-way choice is seeded once in the constructor from the document's BscApplies and
 * LaborEfficiency flags. Each later set of ValueState writes those flags back, and
 * ValueStateDisplay converts through BSCModel's string mapping.
 */
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;
// The labour components handed in are Jalterel.Core.Project.ProjDoc's IContractorLabComponentDoc (BSCModel.RefreshModel).
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;

namespace Shared.Models
{
	public class BSCItem
	{
		private IComponentDoc _laborDoc;
		private BSCComponentChoice _valueState;

		public BSCItem(IComponentDoc laborDoc)
		{
			this._laborDoc = laborDoc;
			this.InitValueState();
		}

		public string Code
		{
			get
			{
				return _laborDoc.Code;
			}
		}

		public string Description
		{
			get
			{
				return _laborDoc.Desc;
			}
		}

		public double Rate
		{
			get
			{
				return _laborDoc.Base;
			}
		}

		public double Hours
        {
			get
			{
				return _laborDoc.BscQty;
			}
			set
			{
				_laborDoc.BscQty = value;
			}
		}

		public double Total
		{
			get
			{
				// Not stored. For example, 2.5 hours at a rate of 40 gives 100.
				return _laborDoc.BscQty * _laborDoc.Base;
			}
		}

		public int ID
		{
			get
			{
				return _laborDoc.ID;
			}
		}

		public BSCComponentChoice ValueState
		{
			get
			{
				return _valueState;
			}
			set
			{
				_valueState = value;
				switch (value)
				{
					case BSCComponentChoice.Yes:
						_laborDoc.BscApplies = true;
						_laborDoc.LaborEfficiency = LaborEfficienciesType.Best;
						break;
					// Choosing do-not-apply leaves LaborEfficiency as it was.
					case BSCComponentChoice.BSCDoNotApply:
						_laborDoc.BscApplies = false;
						break;
					case BSCComponentChoice.BSCFactorUnitCosts:
						_laborDoc.BscApplies = true;
						_laborDoc.LaborEfficiency = LaborEfficienciesType.BSC;
						break;
				}
			}
		}

		public string ValueStateDisplay
		{
			get
			{
				return BSCModel.BSCComponentChoiceToString(_valueState);
			}
			set
			{
				this.ValueState = BSCModel.StringToBSCComponentChoice(value);
			}
		}

		private void InitValueState()
		{
			// With a null document the choice keeps the enum's default value.
			if(this._laborDoc == null)
			{
				return;
			}

			// BscApplies false wins whatever the efficiency. Otherwise BSC efficiency reads as
			// factor-unit-costs, and any other efficiency reads as Yes, although setting Yes
			// writes Best.
			if(_laborDoc.BscApplies == false)
			{
					_valueState = BSCComponentChoice.BSCDoNotApply;
			} else if (this._laborDoc.LaborEfficiency == LaborEfficienciesType.BSC)
			{
				_valueState = BSCComponentChoice.BSCFactorUnitCosts;
			} else
			{
				_valueState = BSCComponentChoice.Yes;
			}
		}
	}
}
