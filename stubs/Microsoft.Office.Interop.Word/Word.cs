// A stand-in for the Word interop assembly (Microsoft.Office.Interop.Word), written for this project
// from the calls in 161_JalterelCoreThirdParty (Jalterel.Core.ThirdParty's WordBusi) and 172_IxrerioBusi
// (AttachmentHelper's document title), and 011_CoreRptPrint (Core.Rpt.Print's MicrosoftOfficeUtil, a document
// saved as PDF): only the members those calls use. Word itself (the program behind
// these COM interfaces) is not here: creating ApplicationClass fails as an unregistered COM class does, and
// WordBusi takes its own "Word not installed" path.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Word
{
    public enum WdReplace
    {
        wdReplaceNone = 0,
        wdReplaceOne = 1,
        wdReplaceAll = 2
    }

    public enum WdSaveFormat
    {
        wdFormatPDF = 17
    }

    public enum WdSaveOptions
    {
        wdDoNotSaveChanges = 0,
        wdSaveChanges = -1,
        wdPromptToSaveChanges = -2
    }

    public interface Replacement
    {
        string Text { get; set; }
        void ClearFormatting();
    }

    public interface Find
    {
        string Text { get; set; }
        Replacement Replacement { get; }
        void ClearFormatting();
        bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap,
            ref object Format, ref object ReplaceWith, ref object Replace, ref object MatchKashida,
            ref object MatchDiacritics, ref object MatchAlefHamza, ref object MatchControl);
    }

    public interface Range
    {
        string Text { get; set; }
        Find Find { get; }
    }

    public interface HeaderFooter
    {
        Range Range { get; }
    }

    /// <summary>
    /// The headers or footers of a section; enumerates HeaderFooter.
    /// </summary>
    public interface HeadersFooters : IEnumerable
    {
    }

    public interface Section
    {
        HeadersFooters Headers { get; }
        HeadersFooters Footers { get; }
    }

    /// <summary>
    /// Enumerates Section.
    /// </summary>
    public interface Sections : IEnumerable
    {
    }

    public interface OLEFormat
    {
        string ClassType { get; set; }
        string Label { get; }
    }

    public interface Field
    {
        OLEFormat OLEFormat { get; }
        void Unlink();
    }

    /// <summary>
    /// 1-based, as Word's collections are.
    /// </summary>
    public interface Fields : IEnumerable
    {
        int Count { get; }
        Field this[int Index] { get; }
    }

    public interface TextFrame
    {
        /// <summary>
        /// Office's tri-state: -1 (true) when the frame holds text.
        /// </summary>
        int HasText { get; }
        Range TextRange { get; }
    }

    public interface Shape
    {
        Microsoft.Office.Core.MsoShapeType Type { get; }
        TextFrame TextFrame { get; }
        GroupShapes GroupItems { get; }
    }

    /// <summary>
    /// Enumerates Shape.
    /// </summary>
    public interface Shapes : IEnumerable
    {
    }

    /// <summary>
    /// The shapes of a group; enumerates Shape.
    /// </summary>
    public interface GroupShapes : IEnumerable
    {
    }

    public interface Comment
    {
        Range Range { get; }
    }

    /// <summary>
    /// Enumerates Comment.
    /// </summary>
    public interface Comments : IEnumerable
    {
    }

    public interface Footnote
    {
        Range Range { get; }
    }

    /// <summary>
    /// Enumerates Footnote.
    /// </summary>
    public interface Footnotes : IEnumerable
    {
    }

    public interface Document
    {
        Range Content { get; }
        Fields Fields { get; }
        Sections Sections { get; }
        Shapes Shapes { get; }
        Comments Comments { get; }
        Footnotes Footnotes { get; }
        /// <summary>
        /// The document's built-in properties collection (read late-bound by Ixrerio.Busi's AttachmentHelper).
        /// </summary>
        object BuiltInDocumentProperties { get; }
        bool Saved { get; set; }
        void Activate();
        void Save();
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    /// <summary>
    /// The COM class behind Document, which Ixrerio.Rpt.ProjAB's WordBusi casts a document to before closing it.
    /// Only Word makes documents, and Word is not here, so nothing derives from it.
    /// </summary>
    public abstract class DocumentClass : Document
    {
        public abstract Range Content { get; }
        public abstract Fields Fields { get; }
        public abstract Sections Sections { get; }
        public abstract Shapes Shapes { get; }
        public abstract Comments Comments { get; }
        public abstract Footnotes Footnotes { get; }
        public abstract object BuiltInDocumentProperties { get; }
        public abstract bool Saved { get; set; }
        public abstract void Activate();
        public abstract void Save();
        public abstract void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    /// <summary>
    /// Document.SaveAs, as an extension: a Document only comes from Word, which is not here, so no document
    /// can be saved (the call fails as Word's unregistered class does). Kept off the interface so that the
    /// test documents that implement it need not.
    /// </summary>
    public static class DocumentSaveAs
    {
        public static void SaveAs(this Document document, ref object FileName, ref object FileFormat, ref object LockComments,
            ref object Password, ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended,
            ref object EmbedTrueTypeFonts, ref object SaveNativePictureFormat, ref object SaveFormsData,
            ref object SaveAsAOCELetter, ref object Encoding, ref object InsertLineBreaks, ref object AllowSubstitutions,
            ref object LineEnding, ref object AddBiDiMarks)
        {
            throw new COMException("The Word application COM class is not registered.", unchecked((int)0x80040154));
        }
    }

    public interface Documents : IEnumerable
    {
        Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly,
            ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate, ref object Revert,
            ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Format,
            ref object Encoding, ref object Visible, ref object OpenAndRepair, ref object DocumentDirection,
            ref object NoEncodingDialog, ref object XMLTransform);
    }

    /// <summary>
    /// `new Application()` creates the ApplicationClass (Ixrerio.Busi's AttachmentHelper writes it so), as the
    /// real interop's coclass attribute does.
    /// </summary>
    [ComImport, Guid("00020970-0000-0000-C000-000000000046"), CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        bool Visible { get; set; }
        string Version { get; }
        Documents Documents { get; }
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    /// <summary>
    /// Word's application class. Word is not registered here, so creating one throws the COMException
    /// (REGDB_E_CLASSNOTREG) that COM gives for an unregistered class.
    /// </summary>
    public class ApplicationClass : Application
    {
        const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public ApplicationClass()
        {
            throw NotRegistered();
        }

        static COMException NotRegistered()
        {
            return new COMException("The Word application COM class is not registered.", REGDB_E_CLASSNOTREG);
        }

        public bool Visible
        {
            get { throw NotRegistered(); }
            set { throw NotRegistered(); }
        }

        public string Version { get { throw NotRegistered(); } }

        public Documents Documents { get { throw NotRegistered(); } }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            throw NotRegistered();
        }
    }
}
