using System;

namespace Ixrerio.Busi {
	internal class Version3_2TemplateParser : TemplateRowParser {
		/// <summary>
		/// Same range and header row as 3.3; only the column enum differs.
		/// </summary>
		public override string QuryString { get { return @"SELECT * FROM [Contents List$A1:S9999]"; } }

		// 3.3 and 4.0 moved this stuff around a bit, sorry for the confusion.
		public override Int32 HeaderRow { get { return 1; } }

		protected override Type ColumnEnum { get { return typeof (MILCol_3_2); } }
	}
}
