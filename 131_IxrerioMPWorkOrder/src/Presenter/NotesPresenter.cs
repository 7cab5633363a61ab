using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using System;
using System.Linq;
using Core.MP.Model.UI.Extended;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.Data.ProjDoc;
using System.Collections.ObjectModel;
using Ixrerio.Data.Res;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.WorkOrder;
using Ixrerio.MP.Global;
using Core.MP.Model.UI;

namespace Ixrerio.MP.WorkOrder.Presenter
{
    public class NotesPresenter : Core.Sys.Presenter<NotesModel>, IWorkOrderPresenter
    {
        #region private attributes
        bool _roomNotesEnabled;
        GroupingTreeControlPresenter _groupingTreePresenter;
        #endregion

        #region Events
        public event Action<DefaultNotesPresenter> ShowImportNoteView;
        #endregion

        #region public enums, constants, & static methods

        #endregion

        #region Constructor Area(s)
        public NotesPresenter(NotesModel model)
            : base(model)
        {
            this.ClearCommand = new RelayCommand(OnClearClicked);
            this.ImportCommand = new RelayCommand(OnImportClicked);
            this.LoadDefaultCommand = new RelayCommand(OnLoadDefaultClicked) { IsEnabled = false };
            this.SaveAsDefaultCommand = new RelayCommand(OnSaveAsDefaultClicked) { IsEnabled = false };         
            this.RtfEditorEnabled = false;                      
        }
        #endregion

        #region IWorkOrderPresenter implementation
        public override void Initialized()
        {
            
        }
        #endregion

        #region public properties
        public ObservableCollection<CategoryItem> CategoryList
        {
            get { return _model.CategoryList; }
            set { _model.CategoryList = value; OnChange("CategoryList"); }
        }

        public CategoryItem SelectedCategory
        {
            get { return _model.SelectedCategory; }
            set
            {
                //Set buttons 'enabled'
                this.LoadDefaultCommand.IsEnabled = value != null;
                this.SaveAsDefaultCommand.IsEnabled = value != null;
                this.RtfEditorEnabled = value != null;
                SaveCategoryRtfContent(() => //Save current rtf to category doc if RTF content changed
                    {
                        _model.SelectedCategory = value;
                        LoadNewCatDoc(); //loads cat doc and category RTF content for the selected cat item...

                        OnChange("SelectedCategory"); 
                    });
            } 
        }
        public bool RtfEditorEnabled
        {
            get { return _model.RtfEditorEnabled; }
            set
            {
                _model.RtfEditorEnabled = value;
                OnChange("RtfEditorEnabled");
            }
        }

        public WorkOrderCatDoc CurrentCatDoc
        {
            get { return _model.CurrentCatDoc; }
            set { _model.CurrentCatDoc = value; }
        }

        public string RtfCategoryContent
        {
            get { return _model.RtfCategoryContent; }
            set { _model.RtfCategoryContent = value; OnChange("RtfCategoryContent"); }
        }
        #endregion


        #region Default Category Notes        
        public RelayCommandBase ImportCommand { get; private set; }
        public RelayCommandBase ClearCommand { get; private set; }
        public RelayCommandBase LoadDefaultCommand { get; private set; }
        public RelayCommandBase SaveAsDefaultCommand { get; private set; }
        private void OnLoadDefaultClicked()
        {
            GetDefaultCatNote(defaultNote =>
                    {
                        if (String.IsNullOrEmpty(defaultNote))
                        {
                            this.SendWarning(RS.WO_UI_CAT_NOTE_NOT_FOUND(_model.Data.ConnectedEDPL.Translator.CatCodeToDisplay(this.SelectedCategory.Code)));
                            return;
                        }

                        //--confirm overwrite if necessary
                        
                        bool rtfHasSomething = RtfParser.PlainTextFromRtf(this.RtfCategoryContent.Trim()).Length > 0;
                        if (!rtfHasSomething)
                        {
                            this.RtfCategoryContent = defaultNote;
                        }
                        else                         
                        {
                            this.AskYesNoQuestion(RS.WO_UI_OVERWRITE_NOTE, (bool overWriteNoteBool) =>
                                    {
                                        if (overWriteNoteBool == true)
                                        {
                                            this.RtfCategoryContent = defaultNote;
                                        }
                                    });
                        }           
                    });
           
        }

