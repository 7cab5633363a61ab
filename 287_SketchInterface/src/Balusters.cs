using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Sketch.Interface
{
	/// <summary>
	/// Summary description for Balusters.
	/// </summary>
	[Serializable]
	[XmlRoot("BALUSTERS")]
	public class Balusters : List<Baluster>
	{
		public Balusters()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Balusters"/> class from another Balusters instance.
		/// </summary>
		/// <param name="peer">The peer to copy from.</param>
		public Balusters(Balusters peer) : base(peer)
		{
			Assign(peer);
		}

		/// <summary>
		/// Assigns the specified peer to this one.
		/// </summary>
		/// <param name="peer">The peer.</param>
		public void Assign(Balusters peer)
		{
			if (Count is not 0)
			{
				Clear();
			}

			// Each element is copied so that later edits to this list never change the peer's
			// Balusters.
			foreach (Baluster clonerBaluster in peer)
			{
				var baluster = new Baluster(clonerBaluster);
				Add(baluster);
			}
		}

		/// <summary>
		/// Produces the same element names the XmlSerializer expects, so Load can read this output
		/// back.
		/// </summary>
		public virtual string ToStringXML()
		{
			var stringBuilder = new StringBuilder();

			stringBuilder.Append("<BALUSTERS>");
			foreach (Baluster baluster in this)
			{
				stringBuilder.Append(baluster.ToStringXML());
			}

			stringBuilder.Append("</BALUSTERS>");
			return stringBuilder.ToString();
		}

		#region Load/Save
		/// <summary>
		/// Loads a Balusters instance from an XML factory.
		/// </summary>
		/// <param name="xml">The xml.</param>
		/// <returns></returns>
		public static Balusters Load(string xml)
		{
			// Load never returns null: empty, "-1" and unparseable input all give an empty list.
			if (string.IsNullOrEmpty(xml))
			{
				//	nothing in factory means no balusters. 
				return new();
			}
			//	remove embedded NULLs and trim any spaces off the ends
			string cleanXml = xml.Replace("\0", "");
			// Stray NUL characters and surrounding whitespace would make the serializer reject
			// otherwise valid XML.
			cleanXml = cleanXml.Trim();
			//	stupid fix for stupid throw-away value 'fix' in call balusters('-1') which was previously loaded
			//	there should have been no invalid values allowed
			if (string.Compare("-1", cleanXml) is 0)
			{
				//	nothing in factory means no balusters. 
				return new();
			}

			Balusters balusters;
			//	load instance and pass back
			using (StringReader stringReader = new StringReader(cleanXml))
			{
				var serializer = new XmlSerializer(typeof(Balusters));
				balusters = null;
				// Any deserialization failure is silently treated as no balusters, so corrupt data
				// is dropped without notice.
				try
				{
					balusters = serializer.Deserialize(stringReader) as Sketch.Interface.Balusters;
				}
				catch (System.Exception)
				{ }
			}

			return balusters ?? new();
		}

		public void CopyTo(Balusters dest)
		{
			// Any existing contents of dest are discarded, not merged.
			dest.Clear();
			foreach (var b in this)
			{
				Baluster baluster = new Baluster(b);
				dest.Add(baluster);
			}
		}
		#endregion
	}

}
