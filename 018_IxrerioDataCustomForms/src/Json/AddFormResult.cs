/*
 * Pairs a form template with its estimate data so both can be returned together; neither value is
 * checked for null.
 */
namespace Ixrerio.Data.CustomForms.Json
{
    public  class AddFormResult
    {
        public JsonFormTemplate Template { get; }
        public JsonFormEstData Data { get;}

        public AddFormResult(JsonFormTemplate template, JsonFormEstData data)
        {
            Template = template;
            Data = data;
        }
    }
}
