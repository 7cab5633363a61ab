/*
 * Backs the inspection-standards question shown when the estimate has contractor labor trades.
 * Initialize loads the comment, then counts the trades. Under three, the question becomes
 * REMOVE_OP and applyOP is false; at three or more it becomes APPLY_OP and applyOP is true. It
 * then lists the translated trade names and sets the OK state. After that, the radio and note
 * handlers only switch note entry and recompute OkButtonEnabled. Each property except TradesItems
 * raises OnChange only when its value actually changes.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.MP.Proj.Model.BestPractices
{
    public class InsStdsModel : BestPrcaticesCommonModel
    {
        private string noteText;
        private bool noRadioChecked;
        private bool yesRadioChecked;
        private bool notesEnabled;
        private bool okButtonEnabled;
        private string warningLblText;
        private string questionLblText;
        private List<string> tradesItems;
        /// <summary>
        /// Set only by SetMessage; true exactly when three or more contractor labor components were
        /// found.
        /// </summary>
        internal bool applyOP;

        public void SetComments(string value)
        {
            NoteText = value;
            // Any non-empty comment selects No; a null or empty one clears it.
            NoRadioChecked = !string.IsNullOrEmpty(value);
        }

        public string NoteText
        {
            get { return noteText; }
            set
            {
                if (noteText == value) return;
                noteText = value;
                OnChange("NoteText");
            }
        }

        public bool NoRadioChecked
        {
            get { return noRadioChecked; }
            set
            {
                if (noRadioChecked == value) return;
                noRadioChecked = value;
                OnChange("NoRadioChecked");
                
             }
        }

        public bool YesRadioChecked
        {
            get { return yesRadioChecked; }
            set
            {
                if (yesRadioChecked == value) return;
                yesRadioChecked = value;
                OnChange("YesRadioChecked");
            }
        }

        public bool NotesEnabled
        {
            get { return notesEnabled; }
            set
            {
                if (notesEnabled == value) return;
                notesEnabled = value;
                OnChange("NotesEnabled");
            }
        }

        public bool OkButtonEnabled
        {
            get { return okButtonEnabled; }
            set
            {
                if (okButtonEnabled == value) return;
                okButtonEnabled = value;
                OnChange("OkButtonEnabled");
            }
        }

        public string WarningLblText
        {
            get { return warningLblText; }
            set
            {
                if (warningLblText == value) return;
                warningLblText = value;
                OnChange("WarningLblText");
            }
        }

        public string QuestionLblText
        {
            get { return questionLblText; }
            set
            {
                if (questionLblText == value) return;
                questionLblText = value;
                OnChange("QuestionLblText");
            }
        }

        public List<string> TradesItems
        {
            get { return tradesItems; }
            // Raises a change on every assignment, even when the same list is set again.
            set { tradesItems = value; OnChange("TradesItems"); }
        }

        public void Initialize(EstData ed, string comment)
        {
            if (ed != null)
                Initialize(ed);
            // Runs before the radios are forced below, so the No flag it sets is then overwritten
            // to true in any case.
            SetComments(comment);
            // Must exist before SetTrades, which clears and fills this list.
            TradesItems = new List<string>();
            SetMessage();
            SetTrades();           
            // Evaluated before the radios are set, so it reflects only the loaded note. The radio
            // assignments below do not call UpdateOk.
            UpdateOk();
            YesRadioChecked = false;
            NoRadioChecked = true;
            
        }

        private void SetMessage()
        {
            var prm = _data.Prm;
            
            // Example: two labor components give LESS_THAN_THREE_TRADES with REMOVE_OP; three give
            // THREE_OR_MORE_TRADES with APPLY_OP.
            if (_data.Components.ContractorLabComponents.Count < 3)
            {
                WarningLblText = Ixrerio.Data.Res.RS.LESS_THAN_THREE_TRADES;
                QuestionLblText = Ixrerio.Data.Res.RS.REMOVE_OP;
                applyOP = false;
            }
            else
            {
                WarningLblText = Ixrerio.Data.Res.RS.THREE_OR_MORE_TRADES;
                QuestionLblText = Ixrerio.Data.Res.RS.APPLY_OP;
                applyOP = true;
            }

        }

        private void SetTrades()
        {
            TradesItems.Clear();
            Ixrerio.Data.ProjDoc.ComponentDoc cmp = null;
            // GetFirst and GetNext walk the collection through cmp. The do-while body runs only
            // when a first component exists, so an empty collection leaves the list empty.
            if (_data.Components.ContractorLabComponents.GetFirst(out cmp))
            {
                do
                {
                    // Each entry is the component's code and description turned into display text
                    // under the "L" division.
                    TradesItems.Add(_data.Translator.CmpDescToDisplay( "L", cmp.Code, cmp.Desc));
                } while (_data.Components.ContractorLabComponents.GetNext(ref cmp));

            }
        }

        internal void UpdateOk()
        {
            // OK is enabled when the answer is Yes, to "apply" or to "remove". A No needs a
            // non-blank note, and a null note counts as blank.
            OkButtonEnabled =  YesRadioChecked || ((NoteText ?? "").Trim().Length > 0);

        }
        /// <summary>
        /// Leaves YesRadioChecked itself unchanged and reads whatever value it already holds.
        /// </summary>
        internal void YesRadioCheckedChanged()
        {
            NotesEnabled = false;
            UpdateOk();
        }

        /// <summary>
        /// Turns note entry on, then recomputes OK from the current Yes value and note.
        /// </summary>
        internal void NoRadioCheckedChanged()
        {
            NotesEnabled = true;
            UpdateOk();
        }

        internal void NoteTextChanged()
        {
            UpdateOk();
        }
    }
}
