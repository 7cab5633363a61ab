/*
 * Gives a view a bindable face over a TOPRBModel: every property reads from and writes to the
 * model, and the presenter raises change notifications so bound controls refresh. The constructor
 * routes the model's own change notifications through the presenter, so values the model changes
 * itself also reach the view. Most options come in groups of three (price/note/do-not-change,
 * taxable/exempt/do-not-change, OP/non-OP/do-not-change, repaired by contractor/home
 * owner/do-not-change), and setting any member to true notifies all three so radio-style bindings
 * redraw together. The PWI flags and the notes list raise no notification from here.
 */
using Core.Sys;
using System;
using System.Windows.Input;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class TOPRBPresenter : Presenter<TOPRBModel>
    {
        /// <summary>
        /// Adding or removing a handler goes straight to the model's event, so the model raises it
        /// and the presenter keeps no handler list of its own.
        /// </summary>
        public event Action<PriceNoteListPresenter> ShowPriceNoteSL
        {
            add { _model.ShowPriceNoteSL += value; }
            remove { _model.ShowPriceNoteSL -= value; }
        }

        /// <summary>
        /// Reads and writes go to the model, so the view and the model share one command instance,
        /// and assigning here replaces the model's command.
        /// </summary>
        public ICommand NoteSLClickedCommand
        {
            get { return _model.NoteSLClickedCommand; }
            set { _model.NoteSLClickedCommand = value; }
        }

        public ICommand NoteSELostFocusCommand
        {
            get { return _model.NoteSELostFocusCommand; }
            set { _model.NoteSELostFocusCommand = value; }
        }

        /// <summary>
        /// Hooking the model's change event to OnChange lets the model raise notifications that
        /// bindings on this presenter receive; without it, values the model changes internally
        /// would not reach the view.
        /// </summary>
        public TOPRBPresenter(TOPRBModel model) : base(model)
        {
            _model.OnPropertyChange += base.OnChange;
        }

        /// <summary>
        /// Nothing to set up here; the constructor's hookup is the only wiring this presenter
        /// needs.
        /// </summary>
        public override void Initialized() { }

        #region Properties

        /// <summary>
        /// The plain value properties in this region notify on every set, true or false, unlike the
        /// option groups below.
        /// </summary>
        public bool IsVisible
        {
            get { return _model.IsVisible; }
            set
            {
                _model.IsVisible = value;
                OnChange(() => IsVisible);
            }
        }

        public string OP
        {
            get { return _model.OP; }
            set
            {
                _model.OP = value;
                OnChange(() => OP);
            }
        }

        public string NonOP
        {
            get { return _model.NonOP; }
            set
            {
                _model.NonOP = value;
                OnChange(() => NonOP);
            }
        }

        /// <summary>
        /// Only a true value raises notifications, and then for all three options of the group,
        /// because the model may change what the other two getters report. Setting false updates
        /// the model silently. Example: with Note selected, IsPrice = true notifies IsPrice, IsNote
        /// and IsPriceDoNotChange, so the view re-reads all three.
        /// </summary>
        public bool IsPrice
        {
            get { return _model.IsPrice; }
            set
            {
                _model.IsPrice = value;
                if (value)
                {
                    OnChange(() => IsPrice);
                    OnChange(() => IsNote);
                    OnChange(() => IsPriceDoNotChange);
                }
            }

        }

        public bool IsNote
        {
            get { return _model.IsNote; }
            set
            {
                _model.IsNote = value;
                if (value)
                {
                    OnChange(() => IsNote);
                    OnChange(() => IsPrice);
                    OnChange(() => IsPriceDoNotChange);
                }
            }

        }

        /// <summary>
        /// Choosing do-not-change follows the same rule as the other two: a true value notifies the
        /// whole price/note group.
        /// </summary>
        public bool IsPriceDoNotChange
        {
            get { return _model.IsPriceDoNotChange; }
            set
            {
                _model.IsPriceDoNotChange = value;
                if (value)
                {
                    OnChange(() => IsPriceDoNotChange);
                    OnChange(() => IsNote);
                    OnChange(() => IsPrice);
                }
            }

        }
        /// <summary>
        /// The tax group follows the same pattern: a true value notifies IsTaxable, IsExempt and
        /// IsTaxDoNotChange, and false updates the model without any notification.
        /// </summary>
        public bool IsTaxable
        {
            get { return _model.IsTaxable; }
            set
            {
                _model.IsTaxable = value;
                if (value)
                {
                    OnChange(() => IsTaxable);
                    OnChange(() => IsExempt);
                    OnChange(() => IsTaxDoNotChange);
                }
            }

        }

        public bool IsExempt
        {
            get { return _model.IsExempt; }
            set
            {
                _model.IsExempt = value;
                if (value)
                {
                    OnChange(() => IsExempt);
                    OnChange(() => IsTaxable);
                    OnChange(() => IsTaxDoNotChange);
                }
            }

        }
        public bool IsTaxDoNotChange
        {
            get { return _model.IsTaxDoNotChange; }
            set
            {
                _model.IsTaxDoNotChange = value;
                if (value)
                {
                    OnChange(() => IsTaxDoNotChange);
                    OnChange(() => IsTaxable);
                    OnChange(() => IsExempt);
                }
            }

        }

        /// <summary>
        /// OP, non-OP and OP-do-not-change make a third group with the same true-only notification
        /// across all three members.
        /// </summary>
        public bool IsOP
        {
            get { return _model.IsOP; }
            set
            {
                _model.IsOP = value;
                if (value)
                {
                    OnChange(() => IsOP);
                    OnChange(() => IsNonOP);
                    OnChange(() => IsOPDoNotChange);
                }
            }

        }

        public bool IsNonOP
        {
            get { return _model.IsNonOP; }
            set
            {
                _model.IsNonOP = value;
                if (value)
                {
                    OnChange(() => IsNonOP);
                    OnChange(() => IsOP);
                    OnChange(() => IsOPDoNotChange);
                }
            }
        }

        public bool IsOPDoNotChange
        {
            get { return _model.IsOPDoNotChange; }
            set
            {
                _model.IsOPDoNotChange = value;
                if (value)
                {
                    OnChange(() => IsOPDoNotChange);
                    OnChange(() => IsNonOP);
                    OnChange(() => IsOP);
                }
            }

        }

        /// <summary>
        /// The repaired-by group pairs contractor and home owner with a do-not-change choice; a
        /// true value on any one notifies all three.
        /// </summary>
        public bool IsRepairedByContractor
        {
            get { return _model.IsRepairedByContractor; }
            set
            {
                _model.IsRepairedByContractor = value;
                if (value)
                {
                    OnChange(() => IsRepairedByContractor);
                    OnChange(() => IsRepairedByHomeOwner);
                    OnChange(() => IsRepairedByDoNotChange);
                }
            }
        }

        public bool IsRepairedByHomeOwner
        {
            get { return _model.IsRepairedByHomeOwner; }
            set
            {
                _model.IsRepairedByHomeOwner = value;
                if (value)
                {
                    OnChange(() => IsRepairedByHomeOwner);
                    OnChange(() => IsRepairedByContractor);
                    OnChange(() => IsRepairedByDoNotChange);
                }
            }

        }
        public bool IsRepairedByDoNotChange
        {
            get { return _model.IsRepairedByDoNotChange; }
            set
            {
                _model.IsRepairedByDoNotChange = value;
                if (value)
                {
                    OnChange(() => IsRepairedByDoNotChange);
                    OnChange(() => IsRepairedByHomeOwner);
                    OnChange(() => IsRepairedByContractor);
                }
            }

        }
        /// <summary>
        /// The PWI flags call no OnChange, so a view bound to them is refreshed only if the model
        /// raises its own change event.
        /// </summary>
        public bool SetPWI
        {
            get { return _model.SetPWI; }
            set
            {
                _model.SetPWI = value;
            }
        }
        public bool UnsetPWI
        {
            get { return _model.UnsetPWI; }
            set
            {
                _model.UnsetPWI = value;
            }
        }

        public bool PWIDoNotChange
        {
            get { return _model.PWIDoNotChange; }
            set
            {
                _model.PWIDoNotChange = value;
            }
        }

        /// <summary>
        /// Set true or false, this notifies, so the home-owner option can be shown or hidden on
        /// every set.
        /// </summary>
        public bool IsHomeOwnerVisible
        {
            get { return _model.IsHomeOwnerVisible; }
            set
            {
                _model.IsHomeOwnerVisible = value;
                OnChange(() => IsHomeOwnerVisible);
            }
        }

        public bool IsPWIVisible
        {
            get { return _model.IsPWIVisible; }
            set
            {
                _model.IsPWIVisible = value;
                OnChange(() => IsPWIVisible);
            }
        }

        public bool IsOPSectionVisible
        {
            get { return _model.IsOPSectionVisible; }
            set
            {
                _model.IsOPSectionVisible = value;
                OnChange(() => IsOPSectionVisible);
            }
        }

        /// <summary>
        /// Kept apart from IsOPSectionVisible, so the OP section can be shown while its inputs are
        /// disabled.
        /// </summary>
        public bool IsOPSectionEnabled
        {
            get { return _model.IsOPSectionEnabled; }
            set
            {
                _model.IsOPSectionEnabled = value;
                OnChange(() => IsOPSectionEnabled);
            }
        }

        public string Note
        {
            get { return _model.Note; }
            set
            {
                _model.Note = value;
                OnChange(() => Note);
            }
        }

        /// <summary>
        /// Getter-only and never notified from here, so a bound list refreshes only when the model
        /// signals a change.
        /// </summary>
        public System.Collections.Generic.List<string> NotesList
        {
            get { return _model.NotesList; }
        }

        #endregion

    }
}
