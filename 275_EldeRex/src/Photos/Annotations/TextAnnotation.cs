using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Photos.Annotations {

  /// <summary>
  /// Creates and stores multiline text.
  /// </summary>
  internal class TextAnnotation : IAnnotationDrawable, IBundleStorage {
    #region Properties
    private Paint _paint;
    private PointF _originPoint = new PointF();
    private Color _color;
    private int _toolSize;

    // used with multiline text
    private List<string> _textLines;     // text wrapped into lines that fit within LineWidth
    private string _text;
    public string Text {
      get { return _text; }
      set {
        _text = value;
        // The setter always rewraps. Set the paint and LineWidth before Text, or the lines are
        // measured with stale values.
        _textLines = BreakUpText(_text, _paint, LineWidth);
      }
    }
    private float LineSpacing {
      get;
      set;
    }
    public float LineWidth {
      get;
      set;
    }

    // needed to 'center' text on user's finger.
    public PointF Origin {
      get { return _originPoint; }
    }
    #endregion

    #region Constructor
    public TextAnnotation() {
    }

    public TextAnnotation(Color color, int toolSize, PointF startPoint) {
      _originPoint.X = startPoint.X;
      _originPoint.Y = startPoint.Y;
      InitPaint(color, toolSize);
      // int.MaxValue disables wrapping until a caller sets a real width.
      LineWidth = int.MaxValue;
      LineSpacing = _paint.TextSize / 4;
      _toolSize = toolSize;
    }
    #endregion

    #region Methods
    /// <summary>
    /// Returns null when there is no text or paint. The multi-line box is used only when wrapping
    /// produced two or more lines.
    /// </summary>
    public Rect GetTextBounds(PointF origin = null) {
      if (Text == null || _paint == null) {
        return null;
      }

      if (origin == null) {
        origin = _originPoint;
      }

      if (_textLines != null) {
        return GetMultiLineBounds(origin);
      }
      return GetSingleLineBounds(origin);
    }

    /// <summary>
    /// Determines if text bounds surpases given image bounds.
    /// </summary>
    /// <param name="imageBounds">Rect of image bounds boxing image container</param>
    /// <param name="topLeft">text top left point</param>
    /// <returns></returns>
    public bool IsTextWithinImageBounds(Rect imageBounds, PointF topLeft = null) {
      Rect textBounds = GetTextBounds(topLeft);
      if (textBounds == null) {
        return false;
      }
      return imageBounds.Contains(textBounds);
    }

    private void InitPaint(Color color, int toolSize) {
      _paint = new Paint();
      _paint.Color = _color = color;
      _toolSize = toolSize;
      _paint.AntiAlias = true;
      _paint.TextSize = UiDisplayUtil.DpToPx(toolSize * 3f);
      _paint.TextAlign = Paint.Align.Center; // align text from center.
      _paint.SetTypeface(Typeface.Default);
    }

    private Rect GetSingleLineBounds(PointF origin) {
      Rect bounds = new Rect();
      _paint.GetTextBounds(Text, 0, Text.Length, bounds);
      return OffsetBoundsByOrigin(origin, bounds);
    }

    private Rect GetMultiLineBounds(PointF origin) {
      // This is N lines plus N-1 gaps. For example, 3 lines at size 30 with spacing 7.5 give
      // 3*37.5-7.5 = 105.
      float originLineTotalHeight = _textLines.Count * (_paint.TextSize + LineSpacing) - LineSpacing;
      Rect bounds = new Rect(0, 0 - (int)originLineTotalHeight, (int)LineWidth, 0);
      return OffsetBoundsByOrigin(origin, bounds);
    }

    private Rect OffsetBoundsByOrigin(PointF origin, Rect bounds) {
      // The box is moved so its top sits one text height above the origin baseline, matching where
      // the first line is drawn.
      int originLineY = ((int)origin.Y + bounds.Height() - (int)_paint.TextSize);

      // With centred text the origin is the horizontal middle, so the box shifts left by half its
      // width.
      if (_paint.TextAlign == Paint.Align.Center) {
        bounds.Offset((int)(origin.X - bounds.Width() / 2),
            originLineY);
        return bounds;
      } else if (_paint.TextAlign == Paint.Align.Right) {
        bounds.Offset((int)origin.X + bounds.Width(),
            originLineY);
        return bounds;
      } else if (_paint.TextAlign == Paint.Align.Left) {
        bounds.Offset((int)(origin.X),
            originLineY);
        return bounds;
      }
      return bounds;
    }

    private void DrawMultiLineText(IList<string> textLines, Paint paint, Canvas canvas, int originX, int originY) {
      for (int i = 0; i < textLines.Count; ++i) {
        canvas.DrawText(textLines[i], originX, originY + i * (paint.TextSize + LineSpacing), paint);
      }
    }

    private static List<string> BreakUpText(string text, Paint paint, float width) {
      // Widths below 1px cannot fit any character, so wrapping is skipped.
      if (paint == null || System.Math.Abs(width) < 1.0f) {
        return null;
      }

      int prevSpace = 0;
      float accumLength = 0;
      int lineCount = 0;
      int i = 0;
      List<string> lines = new List<string>();
      // step through each character
      while (i < text.Length) {
        char c = text[i];
        if (char.IsWhiteSpace(c)) {
          // A space at index 0 is treated as "no space seen", because 0 is also the reset value.
          prevSpace = i;
        }

        // within width, accumulate
        float measurement = paint.MeasureText(c.ToString());
        // Widths are summed per character, so kerning between characters is ignored.
        if (accumLength + measurement < width) {
          accumLength += measurement;
          ++i;
        } else {
          // create a new line
          if (prevSpace == 0) {
            // in case of single word that is wider than line
            if (i == 0) {
              i = 1;
            }
            string line = text.Substring(0, i);
            // A word with no break point is hard-split and hyphenated. A character wider than the
            // line is placed on a line of its own.
            line += '-';
            lines.Add(line);
            text = text.Substring(i);
          } else {
            string line = text.Substring(0, prevSpace);
            lines.Add(line);
            // Skips the space at the break point so the next line does not start with it.
            text = text.Substring(prevSpace + 1);
          }

          prevSpace = 0;
          i = 0;
          accumLength = 0;
          ++lineCount;
        }
      }

      if (!string.IsNullOrWhiteSpace(text)) {
        lines.Add(text);
      }

      // This method should only be used for multi-line text.
      if (lines.Count <= 1) {
        return null;
      }
      return lines;
    }

    /// <summary>
    /// Update position of the text based on user input.
    /// </summary>
    /// <param name="currentPoint">Point of current motion event.</param>
    public void Update(PointF currentPoint) {
      // This stores the caller's PointF itself, not a copy.
      _originPoint = currentPoint;
    }

    /// <summary>
    /// Draws text to the inputed canvas.
    /// </summary>
    /// <param name="canvas">Canvas to draw text to.</param>
    public void Draw(Canvas canvas) {
      if (_textLines == null) {
        canvas.DrawText(Text, _originPoint.X, _originPoint.Y, _paint);
        return;
      }

      DrawMultiLineText(_textLines, _paint, canvas, (int)_originPoint.X, (int)_originPoint.Y);
    }

    public void Scale(float XScale, float YScale, float XOffsetToOrigin, float YOffsetToOrigin, float newXOffsetToOrigin, float newYOffsetToOrigin) {
      if (_originPoint != null) {
        _originPoint.X = AnnotationFunction.Scale(_originPoint.X, XScale, XOffsetToOrigin, newXOffsetToOrigin);
        _originPoint.Y = AnnotationFunction.Scale(_originPoint.Y, YScale, YOffsetToOrigin, newYOffsetToOrigin);
      }
      InitPaint(_color,
         (int)UiDisplayUtil.PxToDp(UiDisplayUtil.DpToPx(_toolSize) * XScale + 0.5f));    // xamarin bug causes pxTodp to return float
      // Text is reassigned so the lines are rewrapped with the new paint size and width.
      LineWidth *= XScale;
      Text = Text;
    }

    /// <summary>
    /// Store the instance of this object to the inputed The bundle.
    /// </summary>
    /// <param name="bundle">Bundle to store the instance of this object to.</param>
    public void Store(Bundle bundle, string uniqueKey) {
      bundle.PutString(uniqueKey + "Text", Text);
      bundle.PutFloat(uniqueKey + "startx", _originPoint.X);
      bundle.PutFloat(uniqueKey + "starty", _originPoint.Y);
      bundle.PutInt(uniqueKey + "color", _color.ToArgb());
      bundle.PutInt(uniqueKey + "toolsize", _toolSize);
      bundle.PutFloat(uniqueKey + "linespacing", LineSpacing);
      bundle.PutFloat(uniqueKey + "linewidth", LineWidth);
    }

    /// <summary>
    /// Retrieves the instance of this object from the inputed bundle.
    /// </summary>
    /// <param name="bundle">The Bundle to retrieve the instance of this object from.</param>
    public void Retrieve(Bundle bundle, string uniqueKey) {
      _originPoint.X = bundle.GetFloat(uniqueKey + "startx");
      _originPoint.Y = bundle.GetFloat(uniqueKey + "starty");
      int colorRGB = bundle.GetInt(uniqueKey + "color");
      Color colorStore = new Color(colorRGB);
      int toolSize = bundle.GetInt(uniqueKey + "toolsize");
      InitPaint(colorStore, toolSize);
      // LineWidth and the paint must be restored before Text, because the Text setter wraps using
      // both.
      LineSpacing = bundle.GetFloat(uniqueKey + "linespacing");
      LineWidth = bundle.GetFloat(uniqueKey + "linewidth");
      Text = bundle.GetString(uniqueKey + "Text");
    }
    #endregion
  }
}
