/*
 * Represents one image in a notification and renders it as a sized div holding an img tag. The img
 * refers to the image either by a name built from its id or, when Embedded is set, by a base64
 * data URI built from its bytes and a MIME type derived from the extension. Width and height each
 * come as a fixed or a maximum value, and setting one clears its counterpart. GetDivSize puts the
 * values on the div verbatim, while GetImgSize converts them to pixel numbers for the img. Plain
 * text gets nothing.
 */
using Core.Sys;
using System;
using Core.Data.Res;
using System.Web;
using System.Text;

namespace Core.Busi.SollaTro
{
  public class NotificationImage : NotificationObjectBase
  {
    #region Fields

    private String _url;
    private String _height;
    private String _width;
    private String _maxHeight;
    private String _maxWidth;

    #endregion

    #region Instance Constructor/Destructor

    public NotificationImage([NotNull] Byte[] bytes, String extension, Int32 id, String alt, String title, Boolean embedded)
    {
      Bytes = bytes;
      Extension = extension;
      Alt = alt;
      Title = title;
      Id = id;
      Embedded = embedded;

      // Sets the default reference name: id 7 gives "ImageId007", and ids above 999 simply get
      // more digits.
      _url = "ImageId" + Id.ToString("D3");
    }

    #endregion

    #region Public Properties

    [NotNull]
    public Byte[] Bytes { get; private set; }

    public String Extension { get; private set; }

    public String Alt { get; private set; }

    public String Title { get; private set; }

    public Int32 Id { get; private set; }

    public Boolean Embedded { get; private set; }

    public String MimeType
    {
      get
      {
        return ReckonMimeType();
      }
    }

    /// <summary>
    /// Width and MaxWidth are mutually exclusive: a non-null value clears the other, while
    /// assigning null leaves the other in place. Height and MaxHeight follow the same rule.
    /// </summary>
    public String Width
    {
      get { return _width; }
      internal set
      {
        if (value != null)
        {
          _maxWidth = null;
        }

        _width = value;
      }
    }

    public String Height
    {
      get { return _height; }
      internal set
      {
        if (value != null)
        {
          _maxHeight = null;
        }

        _height = value;
      }
    }

    public String MaxWidth
    {
      get { return _maxWidth; }
      internal set
      {
        if (value != null)
        {
          _width = null;
        }

        _maxWidth = value;
      }
    }

    public String MaxHeight
    {
      get { return _maxHeight; }
      internal set
      {
        if (value != null)
        {
          _height = null;
        }

        _maxHeight = value;
      }
    }

    /// <summary>
    /// When Embedded is false, the stored name is returned, possibly replaced through the setter.
    /// Otherwise a fresh data URI is built on every read and the stored name is ignored.
    /// </summary>
    public String Url
    {
      get
      {
        if (Embedded == false)
        {
          return _url;
        }

        StringBuilder embeddedUrl = new StringBuilder();

        CreateEmbeddedUrl(embeddedUrl);

        return embeddedUrl.ToString();
      }
      set
      {
        _url = value;
      }
    }

    #endregion

    #region Public Methods

    public override void GetHtml(StringBuilder result)
    {
      // An image with no bytes renders nothing.
      if (Bytes.Length > 0)
      {
        if (Embedded == false)
        {
          result.Append("<div");

          String divSize = GetDivSize();
          if (!String.IsNullOrEmpty(divSize))
          {
            result.Append(" style='");
            result.Append(divSize);
            result.Append("'");
          }

          result.Append("><img");

          String imgSize = GetImgSize();
          if (!String.IsNullOrEmpty(imgSize))
          {
            result.Append(" style='");
            result.Append(imgSize);
            // display:block is appended only when a pixel size was computed.
            result.Append("display:block;");
            result.Append("'");
          }

          result.Append(" src='");
          result.Append(Url);
          result.Append("' alt='");
          result.Append(HttpUtility.HtmlEncode(Alt));
          result.Append("' title='");
          result.Append(HttpUtility.HtmlEncode(Title));
          result.Append("' /></div>");
        }
        else
        {
          result.Append("<div");

          String divSize = GetDivSize();
          if (!String.IsNullOrEmpty(divSize))
          {
            result.Append(" style='");
            result.Append(divSize);
            result.Append("'");
          }

          result.Append("><img");

          String imgSize = GetImgSize();
          if (!String.IsNullOrEmpty(imgSize))
          {
            result.Append(" style='");
            result.Append(imgSize);
            result.Append("display:block;");
            result.Append("'");
          }

          result.Append(" src='");
          
          // The embedded branch writes the data URI straight into result instead of reading Url,
          // which would first build the base64 text in a separate buffer.
          CreateEmbeddedUrl(result);
          
          result.Append("' alt='");
          result.Append(HttpUtility.HtmlEncode(Alt));
          result.Append("' title='");
          result.Append(HttpUtility.HtmlEncode(Title));
          result.Append("' /></div>");
        }
      }
    }

