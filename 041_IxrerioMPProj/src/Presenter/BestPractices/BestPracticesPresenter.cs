/*
 * Binds a yes/no best-practices dialog to its model. Most properties pass straight through to the
 * model, label texts come from resource strings, and radio and note events are forwarded to the
 * model so it can update its own state. SaveData copies the dialog's comment, cumulative flag,
 * overhead and profit into the project document's Prm section and reports whether anything
 * changed. ReloadData refreshes the model from the document.
 */
using Core.Sys;
using Core.MP.Presenter;

namespace Ixrerio.MP.Proj.Presenter.BestPractices
{
	public class BestPracticesPresenter : BestPrcaticesCommonPresenter<Ixrerio.MP.Proj.Model.BestPractices.BestPracticesModel>
	{
		public string BestPracticesEstimate
		{
			get { return Ixrerio.Data.Res.RS.BEST_PRACTICES_ESTIMATE; }
		}

		public string OpLabel
		{
			get { return _model.OpLabel; }
			set { _model.OpLabel = value; }
		}

		public string YesRadio
		{
			get { return Ixrerio.Data.Res.RS.YES; }
		}

		public string NoRadio
		{
			get { return Ixrerio.Data.Res.RS.NO; }
		}

		public bool OkEnabled
		{
			get { return _model.OkEnabled; }
			set { _model.OkEnabled = value; }
		}

		public bool YesChecked
		{
			get { return _model.YesChecked; }
			set { _model.YesChecked = value; }
		}

		public bool NoChecked
		{
			get { return _model.NoChecked; }
			set { _model.NoChecked = value; }
		}

		public string NoteText
		{
			get
			{
				return _model.NoteText;
			}
			set
			{
				_model.NoteText = value;
			}
		}

		public bool NoteEnabled
		{
			get { return _model.NoteEnabled; }
			set { _model.NoteEnabled = value; }
		}


		public BestPracticesPresenter(Ixrerio.MP.Proj.Model.BestPractices.BestPracticesModel model)
			: base(model)
		{
		}


		public void YesRadioCheckedChanged(bool isChecked)
		{
			_model.YesRadioCheckedChanged(isChecked);
		}

		public void NoRadioCheckedChanged(bool isChecked)
		{
			_model.NoRadioCheckedChanged(isChecked);
		}

		public void NoteTextChanged()
		{
			_model.NoteTextChanged();
		}

		// Return true if data was saved.
		public override bool SaveData()
		{
			bool changeMade = false;
			Ixrerio.Data.ProjDoc.PrmDoc prmDoc = ((Ixrerio.Data.ProjDoc.ProjectDoc)_model.Data).Prm;

			// The comment is rewritten when it differs or when OPValuesChanged reports true, so an
			// overhead or profit edit alone still counts as a change; a null comment is stored as
			// an empty string.
			if (prmDoc.SoftEditComment != _model.GetComments() || _model.OPValuesChanged())
			{
				prmDoc.SoftEditComment = _model.GetComments() ?? "";
				changeMade = true;
			}

			if (prmDoc.CumulativeOP != CumOPChecked)
			{
				prmDoc.CumulativeOP = CumOPChecked;
				changeMade = true;
			}

			// Choosing No zeroes both overhead and profit and reports a change even if both were
			// already zero. Otherwise each value is copied from its calculator model only when it
			// differs.
			if (NoChecked)
			{
				prmDoc.Overhead = 0;
				prmDoc.Profit = 0;
				changeMade = true;
			}
			else
			{
				if (prmDoc.Overhead != _model.GetOverheadModel().DoubleVal)
				{
					prmDoc.Overhead = _model.GetOverheadModel().DoubleVal;
					changeMade = true;
				}
				if (prmDoc.Profit != _model.GetProfitModel().DoubleVal)
				{
					prmDoc.Profit = _model.GetProfitModel().DoubleVal;
					changeMade = true;
				}
			}

			return changeMade;
		}

		public override bool ReloadData()
		{
			// Values are reset and errors rebuilt from the current BSC list before UpdateOk runs,
			// so the OK state is worked out from refreshed data; the method always returns true.
			_model.SetOPValues();
			_model.SetErrors(_model.Data.GetBSCList(true));
			_model.UpdateOk();
			return true;
		}
	}
}
