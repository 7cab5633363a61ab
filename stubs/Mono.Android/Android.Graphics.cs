// A plain stand-in of the Android API (Mono.Android's Android.Graphics namespace) for running the app's own code under
// Mono: colours, points and rectangles are plain values; there is no screen, so a Canvas records nothing and a Bitmap
// only knows its size (decoding reads the size of the stream's bytes, not the pixels).
using System;
using System.IO;
using Android.Runtime;

namespace Android.Graphics
{
    public struct Color
    {
        int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(255, r, g, b) { }
        public Color(int r, int g, int b, int a) : this(a << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255)) { }
        Color(int a, int r, int g, int b, bool _) : this(a << 24 | (r & 255) << 16 | (g & 255) << 8 | (b & 255)) { }
        /// <summary>The alpha byte; settable, as Xamarin's Color (A, R, G and B have setters there).</summary>
        public byte A { get => (byte)(argb >> 24); set => argb = (argb & 0x00FFFFFF) | value << 24; }
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public int ToArgb() => argb;
        public static implicit operator int(Color c) => c.argb;
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public override bool Equals(object obj) => obj is Color c && c.argb == argb;
        public override int GetHashCode() => argb;
        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);
        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);
        public static Color FromArgb(int argb) => new Color(argb);
        /// <summary>
        /// Besides Android's #RRGGBB and #AARRGGBB, this stub takes short forms by doubling each
        /// digit ("#F80" becomes FF8800, then 0xFFFF8800 once alpha is made opaque) and accepts a
        /// missing '#'. Colour names such as "red" throw FormatException here, while Android
        /// accepts them.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var s = colorString.TrimStart('#');
            if (s.Length == 3 || s.Length == 4) s = string.Concat(System.Linq.Enumerable.Select(s, ch => new string(ch, 2)));
            uint v = Convert.ToUInt32(s, 16);
            if (s.Length == 6) v |= 0xFF000000;
            return new Color(unchecked((int)v));
        }
        public static int GetRedComponent(int color) => (color >> 16) & 255;
        public static int GetGreenComponent(int color) => (color >> 8) & 255;
        public static int GetBlueComponent(int color) => color & 255;
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Transparent => new Color(0);
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Green => new Color(unchecked((int)0xFF00FF00));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));
        public static Color Magenta => new Color(unchecked((int)0xFFFF00FF));
        public static Color LightGray => new Color(unchecked((int)0xFFCCCCCC));
        public static Color DarkGray => new Color(unchecked((int)0xFF444444));
        public static Color LightBlue => new Color(unchecked((int)0xFFADD8E6));
        public static Color Orange => new Color(unchecked((int)0xFFFFA500));
        public override string ToString() => "#" + argb.ToString("X8");
    }

    public class Point : Java.Lang.Object
    {
        public int X, Y;
        public Point() { }
        public Point(int x, int y) { X = x; Y = y; }
        public void Set(int x, int y) { X = x; Y = y; }
    }

    public class PointF : Java.Lang.Object
    {
        public float X, Y;
        public PointF() { }
        public PointF(float x, float y) { X = x; Y = y; }
        public PointF(Point p) { X = p.X; Y = p.Y; }
        public void Set(float x, float y) { X = x; Y = y; }
        public void Set(PointF p) { X = p.X; Y = p.Y; }
        public void Offset(float dx, float dy) { X += dx; Y += dy; }
        public float Length() => (float)Math.Sqrt(X * X + Y * Y);
        public static float Length(float x, float y) => (float)Math.Sqrt(x * x + y * y);
        public bool Equals(float x, float y) => X == x && Y == y;
    }

    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Set(left, top, right, bottom); }
        public Rect(Rect r) { Set(r.Left, r.Top, r.Right, r.Bottom); }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        /// <summary>
        /// Integer division rounds toward zero, so Left -3 and Right 0 give -1; Android shifts
        /// right and gives -2.
        /// </summary>
        public int CenterX() => (Left + Right) / 2;
        public int CenterY() => (Top + Bottom) / 2;
        public bool IsEmpty => Left >= Right || Top >= Bottom;
        public void Set(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public void Set(Rect r) => Set(r.Left, r.Top, r.Right, r.Bottom);
        public bool Contains(int x, int y) => x >= Left && x < Right && y >= Top && y < Bottom;
        public bool Contains(Rect r) => Left < Right && Top < Bottom && Left <= r.Left && Top <= r.Top && Right >= r.Right && Bottom >= r.Bottom;
        public void Offset(int dx, int dy) { Left += dx; Right += dx; Top += dy; Bottom += dy; }
        public void SetEmpty() => Set(0, 0, 0, 0);
        public bool Intersect(Rect r) { if (Left < r.Right && r.Left < Right && Top < r.Bottom && r.Top < Bottom) { Set(Math.Max(Left, r.Left), Math.Max(Top, r.Top), Math.Min(Right, r.Right), Math.Min(Bottom, r.Bottom)); return true; } return false; }
    }

    public class RectF : Java.Lang.Object
    {
        public float Left, Top, Right, Bottom;
        public RectF() { }
        public RectF(float left, float top, float right, float bottom) { Set(left, top, right, bottom); }
        public RectF(Rect r) { Set(r.Left, r.Top, r.Right, r.Bottom); }
        public RectF(RectF r) { Set(r.Left, r.Top, r.Right, r.Bottom); }
        public float Width() => Right - Left;
        public float Height() => Bottom - Top;
        public float CenterX() => (Left + Right) / 2;
        public float CenterY() => (Top + Bottom) / 2;
        public bool IsEmpty => Left >= Right || Top >= Bottom;
        public void Set(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public void Set(RectF r) => Set(r.Left, r.Top, r.Right, r.Bottom);
        public bool Contains(float x, float y) => x >= Left && x < Right && y >= Top && y < Bottom;
        public void Offset(float dx, float dy) { Left += dx; Right += dx; Top += dy; Bottom += dy; }
    }

    public enum Format { Unknown = 0 }

    [Flags] public enum PaintFlags { AntiAlias = 1, FilterBitmap = 2, Dither = 4, UnderlineText = 8 }

    public class Paint : Java.Lang.Object
    {
        public Paint() { }
        public Paint(PaintFlags flags) { Flags = flags; }
        /// <summary>
        /// Copies only Color, StrokeWidth, TextSize and Flags; Android copies every setting,
        /// including typeface, shader, style and alignment.
        /// </summary>
        public Paint(Paint paint) { Color = paint.Color; StrokeWidth = paint.StrokeWidth; TextSize = paint.TextSize; Flags = paint.Flags; }
        public Color Color { get; set; } = Color.Black;
        /// <summary>
        /// Alpha is kept apart from Color, and AntiAlias and the other bool settings apart from
        /// Flags. On Android, setting Alpha changes the colour's alpha byte, and setting AntiAlias
        /// sets the matching flag.
        /// </summary>
        public int Alpha { get; set; } = 255;
        public float StrokeWidth { get; set; }
        public float TextSize { get; set; } = 12;
        public PaintFlags Flags { get; set; }
        public bool AntiAlias { get; set; }
        public bool UnderlineText { get; set; }
        public bool Dither { get; set; }
        public bool FilterBitmap { get; set; }
        public Typeface Typeface { get; set; }
        public Shader Shader { get; set; }
        public ColorFilter ColorFilter { get; set; }
        public Xfermode Xfermode { get; set; }
        public PathEffect PathEffect { get; set; }
        public Align TextAlign { get; set; } = Align.Left;
        public Cap StrokeCap { get; set; } = Cap.Butt;
        public Join StrokeJoin { get; set; } = Join.Miter;
        public bool LinearText { get; set; }
        public bool SubpixelText { get; set; }
        public Typeface SetTypeface(Typeface typeface) { Typeface = typeface; return typeface; }
        public PathEffect SetPathEffect(PathEffect effect) { PathEffect = effect; return effect; }
        public Shader SetShader(Shader shader) { Shader = shader; return shader; }
        public ColorFilter SetColorFilter(ColorFilter filter) { ColorFilter = filter; return filter; }
        /// <summary>Back to a new paint's settings.</summary>
        public void Reset() { var p = new Paint(); Color = p.Color; Alpha = p.Alpha; StrokeWidth = p.StrokeWidth; TextSize = p.TextSize; Flags = p.Flags; AntiAlias = Dither = FilterBitmap = LinearText = SubpixelText = false; Typeface = null; Shader = null; ColorFilter = null; Xfermode = null; PathEffect = null; TextAlign = Align.Left; StrokeCap = Cap.Butt; StrokeJoin = Join.Miter; style = Style.Fill; }
        Style style = Style.Fill;
        public void SetStyle(Style style) => this.style = style;
        /// <summary>
        /// Counts each character as half the text size wide, so "abcd" at size 12 measures 24.
        /// Ascent and Descent are also fixed fractions of TextSize, where Android measures the
        /// typeface's glyphs.
        /// </summary>
        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.5f;
        public void GetTextBounds(string text, int start, int end, Rect bounds) => bounds.Set(0, (int)-TextSize, (int)MeasureText(text.Substring(start, end - start)), 0);
        public float Ascent() => -TextSize * 0.8f;
        public float Descent() => TextSize * 0.2f;
        public sealed class Style : Java.Lang.Object { public static readonly Style Fill = new Style(), Stroke = new Style(), FillAndStroke = new Style(); }
        public sealed class Cap : Java.Lang.Object { public static readonly Cap Butt = new Cap(), Round = new Cap(), Square = new Cap(); }
        public sealed class Join : Java.Lang.Object { public static readonly Join Miter = new Join(), Round = new Join(), Bevel = new Join(); }
        public sealed class Align : Java.Lang.Object { public static readonly Align Left = new Align(), Center = new Align(), Right = new Align(); }
    }

    public class Shader : Java.Lang.Object
    {
        public sealed class TileMode : Java.Lang.Object { public static readonly TileMode Clamp = new TileMode(), Repeat = new TileMode(), Mirror = new TileMode(); }
    }
    public class BitmapShader : Shader { public BitmapShader(Bitmap bitmap, TileMode tileX, TileMode tileY) { } }
    public class LinearGradient : Shader { public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile) { } }
    public class ColorFilter : Java.Lang.Object { }
    public class PorterDuffColorFilter : ColorFilter { public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { } }
    public class Xfermode : Java.Lang.Object { }
    public class PathEffect : Java.Lang.Object { }
    public class DashPathEffect : PathEffect { public DashPathEffect(float[] intervals, float phase) { } }
    public class CornerPathEffect : PathEffect { public CornerPathEffect(float radius) { } }
    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object { public static readonly Mode SrcIn = new Mode(), SrcAtop = new Mode(), Multiply = new Mode(), Clear = new Mode(), Src = new Mode(), SrcOver = new Mode(), DstIn = new Mode(); }
    }

    public sealed class Typeface : Java.Lang.Object
    {
        Typeface(TypefaceStyle style) { Style = style; }
        public TypefaceStyle Style { get; }
        public static readonly Typeface Default = new Typeface(TypefaceStyle.Normal);
        public static readonly Typeface DefaultBold = new Typeface(TypefaceStyle.Bold);
        public static readonly Typeface Monospace = new Typeface(TypefaceStyle.Normal);
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(style);
        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(style);
        /// <summary>
        /// Ignores the path and gives Default even when the asset does not exist; Android loads the
        /// font and throws when the asset is missing.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => Default;
        public bool IsBold => Style == TypefaceStyle.Bold || Style == TypefaceStyle.BoldItalic;
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Path : Java.Lang.Object
    {
        public Path() { }
        public Path(Path src) { }
        public void MoveTo(float x, float y) { }
        public void LineTo(float x, float y) { }
        public void CubicTo(float x1, float y1, float x2, float y2, float x3, float y3) { }
        public void AddCircle(float x, float y, float radius, Direction dir) { }
        public void AddOval(RectF oval, Direction dir) { }
        public void AddArc(RectF oval, float startAngle, float sweepAngle) { }
        public void Close() { }
        public void Reset() { }
        public void Offset(float dx, float dy) { }
        public void Transform(Matrix matrix) { }
        public void Transform(Matrix matrix, Path dst) { }
        /// <summary>
        /// Stays true after MoveTo, LineTo or any other call, because no geometry is kept; on
        /// Android, a path with added contours is not empty.
        /// </summary>
        public bool IsEmpty => true;
        public sealed class Direction : Java.Lang.Object { public static readonly Direction Cw = new Direction(), Ccw = new Direction(); }
    }

    public class Matrix : Java.Lang.Object
    {
        public Matrix() { }
        public Matrix(Matrix src) { }
        public void Reset() { }
        public void Set(Matrix src) { }
        public bool PostScale(float sx, float sy) => true;
        public bool PostScale(float sx, float sy, float px, float py) => true;
        public bool PostTranslate(float dx, float dy) => true;
        public bool PostRotate(float degrees) => true;
        public bool PostRotate(float degrees, float px, float py) => true;
        public void SetScale(float sx, float sy) { }
        public void SetRotate(float degrees) { }
        public void SetRotate(float degrees, float px, float py) { }
        /// <summary>
        /// Always writes the identity, since the Post and Set calls keep nothing. Indices 0, 4 and
        /// 8 (where i % 4 == 0) get 1 and the rest 0, so MscaleX and MscaleY read 1 and both
        /// translations read 0.
        /// </summary>
        public void GetValues(float[] values) { for (int i = 0; i < values.Length && i < 9; i++) values[i] = i % 4 == 0 ? 1 : 0; }
        public const int MscaleX = 0, MskewX = 1, MtransX = 2, MskewY = 3, MscaleY = 4, MtransY = 5;
    }

    /// <summary>A canvas with nothing behind it: the drawing calls do nothing.</summary>
    public class Canvas : Java.Lang.Object
    {
        public Canvas() { }
        /// <summary>
        /// An immutable bitmap is accepted here, whereas Android throws IllegalStateException for
        /// one. The parameterless canvas has Width and Height 0.
        /// </summary>
        public Canvas(Bitmap bitmap) { Width = bitmap.Width; Height = bitmap.Height; }
        public int Width { get; }
        public int Height { get; }
        /// <summary>
        /// Always 1, and nothing is pushed; Android returns a count that grows with each nested
        /// Save.
        /// </summary>
        public int Save() => 1;
        public void Restore() { }
        public void RestoreToCount(int saveCount) { }
        public void Translate(float dx, float dy) { }
        public void Rotate(float degrees) { }
        public void Rotate(float degrees, float px, float py) { }
        public void Scale(float sx, float sy) { }
        public void Scale(float sx, float sy, float px, float py) { }
        public void Concat(Matrix matrix) { }
        public bool ClipRect(Rect rect) => true;
        public bool ClipRect(RectF rect) => true;
        public bool ClipRect(float left, float top, float right, float bottom) => true;
        public void DrawColor(Color color) { }
        public void DrawColor(Color color, PorterDuff.Mode mode) { }
        public void DrawPath(Path path, Paint paint) { }
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
        public void DrawRect(Rect r, Paint paint) { }
        public void DrawRect(RectF rect, Paint paint) { }
        public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }
        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) { }
        public void DrawRoundRect(float left, float top, float right, float bottom, float rx, float ry, Paint paint) { }
        public void DrawOval(float left, float top, float right, float bottom, Paint paint) { }
        /// <summary>No clip is set here, so the bounds are the whole canvas; false when that is empty.</summary>
        public bool GetClipBounds(Rect bounds) { bounds.Set(0, 0, Width, Height); return Width > 0 && Height > 0; }
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
        public void DrawOval(RectF oval, Paint paint) { }
        public void DrawText(string text, float x, float y, Paint paint) { }
        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint) { }
        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint) { }
        public void DrawBitmap(Bitmap bitmap, Matrix matrix, Paint paint) { }
        public void DrawPoint(float x, float y, Paint paint) { }
    }

    /// <summary>A bitmap of a size, with no pixels behind it; Compress writes nothing.</summary>
    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
        public bool IsRecycled { get; private set; }
        /// <summary>
        /// Only sets the flag; Android frees the pixels, and calls such as GetPixel on a recycled
        /// bitmap then throw.
        /// </summary>
        public void Recycle() => IsRecycled = true;
        public bool Compress(CompressFormat format, int quality, Stream stream) => true;
        public int GetPixel(int x, int y) => 0;
        /// <summary>The pixels (all 0 here: no pixels are behind the bitmap).</summary>
        public void GetPixels(int[] pixels, int offset, int stride, int x, int y, int width, int height)
        {
            for (int row = 0; row < height; row++) Array.Clear(pixels, offset + row * stride, width);
        }
        /// <summary>Bitmaps made by CreateBitmap are mutable; decoded ones are not.</summary>
        public bool IsMutable { get; internal set; }
        public Bitmap Copy(Config config, bool isMutable) => new Bitmap(Width, Height) { IsMutable = isMutable };
        public static Bitmap CreateBitmap(int width, int height, Config config) => new Bitmap(width, height) { IsMutable = true };
        public static Bitmap CreateBitmap(Bitmap source) => new Bitmap(source.Width, source.Height);
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height) => new Bitmap(width, height);
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter) => new Bitmap(width, height);
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) => new Bitmap(dstWidth, dstHeight);
        public sealed class Config : Java.Lang.Object { public static readonly Config Argb8888 = new Config(), Rgb565 = new Config(), Alpha8 = new Config(); }
        public sealed class CompressFormat : Java.Lang.Object { public static readonly CompressFormat Jpeg = new CompressFormat(), Png = new CompressFormat(), Webp = new CompressFormat(); }
    }

    /// <summary>Decodes images (API 28) through BitmapFactory: a content source is the file at the URI's path.</summary>
    public sealed class ImageDecoder : Java.Lang.Object
    {
        public abstract class Source : Java.Lang.Object { internal abstract Bitmap Decode(); }
        sealed class UriSource : Source
        {
            readonly Android.Net.Uri uri;
            public UriSource(Android.Net.Uri uri) { this.uri = uri; }
            /// <summary>
            /// A URI with no file behind it gives null; Android's DecodeBitmap throws IOException
            /// when the source cannot be decoded.
            /// </summary>
            internal override Bitmap Decode() => BitmapFactory.DecodeFile(uri.Path);
        }
        public static Source CreateSource(Android.Content.ContentResolver cr, Android.Net.Uri uri) => new UriSource(uri);
        public static Bitmap DecodeBitmap(Source src) => src.Decode();
    }

    /// <summary>Decodes the size of a PNG, JPEG or GIF; no pixels are read.</summary>
    public class BitmapFactory : Java.Lang.Object
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds;
            public int InSampleSize = 1;
            public int OutWidth;
            public int OutHeight;
            public bool InScaled;
        }
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => DecodeByteArray(data, offset, length, null);
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length, Options opts)
        {
            if (data == null || length < 24) return null;
            int w = 0, h = 0;
            if (data[offset] == 0x89 && data[offset + 1] == 'P') { w = Be(data, offset + 16); h = Be(data, offset + 20); }
            else if (data[offset] == 'G' && data[offset + 1] == 'I') { w = data[offset + 6] | data[offset + 7] << 8; h = data[offset + 8] | data[offset + 9] << 8; }
            else if (data[offset] == 0xFF && data[offset + 1] == 0xD8)
            {
                int i = offset + 2;
                while (i + 9 < offset + length)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    int marker = data[i + 1];
                    if (marker >= 0xC0 && marker <= 0xC3) { h = data[i + 5] << 8 | data[i + 6]; w = data[i + 7] << 8 | data[i + 8]; break; }
                    i += 2 + (data[i + 2] << 8 | data[i + 3]);
                }
            }
            else return null;
            // OutWidth and OutHeight keep the image's own size even when InSampleSize shrinks the
            // result; Android reports the decoded bitmap's size unless InJustDecodeBounds is set.
            if (opts != null) { opts.OutWidth = w; opts.OutHeight = h; if (opts.InJustDecodeBounds) return null; }
            int s = Math.Max(1, opts?.InSampleSize ?? 1);
            return new Bitmap(w / s, h / s);
        }
        static int Be(byte[] d, int i) => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
        public static Bitmap DecodeStream(Stream @is) => DecodeStream(@is, null, null);
        public static Bitmap DecodeStream(Stream @is, Rect outPadding, Options opts)
        {
            if (@is == null) return null;
            var ms = new MemoryStream();
            @is.CopyTo(ms);
            var data = ms.ToArray();
            return DecodeByteArray(data, 0, data.Length, opts);
        }
        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);
        public static Bitmap DecodeFile(string pathName, Options opts) => File.Exists(pathName) ? DecodeByteArray(File.ReadAllBytes(pathName), 0, (int)new FileInfo(pathName).Length, opts) : null;
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => DecodeResource(res, id, null);
        /// <summary>
        /// The size is the file's own; Android scales resource bitmaps to the screen density unless
        /// InScaled is false.
        /// </summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id, Options opts)
        {
            var f = Android.Content.Res.Resources.FileOf(id);
            return f == null ? null : DecodeFile(f, opts);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        public bool IsVisible { get; private set; } = true;
        /// <summary>Returns whether the visibility changed.</summary>
        public virtual bool SetVisible(bool visible, bool restart) { var changed = IsVisible != visible; IsVisible = visible; return changed; }
        public Rect Bounds { get; set; } = new Rect();
        public int Alpha { get; set; } = 255;
        public virtual void SetAlpha(int alpha) => Alpha = alpha;
        public virtual int Opacity => -3;
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);
        public virtual void Draw(Canvas canvas) { }
        public virtual void SetColorFilter(ColorFilter colorFilter) { }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        public void SetTint(int tintColor) { }
        public void SetTintList(Android.Content.Res.ColorStateList tint) { }
        public Drawable Mutate() => this;
        public int Level { get; private set; }
        public bool SetLevel(int level) { var changed = Level != level; Level = level; return changed; }
        public Drawable Current => this;
        public bool SetState(int[] stateSet) => false;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }

    public class GradientDrawable : Drawable
    {
        public GradientDrawable() { }
        /// <summary>
        /// The orientation, colours, radius and shape given here and to the setters below are
        /// dropped.
        /// </summary>
        public GradientDrawable(Orientation orientation, int[] colors) { }
        public enum Orientation { TopBottom, TrBl, RightLeft, BrTl, BottomTop, BlTr, LeftRight, TlBr }
        public void SetColor(Color argb) { }
        public void SetColor(int argb) { }
        public void SetCornerRadius(float radius) { }
        public void SetShape(ShapeType shape) { }
    }

    public enum ShapeType { Rectangle = 0, Line = 2 }

    public class LayerDrawable : Drawable
    {
        readonly Drawable[] layers;
        public LayerDrawable(Drawable[] layers) { this.layers = layers; }
        public Drawable GetDrawable(int index) => layers[index];
        public Drawable FindDrawableByLayerId(int id) => null;
    }

    public class StateListDrawable : Drawable
    {
        public void AddState(int[] stateSet, Drawable drawable) { }
    }

    public class ShapeDrawable : Drawable
    {
        public Paint Paint { get; } = new Paint();
    }

    public class RotateDrawable : Drawable
    {
        public Drawable Drawable { get; set; }
    }

    public class InsetDrawable : Drawable
    {
        public InsetDrawable(Drawable drawable, int inset) : this(drawable, inset, inset, inset, inset) { }
        public InsetDrawable(Drawable drawable, int insetLeft, int insetTop, int insetRight, int insetBottom) { Drawable = drawable; }
        public Drawable Drawable { get; }
    }

    public class ScaleDrawable : Drawable
    {
        public ScaleDrawable(Drawable drawable, Android.Views.GravityFlags gravity, float scaleWidth, float scaleHeight) { Drawable = drawable; }
        public Drawable Drawable { get; }
    }
}