        private void GetDefaultCatNote(Action<string> onGetDefaultCatNoteComplete)
        {
            IProfileData state = _model.State.Xm8Tables.ProfileData;
            //Does user have an 'Cat Note' setting?
            DefaultNoteDoc note = new DefaultNoteDoc();
            if (this.SelectedCategory == null)
            {
                return;
            }
            string catCode = this.SelectedCategory.Code;
            state.GetByCodeAsync(ProfileDataTypes.WorkOrderCatNote, catCode, (bool wasGotten, string desc, byte[] bytes) =>
                {
                    if (wasGotten && note.Load(bytes, true))
                    {
                        string defaultNote = note.Note;
                        if (onGetDefaultCatNoteComplete != null)
                        {
                            onGetDefaultCatNoteComplete(defaultNote);
                        }
                    }
                    else
                    {
                        if (onGetDefaultCatNoteComplete != null)
                        {
                            onGetDefaultCatNoteComplete(null);
                        }
                    }
                });           
        }


        private void OnSaveAsDefaultClicked()
        {
            string note = this.RtfCategoryContent.Trim();
            if (note.Length == 0)
            {
                this.SendWarning(RS.WO_UI_NOTHING_TO_SAVE);
                return;
            }
            GetDefaultCatNote(oldNote =>
                {
                    if (!String.IsNullOrEmpty(oldNote))
                    {
                        //Would you like to overwrite default cat note for cat plb?
                        string msg = RS.WO_UI_OVERWRITE_DEF_CAT_NOTE(_model.Data.ConnectedEDPL.Translator.CatCodeToDisplay( this.SelectedCategory.Code));

                        this.AskYesNoQuestion(msg, (bool yesNoAnswer) => 
                        {
                            if (!yesNoAnswer)
                            {
                                return;
                            }
                            this.SaveNote(note);
                        });
                    }
                    else
                    {
                        this.SaveNote(note);
                    }
                });

            
        }

        /// <summary>
        /// Save RTF string as default category note
        /// </summary>
        /// <param name="note">RTF string to save</param>
        public void SaveNote(string note)
        {
            //Save note as Default Cat Note.....
            IProfileData state = _model.State.Xm8Tables.ProfileData;
            string selectedCatCode = this.SelectedCategory.Code;
            var dNoteDoc = new DefaultNoteDoc { Note = note};
            byte[] bytes;
            if (!DefaultNoteDoc.Save(dNoteDoc, out bytes))
            {
                SendWarning(RS.WO_UI_NOTE_PAGE_ERR_SAVE_DEF_NOTE(_model.Data.ConnectedEDPL.Translator.CatCodeToDisplay(selectedCatCode)));
                return;
            }
            state.AddOrUpdateAsync(null, ProfileDataTypes.WorkOrderCatNote, selectedCatCode, "", bytes, (wasUpdatedOrSaved) =>
                {
                    if (!wasUpdatedOrSaved)
                    {
                        SendWarning(RS.WO_UI_NOTE_PAGE_ERR_SAVE_DEF_NOTE(_model.Data.ConnectedEDPL.Translator.CatCodeToDisplay(selectedCatCode)));
                        return;
                    }
                });
        }

        private void LoadNewCatDoc()
        {
            WorkOrderCatDoc catDoc;
            if (this.SelectedCategory != null && this.SelectedCategory.Code != null && _model.Data.WorkOrderInfo.EstAttributes.Categories.Get(this.SelectedCategory.Code, out catDoc))
            {
                this.CurrentCatDoc = catDoc;
                this.RtfCategoryContent = catDoc.Note;
            }
            else
            {
                CurrentCatDoc = null;
                this.RtfCategoryContent = string.Empty;
            }
        }

