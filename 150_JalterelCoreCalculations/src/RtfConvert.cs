using System;
using System.Text;

namespace Jalterel.Core.Calculations
{
  /// <summary>
  /// Converts legacy editor text to RTF.
  /// </summary>
  public static class RtfConvert
  {
    public static string MleAndHtmlToRtf(string editorText)
    {
      // Null is treated as empty, so the result is never null.
      editorText = editorText ?? string.Empty;

      // since we are storing rtf now, it is possible we will pull from the DB, already in RTF
      if (editorText.Length == 0 || RtfParser.IsRtf(editorText))
      {
        // Empty or already-RTF text is returned unchanged.
        return editorText;
      }

      // Previously rtf format was the html code, if it gets here is is because we are not in rtf mode.
      editorText = MultiLineEditorToHTML(editorText);

      // MultiLineEditorToHTML marks its HTML output with a "<!DOCTYPE" prefix. Only unmarked text
      // is wrapped as RTF, and marked text gives an empty string.
      if (editorText.StartsWith("<!DOCTYPE") == false)
      {
        // Backslashes are escaped before braces so the escapes added for the braces are not
        // doubled.
        editorText = editorText.Replace("\\", "\\\\");
        editorText = editorText.Replace("{", "\\{");
        editorText = editorText.Replace("}", "\\}");
        // CRLF is replaced before a lone LF so one line break makes one \par, not two.
        editorText = editorText.Replace("\r\n", "\\par ");
        editorText = editorText.Replace("\n\r", "\\par ");
        editorText = editorText.Replace("\n", "\\par ");
        // Fixed header: ANSI code page 1252, one font, and size 17 half-points.
        editorText = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fnil\fcharset0 Microsoft Sans Serif;}}\viewkind4\uc1\pard\f0\fs17 " + editorText + @"}";
        return editorText;
      }
      else
      {
        return "";
      }
    }

    /// <summary>
    /// Text with no 'õ' character is returned unchanged with no "&lt;!DOCTYPE" prefix. All other
    /// text gets HTML escaping and tags, and the prefix is added.
    /// </summary>
    private static string MultiLineEditorToHTML(string editorText)
    {
      // In order to resolve unmanagement code vendor expectations that esFontDefault is the first tag,
      // we need to move the Assignment Stamp to the scope of the MultiLineEditor
      int intAssignmentStampTagOffset = editorText.IndexOf('õ', 0);
      if (intAssignmentStampTagOffset < 0)
        return editorText;
      else
      {
        /* If the tag entered is the regular expression matching string that contains the distinguishing
         * character for the rtf editor, the font default shuold be rtf, otherwise automatically set to text.
         * <esFontDefaultRTF> becomes <esFontDefaultTEXT> when the format is TEXT only. */

        if (editorText[intAssignmentStampTagOffset + 1] == '÷')
          intAssignmentStampTagOffset++;

        // Everything before the marker is dropped. Only the three formatting characters checked
        // below are carried over to the front of the display text.
        string strEditorFormatTag = editorText.Substring(0, intAssignmentStampTagOffset);
        string strDisplayText = editorText.Substring(intAssignmentStampTagOffset + 1);

        // Handle the tags that need to be retained after the conversion between XML and HTML
        if (strEditorFormatTag.IndexOf('ð', 0) > 0)
          strDisplayText = 'ð' + strDisplayText;
        if (strEditorFormatTag.IndexOf('ò', 0) > 0)
          strDisplayText = 'ò' + strDisplayText;
        if (strEditorFormatTag.IndexOf('ô', 0) > 0)
          strDisplayText = 'ô' + strDisplayText;

        editorText = strDisplayText;
      }

      // XML CONVERSION
      editorText = editorText.Replace("&", "&amp;");
      editorText = editorText.Replace("<", "&lt;");
      editorText = editorText.Replace(">", "&gt;");

      // The format characters become tags only after escaping, so these tags stay as real markup.
      editorText = editorText.Replace("ð", "<b>");
      editorText = editorText.Replace("ï", "</b>");
      editorText = editorText.Replace("ò", "<i>");
      editorText = editorText.Replace("ñ", "</i>");
      editorText = editorText.Replace("ô", "<u>");
      editorText = editorText.Replace("ó", "</u>");

      editorText = editorText.Replace("\n", "<br/>");
      editorText = editorText.Replace("\t", "<tab>");
      // Only pairs of spaces become non-breaking, so a single space stays ordinary.
      editorText = editorText.Replace("  ", "&nbsp;&nbsp;");

      // Replaces each embedded field with a read-only INPUT button until no start sequence is
      // left.
      while (true)
      {
        // ex: øù1(text . 1 ' 2ùX÷ø . ù)1(text . 1 ' 2 ' 5ø . ù)X÷
        int i = editorText.IndexOf(@"øù1");

        if (i < 0)
        {
          i = editorText.IndexOf(@"\F8ù1");
          if (i < 0)
            break;
        }

        int j = i;

        // The field value is the text between the third and fourth space after the start sequence.
        for (int k = 0; k < 3; k++)
        {
          j = editorText.IndexOf(' ', j + 1);
          // Malformed fields end the conversion early, and the text is returned without the
          // "<!DOCTYPE" prefix.
          if (j < 0)
            return editorText;
        }
        int l = editorText.IndexOf(' ', j + 1);
        if (l < 0)
          return editorText;

        string strInputText = editorText.Substring(j + 1, l - j - 1);

        int nEndOffset = 2;
        int m = editorText.IndexOf("X÷", l + 1);
        if (m < 0)
        {
          m = editorText.IndexOf('X', l + 1);
          if (m > -1)
          {
            // When only a bare 'X' terminator is found, every '÷' in the text is removed and the
            // search starts again on the changed text; with no '÷' left, the terminator spans one
            // character.
            if (editorText.IndexOf('÷') > -1)
            {
              editorText = editorText.Replace("÷", "");
              continue;
            }
            nEndOffset = 1;
          }
        }

        if (m < 0)
          return editorText;

        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("<INPUT id=\"1\" contentEditable=\"false\" " +
                        "style=\"BORDER-RIGHT: medium none; BORDER-TOP: medium none; BORDER-LEFT: medium none; " +
                        "BORDER-BOTTOM: medium none; BACKGROUND-COLOR: #cccccc\" " +
                        "type=\"button\" size=\"{0}\" value=\"{1}\">", strInputText.Length, strInputText);

        // Cuts from the start sequence through the terminator, so the next search begins on text
        // that has already changed.
        editorText = editorText.Substring(0, i) + sb.ToString() +
            editorText.Substring(m + nEndOffset);
      }

      editorText = "<!DOCTYPE>" + editorText;
      return editorText;
    }
  }
}
