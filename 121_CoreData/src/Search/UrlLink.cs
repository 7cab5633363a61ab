/*
 * A named URL with a flag for opening it externally, written and read field by field for the
 * custom binary serializer.
 */
using System;
using System.IO;
using Core.Sys;

namespace Core.Data.Search
{
	[Serializable]
	public class UrlLink : ICustomBinarySerializable
	{
		public string Name { get; set; }
		public string Url { get; set; }
		public bool AlwaysOpenExternal { get; set; }

		public UrlLink()
		{
		}

		public UrlLink(string name, string url, bool alwaysOpenExternal)
		{
			Name = name;
			Url = url;
			AlwaysOpenExternal = alwaysOpenExternal;
		}
		/// <summary>
		/// Writes in the order Deserialize reads, so changing one method means changing the other.
		/// </summary>
		public void Serialize(BinaryWriter writer)
		{
			writer.Write(Name, true);
			writer.Write(Url, true);
			writer.Write(AlwaysOpenExternal);
		}

		public void Deserialize(BinaryReader reader)
		{
			Name = reader.ReadString(true);
			Url = reader.ReadString(true);
			AlwaysOpenExternal = reader.ReadBoolean();
		}
	}
}
