/*
 * Presents the price/note, tax, OP and repair options for a change by forwarding each member to
 * the PVTOPRBModel held in _pvtoprbModel. The option flags, Note and the visibility flags read and
 * write the model, and the Old* values are read-only. NotesList is the model's observable
 * collection. A price note picking list is requested through ShowPriceNoteSL, whose handlers are
 * attached to the model's event.
 */
using System;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class PVTOPRBPresenter : PVBasePresenter
    {
        /// <summary>
        /// A typed copy of the constructor's model, so members reach PVTOPRBModel without casting
        /// _model each time. It is readonly, so it is never swapped after construction.
        /// </summary>
        private readonly PVTOPRBModel _pvtoprbModel;
        public event Action<PriceNoteListPresenter> ShowPriceNoteSL
        {
            add
            {
                // With a null model, adding a handler does nothing instead of throwing.
                if (_pvtoprbModel != null)
                {
                    _pvtoprbModel.ShowPriceNoteSL += value;
                }

            }
            remove
            {
                // Matches the guard in add, so removing a handler does not throw for a null model.
                if (_pvtoprbModel != null)
                {
                    _pvtoprbModel.ShowPriceNoteSL -= value;
                }
            }
        }

        /// <summary>
        /// Both commands are stored on the model; setting one here replaces the command the model
        /// holds.
        /// </summary>
        public ICommand NoteSLClickedCommand
        {
            get { return _pvtoprbModel.NoteSLClickedCommand; }
            set { _pvtoprbModel.NoteSLClickedCommand = value; }
        }

        public ICommand NoteSELostFocusCommand
        {
            get { return _pvtoprbModel.NoteSELostFocusCommand; }
            set { _pvtoprbModel.NoteSELostFocusCommand = value; }
        }

        public PVTOPRBPresenter(PVTOPRBModel model)
            : base(model)
        {
            _pvtoprbModel = model;
        }

        #region Properties

#pragma warning disable 108,114
        /// <summary>
        /// The new modifier makes OP and NonOP hide same-named members inherited from the base, so
        /// a call through a PVBasePresenter reference reaches the base member, not these.
        /// </summary>
        new public string OP
        {
            get
            {
                return _pvtoprbModel.OP;
            }
            set
            {
                _pvtoprbModel.OP = value;
            }
        }

        new public string NonOP
        {
            get
            {
                return _pvtoprbModel.NonOP;
            }
            set
            {
                _pvtoprbModel.NonOP = value;
            }
        }

        /// <summary>
        /// IsPrice and IsNote, IsTaxable and IsExempt, and IsOP and IsNonOP each form a pair of
        /// separate flags. No setter here clears the other flag of its pair, so this presenter does
        /// not keep the pairs exclusive.
        /// </summary>
        public bool IsPrice
        {
            get
            {
                return _pvtoprbModel.IsPrice;
            }
            set
            {
                _pvtoprbModel.IsPrice = value;
            }
        }

        public bool IsNote
        {
            get
            {
                return _pvtoprbModel.IsNote;
            }
            set
            {
                _pvtoprbModel.IsNote = value;
            }
        }

        public bool IsTaxable
        {
            get
            {
                return _pvtoprbModel.IsTaxable;
            }
            set
            {
                _pvtoprbModel.IsTaxable = value;
            }
        }

        public bool IsExempt
        {
            get
            {
                return _pvtoprbModel.IsExempt;
            }
            set
            {
                _pvtoprbModel.IsExempt = value;
            }
        }

        public bool IsOP
        {
            get
            {
                return _pvtoprbModel.IsOP;
            }
            set
            {
                _pvtoprbModel.IsOP = value;
            }
        }

        public bool IsNonOP
        {
            get
            {
                return _pvtoprbModel.IsNonOP;
            }
            set
            {
                _pvtoprbModel.IsNonOP = value;
            }
        }

        /// <summary>
        /// The same pairing applies to who repaired; each setter writes only its own flag.
        /// </summary>
        public bool IsRepairedByContractor
        {
            get { return _pvtoprbModel.IsRepairedByContractor; }
            set { _pvtoprbModel.IsRepairedByContractor = value; }
        }

        public bool IsRepairedByHomeOwner
        {
            get { return _pvtoprbModel.IsRepairedByHomeOwner; }
            set { _pvtoprbModel.IsRepairedByHomeOwner = value; }
        }

        /// <summary>
        /// The visibility flags can be set as well as read, and they live on the model like the
        /// option flags.
        /// </summary>
        public bool IsHomeOwnerVisible
        {
            get { return _pvtoprbModel.IsHomeOwnerVisible; }
            set { _pvtoprbModel.IsHomeOwnerVisible = value; }
        }

        public bool IsPWIVisible
        {
            get { return _pvtoprbModel.IsPWIVisible; }
            set { _pvtoprbModel.IsPWIVisible = value; }
        }

        public bool IsPaidWhenIncurred
        {
            get { return _pvtoprbModel.IsPaidWhenIncurred; }
            set { _pvtoprbModel.IsPaidWhenIncurred = value; }
        }

        public bool IsOPSectionVisible
        {
            get { return _pvtoprbModel.IsOPSectionVisible; }
            set { _pvtoprbModel.IsOPSectionVisible = value; }
        }

        public string Note
        {
            get { return _pvtoprbModel.Note; }
            set { _pvtoprbModel.Note = value; }
        }

        /// <summary>
        /// This is an ObservableCollection, so a bound list updates as notes are added to or
        /// removed from it, without this property being read again.
        /// </summary>
        public ObservableCollection<string> NotesList
        {
            get { return _pvtoprbModel.NotesList; }
        }

        /// <summary>
        /// The Old* strings are get-only; the view can show them but cannot write them back.
        /// </summary>
        public string OldPriceOrNoteValue
        {
            get { return _pvtoprbModel.OldPriceOrNoteValue; }
        }

        public string OldNoteValue
        {
            get { return _pvtoprbModel.OldNoteValue; }
        }

        public string OldOpOrNonOpValue
        {
            get { return _pvtoprbModel.OldOpOrNonOpValue; }
        }

        public string OldTaxValue
        {
            get { return _pvtoprbModel.OldTaxValue; }
        }

        public string OldRepairedByValue
        {
            get { return _pvtoprbModel.OldRepairedByValue; }
        }

        public string OldPWIValue
        {
            get { return _pvtoprbModel.OldPWIValue; }
        }

        #endregion
#pragma warning restore 108,114

    }
}
