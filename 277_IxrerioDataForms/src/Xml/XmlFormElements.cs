/*
 * Holds the element names that the XML form classes look up, from the FORMS root to QUESTION and
 * ANSWER.
 */
namespace Ixrerio.Data.Forms.Xml
{
    static class XmlFormElements
    {
        internal const string FORMS = "FORMS";
        internal const string FORM = "FORM";
        internal const string SECTION = "SECTION";
        internal const string QUESTIONS = "QUESTIONS";
        internal const string QUESTION = "QUESTION";
        internal const string ANSWER = "ANSWER";
    }
}
