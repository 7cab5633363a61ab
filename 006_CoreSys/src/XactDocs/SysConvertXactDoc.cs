/*
 * Turns document objects into byte arrays and back, either one array per document or a single
 * array holding a whole list written with a binary writer. Null inputs and failed saves or loads
 * yield null.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Core.Sys.NoRes;

namespace Core.Sys.XactDocs
{
	public class SysConvertXactDoc
	{
		public static ObservableCollection<byte[]> ConvertDocsToByteArrays<T>(IEnumerable<T> docs) where T : XactDoc
		{
			var docByteArray = new ObservableCollection<byte[]>();
			// A doc that fails to save adds a null entry, so the result keeps one slot per input
			// doc in the same order.
			foreach (var xactDoc in docs)
				docByteArray.Add(ConvertDocToByteArray(xactDoc));
			return docByteArray;
		}

		public static ObservableCollection<T> ConvertDocsFromByteArrays<T>(IEnumerable<byte[]> buffers)
			where T : XactDoc, new()
		{
			var docs = new ObservableCollection<T>();
			foreach (var docBytes in buffers)
			{
				docs.Add(ConvertDocFromByteArray<T>(docBytes));
			}
			return docs;
		}

		public static byte[] ConvertDocToByteArray(XactDoc doc)
		{
			return doc != null && doc.Save(out var docBytes, true) ? docBytes : null;
		}

		public static T ConvertDocFromByteArray<T>(byte[] buffer) where T : XactDoc, new()
		{
			var doc = new T();
			// The new instance is discarded when the buffer is null or Load reports failure.
			return buffer != null && doc.Load(buffer, true) ? doc : null;
		}

		[CanBeNull]
		public static byte[] ConvertDocsToByteArray<T>([CanBeNull] IEnumerable<T> docs) where T : XactDoc, new()
		{
			if (docs == null)
				return null;
			using (var memoryStream = new MemoryStream())
			{
				using (var bwWriter = new BinaryWriter(memoryStream))
				{
					// The writer is disposed before ToArray so its buffered output is flushed;
					// MemoryStream.ToArray still works after the stream is closed.
					bwWriter.WriteXactDocList(docs.ToList());
				}
				return memoryStream.ToArray();
			}
		}

		[CanBeNull]
		public static IList<T> ConvertDocsFromByteArray<T>([CanBeNull] byte[] buffer) where T : XactDoc, new()
		{
			if (buffer == null)
				return null;
			using (var memoryStream = new MemoryStream(buffer))
			using (var binaryReader = new BinaryReader(memoryStream))
			{
				return binaryReader.ReadXactDocList<T>();
			}
		}
	}
}
