/*
 * Backs a yes/no best-practice question about one inspection rule and the label shown with it.
 * Initialize must run first: it stores the rule name and then picks APPLY_OP or REMOVE_OP for
 * OpLabel from the estimate's BSC components. The radio handlers keep Yes and No opposite and turn
 * note entry on or off. Each handler, and each note edit, recomputes OkEnabled through UpdateOk.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Busi.Monetary;
using System.Linq;

namespace Ixrerio.MP.Proj.Model.BestPractices
{
	public class BestPracticesModel : BestPrcaticesCommonModel
	{
		private string _ruleName;
		private bool _okEnabled;
		private bool _yesChecked;
		private bool _noChecked;
		private string _noteText;
		private string _opLabel;
        private bool _noteEnabled;

        
        
		public string OpLabel
		{
			get { return _opLabel; }
			set
			{
				_opLabel = value;
				OnChange("OpLabel");
			}
		}

		public bool OkEnabled
		{
			get { return _okEnabled; }
			set
			{
				_okEnabled = value;
				OnChange("OkEnabled");
			}
		}

		public bool YesChecked
		{
			get { return _yesChecked; }
			set
			{
				_yesChecked = value;
				OnChange("YesChecked");
			}
		}

		public bool NoChecked
		{
			get { return _noChecked; }
			set
			{
				_noChecked = value;
				OnChange("NoChecked");
			}
		}

		public string NoteText
		{
			// Null reads as an empty string, so UpdateOk can call Trim before any note is set.
			get { return _noteText ?? ""; }
			set
			{
				_noteText = value;
				OnChange("NoteText");
			}
		}

        public bool NoteEnabled
        {
            get { return _noteEnabled; }
            set
            {
                _noteEnabled = value;
                OnChange("NoteEnabled");
            }
        }
		public BestPracticesModel()
		{
			// Every flag starts false, so OK starts disabled.
			UpdateOk();
		}

		public void Initialize([NotNull] EstData ed, string ruleName)
		{
			Initialize(ed);
			// The name must be stored before SetErrors, which looks up the rule by _ruleName.
			_ruleName = ruleName;

			SetErrors(_data.GetBSCList(true));
		}

		internal void UpdateOk()
		{
			// Yes alone is enough; No needs a note that is not blank after trimming. For example,
			// No with "  " gives false and No with "x" gives true.
			OkEnabled = (YesChecked || (NoChecked && NoteText.Trim().Length > 0));
		}

		internal void SetErrors(List<ComponentDoc> bscs)
		{
			if (bscs != null)
			{
				InspectionRuleCache rule = _data.Xm8State.InspectionSettings.GetRule(_ruleName);
				// With no rule, max is 0, so any count meets it and only IsAddonsAllZero decides.
				double max = rule != null ? rule.Maximum : 0;
				// Counts components that are non-null, have BscApplies set and have BscQty above
				// zero. With Maximum 3, two such components give REMOVE_OP; three give APPLY_OP,
				// but only if IsAddonsAllZero is also true.
				int count = bscs.Count(compDoc => compDoc != null && compDoc.BscApplies && (compDoc.BscQty > 0));

				//If there are at least the max of the allowed items, then force op
				if (count >= max && _data.IsAddonsAllZero())
				{
					OpLabel = RS.APPLY_OP;
					return;
				}
				OpLabel = Ixrerio.Data.Res.RS.REMOVE_OP;
			}
		}

		public string GetComments()
		{
			// The note counts as a comment only while No is selected.
			if (!NoChecked)
				return string.Empty;
			return NoteText;
		}

		public void SetComments(string value)
		{
			NoteText = value;
			// Any non-empty value selects No. Yes is left as it was, and OK is not recomputed
			// here.
			NoChecked = !string.IsNullOrEmpty(value);
		}

		internal void YesRadioCheckedChanged(bool isChecked)
		{
            NoteEnabled = false;
			YesChecked = isChecked;
			NoChecked = !YesChecked;
            
			UpdateOk();
		}

		internal void NoRadioCheckedChanged(bool isChecked)
		{
            NoteEnabled = true;
			NoChecked = isChecked;
			YesChecked = !NoChecked;           
			UpdateOk();
		}
		internal void NoteTextChanged()
		{
			UpdateOk();
		}
	}
}
