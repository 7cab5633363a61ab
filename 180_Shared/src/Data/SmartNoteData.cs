/*
 * Serializable list of note strings, initialized empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace Shared.Data
{
	[Serializable]
	public class SmartNoteData
	{
		public SmartNoteData()
		{
			Notes = new List<String>();
		}
		public List<String> Notes { get; set; }
	}
}
