/*
 * Holds one answer value, or a flag meaning every answer is accepted, and reads it back as
 * different types. Setting Answer or AnswerID clears the flag and setting AllAnswers drops the
 * stored value, so those setters keep the two states apart. The numeric readers fall back to 0
 * when conversion throws.
 */
using System;

namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
	public class ABAnswer
	{
		private bool _allAnswers;
		private object _answer;

		//*****************************************************************
		public ABAnswer()
		{ 
			_allAnswers = true;
		}

		//*****************************************************************
		public ABAnswer(object answer)
		{
			_answer = answer;
		}

		//*****************************************************************
		public ABAnswer(ABAnswer peer)
		{
			Assign(peer);
		}

		//*****************************************************************
		public void Assign(ABAnswer peer)
		{
			_allAnswers	= peer._allAnswers;
			_answer		= peer._answer;
		}

		//*****************************************************************
		public bool IsEqual(ABAnswer peer)
		{
			// When both accept every answer they match whatever values are stored; when only one
			// does, they differ.
			if (_allAnswers && peer._allAnswers)
			{
				return true;
			}
			else if( _allAnswers != peer._allAnswers )
			{
				return false;
			}

			if (_answer == null && peer._answer == null)
			{
				return true;
			}

			if (_answer == null || peer._answer == null)
			{
				return false;
			}

			// This compares values, so boxed values that are equal but separately boxed
			// compare equal.
			return _answer.Equals(peer._answer);
		}

		//*****************************************************************
		public bool AllAnswers
		{
			get { return _allAnswers; }
			set
			{
				// Any assignment, true or false, discards the stored value.
				_allAnswers = value;
				_answer = null;
			}
		}

		//*****************************************************************
		public int AnswerID
		{
			get
			{
				try
				{
					// Null converts to 0 and the string "42" gives 42. The double 3.6 rounds to 4.
					// Text such as "abc" throws and lands in the catch, giving 0.
					return Convert.ToInt32(_answer);
				}
				catch
				{
					return 0;
				}
			}
			set
			{
				_answer		= value;
				_allAnswers	= false;
			}
		}

		//*****************************************************************
		public object Answer
		{
			get { return _answer; }
			set
			{
				_answer = value;
				_allAnswers = false;
			}
		}

		//*****************************************************************
		public int GetInt()
		{
			try
			{
				return Convert.ToInt32(_answer);
			}
			catch
			{
				return 0;
			}
		}

		//*****************************************************************
		public long GetLong()
		{
			try
			{
				return Convert.ToInt64(_answer);
			}
			catch
			{
				return 0;
			}
		}

		//*****************************************************************
		public double GetDouble()
		{
			try
			{
				return Convert.ToDouble(_answer);
			}
			catch
			{
				return 0;
			}
		}

		//*****************************************************************
		public string GetString()
		{
			return Convert.ToString(_answer);
		}

		//*****************************************************************
		public Guid GetGuid()
		{
			Guid guid;
			// The TryParse result is not checked, so text that does not parse yields the default
			// Guid value.
			Guid.TryParse(GetString(), out guid);
			return guid;
		}

		//*****************************************************************
		public DateTime GetDateTime()
		{
			// Only a value already boxed as DateTime is returned. Strings are not parsed and fall
			// through to the default DateTime.
			if (_answer is DateTime)
			{
				return (DateTime)_answer;
			}
			else
			{
				return new DateTime();
			}
		}
	}
}
