/*
 * Builds a fixed-width string key by left-aligning a type in a one-character column and a code in
 * a three-character column. It keeps the original type and code beside the composed key, so
 * callers can read either form.
 */
namespace Ixrerio.MP.Proj
{
    using System.Text;

    /// <summary>
    /// Key composed of a fixed-width type followed by a fixed-width code
    /// </summary>
    public class CmpKey
    {
        private const int _maxLenType = 1;
        private const int _maxLenCode = 3;

        private string _key;
        private string _type;
        private string _code;
        /// <summary>
        /// A negative alignment left-aligns and pads with spaces, but it only sets a minimum width
        /// and never cuts longer values. For example, type "P" and code "7" give "P7  ", while type
        /// "AB" and code "X" give "ABX  ".
        /// </summary>
        private string _keyFormat = "{0,-" + _maxLenType + "}{1,-" + _maxLenCode + "}";

        //============
        // Constructor
        //============
        public CmpKey(string type, string code)
        {
            // The key is composed once here and never recomputed, because no member changes the
            // three fields afterwards.
            _key = ComposeKey(type, code);
            _type = type;
            _code = code;
        }

        //============
        // Methods
        //============
        public string ComposeKey(string type, string code)
        {
            // The initial capacity of four is the length of a key whose parts fit their columns; a
            // longer key makes the builder grow.
            var builder = new StringBuilder(_maxLenType + _maxLenCode);
            builder.AppendFormat(_keyFormat, type, code);
            return builder.ToString();
        }

        //============
        // Properties
        //============
        public string Key
        {
            get { return _key; }
        }

        public string Type
        {
            get { return _type; }
        }

        public string Code
        {
            get { return _code; }
        }
    }
}
