using System;
using System.Linq;

namespace Sketch.Sys
{
    /// <summary>
    /// Stores some graphical properties including pen width, pen color, pen style, fill color and fill style.
    /// </summary>
    public class DrawProps
    {
        public int _lineColor;
        /// <summary>
        /// line color, the color of the line drawn by the RenderEngine
        /// </summary>
        public int LineColor { get { return _lineColor; } set { _lineColor = value; } }
        public int _fillColor;
        /// <summary>
        /// fill color, the color of the filled shape drawn by the RenderEngine 
        /// </summary>
        public int FillColor { get { return _fillColor; } set { _fillColor = value; } }
        public float _lineWidth;
        /// <summary>
        /// line width, the width of line drawn by the RenderEngine
        /// </summary>
        public float LineWidth { get { return _lineWidth; } set { _lineWidth = value; } }
        public RenderLineStyle _lineStyle;
        /// <summary>
        /// line style, e.g. dash, dot et.al.
        /// </summary>
        public RenderLineStyle LineStyle { get { return _lineStyle; } set { _lineStyle = value; } }
        /// <summary>
        /// fill style e.g hollow, fill, diagonals.
        /// In contrast to other properties it is immutable (like a color)
        /// </summary>
        private readonly RenderFillStyle _fillStyle;

        /// <summary>
        /// Texture identifier.
        /// </summary>
        public int Texture { get; private set; }
        public DrawProps()
        {
            _lineColor = Sys.SysCore.STDCOLOR_BLACK;
            _lineStyle = RenderLineStyle.RLS_SOLID;
            _lineWidth = 0.5f;
            _fillColor = Sys.SysCore.STDCOLOR_BLACK;
            _fillStyle = RenderFillStyle.RFS_SOLID;
        }
        public DrawProps(int color, RenderLineStyle lineStyle, float width, int fillColor, RenderFillStyle fillStyle)
        {
            _lineColor = color;
            _lineStyle = lineStyle;
            _lineWidth = width;
            _fillColor = fillColor;
            _fillStyle = fillStyle;
        }



        /// <summary>
        /// Runs the parameterless constructor first, so a null engine yields the black solid
        /// defaults with width 0.5.
        /// </summary>
        public DrawProps(RenderEngine engine) : this()
        {
            if (engine != null)
            {
                this._lineColor = engine.GetPenColor();
                this._lineStyle = engine.GetLineStyle();
                // The engine's width is narrowed to float and may lose precision.
                this._lineWidth = (float)engine.GetLineWidth();
                this._fillColor = engine.GetFillColor();
                this._fillStyle = engine.GetFillStyle();
            }
        }


        /// <summary>
        /// Line and fill use the same color with a solid fill at width 0.5.
        /// </summary>
        private static DrawProps GetStdProps(int color, RenderLineStyle lineStyle)
        {
            return new DrawProps(color, lineStyle, 0.5f, color, RenderFillStyle.RFS_SOLID);
        }
        /// <summary>
        /// Same as the standard style but with an integer pen width, widened to float.
        /// </summary>
        private static DrawProps GetPenProps(int penColor, RenderLineStyle lineStyle, int penWidth)
        {
            return new DrawProps(penColor, lineStyle, (float) penWidth, penColor, RenderFillStyle.RFS_SOLID);
        }
        private static DrawProps GetFillProps(int color, RenderLineStyle lineStyle, RenderFillStyle fillStyle)
        {
            return new DrawProps(color, lineStyle, 0.5f, color, fillStyle);
        }
        /// <summary>
        /// Line and fill colors differ, fill is solid and the width is 0.5.
        /// </summary>
        private static DrawProps GetBothProps(int color, RenderLineStyle lineStyle, int fillColor)
        {
            return new DrawProps(color, lineStyle, 0.5f, fillColor, RenderFillStyle.RFS_SOLID);
        }
        /// <summary>
        /// Black solid outline at width 0.5; only the fill color varies.
        /// </summary>
        private static DrawProps GetSurfaceProps(int fillColor)
        {
            return new DrawProps(Sys.SysCore.STDCOLOR_BLACK, RenderLineStyle.RLS_SOLID, 0.5f, fillColor, RenderFillStyle.RFS_SOLID);
        }