        //Save any changed user notes to the category doc
        private void SaveCategoryRtfContent(Action onComplete)
        {
            var trans = _model.Data.ConnectedEDPL.Translator;
            string newNote = this.RtfCategoryContent;
            bool isRtfContentEmpty = newNote == null || newNote.Trim().Length == 0;
            if (this.CurrentCatDoc != null && (this.CurrentCatDoc.Note.Length>0 || !isRtfContentEmpty) && this.CurrentCatDoc.Note != newNote)
            {
                //use YesNo Msg box to prompt a "would you like to save Note for postive answer"
               this.AskYesNoQuestion(RS.WO_UI_SAVE_CAT_NOTE(trans.CatCodeToDisplay(this.CurrentCatDoc.Code)), delegate(bool wasYes) 
               {
                   if (wasYes == true)
                   {
                       CurrentCatDoc.Note = newNote;
                   }
                   onComplete();
               });
            }
            else
            {
                onComplete();
            }
        }

        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            RtfEditorModel reModel = new RtfEditorModel(_model.State);
           RtfEditorPresenter rePresenter = new RtfEditorPresenter(reModel);
           return rePresenter;
        }
                
        #endregion

        #region
        public string RtfRoomNotesContent
        {
            get { return _model.RtfRoomNotesContent; }
            set { _model.RtfRoomNotesContent = value; OnChange("RtfRoomNotesContent"); }
        }

        public bool RoomNoteEditorIsEnabled
        {
            get { return _roomNotesEnabled; }
            private set
            {
                if (value != _roomNotesEnabled)
                {
                    _roomNotesEnabled = value;
                    OnChange("RoomNoteEditorIsEnabled");
                }
            }
        }

        void OnClearClicked()
        {
            if (this.RtfRoomNotesContent == null)
            {
                return;
            }
            if (RtfParser.PlainTextFromRtf(this.RtfRoomNotesContent.Trim()).Length > 0)
            {
                this.AskYesNoQuestion(RS.WO_UI_CLEAR_NOTE, delegate(bool result) 
                {
                    if (result)
                    {
                        RtfRoomNotesContent = string.Empty;
                    }
                });
            }            
        }

        private void OnImportClicked()
        {
            DefaultNotesModel defaultNotesModel = new DefaultNotesModel(ProfileDataTypes.WorkOrderRoomNote, _model.State); 
            defaultNotesModel.Title = RS.WO_UI_ROOM_NOTES_TITLE;

            var presenter = new DefaultNotesPresenter(defaultNotesModel);
            presenter.WindowClosedEvent += returnedModel =>
                {
                    if (returnedModel.DialogResult == true)
                    {
                        if (!String.IsNullOrEmpty(RtfRoomNotesContent))
                        {
                            if (RtfParser.PlainTextFromRtf(this.RtfRoomNotesContent.Trim()).Length > 0)
                            {
                                this.AskYesNoQuestion(RS.WO_UI_OVERWRITE_NOTE, (bool overWriteNote) =>
                                    {
                                        if (overWriteNote == true)
                                        {
                                            RtfRoomNotesContent = returnedModel.RtfContent;
                                        }
                                    });
                            }
                            else
                            {
                                RtfRoomNotesContent = returnedModel.RtfContent;
                            }
                        }
                        else
                        {
                            RtfRoomNotesContent = returnedModel.RtfContent;
                        }
                        // note is saved only upon exit from Tool
                    }
                };

            ShowImportNoteView(presenter);
        }

        [NotNull]
        public GroupingTreeControlPresenter GroupingTreeControlPresenter
        {
            get
            {
                if (_groupingTreePresenter == null)
                {
                    var rootGroup = _model.Data.RootGroup;
                    string projectId = _model.Data.WorkOrderDoc.Info.ProjCode;
                    //test for marked groups
                    var emptyMarks = new GroupMarks();                    
                    if (!_model.Data.WorkOrderInfo.EstAttributes.AllGrouping)
                    {
                        WorkOrderData.GetMarksOfUnmarked(_model.Data.RootGroup, 
                            new GroupMarks(_model.Data.WorkOrderInfo.EstAttributes.MarkedGrouping), emptyMarks);
                    }
                    var unmarkedMarks = emptyMarks;

                    var model = new GroupingTreeControlModel(rootGroup, unmarkedMarks, _model.State, projectId, false);
                    _groupingTreePresenter = new GroupingTreeControlPresenter(model);
                    _groupingTreePresenter.SelectedGroupChanged += this.RoomGroupChanged;
                    _groupingTreePresenter.SelectFirstGroup();
                }
                return _groupingTreePresenter;
            }
        }

