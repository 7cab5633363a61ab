/*
 * A text item with its own font weight and style; the short constructor uses normal weight and
 * normal style.
 */
using System.Windows;

namespace Core.MP.Model {
  public class SmartItem {
    public SmartItem(string content) {
      Content = content;
      FontWeight = FontWeights.Normal;
      FontStyle = FontStyles.Normal;
    }

    public SmartItem(string content, FontWeight fontWeight, FontStyle fontStyle) {
      Content = content;
      FontWeight = fontWeight;
      FontStyle = fontStyle;
    }

    public string Content { get; set; }

    public FontWeight FontWeight { get; set; }

    public FontStyle FontStyle { get; set; }

    /// <summary>
    /// Falls back to the type name when Content is null, so anything showing ToString gets text
    /// instead of null.
    /// </summary>
    public override string ToString() {
      return Content ?? base.ToString();
    }
  }
}
