/*
 * Presents an insurance-standards question as a yes/no choice with a note. View properties pass
 * through to the model, heading and button texts come from resource strings, and each radio or
 * note event updates the model and then calls GeneralChangeMade. SaveData writes the note,
 * overhead, profit and cumulative flag into the project document's Prm section and reports whether
 * anything changed. ReloadData re-reads the overhead and profit values and refreshes the OK state.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.MP.Presenter;

namespace Ixrerio.MP.Proj.Presenter.BestPractices
{
	public class InsStdsPresenter : BestPrcaticesCommonPresenter<Ixrerio.MP.Proj.Model.BestPractices.InsStdsModel>, Core.Sys.IInspectionPresenter
	{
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

		public bool NoRadioChecked
		{
			get
			{
				return _model.NoRadioChecked;
			}
			set
			{
				_model.NoRadioChecked = value;
			}
		}

		public bool YesRadioChecked
		{
			get
			{
				return _model.YesRadioChecked;
			}
			set
			{
				_model.YesRadioChecked = value;
			}
		}

		public bool NotesEnabled
		{
			get
			{
				return _model.NotesEnabled;
			}
			set
			{
				_model.NotesEnabled = value;
			}
		}

		public bool OkButtonEnabled
		{
			get
			{
				return _model.OkButtonEnabled;
			}
			set
			{
				_model.OkButtonEnabled = value;
			}
		}

		public string WarningLblText
		{
			get
			{
				return _model.WarningLblText;
			}
			set
			{
				_model.WarningLblText = value;
			}
		}

		public string QuestionLblText
		{
			get
			{
				return _model.QuestionLblText;
			}
			set
			{
				_model.QuestionLblText = value;
			}
		}

		public List<string> TradesItems
		{
			get
			{
				return _model.TradesItems;
			}
			set
			{
				_model.TradesItems = value;
			}
		}

		public string HeaderTitle
		{
			get { return Ixrerio.Data.Res.RS.INSURANCE_STANDARDS; }
		}

		public string IncludeFollowing
		{
			get { return Ixrerio.Data.Res.RS.INCLUDE_FOLLOWING; }
		}

		public string RemoveOP
		{
			get { return Ixrerio.Data.Res.RS.REMOVE_OP; }
		}

		public string Yes
		{
			get { return Ixrerio.Data.Res.RS.YES; }
		}

		public string No
		{
			get { return Ixrerio.Data.Res.RS.NO; }
		}

		/// <summary>
		/// Read-only here; SaveData compares it with the radio choice to decide whether overhead
		/// and profit are zeroed.
		/// </summary>
		public bool ApplyOP
		{
			get { return _model.applyOP; }
		}

		// Constructor
		public InsStdsPresenter(Ixrerio.MP.Proj.Model.BestPractices.InsStdsModel model) : base(model)
		{

		}

		// Event handlers methods
		public void YesRadioCheckedChanged()
		{
			// The model is updated before GeneralChangeMade is called, the same order used by all
			// three handlers.
			_model.YesRadioCheckedChanged();
			GeneralChangeMade();
		}

		public void NoRadioCheckedChanged()
		{
			_model.NoRadioCheckedChanged();
			GeneralChangeMade();
		}

		public void NoteTextChanged()
		{
			_model.NoteTextChanged();
			GeneralChangeMade();
		}

		// Override methods
		// Return true if data was saved.
		public override bool SaveData()
		{
			Ixrerio.Data.ProjDoc.PrmDoc prmDoc = ((Ixrerio.Data.ProjDoc.ProjectDoc)_model.Data).Prm;
			// Starts from the model's own change flag, so a save can report true even when none of
			// the fields below differ.
			bool changeMade = _model.OPValuesChanged();
			// A null note is written as an empty string, so a null note against a stored non-null
			// comment still counts as a change.
			if (prmDoc.SoftEditComment != NoteText)
			{
				prmDoc.SoftEditComment = NoteText ?? "";
				changeMade = true;
			}

			// Overhead and profit are zeroed when the answer goes against ApplyOP: ApplyOP true
			// with No checked, or ApplyOP false with Yes checked. For example, ApplyOP false with
			// Yes checked zeroes both, while ApplyOP false with No checked copies the calculator
			// values.
			if ((_model.applyOP == true && NoRadioChecked == true) || (_model.applyOP == false && YesRadioChecked == true))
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
			
			// The cumulative flag is saved only after one of the radios has been answered; with
			// neither checked, the stored value is left unchanged.
			if(YesRadioChecked || NoRadioChecked)
			{
				if (prmDoc.CumulativeOP != CumOPChecked)
				{
					prmDoc.CumulativeOP = CumOPChecked;
					changeMade = true;
				}
			}
			return changeMade;
		}

		public override bool ReloadData()
		{
			_model.SetOPValues();
			OnChange("");
			_model.UpdateOk();

			return true;
		}
	}
}
