/*
 * Keeps in one place the attribute names that the XML form classes read and write, so each name
 * has a single spelling.
 */
namespace Ixrerio.Data.Forms.Xml
{
    static class XmlFormAttributes
    {
        internal const string ALLOW_OTHER = "allowOther";
        internal const string ANSWER = "answer";
        internal const string AUTO_FILL = "autoFill";
        internal const string BINDINGS = "bindings";
        internal const string CAN_DUPLICATE = "canDuplicateQuestions";
        internal const string CAN_PRINT = "canPrint";
        internal const string CAN_UPLOAD = "canUpload";
        internal const string DB_CODE = "dbCode";
        internal const string DESCRIPTION = "desc";
        /// <summary>
        /// XmlFormQuestionGroup puts this value after the prefix it builds when it expands a repeat
        /// question, so the value must be a path relative to the repeated element.
        /// </summary>
        internal const string ESTDATA_PATH = "estPath";
        internal const string EXPRESSION = "expression";
        internal const string HIDE_NO_SELECTION = "hideNoSelection";
        /// <summary>
        /// On QUESTIONS elements, a value of zero or below marks a placeholder group.
        /// XmlFormSection skips such groups when duplication is on, and RemoveQuestions writes -1
        /// to keep the element of the last group.
        /// </summary>
        internal const string ID = "id";
        internal const string IMAGE = "image";
        internal const string IMAGE_FOLDER_NAME = "imageFolderName";
        internal const string IS_NO_SELECTION = "isNoSelection";
        internal const string LOAD_ESTPATH_INTO_FORM = "loadEstPathInForm";
        internal const string MAX_ALLOWED = "maxAllowed";
        internal const string OTHER = "other";
        internal const string OTHER_ESTDATA_PATH = "otherEstPath";
        internal const string PRINT_ONLY_SELECTED_ANSWERS = "printOnlySelectedAnswers";
        /// <summary>
        /// When true, XmlFormQuestionGroup replaces the question with one copy for each matching
        /// element along REPEAT_PATH. Both attributes are removed from every copy.
        /// </summary>
        internal const string REPEAT = "repeat";
        internal const string REPEAT_PATH = "repeatPath";
        internal const string SELECTED = "selected";
        internal const string SHOW_WHEN = "showWhen";
        internal const string SIGNATURE = "signature";
        internal const string USE_ROW_LAYOUT = "useRowLayout";
        internal const string TEXT = "text";
        internal const string TITLE = "title";
        internal const string TRANSLATE = "translate";
        internal const string TYPE = "type";
        internal const string VALUE = "value";

        /// <summary>
        /// This constant is public, but the class holding it is internal, so it can be reached only
        /// where that class can.
        /// </summary>
        public const string DIRECTLY_EDITABLE = "directlyEditable";
    }
}
