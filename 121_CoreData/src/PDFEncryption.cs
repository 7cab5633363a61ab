using System.IO;

namespace Core.Data
{
  using Sys;
  using System;
  using System.Text;
  using System.Collections.Generic;
  using iTextSharp.text;
  using iTextSharp.text.pdf;

  /// <summary>
  /// Opens PDFs protected with the built-in password and writes or returns copies with the
  /// protection removed.
  /// </summary>
  public class PDFEncryption
  {
    /// <summary>
    /// Password used to open protected PDFs, stored in several pieces as plain ASCII code.
    /// </summary>
    private static readonly List<string> fieldEntryTest = new List<string>();

    /// <summary>
    /// Populates the fieldEntryTest
    /// </summary>
    private static void Populate1()
    {
      fieldEntryTest.Clear();
      fieldEntryTest.Add(@"80");
      fieldEntryTest.Add(@"57");
      fieldEntryTest.Add(@"C");
      fieldEntryTest.Add(@"68");
      fieldEntryTest.Add(@"4F");
      fieldEntryTest.Add(@"E");
      fieldEntryTest.Add(@"70");
      fieldEntryTest.Add(@"52");
      fieldEntryTest.Add(@"H");
      fieldEntryTest.Add(@"95");
      fieldEntryTest.Add(@"44");
      fieldEntryTest.Add(@"O");
      fieldEntryTest.Add(@"80");
      fieldEntryTest.Add(@"5F");
      fieldEntryTest.Add(@"L");
      fieldEntryTest.Add(@"65");
      fieldEntryTest.Add(@"50");
      fieldEntryTest.Add(@"D");
      fieldEntryTest.Add(@"83");
      fieldEntryTest.Add(@"4C");
      fieldEntryTest.Add(@"E");
      fieldEntryTest.Add(@"83");
      fieldEntryTest.Add(@"41");
      fieldEntryTest.Add(@"R");
    }

    /// <summary>
    /// Builds the resulting string
    /// </summary>
    /// <param name="toResolve">List of chars to resolve</param>
    /// <returns></returns>
    private static string ResolveResult(List<char> toResolve)
    {
      StringBuilder bldr = new StringBuilder();
      foreach (char c in toResolve)
      {
        bldr.Append(c);
      }
      return bldr.ToString();
    } // End function

    /// <summary>
    /// Resolves a field entry into a string 
    /// </summary>
    /// <returns></returns>
    private static List<char> ResolveFieldEntry()
    {
      int i = 0;

      List<char> res = new List<char>();

      // Reads the list in three passes over every third entry. Pass 0 starts at index 0 and reads
      // decimal numbers, pass 1 starts at index 1 and reads hex, and pass 2 starts at index 2 and
      // reads single characters. Setting t to i - 3 makes the next step of the loop start the next
      // pass at index i.
      for (int t = 0; t < fieldEntryTest.Count; t += 3)
      {
        switch (i)
        {
            // ASCII text as literal int
          case 0:
            int baseInt;
            // An entry that does not parse is skipped, and nothing is added for it.
            if (int.TryParse(fieldEntryTest[t], out baseInt))
              res.Add((char) baseInt);
            break;
            // BASE 16 value
          case 1:
            res.Add((char) Convert.ToInt32(fieldEntryTest[t], (int) Math.Pow(2, 4)));
            break;
            // Text
          case 2:
            char theChar;
            if (char.TryParse(fieldEntryTest[t], out theChar))
              res.Add(theChar);
            break;
        }
        // After the last pass, i becomes 3, no case matches, and the loop ends.
        if ((t + 3) >= fieldEntryTest.Count && i < 3)
        {
          i++;
          t = i - 3;
        }
      }
      return res;
    } // End resolveFieldEntry
    /// <summary>
    /// Decrypt a PDF file in place
    /// </summary>
    /// <param name="existingFileName">full path and name of the file you want to decrypt</param>
    /// <param name="e">will return any error that may be thrown</param>
    /// <returns>true if successful</returns>
    public static bool DecryptPDFFile(string existingFileName, out Exception e)
    {
      // Writes to a temp file first, so the original is replaced only after the decryption has
      // worked.
      string tempFile = Paths.GetTempFilename();
      if (!DecryptPDFFile(existingFileName, tempFile, false, out e))
        return false;

      try
      {
        File.Delete(existingFileName);
        File.Move(tempFile, existingFileName);
      }
      catch (Exception ex)
      {
        e = ex;
        return false;
      }
      return true;
    } // End function decryptPDFFile

    /// <summary>
    /// Decrypt a PDF file
    /// </summary>
    /// <param name="existingFileName">full path and name of the file you want to decrypt</param>
    /// <param name="decryptedFileName">full path name of the file you want to create</param>
    /// <param name="e">will return any error that may be thrown</param>
    /// <returns>true if successful</returns>
    public static bool DecryptPDFFile(string existingFileName, string decryptedFileName, out Exception e)
    {
      return DecryptPDFFile(existingFileName, decryptedFileName, false, out e);
    } // End function decryptPDFFile
    /// <summary>
    /// Decrypt a PDF file and remove compression if desired
    /// </summary>
    /// <param name="existingFileName">full path and name of the file you want to decrypt</param>
    /// <param name="decryptedFileName">full path name of the file you want to create</param>
    /// <param name="decompress">write the page contents of the decrypted file uncompressed</param>
    /// <param name="e">will return any error that may be thrown</param>
    /// <returns>true if successful</returns>
    public static bool DecryptPDFFile(string existingFileName, string decryptedFileName, bool decompress, out Exception e)
    {
      e = null;
      // A missing source or an empty target name fails without setting e.
      if (!File.Exists(existingFileName) || decryptedFileName.Length == 0)
      {
        return false;
      }
      // The password pieces are filled in on first use.
      if (fieldEntryTest.Count == 0)
      {
        Populate1();
      }
      PdfReader reader = null;
      try
      {
        reader = new PdfReader(existingFileName, Core.Sys.SysConvert.StringToByteArray(ResolveResult(ResolveFieldEntry())));
        return DecryptPDFFile(reader, decryptedFileName, decompress, out e);
      }
      catch (Exception ex)
      {
        e = ex;
        return false;
      }
      finally
      {
        if (reader != null)
          reader.Close();
      }
    } // End of function decryptPDFFile

