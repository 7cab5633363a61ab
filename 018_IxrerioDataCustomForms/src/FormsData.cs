/*
 * Loads the forms XML into an XDocument and builds one Form for each FORM child of the root, keyed
 * by form id. Forms can then be added from separate XML strings or removed, and every change lands
 * both in the dictionary and in the XDocument that callers save. CleanUp passes down to each form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Core.Interface.ITables;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.CustomForms
{
    public partial class FormsData
    {
        /// <summary>
        /// Keyed by form id; each value wraps a FORM element that lives under the root of _xDoc.
        /// </summary>
        public readonly Dictionary<int, Form> Forms;
        private readonly XDocument _xDoc;

        /// <summary>
        /// A null or empty string yields a document holding only an empty FORMS root.
        /// </summary>
        public FormsData(string xmlString, Document estimateDocument, ICoreState coreState, Func<TranslateEnum, string, string> translationHelper = null)
        {
            if (string.IsNullOrEmpty(xmlString))
            {
                _xDoc = new XDocument(new XElement("FORMS"));
            }
            else
            {
                using (var reader = XmlReader.Create(new StringReader(xmlString), CreateReaderSettings()))
                {
                    _xDoc = XDocument.Load(reader);
                }
            }

            var forms = new Dictionary<int, Form>();
            // Duplicate form ids in the input make Dictionary.Add throw.
            foreach (var formElement in _xDoc.Root.Elements("FORM"))
            {
                var form = new Form(formElement, estimateDocument, coreState, translationHelper);
                forms.Add(form.Id, form);
            }
            Forms = forms;
        }

        public XDocument XDocument
        {
            get { return _xDoc; }
        }

        /// <summary>
        /// Returns null when the XML is malformed; other exceptions propagate. dbCode is stored on
        /// the new form.
        /// </summary>
        public Form AddForm(string xmlString, Document estimateDocument, ICoreState coreState, Func<TranslateEnum, string, string> translationHelper = null, string dbCode = null)
        {
            XElement element;
            try
            {
                using (var reader = XmlReader.Create(new StringReader(xmlString), CreateReaderSettings()))
                {
                    element = XElement.Load(reader);
                }
            }
            catch (XmlException)
            {
                return null;
            }

           var form = new Form(element, estimateDocument, coreState, translationHelper) { DbCode = dbCode };

            // Any id in the incoming XML is replaced: existing ids 1 and 4 give 5, and an empty
            // set gives 1.
            int newId = Forms.Count == 0 ? 1 : Forms.Keys.Max() + 1;

            form.Id = newId;
            // The new form's element joins the saved document, not only the dictionary.
            _xDoc.Root.Add(form.Element);
            Forms.Add(newId, form);

            return form;
        }

        public void RemoveForm(int id)
        {
            // An unknown id throws KeyNotFoundException here, before anything is removed.
            Forms[id].CleanUp();

            // SingleOrDefault throws if two FORM elements share the id.
            var form = _xDoc.Root.Elements("FORM").SingleOrDefault(element => element.GetAttributeValue<int>("id") == id);
            if (form != null)
            {
                form.Remove();
            }
           
            Forms.Remove(id);
        }

        public void CleanUp()
        {
            foreach (var form in Forms.Values)
            {
                form.CleanUp();
            }
        }

        private static XmlReaderSettings CreateReaderSettings()
        {
            // Whitespace-only nodes are dropped; DTDs are parsed with entity expansion capped at
            // 10,000,000 characters, and with no resolver no external resources are fetched.
            return new XmlReaderSettings
            {
                IgnoreWhitespace = true,
                DtdProcessing = DtdProcessing.Parse,
                MaxCharactersFromEntities = 10000000,
                XmlResolver = null
            };
        }
    }
}
