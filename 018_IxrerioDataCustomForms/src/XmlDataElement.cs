/*
 * Base for form objects, each backed by one XML element. It gives them id access, parsed bindings,
 * visibility through a showWhen expression and optional translation through a caller-supplied
 * helper. Subclasses must call InitializeBindings before Show is read, and CleanUp drops the
 * helper so later translations return text unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.CustomForms
{
    public class XmlDataElement
    {
        /// <summary>
        /// The live element: properties read from and write to it directly, so changes reach the
        /// owning document.
        /// </summary>
        protected readonly XElement _xElement;
        protected Document _estimateDocument;
        /// <summary>
        /// Cleared by CleanUp; GetTranslation then returns its input unchanged.
        /// </summary>
        private Func<TranslateEnum, string, string> _translationHelper;

        public XmlDataElement(XElement element, Document estimateDocument, Func<TranslateEnum, string, string> translationHelper)
        {
            _xElement = element;
            _estimateDocument = estimateDocument;
            _translationHelper = translationHelper;
        }

        public XElement Element
        {
            get { return _xElement; }
        }

        public Func<TranslateEnum, string, string> TranslationHelper
        {
            get { return _translationHelper; }
        }

        public int Id
        {
            get
            {
                // A missing or non-numeric id reads as 0.
                return _xElement.GetAttributeValue<int>("id");
            }
            set
            {
                _xElement.SetAttributeValue("id", value);
            }
        }

        /// <summary>
        /// Null until InitializeBindings runs.
        /// </summary>
        public Dictionary<string, string> Bindings { get; private set; }

        public Document EstimateDocument
        {
            get { return _estimateDocument; }
        }

        protected void InitializeBindings()
        {
            var bindingString = _xElement.GetAttributeValue("bindings");
            Bindings = ParseBindings(bindingString);
        }

        public static Dictionary<string, string> ParseBindings(string rawBindingsString)
        {
            if (string.IsNullOrEmpty(rawBindingsString)) 
            {
                return new Dictionary<string, string>();
            }

            string[] bindingPairs = rawBindingsString.Split(';');
            var bindings = new Dictionary<string, string>();

            foreach (var bindingPair in bindingPairs)
            {
                var regex = new Regex(@"(\$\w+)\s*=\s*(.*)");
                var match = regex.Match(bindingPair);

                // aliased bindings have the format $alias_name = expression
                if (match.Success)
                {
                    string aliasKey = match.Groups[1].Value;
                    string binding = match.Groups[2].Value;
                    bindings.Add(aliasKey, binding);
                }
                else
                {
                    // regular bindings
                    bindings.Add(bindingPair, bindingPair);
                }
            }

            return bindings;
        }


        public bool Show
        {
            get
            {
                var conditionalExpression = ShowWhen;

                // Visible when there is no showWhen or the element is detached; otherwise the
                // expression runs against the parent with aliases replaced, and must yield a
                // boolean.
                return string.IsNullOrEmpty(conditionalExpression) || _xElement.Parent == null ||
                                (bool)_xElement.Parent.Evaluate(conditionalExpression, Bindings);
            }
        }

        protected string ShowWhen
        {
            get
            {
                return _xElement.GetAttributeValue("showWhen");
            }
        }

        public bool HasTranslation()
        {
            // Translation is on when the translate attribute is a positive integer; the same value
            // selects the TranslateEnum used by GetTranslation.
            return _xElement.HasAttributes && _xElement.GetAttributeValue<int>("translate") > 0;
        }

        public string GetTranslation(string text)
        {
            var translateEnum = (TranslateEnum)_xElement.GetAttributeValue<int>("translate");
            return null != _translationHelper ? _translationHelper(translateEnum, text) : text;
        }

        public virtual void CleanUp()
        {
            _translationHelper = null;
        }
    }
}
