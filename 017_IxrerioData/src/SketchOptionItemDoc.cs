/*
 * Stores one labelled option value as a SKETCH_OPT element and reads it back as a label and value
 * pair. AddValue writes the label, the value and a type name. GetValue reads the type name first
 * and uses it to pick the matching typed read, so the two methods must use the same type strings.
 * FittingsDoc and BalustersDoc values are saved to bytes, kept as UTF-8 text, and loaded into a
 * new document when read.
 */
using Core.Sys;
using Core.Data;
using System;
using System.Collections.Generic;

namespace Ixrerio.Data
{
    internal class SketchOptionItemDoc : XactDoc
    {
        /// <summary>
        /// Each item holds its value, its type name and its label under these three tags. The type
        /// name is what lets GetValue choose the right typed read.
        /// </summary>
        private static readonly XMLTag itemTag = XMLTagStrings.GetTag("value");
        private static readonly XMLTag typeTag = XMLTagStrings.GetTag("dataType");
        private static readonly XMLTag labelTag = XMLTagStrings.GetTag("item");
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SKETCH_OPT");

        public SketchOptionItemDoc() : base(TAG_ID)
        {
        }

        /// <summary>
        /// Writes the label first, then the value and its type name, chosen by the runtime type of
        /// value. A boxed int 5 does not match the long test, so it is stored as int and read back
        /// as int. A null value, or a value of any other type, leaves only the label written, with
        /// no type name for GetValue to match.
        /// </summary>
        public void AddValue([NotNull]string label, object value)
        {
            Write(labelTag, label);

            if (value is long)
            {
                Write(itemTag, (long)value);
                Write(typeTag, "long");
            }
            else if (value is double)
            {
                Write(itemTag, (double)value);
                Write(typeTag, "double");
            }
            else if (value is string)
            {
                Write(itemTag, (string)value);
                Write(typeTag, "string");
            }
            else if (value is Boolean)
            {
                Write(itemTag, (Boolean)value);
                Write(typeTag, "bool");
            }
            else if (value is int)
            {
                Write(itemTag, (int)value);
                Write(typeTag, "int");
            }
            else if (value is XWDateTime)
            {
                Write(itemTag, (XWDateTime)value);
                Write(typeTag, "XWDateTime");
            }
            else if (value is FittingsDoc)
            {
                // The document is saved to a byte buffer and stored as UTF-8 text, and a null
                // buffer stores an empty string. Any exception is swallowed. Because the type name
                // is written last, a failure leaves it unwritten.
                try
                {
                    byte[] buf;
                    string strValue = String.Empty;
                    (value as FittingsDoc).Save(out buf, false);
                    if (buf != null)
                    {
                        strValue = System.Text.Encoding.UTF8.GetString(buf, 0, buf.Length);
                    }
                    Write(itemTag, strValue);
                    Write(typeTag, "FittingsDoc");
                }
                catch { }
            }
            else if (value is BalustersDoc)
            {
                try
                {
                    byte[] buf;
                    string strValue = String.Empty;
                    (value as BalustersDoc).Save(out buf, false);
                    if (buf != null)
                    {
                        strValue = System.Text.Encoding.UTF8.GetString(buf, 0, buf.Length);
                    }
                    Write(itemTag, strValue);
                    Write(typeTag, "BalustersDoc");
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns false with a default pair when the stored type name is not one of the known
        /// strings, or when a nested document fails to load. Otherwise it returns the label with
        /// the value read back as the named type. The label is read only after the type has
        /// matched.
        /// </summary>
        public bool GetValue(out KeyValuePair<string, object> value)
        {
            value = new KeyValuePair<string, object>();
            string type = ReadString(typeTag);
            switch (type)
            {
                case "long":
                    value = new KeyValuePair<string, object>(ReadString(labelTag), ReadLong(itemTag));
                    return true;
                case "double":
                    value = new KeyValuePair<string, object>(ReadString(labelTag), ReadDouble(itemTag));
                    return true;
                case "string":
                    value = new KeyValuePair<string, object>(ReadString(labelTag), ReadString(itemTag));
                    return true;
                case "bool":
                    value = new KeyValuePair<string, object>(ReadString(labelTag), ReadBool(itemTag));
                    return true;
                case "int":
                    value = new KeyValuePair<string, object>(ReadString(labelTag), ReadInt(itemTag));
                    return true;
                case "XWDateTime":
                    value = new KeyValuePair<string, object>(ReadString(labelTag), ReadDateTime(itemTag));
                    return true;
                // This reverses AddValue: the stored text becomes UTF-8 bytes again and is loaded
                // into a new FittingsDoc. Any exception is swallowed, and the break leads to
                // returning false.
                case "FittingsDoc":
                    try
                    {
                        string strValue = ReadString(itemTag);
                        byte[] buf = System.Text.Encoding.UTF8.GetBytes(strValue);
                        FittingsDoc fd = new FittingsDoc();
                        fd.Load(buf, false);
                        value = new KeyValuePair<string, object>(ReadString(labelTag), fd);
                        return true;
                    }
                    catch { }
                    break;
                case "BalustersDoc":
                    try
                    {
                        string strValue = ReadString(itemTag);
                        byte[] buf = System.Text.Encoding.UTF8.GetBytes(strValue);
                        BalustersDoc bd = new BalustersDoc();
                        bd.Load(buf, false);
                        value = new KeyValuePair<string, object>(ReadString(labelTag), bd);
                        return true;
                    }
                    catch { }
                    break;
            }
            return false;
        }
    }
}
