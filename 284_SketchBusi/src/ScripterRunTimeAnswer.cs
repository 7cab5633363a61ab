/*
 * Holds one named answer value, with flags for whether it came from a default, has been seen, or
 * was set by the script. Names are upper-cased, and answers sort by ordinal name comparison.
 */
using System;

namespace Sketch.Busi
{
	public class ScripterRunTimeAnswer : IComparable<ScripterRunTimeAnswer>
	{
		public ScripterRunTimeAnswer(string name, string val, bool fromDefault)
		{
			Name = name.ToUpper();
			Value = val;
			FromDefault = fromDefault;
		}

		public ScripterRunTimeAnswer(ScripterRunTimeAnswer peer)
		{
			Name = peer.Name;
			Value = peer.Value;
			FromDefault = peer.FromDefault;
			FlaggedAsSeen = peer.FlaggedAsSeen;
			InternalFromScript = peer.InternalFromScript;
		}

		public string Name { get; }
		public string Value { get; set; }
		public bool FromDefault { get; set; }

		internal bool FlaggedAsSeen { get; set; }
		internal bool InternalFromScript { get; set; }

		public int CompareTo(ScripterRunTimeAnswer other)
		{
			return string.CompareOrdinal(Name, other.Name);
		}
	}
}
