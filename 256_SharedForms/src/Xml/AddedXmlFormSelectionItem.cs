/*
 * Presents an already added form in a selection list. The title falls back to the description when
 * it is null or empty, and the id is the form's id as text.
 */
using Shared.Forms.Interface;
using Jalterel.Core.Project.Forms.Old;

namespace Shared.Forms.Xml
{
    public class AddedXmlFormSelectionItem : IAddedFormSelectionItem
    {
        public string Title => string.IsNullOrEmpty(Form.Title) ? Form.Description : Form.Title;

        public string Id => Form.Id.ToString();
        public string TemplateId => Form.DbCode;

        internal IForm Form { get; }

        public AddedXmlFormSelectionItem(IForm xmlForm) => Form = xmlForm;

        public override string ToString() => $"{typeof(AddedXmlFormSelectionItem)}: Title = {Title}, Id = {Id}, TemplateId = {TemplateId}";
    }
}
