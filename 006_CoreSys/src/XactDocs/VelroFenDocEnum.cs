/*
 * Declares contracts for custom binary serialization, keyed items with a primary flag, first/next
 * enumeration over XactDoc-derived documents, and the kinds of error a document load can report.
 */
#region usings

using Core.Sys.NoRes;

#endregion

namespace Core.Sys.XactDocs
{
    public interface ICustomBinarySerializable
    {
        void Serialize([NotNull] System.IO.BinaryWriter writer);
        void Deserialize([NotNull] System.IO.BinaryReader reader);
    }

    public interface IMultiple
    {
        string Key { get; }
    }

    public interface IMultiplePrimary : IMultiple
    {
        bool Primary { get; set; }
    }

    public interface VelroFenDocGetFirst<T> where T : XactDoc
    {
        bool GetFirst(out T doc);
        /// <summary>
        /// The current document comes in by ref, so an implementer can replace it with the
        /// following one.
        /// </summary>
        bool GetNext(ref T doc);
    }

    public enum XactDocErrorType
    {
        None = 0,
        CRCError = 1,
        UnsupportedVersion = 2,
        NotEncrypted = 3,
        InvalidZip = 4,
        InvalidXml = 5,
        ConversionError = 6,
        FileNotFound = 7,
        Exception = 8,
        LoadCancelled = 9,
    }
}
