using System;
using System.IO;
using System.Security;
using System.Xml.Serialization;
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
	/// <summary>
	/// A single baluster setting.
	/// </summary>
	[Serializable]
	[XmlRoot("BALUSTER")]
	[XmlType("BALUSTER")]
	public class Baluster
	{
		public Baluster()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Baluster"/> class from another Baluster instance.
		/// </summary>
		/// <param name="peer">The peer to copy from.</param>
		public Baluster(Baluster peer)
		{
			// Copies by value; BalusterType is a string, so sharing the reference is harmless.
			BalusterType = peer.BalusterType;
			NumBalusters = peer.NumBalusters;
			NumBalustersOptions = peer.NumBalustersOptions;
			BalusterSpacing = peer.BalusterSpacing;
		}

		[XmlAttribute("balusterType")]
		public string BalusterType { get; set; }

		[XmlAttribute("numBalusters")]
		public int NumBalusters { get; set; }

		[XmlAttribute("numBalustersOption")]
		public SktBalusterOptions NumBalustersOptions { get; set; }

		[XmlAttribute("balusterSpacing")]
		public long BalusterSpacing { get; set; }

		/// <summary>
		/// BalusterType is escaped so that LoadXML can read the text back. The option is written as
		/// its integer value.
		/// </summary>
		public string ToStringXML()
		{
			return string.Format("<BALUSTER balusterType=\"{0}\" numBalusters=\"{1}\" numBalustersOption=\"{2}\" balusterSpacing=\"{3}\" />",
				SecurityElement.Escape(BalusterType), NumBalusters, (int)NumBalustersOptions, BalusterSpacing);
		}

		/// <summary>
		/// Loads a Baluster instance from XML.
		/// </summary>
		/// <param name="xml">The xml.</param>
		/// <returns></returns>
		public static Baluster LoadXML(string xml)
		{
			// Null or empty input yields null rather than an empty Baluster, so callers must
			// check.
			if (string.IsNullOrEmpty(xml))
			{
				return null;
			}

			using (StringReader stringReader = new StringReader(xml))
			{
				var serializer = new XmlSerializer(typeof(Baluster));
				// Malformed XML throws from Deserialize here, unlike Balusters.Load, which
				// swallows the error.
				return serializer.Deserialize(stringReader) as Baluster;
			}
		}

		public void CopyTo(Baluster dest)
		{
			// Same field-by-field copy as the copy constructor; keep both in step when adding
			// properties.
			dest.BalusterSpacing = BalusterSpacing;
			dest.BalusterType = BalusterType;
			dest.NumBalusters = NumBalusters;
			dest.NumBalustersOptions = NumBalustersOptions;
		}
	}
}
