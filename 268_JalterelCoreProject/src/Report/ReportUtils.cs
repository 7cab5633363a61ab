using System.IO;
using System.Xml.Serialization;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.Report
{
	// ********************************************************************** 
	// *** Utility Report Functions and Classes goes here
	public static class ReportUtils
	{
		/// <summary>
		/// Returns a clone the caller may change freely; once newED is true, later calls hand back
		/// the argument itself without cloning.
		/// </summary>
		public static T GetTempEstData<T>(T estData, ref bool newED) where T : EstDataBase
		{
			var tempEstData = estData;
			if (!newED)
			{
				// Sketch data is saved before cloning so the clone carries the latest sketch.
				estData.SavbrimeRelInfo(); // Always needs to be SAVED first so we have the latest version of the SKETCH DATA captured
				tempEstData = (T)estData.Clone();
				// ZipUTCDiff is copied by hand after Clone so the clone keeps the source's postal
				// time offset.
				tempEstData.Estimate.Adm.ZipUTCDiff = estData.Estimate.Adm.ZipUTCDiff;
				newED = true;
			}
			return tempEstData;
		}

		/// <summary>
		/// Any failure, including malformed XML or a null input, yields default(T) (null for
		/// classes) instead of an exception.
		/// </summary>
		public static T TryFromXmlString<T>(string input)
		{
			try
			{
				XmlSerializer tokenSerializer = new XmlSerializer(typeof(T));
				using (TextReader serializationReader = new StringReader(input))
				{
					return (T)tokenSerializer.Deserialize(serializationReader);
				}
			}
			catch
			{
				return default(T);
			}
		}
	}
}
