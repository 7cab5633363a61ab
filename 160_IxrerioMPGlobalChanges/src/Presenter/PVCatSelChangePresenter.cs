/*
 * Presents a category and selector change to the view by forwarding every member to
 * PVCatSelChangeModel. Each event accessor, command, list and value property casts _model and then
 * reads, writes or subscribes on the model. The Old* values are read-only, while the Selected*
 * values and NewLifeExpectancy can be written back. Requests for focus and for picking lists reach
 * the view through the forwarded events, and UpdateSelector hands a selector string straight to
 * the model.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Ixrerio.Busi.EDPL;
using Core.Data.Estimation;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.MP.GlobalChanges.Model;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class PVCatSelChangePresenter : PVBasePresenter
    {
        /// <summary>
        /// Add and remove act directly on the model's event, so a handler subscribed here is
        /// referenced by the model, not by this presenter, until it is removed.
        /// </summary>
        public event VoidDelegate SetFocusOnCategory
        {
            add
            {
                ((PVCatSelChangeModel)_model).SetFocusOnCategory += value;
            }
            remove
            {
                ((PVCatSelChangeModel)_model).SetFocusOnCategory -= value;
            }
        }

        /// <summary>
        /// Like SetFocusOnCategory, the subscription is stored on the model. The handler receives
        /// whatever CatSLPresenter the model passes when it raises the event.
        /// </summary>
        public event Action<CatSLPresenter> ShowCatSL
        {
            add
            {
                ((PVCatSelChangeModel)_model).ShowCatSL += value;
            }
            remove
            {
                ((PVCatSelChangeModel)_model).ShowCatSL -= value;
            }
        }

        /// <summary>
        /// Handlers receive the EDPL and SelectorSLParams values that the model supplies; as with
        /// the other events, the presenter keeps nothing itself.
        /// </summary>
        public event Action<EDPL, SelectorSLParams> ShowSelectorSL
        {
            add
            {
                ((PVCatSelChangeModel)_model).ShowSelectorSL += value;
            }
            remove
            {
                ((PVCatSelChangeModel)_model).ShowSelectorSL -= value;
            }
        }

        /// <summary>
        /// The commands live on the model and have public setters, so assigning one here replaces
        /// the model's command, and every later read through this presenter sees the replacement.
        /// </summary>
        public ICommand CatSLClickedCommand
        {
            get
            {
                return ((PVCatSelChangeModel)_model).CatSLClickedCommand;
            }
            set
            {
                ((PVCatSelChangeModel)_model).CatSLClickedCommand = value;
            }
        }

        public ICommand CatTextChangedCommand
        {
            get
            {
                return ((PVCatSelChangeModel)_model).CatTextChangedCommand;
            }
            set
            {
                ((PVCatSelChangeModel)_model).CatTextChangedCommand = value;
            }
        }

        public ICommand CatLostFocusCommand
        {
            get
            {
                return ((PVCatSelChangeModel)_model).CatLostFocusCommand;
            }
            set
            {
                ((PVCatSelChangeModel)_model).CatLostFocusCommand = value;
            }
        }

        /// <summary>
        /// The selector commands mirror the category ones: each get and set goes to the matching
        /// property on the model.
        /// </summary>
        public ICommand SelSLClickedCommand
        {
            get
            {
                return ((PVCatSelChangeModel)_model).SelSLClickedCommand;
            }
            set
            {
                ((PVCatSelChangeModel)_model).SelSLClickedCommand = value;
            }
        }

        public ICommand SelGotFocusCommand
        {
            get
            {
                return ((PVCatSelChangeModel)_model).SelGotFocusCommand;
            }
            set
            {
                ((PVCatSelChangeModel)_model).SelGotFocusCommand = value;
            }
        }

        public ICommand SelTextChangedCommand
        {
            get
            {
                return ((PVCatSelChangeModel)_model).SelTextChangedCommand;
            }
            set
            {
                ((PVCatSelChangeModel)_model).SelTextChangedCommand = value;
            }
        }

        public ICommand SelLostFocusCommand
        {
            get
            {
                return ((PVCatSelChangeModel)_model).SelLostFocusCommand;
            }
            set
            {
                ((PVCatSelChangeModel)_model).SelLostFocusCommand = value;
            }
        }

        public PVCatSelChangePresenter(PVCatSelChangeModel model)
            : base(model)
        {
        }

        /// <summary>
        /// The Old* values are get-only, so the view can show the previous category, selector and
        /// life expectancy but cannot change them.
        /// </summary>
        public string OldCategory
        {
            get
            {
                return ((PVCatSelChangeModel)_model).OldCategory;
            }
        }

        public string OldSelector
        {
            get
            {
                return ((PVCatSelChangeModel)_model).OldSelector;
            }
        }

        public string OldLifeExpectancy
        {
            get
            {
                return ((PVCatSelChangeModel)_model).OldLifeExpectancy;
            }
        }

        /// <summary>
        /// This setter performs no check and raises no notification; the value is handed to the
        /// model as is.
        /// </summary>
        public string NewLifeExpectancy
        {
            get
            {
                return ((PVCatSelChangeModel)_model).NewLifeExpectancy;
            }
            set
            {
                ((PVCatSelChangeModel)_model).NewLifeExpectancy = value;
            }
        }

        public string SelectedCategory
        {
            get
            {
                return ((PVCatSelChangeModel)_model).SelectedCategory;
            }
            set
            {
                ((PVCatSelChangeModel)_model).SelectedCategory = value;
            }
        }

        public string SelectedSelector
        {
            get
            {
                return ((PVCatSelChangeModel)_model).SelectedSelector;
            }
            set
            {
                ((PVCatSelChangeModel)_model).SelectedSelector = value;
            }
        }

        /// <summary>
        /// Returns whatever List the model property gives. List&lt;T&gt; raises no collection
        /// change notifications, so a view sees new items only when it reads the property again.
        /// </summary>
        public List<string> SelList
        {
            get
            {
                return ((PVCatSelChangeModel)_model).SelList;
            }
        }

        public List<string> CatList
        {
            get
            {
                return ((PVCatSelChangeModel)_model).CatList;
            }
        }

        /// <summary>
        /// Forwards the string unchanged; this presenter applies no check for null or empty values.
        /// </summary>
        public void UpdateSelector(string realSel)
        {
            ((PVCatSelChangeModel)_model).UpdateSelector(realSel);
        }


    }
}
