/*
 * Holds a forms XML document with a FORMS root and keeps a dictionary of FORM wrappers, keyed by
 * id, in step with it. Parsing fills the dictionary. AddForm appends a new form under the next id
 * to both the XML and the dictionary, and RemoveForm cleans the form up and then takes it out of
 * both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using Jalterel.Core.Project.Forms.Old;
using Jalterel.Core.Project;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project.Busi;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.Forms.Xml
{
    public class XmlFormsData : IFormsData
    {
        private readonly XDocument _xDoc;
        private readonly Dictionary<int, IForm> _forms;

        public XmlFormsData(string xmlString, Document estimateDocument, IGeneralDataProvider generalDataProvider, Func<TranslateEnum, string, string> translationHelper = null)
        {
            // A null or empty string starts an empty FORMS root, so forms can still be added
            // later.
            if (string.IsNullOrEmpty(xmlString))
            {
                _xDoc = new XDocument(new XElement(XmlFormElements.FORMS));
            }
            else
            {
                _xDoc = XDocument.Parse(xmlString);
            }
            var dict = new Dictionary<int, IForm>();
            foreach (var formXElement in _xDoc.Root.Elements(XmlFormElements.FORM))
            {
                var form = new XmlForm(formXElement, estimateDocument, generalDataProvider, translationHelper);
                // Two FORM elements with the same id make Add throw.
                dict.Add(form.Id, form);
            }

            _forms = dict;
        }

        public XDocument XDocument
        {
            get { return _xDoc; }
        }

        public Dictionary<int, IForm> Forms
        {
            get { return _forms; }
        }

        public XmlForm AddForm(string xmlString, Document estimateDocument, IGeneralDataProvider generalDataProvider, Func<TranslateEnum, string, string> translationHelper = null, string dbCode = null)
        {
            XElement formXElement;
            try
            {
                formXElement = XElement.Parse(xmlString);
            }
            catch (XmlException)
            {
                // Malformed XML returns null instead of throwing.
                return null;
            }

            var form = new XmlForm(formXElement, estimateDocument, generalDataProvider, translationHelper)
            {
                DbCode = dbCode
            };

            // Ids continue after the highest key, so keys 1, 2 and 5 give 6. Gaps below the
            // highest key are not filled again.
            var id = Forms.Count == 0 ? 1 : Forms.Keys.Max() + 1;
            form.Id = id;
            _xDoc.Root.Add(form.Element);
            Forms.Add(id, form);

            return form;
        }

        public void RemoveForm(int id)
        {
            // Forms[id] throws for an unknown id before any XML is changed.
            Forms[id].CleanUp();

            // The ?. lets a form whose element is missing still be removed from the dictionary.
            _xDoc.Root.Elements(XmlFormElements.FORM).SingleOrDefault(element => element.GetAttributeValue<int>(XmlFormAttributes.ID) == id)?.Remove();

            Forms.Remove(id);
        }

        public void CleanUp()
        {
            foreach (var form in Forms.Values)
            {
                form.CleanUp();
            }
        }
    }
}
