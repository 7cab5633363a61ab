/*
 * Reader contract for deserializing from a stream. Read and ReadObject build Base objects inside a
 * container. Each ReadField overload pulls one tagged value, either into a ref argument or into a
 * collection the caller passes, and returns a bool. ReadDictionary returns a new dictionary.
 * SimpleFormat is a settable switch on the reader.
 */
using System.Collections.Generic;
using Sketch.CoreInterface;
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    // read data from a stream
    public interface InStream
    {
        bool SimpleFormat
        {
            get;
            set;
        }
        Base Read(ObjectsContainer container);

        bool ReadBool(string tag, ref bool value);
        bool ReadField(string tag, ref int value);
        bool ReadField(string tag, ref long value);
        bool ReadField(string tag, ref SktID value);
        bool ReadField(string tag, ref SktFaceID value);
        /// <summary>
        /// The prefix overloads take a prefix string beside the tag, for long, uint and int values.
        /// </summary>
        bool ReadField(string tag, string prefix, ref long value);
        bool ReadField(string tag, ref double value);
        bool ReadField(string tag, ref uint value);
        bool ReadField(string tag, string prefix, ref uint value);
        bool ReadField(string tag, string prefix, ref int value);
        bool ReadField(string tag, ref string str);
        bool ReadField(string tag, ref PointD point);
        /// <summary>
        /// The collection overloads receive the target object from the caller rather than by ref.
        /// </summary>
        bool ReadField(string tag, GeomD points);
        bool ReadField(string tag, ICollection<int> ids);
        bool ReadField(string tag, ICollection<long> ids);
        bool ReadField(string tag, ICollection<uint> ids);
        bool ReadField(string tag, ICollection<SktFaceID> ids);
        bool ReadField(string tag, ICollection<SktID> ids);
        bool ReadField(string tag, ICollection<double> ids);
        bool ReadField(string tag, SktIDs ids);
        /// <summary>
        /// Argument order here is value first, then tag, unlike the other readers.
        /// </summary>
        bool ReadEditorText(ref string str, string tag);
        /// <summary>
        /// Byte arrays come back through out, so the caller passes no array in.
        /// </summary>
        bool ReadField(string tag, out byte[] val);
        bool ReadField(string tag, ref PlaneEq eq);
        /// <summary>
        /// Read a dictionary
        /// </summary>
        /// <typeparam name="tKey">Dictionary key type</typeparam>
        /// <typeparam name="tVal">Dictionary value type </typeparam>
        /// <param name="tag">Block Tag</param>
        /// <returns>A new dictionary with all serialized values</returns>
        Dictionary<tKey, tVal> ReadDictionary<tKey, tVal>(string tag)
            where tKey : System.IConvertible
            where tVal : System.IConvertible;
        Base ReadObject(ObjectsContainer container);
    }
}
