/*
 * Holds one auxiliary structure input record: a tag, a description, two flags that both start
 * true, and a question list that is filled by splitting a comma-separated string.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Data.XV {

	public class AuxiliaryStructureInput {
		#region Fields

		private string _questionsString;
		private bool _af = true;
		private bool _permit = true;
		private readonly List<string> _questions = new List<string>();

		#endregion ............................. Fields

		#region Properties

		public string Tag { get; set; }

		public string Desc { get; set; }

		[NotNull]
		public string QuestionsString {
			get { return _questionsString ?? (string.Empty); }
			set {
				_questionsString = value;
				// Split keeps empty pieces and leaves whitespace untrimmed, so "a,,b" adds "a",
				// "", "b" to Questions, while QuestionsString keeps the raw text.
				string[] tempArr = value.Split(',');

				foreach (string tempStr in tempArr) {
					_questions.Add(tempStr);
				}
			}
		}

		public bool AF {
			get { return _af; }
			set { _af = value; }
		}

		public bool Permit {
			get { return _permit; }
			set { _permit = value; }
		}

		[NotNull]
		public List<string> Questions {
			get { return _questions ?? (new List<string>()); }
		}

		#endregion ........................... Properties
	}

}