        /// <summary>
        /// Pushes all five settings to the engine. The engine must not be null, because no check is
        /// made before the first call.
        /// </summary>
        public void SetProps(RenderEngine engine)
        {
            engine.SetPenColor(_lineColor);
            engine.SetLineStyle(_lineStyle);
            engine.SetLineWidth(_lineWidth);
            engine.SetFillColor(_fillColor);
            engine.SetFillStyle(_fillStyle);
        }
        /// <summary>
        /// The table is indexed by the integer value of DrawingProps, so entry order must match
        /// that enumeration exactly; inserting or removing a row shifts every later style. Helpers
        /// fix the line width at 0.5 unless a width is given, and SetTexture mutates the shared
        /// instance and returns it, so the texture belongs to that table entry.
        /// </summary>
        private static readonly DrawProps[] _properties = {
            
new            DrawProps(  SysCore.STDCOLOR_BLACK,                            RenderLineStyle.RLS_SOLID,  0.5f,   SysCore.STDCOLOR_BLACK,                       RenderFillStyle.RFS_SOLID),
new            DrawProps(  SysCore.STDCOLOR_WHITE,                            RenderLineStyle.RLS_SOLID,  0.5f,   SysCore.STDCOLOR_WHITE,                       RenderFillStyle.RFS_SOLID),
new            DrawProps(  SysCore.STDCOLOR_WHITE,                            RenderLineStyle.RLS_SOLID,  0.5f,   SysCore.STDCOLOR_WHITE,                       RenderFillStyle.RFS_SOLID),

//    DT_STANDARD:
GetBothProps(           SysCore.MakeArgb(0, 0, 255),                       RenderLineStyle.RLS_SOLID,  SysCore.MakeArgb(242, 242, 255)),
//    DT_FULLYCONSTRAINED:
new            DrawProps(  SysCore.MakeArgb(125, 94, 255),                    RenderLineStyle.RLS_SOLID,  2,      SysCore.MakeArgb(222,230,245),                        RenderFillStyle.RFS_SOLID),
//    DT_CONSTRUCTION:
GetStdProps(            SysCore.MakeArgb(128, 128, 128),                   RenderLineStyle.RLS_DASH),
//    DT_DIMENSION:
GetStdProps(            SysCore.MakeArgb(210, 210, 210),                   RenderLineStyle.RLS_DASH),
//    DT_GRID:
GetStdProps(            SysCore.MakeArgb(100, 100, 100),                   RenderLineStyle.RLS_SOLID),
//    DT_HIGHLIGHT:
               GetFillProps( SysCore.STDCOLOR_RED,                             RenderLineStyle.RLS_SOLID,  RenderFillStyle.RFS_BDIAGONAL),
//    DT_HIDDEN:
GetStdProps(            SysCore.MakeArgb(245, 245, 245),                    RenderLineStyle.RLS_SOLID),
//    DT_SELECTION:
GetBothProps(           SysCore.STDCOLOR_BLACK,                         RenderLineStyle.RLS_SOLID,  SysCore.MakeArgb(172, 172, 172)),
//    DT_BLOCK:
GetBothProps(           SysCore.MakeArgb(0, 192, 0),                       RenderLineStyle.RLS_SOLID,  SysCore.MakeArgb(236, 255, 236)),
//    DT_ALIGNMENT:
new DrawProps(SysCore.MakeArgb(178,162,137), RenderLineStyle.RLS_SOLID, 5, SysCore.MakeArgb(178, 162, 137), RenderFillStyle.RFS_SOLID),
//    DT_CONNECT:
new DrawProps(SysCore.STDCOLOR_TEAL, RenderLineStyle.RLS_SOLID, 4, SysCore.STDCOLOR_TEAL, RenderFillStyle.RFS_SOLID),   
new DrawProps(SysCore.STDCOLOR_VIOLET,              RenderLineStyle.RLS_SOLID,     4,     SysCore.STDCOLOR_VIOLET,                          RenderFillStyle.RFS_SOLID),
//    DT_INFO:
GetBothProps(           SysCore.MakeArgb(0,  165,255),                     RenderLineStyle.RLS_SOLID,  SysCore.MakeArgb(248, 255, 255)), 
//    DT_SNAP_INTERSECT:
GetBothProps(           SysCore.STDCOLOR_BLACK,                         RenderLineStyle.RLS_SOLID,  SysCore.STDCOLOR_WHITE),


GetStdProps(   SysCore.STDCOLOR_BLACK,                         RenderLineStyle.RLS_SOLID),
GetStdProps(   SysCore.STDCOLOR_BLACK,                         RenderLineStyle.RLS_SOLID),

GetStdProps(   SysCore.MakeArgb(128, 128, 128),                RenderLineStyle.RLS_DASH),
GetBothProps(           SysCore.STDCOLOR_BLACK,          RenderLineStyle.RLS_SOLID,  SysCore.STDCOLOR_WHITE),
GetStdProps(   SysCore.STDCOLOR_BLACK,                         RenderLineStyle.RLS_SOLID),
GetBothProps(           SysCore.STDCOLOR_BLACK,          RenderLineStyle.RLS_SOLID,  SysCore.MakeArgb(232, 232, 232)),
GetBothProps(           SysCore.MakeArgb(124, 124, 124),          RenderLineStyle.RLS_SOLID,  SysCore.MakeArgb(232, 232, 23 )).SetTexture(83),
new DrawProps(SysCore.STDCOLOR_BLACK, RenderLineStyle.RLS_SOLID, 0.5f, SysCore.STDCOLOR_BLACK, RenderFillStyle.RFS_SOLID),
GetBothProps(           SysCore.STDCOLOR_DARKSLATEBLUE,          RenderLineStyle.RLS_SOLID,  SysCore.STDCOLOR_SLATE_BLUE),
GetBothProps(           SysCore.STDCOLOR_DARKSEAGREEN,          RenderLineStyle.RLS_SOLID,  SysCore.STDCOLOR_SEAGREEN),
GetBothProps(           SysCore.STDCOLOR_DARKBLUE,          RenderLineStyle.RLS_SOLID,  SysCore.STDCOLOR_BLUE),
GetBothProps(           SysCore.STDCOLOR_LIGHTGRAY,          RenderLineStyle.RLS_SOLID,  SysCore.STDCOLOR_WHITE),
GetBothProps(           SysCore.STDCOLOR_DARKORANGE,          RenderLineStyle.RLS_SOLID,  SysCore.STDCOLOR_ORANGE),
GetStdProps(   SysCore.STDCOLOR_LIGHTCORAL,                         RenderLineStyle.RLS_DOT),
GetStdProps(   SysCore.STDCOLOR_GRAY,                         RenderLineStyle.RLS_SOLID),
GetStdProps(   SysCore.STDCOLOR_BLACK,                         RenderLineStyle.RLS_SOLID),
GetSurfaceProps(SysCore.MakeArgb(254, 252, 243)).SetTexture(88),
GetSurfaceProps(SysCore.MakeArgb(67,  92,  135)).SetTexture(166),
GetSurfaceProps(SysCore.MakeArgb(186, 196, 208)),
GetSurfaceProps(SysCore.MakeArgb(130, 120, 120)).SetTexture(179),
GetSurfaceProps(SysCore.MakeArgb(209, 215, 217)).SetTexture(90),
GetSurfaceProps(SysCore.MakeArgb(150, 143, 140)),
GetSurfaceProps(SysCore.MakeArgb(100, 150, 75 )),
GetSurfaceProps(SysCore.MakeArgb(130, 120, 120)),
GetSurfaceProps(SysCore.MakeArgb(190, 198, 200)),
GetSurfaceProps(SysCore.MakeArgb(254, 252, 243)),
GetSurfaceProps(SysCore.MakeArgb(196, 196, 196)),
GetSurfaceProps(SysCore.MakeArgb(224, 224, 224)),
GetSurfaceProps(SysCore.MakeArgb(217, 217, 217)),
GetBothProps(           SysCore.STDCOLOR_BLUE,          RenderLineStyle.RLS_SOLID,  SysCore.STDCOLOR_WHITE),
GetBothProps(           SysCore.STDCOLOR_RED,          RenderLineStyle.RLS_SOLID,  SysCore.STDCOLOR_WHITE),

GetStdProps(   SysCore.STDCOLOR_CYAN,                          RenderLineStyle.RLS_SOLID),
new DrawProps(SysCore.MakeArgb(53, 86, 219), RenderLineStyle.RLS_SOLID, 2, SysCore.MakeArgb(10, 201, 210, 241), RenderFillStyle.RFS_SOLID),
new DrawProps(SysCore.MakeArgb(147, 205, 112), RenderLineStyle.RLS_SOLID, 2, SysCore.MakeArgb(230, 250, 216), RenderFillStyle.RFS_SOLID),
new DrawProps(SysCore.MakeArgb(186, 223, 164), RenderLineStyle.RLS_SOLID, 2, SysCore.MakeArgb(244, 253, 238), RenderFillStyle.RFS_SOLID),
new DrawProps(SysCore.MakeArgb(245, 236, 116), RenderLineStyle.RLS_SOLID, 2, SysCore.MakeArgb(252, 252, 214), RenderFillStyle.RFS_SOLID),
new DrawProps(SysCore.MakeArgb(240, 234, 155), RenderLineStyle.RLS_SOLID, 2, SysCore.MakeArgb(251, 251, 234), RenderFillStyle.RFS_SOLID),
new DrawProps(SysCore.MakeArgb(107, 184, 61), RenderLineStyle.RLS_SOLID, 2, SysCore.STDCOLOR_SCOPE_HOVER, RenderFillStyle.RFS_SOLID),
new DrawProps(SysCore.MakeArgb(244, 226, 0), RenderLineStyle.RLS_SOLID, 2, SysCore.MakeArgb(249, 249, 181), RenderFillStyle.RFS_SOLID),
GetStdProps(SysCore.MakeArgb(51, 102, 153),                    RenderLineStyle.RLS_SOLID),
GetStdProps(SysCore.MakeArgb(0, 128, 192),                     RenderLineStyle.RLS_DASH),

GetStdProps(SysCore.STDCOLOR_BLACK,            RenderLineStyle.RLS_DASH).SetTexture(166),
GetStdProps(SysCore.STDCOLOR_RED,              RenderLineStyle.RLS_DASH).SetTexture(166),
GetStdProps(SysCore.STDCOLOR_LIGHTGRAY,        RenderLineStyle.RLS_DOT).SetTexture(166),

GetSurfaceProps(SysCore.MakeArgb(213, 195, 155)).SetTexture(5),
GetStdProps(SysCore.MakeArgb(236, 222, 188), RenderLineStyle.RLS_SOLID),
// Arrow:
GetPenProps(SysCore.STDCOLOR_RED, RenderLineStyle.RLS_SOLID, 1),
//Conveyor
new DrawProps(SysCore.STDCOLOR_ORANGE, RenderLineStyle.RLS_SOLID, 2, SysCore.MakeArgb(249, 249, 181), RenderFillStyle.RFS_SOLID),
GetPenProps(SysCore.MakeArgb(111, 78, 55), RenderLineStyle.RLS_SOLID, 2).SetTexture(166),
// Pole:
GetPenProps(SysCore.STDCOLOR_WOOD_EBONY, RenderLineStyle.RLS_SOLID, 1),
// DT_SelectionHandle
new DrawProps(SysCore.STDCOLOR_GRAY, RenderLineStyle.RLS_DASH, 2, SysCore.STDCOLOR_GRAY, RenderFillStyle.RFS_NONE),
// DT_BackgroundTemplate
GetStdProps(SysCore.STDCOLOR_BLACK,       RenderLineStyle.RLS_SOLID).SetTexture(124),
        };
        /// <summary>
        /// gets the DrawProps for a given drawing prop
        /// </summary>
        /// <param name="drawProp"></param>
        /// <returns></returns>
        public static DrawProps GetDrawProp(DrawingProps drawProp)
        {
            // Values past the end of the table fall back to a fresh default object instead of
            // throwing. A negative value is not caught here and would make the array access throw.
            int value = (int) drawProp;
            if (value < _properties.Length)
                return _properties[value];
            // A new instance is returned on each call, so changes made to it do not affect later
            // lookups. Entries taken from the table, by contrast, are shared: anything set on them
            // is seen by every later caller.
            return new DrawProps();
        }
        /// <summary>
        /// Sets the texture id of this properties object.
        /// Returns this properties object.
        /// </summary>
        /// <param name="textureId"></param>
        /// <returns></returns>
        public DrawProps SetTexture(int textureId)
        {
            this.Texture = textureId;
            return this;
        }
        /// <summary>
        /// Gets the texture id property of default set.
        /// </summary>
        /// <param name="drawProp"></param>
        /// <returns></returns>
        public static int GetTexture(DrawingProps drawProp)
        {
            // Undefined enum values fall back to the default object, whose texture is 0.
            return GetDrawProp(drawProp).Texture;
        }
        /// <summary>
        /// Convert BGR to COLORREF format
        /// </summary>
        /// <remarks>
        /// When Autocad returns the BGR color format, it is actually returning the reverse (RGB) of the 
        /// COLORREF value such as you see in the Windows Dialog Box Color Chooser. The Format is actually
        // referred to as COLORREF and not BGR. This is your solution to convert the value to the correct 
        // equivalent by creating a new Color Structure.
        /// 
        /// When AutoCAD returns the integer value representing the 
        /// color, let’s call it BGRColorInt, it actually returns the 
        /// inverted value of ColorRef. For example, call the method as 
        /// BGRToColor(RGB(125,216,132)) assuming the RGB here is in 
        /// COLORREF format. This is because the color stored in the AutoCAD DWG file will be (R,G,B), 
        /// so to use it you will just need to BGRToColor and then infer the (R,G,B) of the color 
        /// from the Color.R, Color.G, and Color.B values respectively.
        /// </remarks>
        /// <param name="bgr"></param>
        /// <returns></returns>
        public static int BgrToArgb(int bgr)
        {
            // -1 is treated as a marker for no color and maps to InvalidColor instead of being
            // converted.
            if (bgr == -1)
            {
                return Sys.SysCore.InvalidColor;
            }
            // Swaps the low and high bytes and keeps the middle byte. The top byte of the input is
            // dropped, so the result has alpha 0; for example 0x00332211 becomes 0x00112233.
            int r = (bgr & 0x000000ff) << 16;
            int g = ((bgr >> 8) & 0x000000ff) << 8;
            // Masking before the shift keeps the sign bit of a negative input out of the blue
            // byte.
            int b = (bgr & 0x00ff0000) >> 16;
            return r | g | b;
        }

    }

    /// <summary>
    /// Some text properties for the RenderEngine
    /// </summary>
    public class TextDrawProps
    {
        /// <summary>
        /// Initializes with the Arial font of the given size, regular style and 0-angle.
        /// </summary>
        /// <param name="fontPts"></param>
        public TextDrawProps(int fontPts)
        {
            // Every other setting defaults to a regular Arial face with zero rotation.
            sizePts = fontPts;
            style = RenderFontStyle.REGULAR;
            angle = 0;
            face = "Arial";
        }

        /// <summary>
        /// set the properties to the given render engine.
        /// </summary>
        /// <param name="engine"></param>
        public void SetProps(RenderEngine engine)
        {
            // Face, size, style and angle are passed together in one call.
            engine.SetFont(face, sizePts, style, angle);
        }

        /// <summary>
        /// The typeface name of the font.
        /// </summary>
        public string face;
        /// <summary>
        /// The size of the font in points. (1/72 inch)
        /// </summary>
        public int sizePts;
        /// <summary>
        /// Text style e.g bold, italic.
        /// </summary>
        public RenderFontStyle style;
        /// <summary>
        /// rotation of text in radians counter-clockwise
        /// </summary>
        public double angle;
    }
}
