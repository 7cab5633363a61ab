/*
 * Extension methods that turn ICustomBinarySerializable objects and structs into byte arrays and
 * back, and that write and read nullable strings, objects, lists and XactDoc documents on a
 * BinaryWriter and BinaryReader. A nullable item is written as a Boolean that is true for null,
 * followed by the payload only when it is not null; lists add an Int32 count before their items.
 * Readers must call the matching Read methods in the same order as the writes, since nothing in
 * the stream names its fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Core.Sys
{
  public static class BinaryReaderWriterExtensions
  {
    [NotNull]
    public static byte[] Serialize<T>([NotNull] this T value) where T : class, ICustomBinarySerializable, new()
    {
      using(var strm = new MemoryStream())
      {
        // The writer is disposed before ToArray so that everything written has been flushed into
        // the stream; MemoryStream.ToArray still works after the stream is closed.
        using(var writer = new BinaryWriter(strm))
        {
          value.Serialize(writer);
        }
        return strm.ToArray();
      }
    }

    /// <summary>
    /// A null buffer leaves value untouched.
    /// </summary>
    public static void Deserialize<T>([NotNull] this T value, [CanBeNull] byte[] buffer) where T : class, ICustomBinarySerializable, new()
    {
      if(buffer == null)
        return;
      using(var strm = new MemoryStream(buffer))
      {
        using(var reader = new BinaryReader(strm))
        {
          value.Deserialize(reader);
          return;
        }
      }
    }
    
    [CanBeNull]
    public static T Deserialize<T>([CanBeNull] byte[] buffer) where T : class, ICustomBinarySerializable, new()
    {
      if(buffer == null)
        return null;

      var t = new T();
      Deserialize<T>(t, buffer);
      return t;
    }
    
    [NotNull]
    public static byte[] SerializeValue<T>([NotNull] ref T value) where T : struct, ICustomBinarySerializable
    {
      using(var strm = new MemoryStream())
      {
        using(var writer = new BinaryWriter(strm))
        {
          value.Serialize(writer);
        }
        return strm.ToArray();
      }
    }

    /// <summary>
    /// Because value is passed by ref, Deserialize fills the caller's struct in place.
    /// </summary>
    public static void DeserializeValue<T>([NotNull] ref T value, [CanBeNull] byte[] buffer) where T : struct, ICustomBinarySerializable
    {
      if(buffer == null)
        return;

      using(var strm = new MemoryStream(buffer))
      {
        using(var reader = new BinaryReader(strm))
        {
          value.Deserialize(reader);
          return;
        }
      }
    }
    
    [NotNull]
    public static T DeserializeValue<T>([CanBeNull] byte[] buffer) where T : struct, ICustomBinarySerializable
    {
      // A null buffer yields default(T), which cannot be told apart from a buffer that
      // deserializes to the default value.
      if(buffer == null)
        return default(T);

      var t = new T();
      DeserializeValue(ref t, buffer);
      return t;
    }
   
    /// <summary>
    /// When canBeNull is false, no flag is written and a null value throws, so the reader must pass
    /// the same canBeNull. For example, with canBeNull true, "ab" is written as false followed by
    /// the length-prefixed string, and null is written as a single true.
    /// </summary>
    public static void Write([NotNull] this BinaryWriter writer, [CanBeNull] string value, [NotNull] bool canBeNull)
    {
      if(!canBeNull)
      {
        if(value == null)
          throw new ArgumentNullException("value");
        writer.Write(value);
        return;
      }
      var isNull = value == null;
      writer.Write(isNull);
      if(!isNull)
      {
        writer.Write(value);
      }
    }

    [CanBeNull]
    public static string ReadString([NotNull] this BinaryReader reader, [NotNull] bool canBeNull)
    {
      if(!canBeNull)
        return reader.ReadString();
      if(reader.ReadBoolean())
        return null;
      return reader.ReadString();
    }

    public static void WriteObject<T>([NotNull] this BinaryWriter writer, [CanBeNull] T value) where T : class, ICustomBinarySerializable, new()
    {
      bool isNull = value == null;
      writer.Write(isNull);
      if(!isNull)
      {
        value.Serialize(writer);
      }
    }

    [CanBeNull]
    public static T ReadObject<T>([NotNull] this BinaryReader reader) where T : class, ICustomBinarySerializable, new()
    {
      if(reader.ReadBoolean())
        return null;
      // A fresh instance from the parameterless constructor is filled by its own Deserialize.
      var value = new T();
      value.Deserialize(reader);
      return value;
    }

    /// <summary>
    /// No null flag is written because a struct cannot be null.
    /// </summary>
    public static void WriteValue<T>([NotNull] this BinaryWriter writer, [NotNull] T value) where T : struct, ICustomBinarySerializable
    {
      value.Serialize(writer);
    }

    [NotNull]
    public static T ReadValue<T>([NotNull] this BinaryReader reader) where T : struct, ICustomBinarySerializable
    {
      var value = new T();
      value.Deserialize(reader);
      return value;
    }

    /// <summary>
    /// A list of two items is written as false, then the count 2, then each item's own bytes.
    /// </summary>
    public static void WriteValueList<T>([NotNull] this BinaryWriter writer, [CanBeNull] List<T> items) where T : struct, ICustomBinarySerializable
    {
      bool isNull = items == null;
      writer.Write(isNull);
      if(isNull)
        return;

      writer.Write(items.Count);
      foreach(var item in items)
      {
        WriteValue(writer, item);
      }
    }

    [CanBeNull]
    public static List<T> ReadValueList<T>([NotNull] this BinaryReader reader) where T : struct, ICustomBinarySerializable
    {
      if(reader.ReadBoolean())
        return null;

      // The Int32 count also sets the new list's initial capacity.
      var count = reader.ReadInt32();
      var items = new List<T>(count);
      for(var i = 0; i < count; i++)
      {
        items.Add(ReadValue<T>(reader));
      }
      return items;
    }

    /// <summary>
    /// Each element goes through WriteObject, so null elements keep their own flag and come back as
    /// null from ReadObjectList.
    /// </summary>
    public static void WriteObjectList<T>([NotNull] this BinaryWriter writer, [CanBeNull] List<T> items) where T : class, ICustomBinarySerializable, new()
    {
      var x = items == null;
      writer.Write(x);
      if(x)
        return;

      writer.Write(items.Count);
      foreach(var item in items)
      {
        WriteObject(writer, item);
      }
    }
    [CanBeNull]
    public static List<T> ReadObjectList<T>([NotNull] this BinaryReader reader) where T : class, ICustomBinarySerializable, new()
    {
      if(reader.ReadBoolean())
        return null;

      var count = reader.ReadInt32();
      var items = new List<T>(count);
      for(var i = 0; i < count; i++)
      {
        items.Add(ReadObject<T>(reader));
      }
      return items;
    }

    [CanBeNull]
    public static void WriteXactDoc([NotNull] this BinaryWriter writer, [CanBeNull] XactDoc doc)
    {
      // The flag reflects the converted buffer, so a document that converts to null is stored as
      // null. Otherwise an Int32 byte length precedes the raw bytes.
      var buffer = SysConvert.ConvertDocToByteArray(doc);
      var x = buffer == null;
      writer.Write(x);
      if(buffer == null)
        return;

      writer.Write(buffer.Length);
      writer.Write(buffer);
    }

    [CanBeNull]
    public static T ReadXactDoc<T>([NotNull] this BinaryReader reader) where T : XactDoc, new()
    {
      if(reader.ReadBoolean())
        return null;

      var length = reader.ReadInt32();
      // ReadBytes keeps reading until length bytes have arrived or the stream ends.
      var buffer = reader.ReadBytes(length);

      return SysConvert.ConvertDocFromByteArray<T>(buffer);
    }

    public static void WriteXactDocList<T>([NotNull] this BinaryWriter writer, [CanBeNull] List<T> docs) where T : XactDoc, new()
    {
      var x = docs == null;
      writer.Write(x);
      if(docs == null)
        return;

      writer.Write(docs.Count);
      foreach(var doc in docs)
      {
        // Each document carries its own null flag and length, as written by WriteXactDoc.
        WriteXactDoc(writer, doc);
      }
    }

    [CanBeNull]
    public static List<T> ReadXactDocList<T>([NotNull] this BinaryReader reader) where T : XactDoc, new()
    {
      if(reader.ReadBoolean())
        return null;

      var count = reader.ReadInt32();
      var docs = new List<T>(count);
      for(var i = 0; i < count; i++)
      {
        docs.Add(ReadXactDoc<T>(reader));
      }
      return docs;
    }
  }
}
