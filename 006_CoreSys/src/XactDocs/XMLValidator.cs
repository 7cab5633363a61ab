/*
 * Checks XML against a loaded schema set, taking a file path, a byte array, a stream, or an
 * XactDoc saved to bytes. Every overload ends in Validate(Stream, string). That method reads the
 * whole document through a schema-validating reader, requires the first element's xmlns to match a
 * loaded schema namespace, and turns any validation event into NotValid. Messages are gathered in
 * _validationErrors only while the ref-list or byte-array overload has created that list. Each of
 * those overloads clears or creates the list first and sets it back to null afterwards. At any
 * other time LogError discards messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Core.Sys.NoRes;

namespace Core.Sys.XactDocs
{
    public class XMLValidator
    {
        #region private member variables

        private XmlSchemaSet _xsc;
        /// <summary>
        /// Set by ValidationCallBack and reset at the start of each stream validation; it can only
        /// turn a Valid result into NotValid.
        /// </summary>
        private bool _validationError;
        private List<ValidationError> _validationErrors;

        #endregion

        #region c'tors

        /// <summary>
        /// Assumes all schemas available are to be used to validate.
        /// </summary>
        public XMLValidator([NotNull]string[] schemaFileNames, [NotNull] string[] nameSpaces)
        {
            _xsc = new XmlSchemaSet();

            // Files and namespaces are paired by index, so nameSpaces needs at least as many
            // entries as schemaFileNames, or the lookup throws IndexOutOfRangeException.
            for (var i = 0; i < schemaFileNames.Length; i++)
            {
                _xsc.Add(nameSpaces[i], schemaFileNames[i]);
            }
        }

        /// <summary>
        /// Assumes all schemas available are to be used to validate.
        /// </summary>
        public XMLValidator(XmlSchemaSet schemas)
        {
            _xsc = schemas;
        }

        #endregion

        #region enums

        public enum ValidationResultsEnum
        {
            Valid,
            NotValid,
            MatchingSchemaNotFound,
            NamespaceNotFoundInXmL,
            IOError,
            UnknownError
        }

        #endregion

        #region subtypes

        #region ValidationError

        public class ValidationError
        {
            #region member variables

            private ValidationEventArgs _args;
            private string _message = "";

            #endregion

            #region c'tor(s)

            public ValidationError(string message, ValidationEventArgs args)
            {
                ValidationEventArgs = args;
                Message = message;
            }

            #endregion

            #region properties

            public string Message
            {
                get
                {
                    if (_args != null)
                    {
                        return string.Concat(_message, " : ", _args.Message,
                                             string.Format("; An error occurred at , {0},{1};",
                                                           _args.Exception.LineNumber,
                                                           _args.Exception.LinePosition));
                    }
                    return _message;
                }
                set { _message = value; }
            }

            public ValidationEventArgs ValidationEventArgs
            {
                set { _args = value; }
            }

            #endregion
        }

        #endregion

        #endregion

        #region interface members

        public ValidationResultsEnum Validate(string xmlFilename, out string errorLog)
        {
            var validationEventArgsList = new List<ValidationError>();
            // A fresh list, so errorLog holds only this call's messages, each prefixed with a
            // newline.
            var returnResult = Validate(xmlFilename, ref validationEventArgsList);
            errorLog = FormatErrorLog(validationEventArgsList);
            return returnResult;
        }

        public ValidationResultsEnum Validate(string xmlFilename, [NotNull]ref List<ValidationError> validationEventArgsList)
        {
            // The list must exist before validating, because LogError records nothing while it is
            // null.
            if (_validationErrors != null)
            {
                _validationErrors.Clear();
            }
            else
            {
                _validationErrors = new List<ValidationError>();
            }

            var returnResult = Validate(xmlFilename);
            validationEventArgsList.AddRange(_validationErrors);
            // Reset to null so that later direct calls to the file or stream overloads stop
            // collecting.
            _validationErrors = null;

            return returnResult;
        }

        public ValidationResultsEnum Validate([NotNull]XactDoc doc, out string errorLog)
        {
            errorLog = "";
            try
            {
                byte[] bb;
                // Serializes the document to bytes and validates them through the collecting
                // byte-array overload.
                doc.Save(out bb, false, true);
                return Validate(bb, out errorLog);
            }
            catch (Exception e)
            {
                const ValidationResultsEnum returnResult = ValidationResultsEnum.UnknownError;
                // Outside a collecting call the list is null and LogError drops this, so the
                // exception text is also appended to errorLog directly.
                LogError(e.ToString(), null);
                errorLog += e.ToString();
                return returnResult;
            }
        }

        public ValidationResultsEnum Validate(byte[] xml, out string errorLog)
        {
            if (_validationErrors != null)
            {
                _validationErrors.Clear();
            }
            else
            {
                _validationErrors = new List<ValidationError>();
            }

            ValidationResultsEnum returnResult;
            try
            {
                // "XML Text" is the name used in log messages for in-memory input.
                var ms = new MemoryStream(xml);
                returnResult = Validate(ms, "XML Text");
            }
            catch (Exception e)
            {
                returnResult = ValidationResultsEnum.UnknownError;
                LogError(e.ToString(), null);
            }

            errorLog = FormatErrorLog(_validationErrors);
            _validationErrors = null;
            return returnResult;
        }

        public ValidationResultsEnum Validate(string fileName)
        {
            ValidationResultsEnum returnResult;
            try
            {
                // A missing file raises FileNotFoundException, which is an IOException, so it
                // yields IOError rather than UnknownError.
                Stream xmlFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                returnResult = Validate(xmlFile, fileName);
            }
            catch (IOException e)
            {
                returnResult = ValidationResultsEnum.IOError;
                LogError(e.ToString(), null);
            }
            catch (Exception e)
            {
                returnResult = ValidationResultsEnum.UnknownError;
                LogError(e.ToString(), null);
            }
        
            return returnResult;
        }

        public ValidationResultsEnum Validate(Stream xmlStream, string xmlNameForErrorLog)
        {
            // With no schemas there is nothing to match, so the stream is not read at all.
            if (_xsc == null || _xsc.Count < 1)
            {
                LogError("No Schemas are loaded.", null);
                return ValidationResultsEnum.MatchingSchemaNotFound;
            }

            _validationError = false;
            var returnResult = ValidationResultsEnum.Valid;
            XmlReader xr = null;
            try
            {
                // The raw reader keeps its own variable because the validating reader wraps it and
                // both sit on the same node, so its GetAttribute reads the current element's
                // attributes.
                var checkFirstElem = new XmlTextReader(xmlStream);
                // A null resolver stops external DTDs and entities from being fetched while
                // reading.
                checkFirstElem.XmlResolver = null;
                var settings = new XmlReaderSettings();
                settings.ValidationType = ValidationType.Schema;
                settings.Schemas = _xsc;
                settings.ValidationEventHandler +=
                                new ValidationEventHandler(ValidationCallBack);

                xr = XmlReader.Create(checkFirstElem, settings);

                var isFirstElement = true;
                // Reading to the end is what drives validation; each schema violation raises
                // ValidationCallBack during Read.
                while (xr.Read())
                {
                    // Check and see if first element has a namespace

                    if (isFirstElement && xr.NodeType == XmlNodeType.Element)

                    {
                        // Only a default namespace declaration counts: a root written as <p:doc
                        // xmlns:p="..."> returns null here and gives NamespaceNotFoundInXmL.
                        var ns = checkFirstElem.GetAttribute("xmlns");

                        if (ns == null || ns.Trim().Length == 0)
                        {
                            returnResult = ValidationResultsEnum.NamespaceNotFoundInXmL;
                            LogError("Namespace (xmlns attribute) not found in head element of XML document: " + xmlNameForErrorLog, null);
                            // Breaking stops reading, so the rest of the document is not
                            // validated.
                            break;
                        }
                        if (!_xsc.Contains(ns))
                        {
                            returnResult = ValidationResultsEnum.MatchingSchemaNotFound;
                            LogError("A corresponding Schema has not been loaded that matches the namespace (+\"" + ns + "\")of XML document: " + xmlNameForErrorLog, null);
                            break;
                        }

                        // Only the first element is checked against the loaded namespaces.
                        isFirstElement = false;
                    }

                }


            }
            catch (IOException e)
            {
                returnResult = ValidationResultsEnum.IOError;
                LogError(e.ToString(), null);
            }
            catch (Exception e)
            {
                returnResult = ValidationResultsEnum.UnknownError;
                LogError(e.ToString(), null);
            }
            if (xr != null)
            {
                xr.Close();
            }
            // Schema errors only downgrade Valid; a namespace, IO or unknown result keeps its own
            // value even if validation events also fired.
            if (_validationError && returnResult == ValidationResultsEnum.Valid) returnResult = ValidationResultsEnum.NotValid;

            return returnResult;
        }

        #endregion

        #region event triggered method

        /// <summary>
        /// Severity is not examined, so any reported event counts as an error.
        /// </summary>
        private void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            
            LogError("", args);
            _validationError = true;
        }

        #endregion

        #region  private members

        /// <summary>
        /// Adds nothing when no collecting call is under way, as on direct calls to the file or
        /// stream overloads.
        /// </summary>
        private void LogError(string message, ValidationEventArgs args)
        {
            if( _validationErrors != null)
            { _validationErrors.Add(new ValidationError(message, args)); }
            
        }

        /// <summary>
        /// Two messages A and B give "\nA\nB"; a null or empty list gives an empty string.
        /// </summary>
        private static string FormatErrorLog(List<ValidationError> validationEventArgs)
        {
            var result = "";
            if (validationEventArgs == null) return "";
                foreach (var arg in validationEventArgs)
                {
                    result += "\n" + arg.Message;
                } return result;
        }

        #endregion
    }
}
