/*
 * Runs one query or import against a native DLL and reports the outcome as a small XML status
 * file. Main expects four arguments: a command, an input file whose text is passed to the DLL, a
 * file for the DLL's raw result, and a file for the status XML. LoadDll first reads an install
 * directory from the registry and adds it to the DLL search path. CallJobView then dispatches the
 * command, and every failure is recorded in the shared JobViewErrorDoc, which Main saves last.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Xml;
using Microsoft.Win32;

namespace XactAsystWrapper {
    class Program {

        /// <summary>
        /// Adds the directory read from the registry to the DLL search path, so that the later
        /// P/Invoke calls can find xactasyst.dll.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetDllDirectory(string lpPathName);

        /// <summary>
        /// Writes into the caller's StringBuilder, up to the capacity passed in; CallJobView
        /// ignores the int it returns.
        /// </summary>
        [DllImport("xactasyst.dll", EntryPoint = "LISTCOMPANIES")]
        public static extern int ListCompanies(
            int bufferCapacity,
            StringBuilder outString);

        [DllImport("xactasyst.dll", EntryPoint = "LISTCOSTCODES")]
        static extern int ListCostCodes(
            int pathSize,
            string path,
            int outBufferCapacity,
            StringBuilder outString);


        [DllImport("xactasyst.dll", EntryPoint = "LISTJOBCODES")]
        static extern int ListJobCodes(
            int pathSize,
            string path,
            int outBufferCapacity,
            StringBuilder outString);

        [DllImport("xactasyst.dll", EntryPoint = "LISTCUSTOMERS")]
        static extern int ListCustomers(
            int pathSize,
            string path,
            int outBufferCapacity,
            StringBuilder outString);

        /// <summary>
        /// The byte result is widened to int and written as decimal text, for example "1".
        /// </summary>
        [DllImport("xactasyst.dll", EntryPoint = "PASSXACTXML")]
        public static extern byte PassXactXML(
            int xmlStrSize,
            string xml);

        /// <summary>
        /// Shared by LoadDll, CallJobView and Main, so every error across the run collects in one
        /// document.
        /// </summary>
        JobViewErrorDoc _errorDoc = new JobViewErrorDoc();

        static void Main(string[] args) {
            Program prog = new Program();
            // With any other argument count, nothing runs and no status file is written.
            if (args != null && args.Length == 4) {
                string command = args[0];
                string inFileName = args[1];
                string paramEx = args[2];
                string outFileXML = args[3];

                // Must succeed before any xactasyst.dll call, since P/Invoke loads the library on
                // its first call and searches the path set here.
                if (prog.LoadDll()) {
                    try {
                        // A missing or unreadable input file throws here and is recorded by the
                        // catch below, not inside CallJobView.
                        string param = File.ReadAllText(inFileName);
                        prog.CallJobView(command, param, paramEx);
                    }
                    catch (Exception ex) {
                        prog._errorDoc.ErrorMessage = ex.ToString();
                    }
                }
                // Saved on success as well, so the caller always gets a status document, with at
                // least jobViewDirFound set.
                prog.SaveOutFile(outFileXML);
            }
        }

        private void SaveOutFile(string fileName) {
            _errorDoc.doc.Save(fileName);
        }

        /// <summary>
        /// The third parameter receives args[2], the raw-result file, despite its name; it returns
        /// false after recording any exception.
        /// </summary>
        private bool CallJobView(string command, string param, string outFileXML) {
            try {
                // This capacity, 2,000,000 characters, is the buffer limit passed to each native
                // list call.
                StringBuilder strBuilder = new StringBuilder(2000000);

                string culture = "";
                switch (command) {
                    case "Companies":
                        ListCompanies(strBuilder.Capacity, strBuilder);
                        culture = strBuilder.ToString();
                        break;
                    case "Customers":
                        ListCustomers(param.Length, param, strBuilder.Capacity, strBuilder);
                        culture = strBuilder.ToString();
                        break;
                    case "Jobs":
                        ListJobCodes(param.Length, param, strBuilder.Capacity, strBuilder);
                        culture = strBuilder.ToString();
                        break;
                    case "PassXactXML":
                        int returnCode = PassXactXML(param.Length, param);
                        culture = returnCode.ToString();
                        break;
                    // An unknown command still writes an empty result file and returns true.
                    default:
                        // do nothing
                        break;
                }

                File.WriteAllText(outFileXML, culture);
            }
            catch (FileNotFoundException ex) {
                _errorDoc.ErrorMessage = ex.ToString();
                return false;
            }
            catch (Exception ex) {
                _errorDoc.ErrorMessage = ex.ToString();
                return false;
            }

            return true;
        }

        private bool LoadDll() {
            try {
                // Reads the install directory from the Destination value; a missing key or empty
                // value leads to jobViewDirFound="0".
                RegistryKey p1 = Registry.LocalMachine.OpenSubKey(@"Software\A-Systems Corp\JobView");
                if (p1 != null) {
                    string directory = (string)p1.GetValue("Destination");
                    if (!string.IsNullOrEmpty(directory) 
                        && SetDllDirectory(directory)) {
                        _errorDoc.JobViewDirectoryFound = true;
                        return true;
                    }
                }
            }
            catch (Exception ex) {
                _errorDoc.ErrorMessage = ex.ToString();
            }

            _errorDoc.JobViewDirectoryFound = false;
            return false;
        }
    }

    /// <summary>
    /// Builds the status XML in memory: a JOBVIEW_ERROR_DOC root with flag attributes and one
    /// errorMsg child per recorded error.
    /// </summary>
    class JobViewErrorDoc {
        internal JobViewErrorDoc() {
            XmlDeclaration dec = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement root = doc.CreateElement("JOBVIEW_ERROR_DOC");
            // DocumentElement is still null here, so the declaration is appended first and the
            // root follows it.
            doc.InsertBefore(dec, doc.DocumentElement);
            doc.AppendChild(root);
        }

        /// <summary>
        /// Only set through ErrorMessage, so a run with no errors has no isError attribute at all,
        /// rather than "0".
        /// </summary>
        internal bool IsError {
            set {
                if (value) {
                    doc.DocumentElement.SetAttribute("isError", "1");
                }
                else {
                    doc.DocumentElement.SetAttribute("isError", "0");
                }
            }
        }

        internal string ErrorMessage {
            set {
                IsError = true;

                // Each assignment appends a new element, so a directory lookup failure and a later
                // exception both appear, in order.
                XmlElement errorMsg = doc.CreateElement("errorMsg");
                doc.DocumentElement.AppendChild(errorMsg);
                errorMsg.AppendChild(doc.CreateCDataSection(value));
            }
        }

        internal bool JobViewDirectoryFound {
            set {
                if (value) {
                    doc.DocumentElement.SetAttribute("jobViewDirFound", "1");
                }
                else {
                    doc.DocumentElement.SetAttribute("jobViewDirFound", "0");
                }
            }
        }

        public XmlDocument doc = new XmlDocument();
    }
}
