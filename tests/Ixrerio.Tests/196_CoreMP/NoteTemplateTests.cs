using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Core.Data;
using Core.Data.SmartListRows;
using Core.Interface.ITables;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys.ButtonControllers;
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The RTF editor's note templates (028's RtfEditorControl over RtfEditorPresenter) on a SQLite product database: its
    /// Load Note opens NoteTemplateSmartListView over the stored templates, whose Edit opens AddEditNoteTemplateView;
    /// the presenters are driven as those views drive them (the window base's close, the smart list's selection and
    /// buttons, the dialog's code box, plain text and OK button).
    /// </summary>
    public class NoteTemplateTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "NoteTemplateTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>A template as the product database stores it.</summary>
        private static void Store(Xm8State state, string code, string rtf, string text)
        {
            byte[] xml;
            Assert.True(new NoteTemplateDoc { Code = code, NoteRtf = rtf, Text = text }.Save(out xml, false));
            StoreZipped(state, InstanceDataType.NoteTemplate, code, null, xml);
        }

        /// <summary>
        /// An instance's document as the product database stores it: zipped as XACTDOC.XML (packed here by .NET's zip
        /// writer; the program's compressor stops at the Xceed licence check, which stays in force).
        /// </summary>
        internal static void StoreZipped(Xm8State state, InstanceDataType type, string code, string delimited, byte[] xml)
        {
            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (Stream entry = archive.CreateEntry("XACTDOC.XML").Open())
                entry.Write(xml, 0, xml.Length);
            bool added = false;
            state.CoreTables.InstanceData.AddAsync(type, code, delimited, zip.ToArray(), ok => added = ok);
            Assert.True(added);
        }

        /// <summary>RtfEditorControl.LoadNote: the list it shows (ShowNoteTemplateSL) and the RTF it inserts.</summary>
        private static NoteTemplateSmartListPresenter LoadNote(RtfEditorPresenter editor, List<string> inserted, List<SmartListRow> selected)
        {
            NoteTemplateSmartListPresenter list = null;
            editor.GetNoteTemplateSmartListPresenterAsync(p => list = p, inserted.Add);
            Assert.NotNull(list);
            // NoteTemplateSmartListView.Initialize: the window base's close, the smart list's selection.
            list.EventCloseWindow += list.DialogClosed;
            list.SLPresenter.GetSelectedRows += () => selected;
            return list;
        }

        [Fact]
        public void LoadNoteListsTheStoredTemplatesAndInsertsThePickedOne()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "notetemplates");
            Store(state, "WATER", @"{\rtf1 Water line at 14 inches\par }", "Water line\nat 14 inches");
            Store(state, "MOLD", @"{\rtf1 Mold on the north wall\par }", "Mold on the north wall");
            var editor = new RtfEditorPresenter(new RtfEditorModel(state));
            var inserted = new List<string>();

            NoteTemplateSmartListPresenter list = LoadNote(editor, inserted, new List<SmartListRow>());
            list.ShowAddEditNoteTemplate += p => { };

            List<NoteTemplateSLRow> rows = list.SLPresenter.ListData.Cast<NoteTemplateSLRow>().ToList();
            Assert.Equal(new[] { "MOLD", "WATER" }, rows.Select(r => r.Code).OrderBy(c => c).ToArray());
            // The grid shows each text on one line.
            Assert.Equal("Water line  at 14 inches", rows.Single(r => r.Code == "WATER").NoteAsText);

            list.SLPresenter.CurrentItem = rows.Single(r => r.Code == "WATER");
            list.SLPresenter.OkButton.ButtonCommand.Execute(null);

            Assert.Equal(new[] { @"{\rtf1 Water line at 14 inches\par }" }, inserted.ToArray());
        }

        [Fact]
        public void ATemplateRenamedToAnotherTemplatesCodeIsAskedAboutAndKeepsItsCode()
        {
            Xm8State state = ProductDatabase.State(_dataPath, "notetemplaterename");
            Store(state, "WATER", @"{\rtf1 Water line\par }", "Water line");
            Store(state, "MOLD", @"{\rtf1 Mold\par }", "Mold");
            var selected = new List<SmartListRow>();
            NoteTemplateSmartListPresenter list = LoadNote(new RtfEditorPresenter(new RtfEditorModel(state)), new List<string>(), selected);
            var questions = new List<string>();
            list.YesNoQuestion += (message, answered) => { questions.Add(message); answered(false); };
            var dialogs = new List<AddEditNoteTemplatePresenter>();
            list.ShowAddEditNoteTemplate += p => dialogs.Add(p);

            NoteTemplateSLRow mold = list.SLPresenter.ListData.Cast<NoteTemplateSLRow>().Single(r => r.Code == "MOLD");
            selected.Add(mold);
            list.SLPresenter.EditButton.ButtonCommand.Execute(null);

            // AddEditNoteTemplateView: the window base's close, the editor's plain text; the user types the code of the
            // other template and clicks OK (the dialog's first button).
            AddEditNoteTemplatePresenter dialog = Assert.Single(dialogs);
            dialog.EventCloseWindow += dialog.DialogClosed;
            dialog.SetPlainText += () => dialog.PlainText = "Mold";
            Assert.Equal("MOLD", dialog.Code);
            var ok = (ButtonController)dialog.ButtonList.ButtonList[0];
            dialog.Code = "";
            Assert.False(ok.IsEnabled);
            dialog.Code = "WATER";
            Assert.True(ok.IsEnabled);
            ok.ButtonCommand.Execute(null);

            // Answered No: nothing is saved, the row keeps its stored code and no second dialog opens.
            Assert.Single(questions);
            Assert.Single(dialogs);
            Assert.Equal("MOLD", mold.Code);
            Assert.Equal(new[] { "MOLD", "WATER" },
                         list.SLPresenter.ListData.Cast<NoteTemplateSLRow>().Select(r => r.Code).OrderBy(c => c).ToArray());
            Assert.True(state.CoreTables.InstanceData.Exists(InstanceDataType.NoteTemplate, "MOLD"));
        }
    }
}
