using System.Collections.Generic;
using System.IO;

using iTextSharp.text;
using iTextSharp.text.pdf;
using Core.Sys;
using Core.Data;

namespace Core.Rpt.Print
{
    [ClassCertified(SilverlightCompliant = false)]
    public class PDFCombine
    {
        #region Fields

        string[] _pdfFiles;
        string _combinedPDFPath = "";

        #endregion

        #region Constructors

        public PDFCombine()
        {
        }

        public PDFCombine(string combinedPDFPath, string[] pdfFiles)
        {
            _combinedPDFPath = combinedPDFPath;
            _pdfFiles = pdfFiles;
        }
        
        #endregion

        #region Properties

        public string CombinedPDFPath
        {
            get { return _combinedPDFPath; }
            set { _combinedPDFPath = value; }
        }

        public string[] PDFFiles
        {
            private get
            {
                if (_pdfFiles == null)
                {
                    _pdfFiles = new string[1];
                }
                return _pdfFiles;
            }

            set { _pdfFiles = value; }
        }

        #endregion

        #region Methods

        public static bool CombinePDFs(string[] pdfFiles, string combinedPDFPath)
        {
            List<string> filesNotDecrypted;
            List<string> nonExistentFiles;

            return CombinePDFs(pdfFiles, combinedPDFPath, out filesNotDecrypted, out nonExistentFiles);
        }

        public static bool CombinePDFs(string[] pdfFiles, string combinedPDFPath, out List<string> filesNotDecrypted, out List<string> nonExistentFiles)
        {
            PDFCombine combine = new PDFCombine(combinedPDFPath, pdfFiles);

            return combine.CombinePDFs(out filesNotDecrypted, out nonExistentFiles);
        }

        public bool CombinePDFs(out List<string> filesNotDecrypted, out List<string> nonExistentFiles)
        {
            filesNotDecrypted = new List<string>();
            nonExistentFiles = new List<string>();

            try
            {
                int currDocIdx = 0;
                PdfReader reader = null;

                // Reading the first usable input before creating the output means a run with no
                // readable inputs returns false without creating or truncating the output file.
                if (!GetNextDocumentReader(ref currDocIdx, ref reader, ref filesNotDecrypted, ref nonExistentFiles))
                    return false;

                using (Stream fs = new FileStream(_combinedPDFPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    PdfCopyFields copy = new PdfCopyFields(fs);

                    // At least one reader is known to exist here, so the loop body runs before the
                    // next one is fetched.
                    do
                    {
                        copy.AddDocument(reader);
                    }
                    while (GetNextDocumentReader(ref currDocIdx, ref reader, ref filesNotDecrypted, ref nonExistentFiles));

                    copy.Close();
                    fs.Close();
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        bool GetNextDocumentReader(ref int currDocIdx, ref PdfReader reader, 
                                                  ref List<string> filesNotDecrypted, ref List<string> nonExistentFiles)
        {
            // Null PDFFiles yields a one-element array holding null, so File.Exists gets null,
            // returns false and a null entry is reported as nonexistent.
            if (currDocIdx < PDFFiles.Length)
            {
                string sourcePDF = PDFFiles[currDocIdx];

                if (File.Exists(sourcePDF))
                {
                    // On success the reader is handed back to the caller and the index moves past
                    // this file, so the next call starts at the following entry.
                    if (GetDecryptedReader(sourcePDF, ref filesNotDecrypted, out reader))
                    {
                        ++currDocIdx;
                        return true;
                    }
                }
                else
                {
                    nonExistentFiles.Add(sourcePDF);
                }

                ++currDocIdx;
                // Skipped entries recurse rather than loop, so a long run of missing or
                // undecryptable files deepens the call stack one frame per entry.
                return GetNextDocumentReader(ref currDocIdx, ref reader, ref filesNotDecrypted, ref nonExistentFiles);
            }

            return false;
        }

        static bool GetDecryptedReader(string fileName, ref List<string> filesNotDecrypted, out PdfReader reader)
        {
            reader = new PdfReader(fileName);

            // Unencrypted files keep the reader opened from the path; encrypted ones are replaced
            // by a reader over the decrypted bytes.
            if (reader.IsEncrypted())
            {
                byte[] decryptedFileBytes;

                // A reported success with null bytes still counts as not decrypted.
                if (!PDFEncryption.DecryptPDFFile(fileName, false, out decryptedFileBytes) || decryptedFileBytes == null)
                {
                    filesNotDecrypted.Add(fileName);
                    return false;
                }

                reader = new PdfReader(decryptedFileBytes);   
            }

            return true;
        } 

        #endregion
    }
}
