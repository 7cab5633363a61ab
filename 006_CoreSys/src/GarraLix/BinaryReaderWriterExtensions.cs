using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;

namespace Core.Sys.GarraLix
{
    public static class BinaryReaderWriterExtensions
    {
        #region Serialize/Deserialize, SerializeValue/DeserializeValue

        /// <summary>
        /// The writer is disposed before ToArray so everything written has been flushed into the
        /// stream; ToArray still works on the closed MemoryStream.
        /// </summary>
        [NotNull]
        public static byte[] Serialize<T>([NotNull] this T value)
            where T : class, ICustomBinarySerializable, new()
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                    value.Serialize(writer);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A null buffer leaves value untouched; any bytes left after the type's own Deserialize
        /// are ignored.
        /// </summary>
        public static void Deserialize<T>([NotNull] this T value, [CanBeNull] byte[] buffer)
            where T : class, ICustomBinarySerializable, new()
        {
            if (buffer == null)
                return;
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
                value.Deserialize(reader);
        }

        /// <summary>
        /// Returns null for a null buffer, otherwise a fresh T filled from the buffer.
        /// </summary>
        [CanBeNull]
        public static T Deserialize<T>([CanBeNull] byte[] buffer)
            where T : class, ICustomBinarySerializable, new()
        {
            if (buffer == null)
                return null;
            var value = new T();
            Deserialize(value, buffer);
            return value;
        }

        /// <summary>
        /// Struct counterpart of Serialize; through ref the call acts on the caller's variable.
        /// </summary>
        [NotNull]
        public static byte[] SerializeValue<T>([NotNull] ref T value)
            where T : struct, ICustomBinarySerializable
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new BinaryWriter(stream))
                    value.Serialize(writer);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Because value is a ref parameter, Deserialize fills the caller's struct in place; a null
        /// buffer leaves it unchanged.
        /// </summary>
        public static void DeserializeValue<T>([NotNull] ref T value, [CanBeNull] byte[] buffer)
            where T : struct, ICustomBinarySerializable
        {
            if (buffer == null)
                return;
            using (var stream = new MemoryStream(buffer))
            using (var reader = new BinaryReader(stream))
                value.Deserialize(reader);
        }

        /// <summary>
        /// A null buffer yields default(T), which callers cannot tell apart from a struct whose
        /// fields all deserialized to their defaults.
        /// </summary>
        [NotNull]
        public static T DeserializeValue<T>([CanBeNull] byte[] buffer)
            where T : struct, ICustomBinarySerializable
        {
            if (buffer == null)
                return default(T);
            var value = new T();
            DeserializeValue(ref value, buffer);
            return value;
        }
        #endregion

