/*
 * Holds one question section item as a description, group, percent and tag, which start as empty
 * strings and zero. It compares itself field by field with another item or with an item document.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.XV {

	public class QuestionSectionItemInfo {
		#region Fields

		private string _desc;
		private string _group;
		private double _percent;
		private string _tag;

		#endregion ............................. Fields

		#region Constructor

		public QuestionSectionItemInfo() {
			Group = "";
			Tag = "";
			Desc = "";
			Percent = 0.0;
		}

		#endregion ......................... Constructor

		#region Properties

		public string Desc {
			get { return (_desc); }
			set { _desc = value; }
		}

		public string Group {
			get { return (_group); }
			set { _group = value; }
		}

		public double Percent {
			get { return (_percent); }
			set { _percent = value; }
		}

		public string Tag {
			get { return (_tag); }
			set { _tag = value; }
		}

		#endregion ........................... Properties

		#region Methods

		/// <summary>
		/// Returns true only when all four fields match. Strings compare by value and
		/// case-sensitively, so tags "A" and "a" count as different.
		/// </summary>
		public bool CompareTo([NotNull] QuestionSectionItemInfo qs) {
			return (qs.Desc == Desc && qs.Group == Group && qs.Percent == Percent && qs.Tag == Tag);
		}

		public bool CompareTo([NotNull] XVQuestionSectionItemInfoDoc qsItemDoc) {
			return (qsItemDoc.Desc == Desc && qsItemDoc.Group == Group && qsItemDoc.Percent == Percent && qsItemDoc.Tag == Tag);
		}

		#endregion ............................ Methods
	}
}
