/*
 * Names the XML attributes and elements of the custom forms format and the callback signature for
 * binding changes. Attribute names match the string literals that the readers in these classes
 * use, such as "estPath", "hideNoSelection" and "repeatPath", so renaming one here has to be
 * matched there.
 */
using Ixrerio.Data.CustomForms;

namespace Ixrerio.Data.CustomForms
{
    /// <summary>
    /// Same signature as FormQuestion.BindingChanged: answer id and new answer text.
    /// </summary>
    public delegate void BindingChangedEventHandler(int id, string answer);

    internal static class FormAttributes
    {
        internal const string ALLOW_OTHER = "allowOther";
        internal const string ANSWER = "answer";
        //  The "autoFill" attribute indicates that the date answer will automatically be populated with the current date if it isn't already populated.
        //  Currently, "autoFill" will NOT trigger the auto-populated of bools, multiselect, or radiobutton single selected question answers.
        internal const string AUTO_FILL = "autoFill";
        /// <summary>
        /// Semicolon-separated list of plain or "$alias = expression" bindings, parsed by
        /// XmlDataElement.ParseBindings.
        /// </summary>
        internal const string BINDINGS = "bindings";
        /// <summary>
        /// When true, groups with non-positive ids act as hidden templates in FormSection.
        /// </summary>
        internal const string CAN_DUPLICATE = "canDuplicateQuestions";
        internal const string CAN_PRINT = "canPrint";
        internal const string CAN_UPLOAD = "canUpload";
        internal const string DB_CODE = "dbCode";
        internal const string DESCRIPTION = "desc";
        internal const string ESTDATA_PATH = "estPath";
        internal const string EXPRESSION = "expression";
        internal const string HIDE_NO_SELECTION = "hideNoSelection";
        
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
        /// When true, a question is copied once for each matching estimate object found along
        /// repeatPath.
        /// </summary>
        internal const string REPEAT = "repeat";
        internal const string REPEAT_PATH = "repeatPath";
        internal const string SELECTED = "selected";
        /// <summary>
        /// An expression evaluated against the parent element to decide visibility.
        /// </summary>
        internal const string SHOW_WHEN = "showWhen";
        internal const string SIGNATURE = "signature";
        internal const string USE_ROW_LAYOUT = "useRowLayout";
        internal const string TEXT = "text";
        internal const string TITLE = "title";
        internal const string TRANSLATE = "translate";
        internal const string TYPE = "type";
        internal const string VALUE = "value";

        /// <summary>
        /// Declared public, but reachable only inside the assembly because the enclosing class is
        /// internal.
        /// </summary>
        public const string DIRECTLY_EDITABLE = "directlyEditable";
    }

    internal static class FormElements
    {
        /// <summary>
        /// FORMS is the document root that holds FORM elements; QUESTIONS holds QUESTION, which
        /// holds ANSWER.
        /// </summary>
        internal const string FORMS = "FORMS";
        internal const string FORM = "FORM";
        internal const string SECTION = "SECTION";
        internal const string QUESTIONS = "QUESTIONS";
        internal const string QUESTION = "QUESTION";
        internal const string ANSWER = "ANSWER";
    }
}
