/*
 * Compares two PDFs page by page: page count, then per page the rotation, size, text taken from
 * string tokens, and the page images in order. The first PDF can be given as bytes, which are
 * written to a temporary file for the comparison and deleted afterwards. Both inputs are opened
 * through PDFEncryption.GetDecryptedReader with decompression, so the content streams can be
 * tokenised. String tokens that start with any prefix in SkipTokenTextThatStartsWithList are left
 * out of the text comparison.
 */
namespace Core.Data
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  using Sys;
  using iTextSharp.text;
  using iTextSharp.text.pdf;

  public partial class PdfCompare
  {
    public PdfCompare(string fileName1, string fileName2)
    {
      _fileName1 = fileName1;
      _fileName2 = fileName2;
    }

    /// <summary>
    /// When bytes are given, they take the place of the first file name.
    /// </summary>
    public PdfCompare([CanBeNull] byte[] pdf1, string pdf2)
    {
      _bytes1 = pdf1;
      _fileName2 = pdf2;
    }

    private readonly string _fileName1;
    private readonly string _fileName2;

    private readonly byte[] _bytes1;

    private List<string> _skipStartsWith;

    /// <summary>
    /// Created empty on first read. The setter copies the given list, so later changes to the
    /// caller's list have no effect here.
    /// </summary>
    public List<string> SkipTokenTextThatStartsWithList
    {
      get
      {
        if (_skipStartsWith == null)
          _skipStartsWith = new List<string>();
        return _skipStartsWith;
      }
      set { _skipStartsWith = new List<string>(value); }
    }

    public bool AreEqual()
    {
      PdfReader reader1 = null;
      PdfReader reader2 = null;

      string filename1 = _fileName1;

      if (_bytes1 != null)
      {
        // GetDecryptedReader takes a path, so the bytes are written to a temporary .pdf file
        // first.
        filename1 = Paths.GetTempFilename(".pdf");
        SysFile.WriteAllBytes(filename1, _bytes1);
      }

      try
      {
        // The return values are not checked; a failed open leaves the reader null, which the check
        // below catches.
        PDFEncryption.GetDecryptedReader(filename1, true, out reader1);
        PDFEncryption.GetDecryptedReader(_fileName2, true, out reader2);
        if (reader1 == null || reader2 == null)
          return false;

        int numPages = reader1.NumberOfPages;
        if (numPages != reader2.NumberOfPages)
          return false;

        for (int pg = 1; pg <= numPages; pg++)
        {
          if (!PagesAreEqual(reader1, reader2, pg))
            return false;
        }

        return true;
      }
      finally
      {
        if (reader1 != null)
          reader1.Close();
        if (reader2 != null)
          reader2.Close();

        // Only the temporary file made from the bytes is deleted; caller-supplied files are kept.
        if (_bytes1 != null)
          SysFile.SafeDeleteFile(filename1);
      }
    }

    /// <summary>
    /// Checks run from cheapest to dearest and stop at the first difference: rotation, size, text,
    /// images.
    /// </summary>
    private bool PagesAreEqual(PdfReader reader1, PdfReader reader2, int pgIdx)
    {
      // page rotation
      if (reader1.GetPageRotation(pgIdx) != reader2.GetPageRotation(pgIdx))
        return false;

      // page size
      Rectangle size1 = reader1.GetPageSize(pgIdx);
      Rectangle size2 = reader2.GetPageSize(pgIdx);
      if (size1.Width != size2.Width || size1.Height != size2.Height)
        return false;

      // page text
      if (GetPageText(reader1, pgIdx) != GetPageText(reader2, pgIdx))
        return false;

      // page image(s)
      var images1 = GetPageImages(reader1, pgIdx);
      var images2 = GetPageImages(reader2, pgIdx);

      int count = images1.Count;
      if (count != images2.Count)
        return false;

      for (int i = 0; i < count; i++)
      {
        // Images are matched by position, so the same images in a different order count as
        // different.
        if (!Core.Sys.SysBuffer.ByteArraysAreEqual(images1[i], images2[i]))
          return false;
      }

      return true;
    }

    private string GetPageText(PdfReader reader, int pgIdx)
    {
      byte[] bytes = reader.GetPageContent(pgIdx);
      if (bytes == null)
        return string.Empty;

      StringBuilder sb = new StringBuilder();
      // Only string-literal tokens are kept; numbers, names and operators are dropped, so moved
      // text or changed fonts still compare equal. Example: content "(Page 1) Tj" with skip prefix
      // "Page" yields empty text.
      PrTokeniser tokenizer = new PrTokeniser(new RandomAccessFileOrArray(bytes));
      while (tokenizer.NextToken())
      {
        if (tokenizer.TokenType == PrTokeniser.TK_STRING)
        {
          string s = tokenizer.StringValue;
          bool skip = false;
          foreach (string startWith in SkipTokenTextThatStartsWithList)
          {
            if (s.StartsWith(startWith))
            {
              skip = true;
              break;
            }
          }

          if (!skip)
            sb.Append(tokenizer.StringValue);
        }
      }
      return sb.ToString();
    }
  }
}