    /// <summary>
    /// The stamper writes the opened document to the target when it is closed in finally, so the
    /// file is complete only after this method returns.
    /// </summary>
    public static bool DecryptPDFFile(PdfReader reader, string decryptedFileName, bool decompress, out Exception e)
    {
      e = null;
      PdfStamper stamper = null;
      try
      {
        stamper = new PdfStamper(reader, new FileStream(decryptedFileName, FileMode.Create));
        if (decompress)
        {
          int max = reader.NumberOfPages + 1;
          for (int i = 1; i < max; i++)
          {
            // Setting the content back writes it again without compression.
            reader.SetPageContent(i, reader.GetPageContent(i), PdfStream.NO_COMPRESSION);
          }
          return true;
        }
        return true;
      }
      catch (Exception ex)
      {
        e = ex;
        return false;
      }
      finally
      {
        if (stamper != null)
          stamper.Close();
      }
    }

    /// <summary>
    /// Decrypts through a temp file, which is deleted on both the success and failure paths, and
    /// returns the bytes.
    /// </summary>
    public static bool DecryptPDFFile(string existingFileName, bool decompress, out byte[] decryptedBytes)
    {
      decryptedBytes = null;
      if (!File.Exists(existingFileName))
        return false;

      try
      {
        Exception e;
        string filename = Paths.GetTempFilename();
        if (DecryptPDFFile(existingFileName, filename, decompress, out e))
        {
          decryptedBytes = File.ReadAllBytes(filename);

          Core.Sys.SysFile.SafeDeleteFile(filename);
        }
        else
        {
          Core.Sys.SysFile.SafeDeleteFile(filename);
          return false;
        }
      }
      catch (Exception)
      {
        return false;
      }

      return true;
    }

    public static bool DecryptFromByteArray(byte[] pdf, string decryptedFileName, bool decompress)
    {
      if (decryptedFileName.Length == 0)
      {
        return false;
      }
      if (fieldEntryTest.Count == 0)
      {
        Populate1();
      }
      PdfReader reader = null;
      try
      {
        reader = new PdfReader(pdf, Core.Sys.SysConvert.StringToByteArray(ResolveResult(ResolveFieldEntry())));
        // A document that is not encrypted is copied unchanged. The result of decrypting an
        // encrypted one is not checked, so this returns true even if the stamper fails.
        if (reader.IsEncrypted())
        {
          Exception e;
          DecryptPDFFile(reader, decryptedFileName, decompress, out e);
        }
        else
        {
          File.WriteAllBytes(decryptedFileName, pdf);
        }
        return true;
      }
      catch (Exception)
      {
        return false;
      }
      finally
      {
        if (reader != null)
          reader.Close();
      }
    } // End of function DecryptFromByteArray

    public static bool DecryptFromByteArray(byte[] pdf, bool decompress, out byte[] decryptedBytes)
    {
      decryptedBytes = null;
      if (fieldEntryTest.Count == 0)
      {
        Populate1();
      }
      PdfReader reader = null;
      try
      {
        reader = new PdfReader(pdf, Core.Sys.SysConvert.StringToByteArray(ResolveResult(ResolveFieldEntry())));
        if (reader.IsEncrypted())
        {
          Exception e;
          string filename = Paths.GetTempFilename();
          if (!DecryptPDFFile(reader, filename, decompress, out e))
          {
            Core.Sys.SysFile.SafeDeleteFile(filename);
            return false;
          }
          decryptedBytes = File.ReadAllBytes(filename);

          Core.Sys.SysFile.SafeDeleteFile(filename);
        }
        else
        {
          // Returns a separate copy, so the caller's array is not shared.
          decryptedBytes = new byte[pdf.Length];
          Buffer.BlockCopy(pdf, 0, decryptedBytes, 0, pdf.Length);
        }
        return true;
      }
      catch (Exception)
      {
        return false;
      }
      finally
      {
        if (reader != null)
          reader.Close();
      }
    } // End of function DecryptFromByteArray

    public static bool GetDecryptedReader(string existingFileName, bool decompress, out PdfReader decryptedPdfReader)
    {
      if (fieldEntryTest.Count == 0)
      {
        Populate1();
      }

      byte[] bytes;
      if (DecryptPDFFile(existingFileName, decompress, out bytes))
      {
        // The password is passed again in case the returned bytes are still encrypted.
        decryptedPdfReader = new PdfReader(bytes, Core.Sys.SysConvert.StringToByteArray(ResolveResult(ResolveFieldEntry())));
        return true;
      }

      decryptedPdfReader = null;
      return false;
    }

    public static bool GetDecryptedReader(byte[] pdf, bool decompress, out PdfReader decryptedPdfReader)
    {
      if (fieldEntryTest.Count == 0)
      {
        Populate1();
      }

      byte[] bytes;
      if (DecryptFromByteArray(pdf, decompress, out bytes))
      {
        decryptedPdfReader = new PdfReader(bytes, Core.Sys.SysConvert.StringToByteArray(ResolveResult(ResolveFieldEntry())));
        return true;
      }

      decryptedPdfReader = null;
      return false;
    }
  }
}
