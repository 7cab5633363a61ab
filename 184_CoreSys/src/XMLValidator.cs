/*
 * Validates XML against an XmlSchemaSet and reports a ValidationResultsEnum. Each public overload
 * ends in the stream overload: file names open a FileStream, byte arrays a MemoryStream, and
 * documents are first saved to bytes. Errors are gathered in _validationErrors, which only the
 * byte and ref overloads create and then drop. LogError discards messages while no list exists.
 * The schema callback sets _validationError, and the stream overload turns that into NotValid.
 * Both fields belong to the instance and are shared by successive calls.
 */
namespace Core.Sys
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;

    using JetBrains.Annotations;

    public class XMLValidator
    {
        /// <summary>
        /// A null or empty set makes every stream validation return MatchingSchemaNotFound.
        /// </summary>
        private XmlSchemaSet _xsc;
        /// <summary>
        /// Reset at the start of each stream validation and set by ValidationCallBack.
        /// </summary>
        private bool _validationError;

        public enum ValidationResultsEnum
        {
            Valid,
            NotValid,
            MatchingSchemaNotFound,
            NamespaceNotFoundInXmL,
            IOError,
            UnknownError
        }

        // Type added to keep track of validation errors
        public class ValidationError
        {
            private string _message = "";
            private ValidationEventArgs _args;

            public ValidationError(string message, ValidationEventArgs args)
            {
                ValidationEventArgs = args;
                Message = message;
            }

            public string Message
            {
                get
                {
                    if (_args != null)
                    {
                        return (_message + " : " + _args.Message + String.Format("; An error occurred at , {0},{1};", _args.Exception.LineNumber, _args.Exception.LinePosition));
                    }
                    else
                    {
                        return _message;
                    }
                }
                set
                {
                    _message = value;
                }
            }


            /// <summary>
            /// Write-only; the args are read only when building Message.
            /// </summary>
            public ValidationEventArgs ValidationEventArgs
            {
                set
                {
                    _args = value;
                }
            }
        }

        /// <summary>
        /// Null except during the byte and ref overloads, so calling Validate(string) or
        /// Validate(Stream) directly records no messages.
        /// </summary>
        private List<ValidationError> _validationErrors;


        /// <summary>
        /// Pairs schema files and namespaces by index, so nameSpaces needs at least as many entries
        /// as schemaFileNames; each Add loads the schema file.
        /// </summary>
        public XMLValidator([NotNull] string[] schemaFileNames, [NotNull] string[] nameSpaces)
        {
            // load the Schemas, Called this way because we can have several files for the same namespace.
            _xsc = new XmlSchemaSet();
            for (var i = 0; i < schemaFileNames.Length; ++i)
            {
                // nameSpaces presumes for each schemaFileName there is 1 NameSpace that aggregates 1 or
                // more XSD..
                // Of course Multiple NameSapces with Multiple XSDs can be done also but not in this classes context.
                _xsc.Add(nameSpaces[i], schemaFileNames[i]);
            }
        }

        public XMLValidator(XmlSchemaSet schemas)
        {
            _xsc = schemas;
        }

        /// <summary>
        /// The ref overload appends to the fresh list, which is then joined into one string.
        /// </summary>
        public ValidationResultsEnum Validate(string xmlFilename, out string errorLog)
        {
            List<ValidationError> validationEventArgsList = new List<ValidationError>();
            ValidationResultsEnum results = Validate(xmlFilename, ref validationEventArgsList);
            errorLog = FormatErrorLog(validationEventArgsList);
            return results;
        }

        /// <summary>
        /// Errors are appended to whatever the caller's list already holds; the instance list is
        /// dropped afterwards.
        /// </summary>
        public ValidationResultsEnum Validate(string xmlFilename, [NotNull] ref List<ValidationError> validationEventArgsList)
        {
            if (_validationErrors != null)
                _validationErrors.Clear();
            else
                _validationErrors = new List<ValidationError>();

            ValidationResultsEnum results = Validate(xmlFilename);
            validationEventArgsList.AddRange(_validationErrors);
            _validationErrors = null;
            return results;
        }

        /// <summary>
        /// Errors from saving the document become UnknownError. LogError has no list at that point,
        /// so the exception text is also appended straight to errorLog.
        /// </summary>
        public ValidationResultsEnum Validate([NotNull] XactDoc doc, out string errorLog)
        {
            errorLog = "";
            ValidationResultsEnum results;
            try
            {
                byte[] xml;
                doc.Save(out xml, false, true);
                results = Validate(xml, out errorLog);
            }
            catch (Exception ex)
            {
                results = ValidationResultsEnum.UnknownError;
                LogError(ex.ToString(), null);
                errorLog = errorLog + ex.ToString();
            }
            return results;
        }

        public ValidationResultsEnum Validate(byte[] xml, out string errorLog)
        {
            if (_validationErrors != null)
                _validationErrors.Clear();
            else
                _validationErrors = new List<ValidationError>();

            ValidationResultsEnum results;
            try
            {
                MemoryStream xmlStream = new MemoryStream(xml);
                // "XML Text" names the stream in the namespace error messages.
                results = Validate(xmlStream, "XML Text");
            }
            catch (Exception ex)
            {
                results = ValidationResultsEnum.UnknownError;
                LogError(ex.ToString(), null);
            }

            // Formatted before the list is dropped, since LogError ignores messages once it is
            // null.
            errorLog = FormatErrorLog(_validationErrors);
            _validationErrors = null;
            return results;
        }

        public ValidationResultsEnum Validate(string fileName)
        {
            ValidationResultsEnum results;
            try
            {
                Stream xmlStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                results = Validate(xmlStream, fileName);
            }
            catch (IOException ex)
            {
                results = ValidationResultsEnum.IOError;
                LogError(ex.ToString(), null);
            }
            catch (Exception ex)
            {
                results = ValidationResultsEnum.UnknownError;
                LogError(ex.ToString(), null);
            }
            return results;
        }

        public ValidationResultsEnum Validate(Stream xmlStream, string xmlNameForErrorLog)
        {
            if (_xsc == null ||
                _xsc.Count < 1)
            {
                LogError("No Schemas are loaded.", null);
                return ValidationResultsEnum.MatchingSchemaNotFound;
            }
            else
            {
                _validationError = false;
                ValidationResultsEnum results = ValidationResultsEnum.Valid;
                XmlReader validatingReader = null;
                try
                {
                    // Set up the validation settings
                    XmlTextReader tr = new XmlTextReader((Stream)xmlStream);
                    // No resolver, so external references in the document are not fetched while
                    // reading.
                    tr.XmlResolver = null;
                    XmlReaderSettings vs = new XmlReaderSettings();
                    vs.ValidationType = ValidationType.Schema;
                    vs.Schemas = this._xsc;
                    // Every event the reader raises goes to ValidationCallBack, which counts it as
                    // an error.
                    vs.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);

                    // Create the validating reader and specify the schema
                    validatingReader = XmlReader.Create(tr, vs);

                    // Parse the XML document checking that the namespace has been loaded.
                    bool headerElement = true;
                    while (validatingReader.Read())
                    {
                        // Only the first element is checked; tr is the underlying reader,
                        // positioned on the same node, so its attributes can be read.
                        if (headerElement && validatingReader.NodeType == XmlNodeType.Element)
                        {
                            string xmlnsVal = tr.GetAttribute("xmlns");
                            // Only a default xmlns declaration counts; a missing, empty or
                            // all-blank value stops with NamespaceNotFoundInXmL.
                            if (xmlnsVal == null ||
                                xmlnsVal.Trim().Length == 0)
                            {
                                results = ValidationResultsEnum.NamespaceNotFoundInXmL;
                                LogError("Namespace (xmlns attribute) not found in head element of XML document: " + xmlNameForErrorLog, null);
                                // Breaking stops reading, so the rest of the document is not
                                // validated.
                                break;
                            }
                            // The namespace must be a target namespace of a schema in the set, or
                            // reading stops here.
                            if (!this._xsc.Contains(xmlnsVal))
                            {
                                results = ValidationResultsEnum.MatchingSchemaNotFound;
                                LogError("A corresponding Schema has not been loaded that matches the namespace (+\"" + xmlnsVal + "\")of XML document: " + xmlNameForErrorLog, null);
                                break;
                            }
                            // ok, we found the head element and its namespace is loaded so validation can continue.
                            headerElement = false;
                        }
                    }
                }
                catch (IOException ex)
                {
                    results = ValidationResultsEnum.IOError;
                    LogError(ex.ToString(), null);
                }
                catch (Exception ex)
                {
                    results = ValidationResultsEnum.UnknownError;
                    LogError(ex.ToString(), null);
                }
                // Closed after either catch too, because this check sits outside the try.
                if (validatingReader != null)
                    validatingReader.Close();
                // Callback errors only turn Valid into NotValid; an earlier, more specific result
                // is kept.
                if (_validationError && results == ValidationResultsEnum.Valid) results = ValidationResultsEnum.NotValid;
                return results;
            }
        }

        // Implement the validation callback
        private void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            // The empty message makes Message show just " : " followed by the parser's own text.
            LogError("", args);
            _validationError = true;
        }

        private void LogError(String message, ValidationEventArgs args)
        {
            if (_validationErrors != null)
                _validationErrors.Add(new ValidationError(message, args));
        }

        /// <summary>
        /// Each message is preceded by "\n", so a non-empty log starts with a newline; a null or
        /// empty list gives "".
        /// </summary>
        static string FormatErrorLog(List<ValidationError> validationEventArgs)
        {
            string results = "";
            if (validationEventArgs == null)
                return "";
            foreach (var validationError in validationEventArgs)
            {
                results = results + "\n" + validationError.Message;
            }
            return results;
        }
    }
}
