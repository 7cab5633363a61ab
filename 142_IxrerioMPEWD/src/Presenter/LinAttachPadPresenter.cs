using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.MP.EWD.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LinAttachPadPresenter : Presenter<LinAttachPadModel>
    {
        /// <summary>
        /// Subscribing also wires the sub-models' accept actions to the model, and unsubscribing
        /// unwires them, so each add must be paired with a remove.
        /// </summary>
        public event Action<bool, TransferItemDoc> AcceptItem
        {
            add
            {
                _model.AcceptItem += value;
                _model.AttachSubModelAcceptAction();
            }
            remove
            {
                _model.AcceptItem -= value;
                _model.RemoveSubModelAcceptAction();
            }
        }

        public event Action CancelItem
        {
            add
            {
                _model.CancelItem += value;
                _model.AttachSubModelCancelAction();
            }
            remove
            {
                _model.CancelItem -= value;
                _model.RemoveSubModelCancelAction();
            }
        }


        public Action<string> ShowYesNoMessage;
        public Action InitializeAttachmentView;

        public LinImagePadModel.AddMultipleImagesDelegate AddMultipleImages
        {
            get { return _model.AddMultipleImages; }
            // The setter appends a handler instead of replacing the existing ones.
            set { _model.AddMultipleImages += value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model"></param>
        public LinAttachPadPresenter(LinAttachPadModel model) : base(model)
        {
            _model.PropertyChanged += OnChange;
            _model.ClearPresenters += ClearPresenters;
            _model.InitSubPresenter += InitSubPresenters;
            // Sub-presenters are built immediately and rebuilt whenever the model raises
            // InitSubPresenter. InitializeAttachmentView is still null during construction.
            InitSubPresenters();
        }

        public override void Initialized()
        {
            // A ShowYesNoMessage assigned after Initialized is not forwarded to the model.
            _model.ShowYesNoQuestion += ShowYesNoMessage;
        }

        private void InitSubPresenters()
        {
            if (_model.NotePadModel != null)
            {
                NotePadPresenter = new LinNotePadPresenter(_model.NotePadModel);
            }

            if (_model.ImagePadModel != null)
            {
                ImagePadPresenter = new LinImagePadPresenter(_model.ImagePadModel);
            }

            if (_model.SoundPadModel != null)
            {
                SoundPadPresenter = new LinSoundPadPresenter(_model.SoundPadModel);
            }

            if (InitializeAttachmentView != null)
            {
                InitializeAttachmentView();
            }
        }


        /// <summary>
        /// Returns a LinNotePadPresenter instance to be set by the view
        /// </summary>
        public LinNotePadPresenter NotePadPresenter
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a LinImagePadPresenter instance to be set by the view
        /// </summary>
        public LinImagePadPresenter ImagePadPresenter
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a LinSoundPadPresenter instance to be set by the view
        /// </summary>
        public LinSoundPadPresenter SoundPadPresenter
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the ReadOnly indicator.  True if available
        /// </summary>
        public bool ReadOnly
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets the list of attachment types
        /// </summary>
        public ObservableCollection<string> AttachmentTypes
        {
            get { return _model.AttachmentTypes; }
        }

        /// <summary>
        /// Gets and sets the selected attachment type index
        /// </summary>
        public int SelectedAttachmentTypeIndex
        {
            // This cast relies on the dropdown order matching the AttachmentTypeEnum values.
            get { return (int)_model.SelectedAttachmentTypeIndex; }
            set { _model.SelectedAttachmentTypeIndex = (LinAttachPadModel.AttachmentTypeEnum)value; }
        }

        /// <summary>
        /// Gets and sets the list of attachment types
        /// </summary>
        public List<string> CoverageTypes
        {
            get
            {
                var types = new List<string>();
                foreach (CoverageDataRow cdr in _model.CoverageTypes)
                    types.Add(cdr.Type.ToString());
                return types;
            }
        }

        public string CoverageDisplayMember
        {
            get { return _model.CoverageDisplayMember; }
        }

        public int SelectedCoverageTypeIndex
        {
            get { return _model.SelectedCoverageTypeIndex; }
            set { _model.SelectedCoverageTypeIndex = value; }
        }

        /// <summary>
        /// Returns the visible indicator.
        /// </summary>
        public bool Visible
        {
            get { return _model.Visible; }
        }

        /// <summary>
        /// Returns the visible indicator.
        /// </summary>
        public bool CoverageTypeVisible
        {
            get { return _model.CoverageTypeVisible; }
        }

        /// <summary>
        /// Returns the visible indicator.
        /// </summary>
        public bool CheckInternalVisible
        {
            get { return _model.CheckInternalVisible;}
        }

        /// <summary>
        /// Returns the attach checked indicator.
        /// </summary>
        public bool AttachChecked
        {
            get { return _model.AttachChecked; }
            set { _model.AttachChecked = value; }
        }

        /// <summary>
        /// Returns the internal checked indicator.
        /// </summary>
        public bool InternalChecked
        {
            get { return _model.InternalChecked; }
            set { _model.InternalChecked = value; }
        }

        /// <summary>
        /// Returns the internal enabled indicator.
        /// </summary>
        public bool InternalEnabled
        {
            get { return _model.InternalEnabled; }
        }

        /// <summary>
        /// Returns the InternalText
        /// </summary>
        public string InternalText
        {
            get
            {
                return RS.EWD2_INTERNAL_NOTE;
            }
        }

        /// <summary>
        /// Returns the CoverageText
        /// </summary>
        public string CoverageText
        {
            get
            {
                return RS.EWD2_COVERAGE_LABEL;
            }
        }

        /// <summary>
        /// Returns the AttachmentText
        /// </summary>
        public string AttachmentText
        {
            get
            {
                return RS.EWD2_ATTACHMENT_TYPE;
            }
        }
        
        /// <summary>
        /// Returns the InternalNote property
        /// </summary>
        public bool InternalNote
        {
            get
            {
                return _model.InternalChecked;
            }
            set
            {
                _model.InternalChecked = value;
            }
        }

        /// <summary>
        /// Returns the Attach property
        /// </summary>
        public bool Attach
        {
            get
            {
                return _model.AttachChecked;
            }
        }

        /// <summary>
        /// Returns the attach checked indicator.
        /// </summary>
        public bool TypeReadOnly
        {
            // Returns the inverse of the model's flag.
            get { return !_model.TypeReadOnly; }
        }

        /// <summary>
        /// Returns the attach checked indicator.
        /// </summary>
        public bool AttachEnabled
        {
            get { return _model.AttachEnabled; }
        }

        /// <summary>
        /// Returns the attach checked indicator.
        /// </summary>
        public string AttachText
        {
            get { return _model.AttachText; }
        }     
   
        /// <summary>
        /// Returns the attach checked indicator.
        /// </summary>
        public bool CoverageEnabled
        {
            get { return _model.CoverageEnabled; }
        }   

        /// <summary>
        /// Processes the Yes/No question messagebox result
        /// </summary>
        /// <param name="result"></param>
        /// <param name="model"></param>
        public void YesNoQuestionClosed(Result result, MessageBoxModel model)
        {
            _model.YesNoQuestionClosed(result,model);
        }

        /// <summary>
        /// Flush unsaved notes, images, or sounds to model
        /// </summary>
        public void FlushData()
        {
            // Each flush is guarded by its model, not its presenter. If a model is set without a
            // rebuild, the matching presenter may be null.
            if (_model.NotePadModel != null)
            {
                NotePadPresenter.FlushData();
            }

            if (_model.ImagePadModel != null)
            {
                ImagePadPresenter.FlushData();
            }

            if (_model.SoundPadModel != null)
            {
                SoundPadPresenter.FlushData();
            }
        }

        /// <summary>
        /// Presenters are dropped before their models, so neither survives a reset.
        /// </summary>
        private void ClearPresenters()
        {              
            ImagePadPresenter = null;              
            SoundPadPresenter = null;              
            NotePadPresenter = null;   
            _model.NotePadModel = null;              
            _model.ImagePadModel = null;              
            _model.SoundPadModel = null;
        }
    }
}