        #region Write/ReadString
        /// <summary>
        /// Writes a possibly-<c>null</c> <see cref="string"/>, including the <c>null</c>-ness.
        /// </summary>
        /// <param name="writer">Writer.</param>
        /// <param name="value">Possibly-<c>null</c> <see cref="string"/>.</param>
        public static void Write([NotNull] this BinaryWriter writer, [CanBeNull] string value, [NotNull] bool canBeNull)
        {
            // Without canBeNull no flag is written and a null value throws, so the matching
            // ReadString must be called with the same canBeNull or the stream falls out of step.
            if (!canBeNull)
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));
                writer.Write(value);
                return;
            }
            // With canBeNull the format is a bool that is true for null, then the length-prefixed
            // string only when it is not null.
            var isNull = (value == null);
            writer.Write(isNull);
            if (!isNull)
                writer.Write(value);
        }

        /// <summary>
        /// Reads a possibly-<c>null</c> <see cref="string"/>, including the <c>null</c>-ness.
        /// </summary>
        /// <param name="reader">Reader.</param>
        [CanBeNull]
        public static string ReadString([NotNull] this BinaryReader reader, [NotNull] bool canBeNull)
        {
            if (!canBeNull)
                return reader.ReadString();
            // Only a false flag is followed by string data.
            return reader.ReadBoolean() ? null : reader.ReadString();
        }
        #endregion


        #region Write/ReadObject, Write/ReadValue
        /// <summary>
        /// Writes a bool null flag, then the object's own data only when it is not null; ReadObject
        /// reads the same layout back.
        /// </summary>
        public static void WriteObject<T>([NotNull] this BinaryWriter writer, [CanBeNull] T value)
            where T : class, ICustomBinarySerializable, new()
        {
            var @null = (value == null);
            writer.Write(@null);
            if (!@null)
                value.Serialize(writer);
        }

        [CanBeNull]
        public static T ReadObject<T>([NotNull] this BinaryReader reader)
            where T : class, ICustomBinarySerializable, new()
        {
            if (reader.ReadBoolean())
                return null;
            var value = new T();
            value.Deserialize(reader);
            return value;
        }

        /// <summary>
        /// No null flag is written because a struct is never null, so ReadValue reads the data
        /// directly.
        /// </summary>
        public static void WriteValue<T>([NotNull] this BinaryWriter writer, [NotNull] T value)
            where T : struct, ICustomBinarySerializable
        {
            value.Serialize(writer);
        }

        [NotNull]
        public static T ReadValue<T>([NotNull] this BinaryReader reader)
            where T : struct, ICustomBinarySerializable
        {
            // Deserialize fills this local in place, and the filled value is returned.
            var value = new T();
            value.Deserialize(reader);
            return value;
        }
        #endregion

        #region Write/ReadValueList, Write/ReadObjectList

        /// <summary>
        /// Format: null flag, Int32 count, then each item with no per-item flag.
        /// </summary>
        public static void WriteValueList<T>([NotNull] this BinaryWriter writer, [CanBeNull] List<T> items)
            where T : struct, ICustomBinarySerializable
        {
            var nil = (items == null);
            writer.Write(nil);
            if (nil)
                return;
            writer.Write(items.Count);
            foreach (var item in items)
                WriteValue(writer, item);
        }

        [CanBeNull]
        public static List<T> ReadValueList<T>([NotNull] this BinaryReader reader) where T : struct, ICustomBinarySerializable
        {
            if (reader.ReadBoolean())
                return null;
            // Passes 0 bytes per item because a struct's serialized size is unknown and may be
            // zero, so only the negative-count check applies.
            var count = ReadLength(reader, 0);
            var items = new List<T>(InitialCapacity(reader, count));
            for (var index = 0; index < count; ++index)
                items.Add(ReadValue<T>(reader));
            return items;
        }

        /// <summary>
        /// Each element goes through WriteObject, so it carries its own null flag and null entries
        /// round-trip.
        /// </summary>
        public static void WriteObjectList<T>([NotNull] this BinaryWriter writer, [CanBeNull] List<T> items)
            where T : class, ICustomBinarySerializable, new()
        {
            var nil = (items == null);
            writer.Write(nil);
            if (nil)
                return;
            writer.Write(items.Count);
            foreach (var item in items)
                WriteObject(writer, item);
        }

        [CanBeNull]
        public static List<T> ReadObjectList<T>([NotNull] this BinaryReader reader) where T : class, ICustomBinarySerializable, new()
        {
            if (reader.ReadBoolean())
                return null;
            // Each object item takes at least its one-byte null flag, so on a seekable stream a
            // count larger than the bytes left is rejected before the loop.
            var count = ReadLength(reader, 1);
            var items = new List<T>(InitialCapacity(reader, count));
            for (var index = 0; index < count; ++index)
                items.Add(ReadObject<T>(reader));
            return items;
        }
        #endregion

        #region ReadLength, InitialCapacity
        /// <summary>
        /// Reads an Int32 count and rejects negative values. On a seekable stream it also throws
        /// EndOfStreamException when count times minBytesPerItem exceeds the bytes left; for
        /// example, count 1000 with 10 bytes remaining and 1 byte per item throws. The long cast
        /// keeps the product from overflowing int.
        /// </summary>
        private static int ReadLength([NotNull] BinaryReader reader, int minBytesPerItem)
        {
            var length = reader.ReadInt32();
            if (length < 0)
                throw new InvalidDataException("Negative length in serialized data.");
            var stream = reader.BaseStream;
            if (minBytesPerItem > 0 && stream.CanSeek && (long)length * minBytesPerItem > stream.Length - stream.Position)
                throw new EndOfStreamException();
            return length;
        }

        /// <summary>
        /// Capacity is only a hint: the count capped at the bytes left, e.g. count 5 with 3 bytes
        /// remaining gives 3, and 0 for non-seekable streams. A corrupt count therefore cannot
        /// cause a huge allocation, while the list still grows to the real count.
        /// </summary>
        private static int InitialCapacity([NotNull] BinaryReader reader, int count)
        {
            var stream = reader.BaseStream;
            if (!stream.CanSeek)
                return 0;
            // Math.Max keeps a position past the end from producing a negative capacity.
            return (int)Math.Min(count, Math.Max(0L, stream.Length - stream.Position));
        }
        #endregion


        #region Write/ReadXactDoc, Write/ReadXactDocList
        [CanBeNull]
        public static void WriteXactDoc([NotNull] this BinaryWriter writer, [CanBeNull] XactDoc doc)
        {
            // Format: null flag, Int32 byte length, then the converted bytes; a null conversion
            // result writes only the true flag.
            byte[] buf = SysConvertXactDoc.ConvertDocToByteArray(doc);
            var isNull = (buf == null);
            writer.Write(isNull);
            if (buf == null)
                return;
            writer.Write(buf.Length);
            writer.Write(buf);
        }

        [CanBeNull]
        public static T ReadXactDoc<T>([NotNull] this BinaryReader reader) where T : XactDoc, new()
        {
            if (reader.ReadBoolean())
                return null;
            // The length counts raw bytes, so on a seekable stream no more than the remaining
            // stream length is accepted.
            var length = ReadLength(reader, 1);
            // ReadBytes keeps reading until length bytes have arrived or the stream ends.
            var buf = reader.ReadBytes(length);
            return SysConvertXactDoc.ConvertDocFromByteArray<T>(buf);
        }

        /// <summary>
        /// Each element goes through WriteXactDoc, so each carries its own null flag.
        /// </summary>
        public static void WriteXactDocList<T>([NotNull] this BinaryWriter writer, [CanBeNull] List<T> docs) where T : XactDoc, new()
        {
            var nil = docs == null;
            writer.Write(nil);
            if (docs == null)
                return;
            writer.Write(docs.Count);
            foreach (var item in docs)
                writer.WriteXactDoc(item);
        }

        [CanBeNull]
        public static List<T> ReadXactDocList<T>([NotNull] this BinaryReader reader) where T : XactDoc, new()
        {
            if (reader.ReadBoolean())
                return null;
            // Each document takes at least its one-byte null flag, which bounds count against the
            // bytes left.
            var count = ReadLength(reader, 1);
            var items = new List<T>(InitialCapacity(reader, count));
            for (var index = 0; index < count; ++index)
                items.Add(reader.ReadXactDoc<T>());
            return items;
        }
        #endregion
    }
}
