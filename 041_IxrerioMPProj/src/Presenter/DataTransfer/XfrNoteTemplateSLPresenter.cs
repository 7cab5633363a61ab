/*
 * Builds a three-column smart list of note templates (code, note, text) and lets callers read
 * which rows are selected. The constructor wraps the same model in a SmartListPresenter, then
 * defines the columns and fills the rows. Rows come from template files in the model's path, or
 * from the database when that path is null or empty. The database load runs through a callback,
 * with the model's WaitingForData flag raised until its rows are added. GetSelectedItems reports
 * whatever rows the model's GetSelectedRows delegate returns.
 */
using System.Collections.Generic;
using System.IO;
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.Global;

namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
    /// <summary>
    /// A presenter class for the xfr note template smart list
    /// </summary>
    public class XfrNoteTemplateSLPresenter : Presenter<XfrNoteTemplateSLModel>, IDataSelectionProvider
    {
        #region Model Properties

        #region Xm8State
        /// <summary>
        /// The current configuration
        /// </summary>
        [NotNull]
        internal IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }
        #endregion
        #region Path
        /// <summary>
        /// The current path
        /// </summary>
        [NotNull]
        internal string Path
        {
            get { return _model.Path; }
        }
        #endregion

        #region SLPresenter

        /// <summary>
        /// The smartlist
        /// </summary>
        [NotNull]
        public SmartListPresenter SLPresenter;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The XfrNoteTemplate smart list presenter's constructor
        /// </summary>
        /// <param name="model">The model's dataContext</param>
        public XfrNoteTemplateSLPresenter([NotNull] XfrNoteTemplateSLModel model)
            : base(model)
        {
            // SLPresenter has to exist before InitializeSmartList runs, because that method adds
            // both columns and rows to it.
            SLPresenter = new SmartListPresenter(model, false);
            InitializeSmartList();
        }

        #endregion

        #region Methods

        #region Initialized
        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialized()
        {
        }
        #endregion

        #region Initialize Smart List

        /// <summary>
        /// Initialize the smart list's columns
        /// </summary>
        private void InitializeSmartList()
        {
            // Code gets a fixed width of 100 and Text a width of 250; Note sets no width here.
            SLPresenter.ColumnsList.Add(new SmartListColumn("Code", Ixrerio.Data.Res.RS.IXRERIO_UI_LOW_CODE, typeof(string), false, false, false, false, true, false)
            {
                Width = 100
            });
            SLPresenter.ColumnsList.Add(new SmartListColumn("Note", Ixrerio.Data.Res.RS.IXRERIO_UI_LOW_DESC, typeof(string), false, false, false, true, true, false));
            SLPresenter.ColumnsList.Add(new SmartListColumn("Text", Ixrerio.Data.Res.RS.IXRERIO_UI_LOW_TEXT, typeof(string), false, false, false, false, true, false)
            {
                Width = 250
            });

            // A non-empty Path selects the folder as the source, while null or "" falls back to
            // the database.
            if (!string.IsNullOrEmpty(Path))
                FillSmartListRowsFromFolder(Path);
            else
                FillSmartListRowsFromDB();

            string noneItemText = XfrData.GetTypeDisplayName(XfrDataType.NoteTemplate, Xm8State, false);
            // The empty-selection entry reads as the none prefix, one space, then the note
            // template type's display name.
            SLPresenter.NoneItemText = RS.NONE_PREFIX + " " + noneItemText;
        }

        #endregion

        #region Fill Smart List Rows From Folder

        /// <summary>
        /// A method to fill the smart list rows from a folder of files
        /// </summary>
        /// <param name="path">The path to get the files from</param>
        private void FillSmartListRowsFromFolder([NotNull] string path)
        {
            // Clearing first makes each fill replace the rows rather than append to them.
            SLPresenter.ListData.Clear();

            string fileString;
            // When no search pattern is returned, no files are read and the list stays empty.
            if (XfrData.GetXfrFindingFileNameString(XfrDataType.NoteTemplate, out fileString))
            {
                // Directory.GetFiles matches only the top directory of path, and it throws if that
                // directory does not exist.
                string[] files = Directory.GetFiles(path, fileString);
                if (files.Length > 0)
                {
                    foreach (string file in files)
                    {
                        NoteTemplateDoc tempNoteTemplateDoc = new NoteTemplateDoc();

                        // A file that fails to load adds no row and is skipped without any
                        // message.
                        if (tempNoteTemplateDoc.Load(file, true))
                        {
                            // Null Code, NoteRtf or Text become empty strings, and each newline in
                            // Text becomes two spaces so the text stays on one row; "a\nb" shows
                            // as "a  b".
                            XfrNoteTemplateSLRow dataRow = new XfrNoteTemplateSLRow(tempNoteTemplateDoc.Code ?? string.Empty, tempNoteTemplateDoc.NoteRtf ?? string.Empty, (tempNoteTemplateDoc.Text ?? string.Empty).Replace("\n", "  "));
                            SLPresenter.ListData.Add(dataRow);
                        }
                    }
                }
            }
        }

        #endregion

        #region Fill Smart List Rows From DB

        /// <summary>
        /// A method to fill the smart list rows from the DB
        /// </summary>
        private void FillSmartListRowsFromDB()
        {
            SLPresenter.ListData.Clear();

            // The flag is raised before the request so the view knows data is pending; it is
            // lowered only after the callback has added every row.
            _model.WaitingForData = true;
            
            Xm8State.CoreTables.InstanceData.GetListAsync(InstanceDataType.NoteTemplate, null, listOfDocBytes =>
            {
                foreach (var docBytes in listOfDocBytes)
                {
                    // Null entries in the returned list are skipped and produce no row.
                    if (docBytes != null)
                    {
                        NoteTemplateDoc tempNoteTemplateDoc = new NoteTemplateDoc();
                        tempNoteTemplateDoc.Load(docBytes, true);

                        // Rows are built the same way as in the folder fill, so both sources
                        // display alike.
                        XfrNoteTemplateSLRow dataRow = new XfrNoteTemplateSLRow(tempNoteTemplateDoc.Code ?? string.Empty, tempNoteTemplateDoc.NoteRtf ?? string.Empty, (tempNoteTemplateDoc.Text ?? string.Empty).Replace("\n", "  "));
                        SLPresenter.ListData.Add(dataRow);
                    }
                }
                _model.WaitingForData = false;
            });
        }

        #endregion

        #region Get Selected Items

        /// <summary>
        /// A method to get all the selected items from the smart list
        /// </summary>
        /// <returns>All the selected items</returns>
        public IEnumerable<object> GetSelectedItems()
        {
            var selectedItems = new List<object>();
            // Without a GetSelectedRows delegate the result is an empty array rather than null.
            if (_model.GetSelectedRows != null)
                selectedItems.AddRange(_model.GetSelectedRows());

            // The result is a new array, so changing it does not change the list kept by the
            // model.
            return selectedItems.ToArray();
        }

        #endregion

        #endregion
    }
}
