/*
 * Keeps a list of IP range strings in a single attribute of an XML-backed document, joined with
 * '|'. Readers split that string, adders append with a separator, and deletion strips entries and
 * then tidies up the separators.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Sys;

namespace Core.Data
	{
	public class IpRangesDoc : XactDoc
		{
		private const char SEPARATOR = '|';
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("IP_RANGES");
		private static readonly XMLTag ATTR_RANGES = XMLTagStrings.GetTag("ipranges");

		public IpRangesDoc() : base(TAG_ID)
			{}

		public IpRangesDoc(XactDoc peer) : base(peer)
			{}
        
		public List<String> IpRangeCollection
			{
			// If the stored string is empty, the result is a one-item list holding an empty
			// string.
			get { return ReadString(ATTR_RANGES).Split(SEPARATOR).ToList(); }
			}

		public string IpRangeCollectionString
			{
			get { return ReadString(ATTR_RANGES); }
			}

		/// <summary>
		/// Appends with a '|' separator, or stores the value alone when nothing is stored yet;
		/// duplicates are not checked. For example, "a|b" plus "c" gives "a|b|c".
		/// </summary>
		public void AddIp(String validIp)
			{
			var result = ReadString(ATTR_RANGES);
			if (String.IsNullOrEmpty(result))
				{
				result = validIp;
				}
			else
				{
				result = result + @"|" + validIp;
				}
			Write(ATTR_RANGES, result);
			}

		public void AddIpRangeCollection(List<String> validIpCollection)
			{
			var result = ReadString(ATTR_RANGES);
			var insertableRange = String.Join(SEPARATOR.ToString(), validIpCollection);
			if (String.IsNullOrEmpty(result))
				{
				result = insertableRange;
				}
			else
				{
				result = result + @"|" + insertableRange;
				}
			Write(ATTR_RANGES, result);
			}

		/// <summary>
		/// Removes each given string wherever it occurs, then collapses runs of separators and
		/// trims both ends. For example, deleting "b" from "a|b|c" gives "a||c", which becomes
		/// "a|c".
		/// </summary>
		public void DeleteIpRangeCollection(List<string> validIpCollection)
			{
			System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"\|{2,}");
			var result = ReadString(ATTR_RANGES);
			foreach (var s in validIpCollection)
				{
				result = result.Replace(s, string.Empty);
				}
			result = r.Replace(result, SEPARATOR.ToString()).Trim(SEPARATOR);
			Write(ATTR_RANGES, result);
			}
		}
	}
