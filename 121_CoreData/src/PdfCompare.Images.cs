namespace Core.Data
{
  using System.Collections.Generic;
  using iTextSharp.text.pdf;

  public partial class PdfCompare
  {
    /// <summary>
    /// The raw bytes of each image the page's resources hold, in the order of the resource names,
    /// so two pages compare image by image.
    /// </summary>
    private List<byte[]> GetPageImages(PdfReader reader, int pgIdx)
    {
      var images = new List<byte[]>();
      PdfDictionary resources = reader.GetPageN(pgIdx).GetAsDict(PdfName.Resources);
      PdfDictionary xObjects = resources == null ? null : resources.GetAsDict(PdfName.Xobject);
      if (xObjects == null)
        return images;

      foreach (PdfName name in xObjects.Keys)
      {
        var stream = PdfReader.GetPdfObject(xObjects.Get(name)) as PrStream;
        if (stream != null && PdfName.Image.Equals(stream.Get(PdfName.Subtype)))
          images.Add(PdfReader.GetStreamBytesRaw(stream));
      }
      return images;
    }
  }
}