        private void RoomGroupChanged(GroupingTreeItem oldGroupItem, GroupingTreeItem newGroupItem)
        {
            if (oldGroupItem != null)
            {
                this.SaveRoomNote(oldGroupItem.ID, true, () => { this.ReloadNote(newGroupItem); });
            }
            else
            {
                this.ReloadNote(newGroupItem);
            }

            //Enable/Disable editor
            RoomNoteEditorIsEnabled = (newGroupItem != null && newGroupItem.ID > 0); 
        }



        public void ReloadNote([CanBeNull]GroupingTreeItem groupingTreeItem)
        {
            if (groupingTreeItem != null) //new selected room was clicked
            {
                LoadNewRoomNote(groupingTreeItem.ID);
            }
        }

        private void LoadNewRoomNote(int newGroupItemID)
        {
            if (!_model.Data.WorkOrderInfo.EstAttributes.AllGrouping)
            {
                GroupMarks markedMarks = new GroupMarks(_model.Data.WorkOrderInfo.EstAttributes.MarkedGrouping);
                if (!markedMarks.IsMarked(newGroupItemID))
                {
                    this.RtfRoomNotesContent = string.Empty;
                    return; 
                }
            }
            RoomNoteDoc noteDoc; 
            if (_model.Data.WorkOrderInfo.RoomNotes.Get(newGroupItemID, out noteDoc)) 
            {
                this.RtfRoomNotesContent = noteDoc.Note;
            }
            else
            {
                this.RtfRoomNotesContent = string.Empty;
            }
        }          

        public void SaveRoomNote(int groupId, bool prompt, [NotNull]Action onComplete)
        {
            if (groupId <= 0)
            {
                onComplete();
                return; //Doing nothing can be considered complete
            }
            string newRoomNote = this.RtfRoomNotesContent;
            bool isRtfContentEmpty = newRoomNote.Trim().Length == 0;

            RoomNoteDoc existingRoomNoteDoc;
            if (!_model.Data.WorkOrderInfo.RoomNotes.Get(groupId, out existingRoomNoteDoc))
            {                
                // note not found
                if (!isRtfContentEmpty)
                {
                    // save new note
                    if (prompt)
                    {
                        SaveRoomNotePrompt(groupId, (saveRoomNotes) =>
                        {                            
                            if (saveRoomNotes)
                            {
                                _model.Data.WorkOrderInfo.RoomNotes.Add(new RoomNoteDoc { GroupID = groupId, Note = newRoomNote});
                            }
                            onComplete();
                        });
                    }
                    else
                    {
                        _model.Data.WorkOrderInfo.RoomNotes.Add(new RoomNoteDoc { GroupID = groupId, Note = newRoomNote});
                        onComplete();
                    }
                }
                else
                {
                    // nothing to save
                    onComplete();
                }
            }
            else
            {
                // found note, which is new version and which is old version?
                if (existingRoomNoteDoc.Note.Length > 0 || !isRtfContentEmpty)
                {
                    // anything to save?
                    if (existingRoomNoteDoc.Note != newRoomNote)
                    {
                        // save changes
                        if (prompt)
                        {
                            SaveRoomNotePrompt(groupId, (saveRoomNotes) =>
                            {
                                if (saveRoomNotes)
                                {
                                    existingRoomNoteDoc.Note = newRoomNote;
                                }
                                onComplete();
                            });
                        }
                        else
                        {
                            existingRoomNoteDoc.Note = newRoomNote;
                            onComplete();
                        }
                    }
                    else
                    {
                        onComplete();
                    }
                }
                else
                {
                    onComplete();
                }
            }
        }

        private void SaveRoomNotePrompt(int groupItemID, Action<bool> onComplete)
        {
            string groupItem = string.Empty;

            GroupingDoc groupingDoc;
            if (_model.Data.WorkOrderDoc.Get(groupItemID, out groupingDoc))
            {
                groupItem = groupingDoc.Code;
            }

            this.AskYesNoQuestion(RS.WO_UI_SAVE_ROOM_NOTE(groupItem), onComplete);
        }
        #endregion

        #region public methods
        public void Save(Action onComplete)
        {
            SaveCategoryRtfContent(() =>
                {
                    if (GroupingTreeControlPresenter != null && GroupingTreeControlPresenter.SelectedGroup != null)
                    {
                        SaveRoomNote(GroupingTreeControlPresenter.SelectedGroup.ID, true, onComplete);
                    }
                    else
                    {
                        onComplete();
                    }
                });            
        }
        #endregion
    }
}
