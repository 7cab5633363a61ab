/*
 * Holds a material's base name, variant, double-sided flag and RGBA color, with no setters after
 * construction except through Read. Equals compares the flag and the four color bytes exactly and
 * both names case-insensitively under the invariant culture, and GetHashCode uses the same
 * case-insensitive string hashing so equal infos hash alike. Read and Write store each field under
 * the caller's tag plus a fixed suffix. Write skips a variant that is empty, a flag that is false
 * and a color equal to SysCore.STDCOLOR_WHITE, and Read supplies an empty variant, false and
 * constructor defaults when those fields are missing. Without a base name Write emits nothing and
 * Read returns null.
 */
using Sketch.Sys;
using System;

namespace Sketch.Busi
{
    public class SktMaterialInfo
    {
        private string _baseName;
        private string _variant;
        private byte _r;
        private byte _g;
        private byte _b;
        private byte _a;
        private bool _doubleSided;

        public string BaseName { get { return _baseName; } }
        public string Variant { get { return _variant; } }
        public bool DoubleSided { get { return _doubleSided; } }
        public byte Red { get { return _r; } }
        public byte Green { get { return _g; } }
        public byte Blue { get { return _b; } }
        public byte Alpha { get { return _a; } }

        /// <summary>
        /// Null names are stored as empty strings, so Equals and the hash never call methods on
        /// null. Every color channel defaults to 255.
        /// </summary>
        public SktMaterialInfo(string baseName, string variant, bool doubleSided = false, byte red = (byte)255, byte green = (byte)255, byte blue = (byte)255, byte alpha = (byte)255)
        {
            _baseName = baseName ?? string.Empty;
            _variant = variant ?? string.Empty;

            _doubleSided = doubleSided;
            _r = red;
            _g = green;
            _b = blue;
            _a = alpha;
        }

        public override int GetHashCode()
        {
            int h1, h2, h3;

            // String hashes here ignore case like Equals, so two infos that are equal but differ
            // only in name casing hash the same.
            h1 = StringComparer.InvariantCultureIgnoreCase.GetHashCode(_baseName) ^ StringComparer.InvariantCultureIgnoreCase.GetHashCode(_variant);

            // Packing all four channels into one int through MakeArgb lets each channel affect the
            // hash.
            h2 = GetColorAsInt();

            h3 = h1 ^ h2;

            // Double-sided infos have bit 16 of the hash flipped, so an otherwise identical
            // single-sided info hashes differently.
            int h = _doubleSided ? 1 << 16 : 0;

            return h3 ^ h;
        }

        public override bool Equals(object obj)
        {
            SktMaterialInfo info = obj as SktMaterialInfo;

            if (info == null)
            {
                return false;
            }

            // Checks run in order: the flag, then the color, then both names. The first mismatch
            // returns false.
            if (info.DoubleSided != DoubleSided)
            {
                return false;
            }

            if (info.Red != Red || info.Green != Green || info.Blue != Blue || info.Alpha != Alpha)
            {
                return false;
            }

            if (!info.BaseName.Equals(BaseName, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            if (!info.Variant.Equals(Variant, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Joins the two names with an underscore: "oak" and "dark" give "oak_dark", and "oak" with
        /// an empty variant gives "oak". An empty base name gives null even when a variant is set.
        /// </summary>
        public string GetFullName()
        {
            if (_baseName != null && _baseName.Length > 0)
            {
                if (_variant != null && _variant.Length > 0)
                {
                    return _baseName + "_" + _variant;
                }

                return _baseName;
            }

            return null;
        }

        public int GetColorAsInt()
        {
            return SysCore.MakeArgb(Alpha, Red, Green, Blue);
        }

        /// <summary>
        /// Uses the same test as the guard in Write, so an invalid info writes nothing.
        /// </summary>
        public bool IsValid()
        {
            return (_baseName != null && _baseName.Length > 0);
        }

        public static SktMaterialInfo Read(InStream stream, string tag)
        {
            // DON'T CHANGE THESE DEFAULTS UNLESS YOU REALLY KNOW WHAT YOU'RE DOING!!!!!
            SktMaterialInfo info = new SktMaterialInfo(null, null, false, 255, 255, 255, 255);

            // The base name is the only required field. If it is missing, the whole info is
            // discarded and null is returned.
            string tempTag = tag + SketchTag.ATTR_SKT_RENDER_MTL_SUFFIX_BASENAME;
            if (stream.ReadField(tempTag, ref info._baseName) == false)
            {
                return null;
            }

            tempTag = tag + SketchTag.ATTR_SKT_RENDER_MTL_SUFFIX_VARIANT;
            // A missing variant becomes an empty string, matching Write, which omits an empty
            // variant.
            if (stream.ReadField(tempTag, ref info._variant) == false)
            {
                info._variant = string.Empty;
            }

            tempTag = tag + SketchTag.ATTR_SKT_RENDER_MTL_SUFFIX_DOUBLE_SIDED;
            if (stream.ReadBool(tempTag, ref info._doubleSided) == false)
            {
                info._doubleSided = false;
            }

            // This value only seeds the ref argument. If the color field is absent, the channels
            // keep the constructor's 255 values.
            int color = SysCore.STDCOLOR_WHITE;

            tempTag = tag + SketchTag.ATTR_SKT_RENDER_MTL_SUFFIX_COLOR;
            if (stream.ReadField(tempTag, ref color))
            {
                // Splits the stored packed int back into four channels, casting each to a byte.
                info._r = (byte)SysCore.GetRed(color);
                info._g = (byte)SysCore.GetGreen(color);
                info._b = (byte)SysCore.GetBlue(color);
                info._a = (byte)SysCore.GetAlpha(color);
            }

            return info;
        }

        public void Write(OutStream stream, string tag, bool simpleExport = false)
        {
            // With no base name nothing is written, so a later Read of this tag returns null.
            if(string.IsNullOrEmpty(_baseName))
            {
                return;
            }

            string tempTag = tag + SketchTag.ATTR_SKT_RENDER_MTL_SUFFIX_BASENAME;
            stream.WriteField(tempTag, _baseName, simpleExport);

            // Only non-default values are written: a variant that is not empty, a true
            // double-sided flag, and a color other than STDCOLOR_WHITE.
            if (_variant != null && _variant.Length > 0)
            {
                tempTag = tag + SketchTag.ATTR_SKT_RENDER_MTL_SUFFIX_VARIANT;
                stream.WriteField(tempTag, _variant, simpleExport);
            }

            if (DoubleSided)
            {
                tempTag = tag + SketchTag.ATTR_SKT_RENDER_MTL_SUFFIX_DOUBLE_SIDED;
                stream.WriteBool(tempTag, DoubleSided, simpleExport);
            }

             int colorAsInt = GetColorAsInt();

            if (colorAsInt != SysCore.STDCOLOR_WHITE)
            {
                tempTag = tag + SketchTag.ATTR_SKT_RENDER_MTL_SUFFIX_COLOR;
                stream.WriteField(tempTag, colorAsInt, simpleExport);
            }
        }
    }
}
