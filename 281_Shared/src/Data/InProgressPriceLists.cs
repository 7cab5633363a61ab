/*
 * Tracks which price-list codes are in progress in one static list shared across the process.
 * Codes are stored lowercased and trimmed, so "ABC " and "abc" are the same entry, and each is
 * stored once. Each method that takes a code ignores null or whitespace codes. None of the methods
 * lock the list, so concurrent callers share it unguarded.
 */
using System;
using System.Collections.Generic;

namespace Shared.Data
{
	public static class InProgressPriceLists
	{
		public static int Count
		{
			get
			{
				return _inProgressPriceLists.Count;
			}
		}
		
		static public void Add(string code)
		{
            if (String.IsNullOrWhiteSpace(code))
            {
                return;
            }

            // ToLower uses the current culture, so the stored form of some letters depends on the
            // culture active when the code is added.
            var lowerCaseCode = code.ToLower().Trim();

            if(!_inProgressPriceLists.Contains(lowerCaseCode))
            {
			    _inProgressPriceLists.Add(lowerCaseCode);
            }
		}
		
		static public void Remove(string code)
		{
            if (Count==0 || String.IsNullOrWhiteSpace(code))
            {
                return;
            }

            var lowerCaseCode = code.ToLower().Trim();

            if (_inProgressPriceLists.Contains(lowerCaseCode))
            {
			    _inProgressPriceLists.Remove(lowerCaseCode);
            }
		}
		
		static public void RemoveAll()
		{
            if (Count==0)
            {
                return;
            }

			// RemoveRange from 0 over Count entries empties the list.
			_inProgressPriceLists.RemoveRange(0, Count);
		}
		
		static public bool IsInProgress(string code)
		{
            if (Count==0 || String.IsNullOrWhiteSpace(code))
            {
                return false;
            }

            var lowerCaseCode = code.ToLower().Trim();

			// Matching uses the same lowercase, trimmed form as Add, so callers may pass any
			// casing or surrounding spaces.
			return _inProgressPriceLists.Contains(lowerCaseCode);
		}
		
		static private List<string> _inProgressPriceLists = new List<string>();
	}
}