    public override void GetPlainText(StringBuilder result)
    {
    }

    #endregion

    #region Private Methods

    private String ReckonMimeType()
    {
      String miniType;

      // The lowercased extension picks the subtype, and an empty extension counts as JPEG.
      // Anything unlisted falls back to Extension as stored, keeping its case, so "PNG" gives
      // "image/PNG".
      switch (Extension.ToLower())
      {
        case "":
        case "jpe":
        case "jpg":
        case "jfif":
          miniType = "jpeg";
          break;
        case "tif":
          miniType = "tiff";
          break;
        case "xbm":
          miniType = "x-xbitmap";
          break;
        case "ico":
          miniType = "x-icon";
          break;
        case "pbm":
          miniType = "x-portable-bitmap";
          break;
        default:
          miniType = Extension; // Fall back on extension
          break;
      }

      return "image/" + miniType;
    }

    private String GetImgSize()
    {
      StringBuilder result = new StringBuilder();

      Int32 containerWidth = -1, containerHeight = -1, containerMaxWidth = -1, containerMaxHeight = -1;

      // Each value is parsed either as a bare integer or with its last two characters removed. So
      // "120px" fails the first TryParse and yields 120 from "120".
      Boolean containerWidthAvaialble = Width != null && (Int32.TryParse(Width, out containerWidth) || Int32.TryParse(Width.Substring(0, Width.Length - "px".Length), out containerWidth));
      Boolean containerHeightAvailable = Height != null && (Int32.TryParse(Height, out containerHeight) || Int32.TryParse(Height.Substring(0, Height.Length - "px".Length), out containerHeight));
      Boolean containerMaxWidthAvailable = MaxWidth != null && (Int32.TryParse(MaxWidth, out containerMaxWidth) || Int32.TryParse(MaxWidth.Substring(0, MaxWidth.Length - "px".Length), out containerMaxWidth));
      Boolean containerMaxHeightAvailable = MaxHeight != null && (Int32.TryParse(MaxHeight, out containerMaxHeight) || Int32.TryParse(MaxHeight.Substring(0, MaxHeight.Length - "px".Length), out containerMaxHeight));

      // At most one declaration is produced: a width when a fixed or maximum width parsed,
      // otherwise a height in the cases below. The renderer is left to scale the other dimension.
      if (containerWidthAvaialble && containerMaxWidthAvailable != false)
      {
        result.Append("width:" + Math.Min(containerWidth, containerMaxWidth) + "px;");
      }
      else if (containerWidthAvaialble)
      {
        result.Append("width:" + containerWidth + "px;");
      }
      else if (containerMaxWidthAvailable)
      {
        result.Append("width:" + containerMaxWidth + "px;");
      }
      else
        if (Width != null && containerHeightAvailable != false)
        {
          result.Append("height:" + containerHeight + "px;");
        }
        else
          if (MaxWidth != null && containerMaxHeightAvailable)
          {
            result.Append("height:" + containerMaxHeight + "px;");
          }

      return result.ToString();
    }

    /// <summary>
    /// Copies the size strings verbatim, units included, and prefers the fixed value over the
    /// maximum in each direction. For example, Width "120px" with MaxHeight "80px" gives
    /// "width:120px;max-height:80px;".
    /// </summary>
    private String GetDivSize()
    {
      StringBuilder result = new StringBuilder();

      if (!String.IsNullOrEmpty(Width))
      {
        result.Append("width:");
        result.Append(Width);
        result.Append(";");
      }
      else if (!String.IsNullOrEmpty(MaxWidth))
      {
        result.Append("max-width:");
        result.Append(MaxWidth);
        result.Append(";");
      }

      if (!String.IsNullOrEmpty(Height))
      {
        result.Append("height:");
        result.Append(Height);
        result.Append(";");
      }
      else if (!String.IsNullOrEmpty(MaxHeight))
      {
        result.Append("max-height:");
        result.Append(MaxHeight);
        result.Append(";");
      }

      return result.ToString();
    }

    /// <summary>
    /// Produces "data:", the MIME type, ";base64," and the encoded bytes, the inline form used when
    /// Embedded is set.
    /// </summary>
    private void CreateEmbeddedUrl([NotNull] StringBuilder result)
    {
      result.Append("data:");
      result.Append(ReckonMimeType());
      result.Append(";base64,");
      result.Append(Convert.ToBase64String(Bytes));
    }

    #endregion
  }
}
