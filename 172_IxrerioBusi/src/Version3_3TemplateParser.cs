using System;

namespace Ixrerio.Busi {
	internal class Version3_3TemplateParser : TemplateRowParser {
		/// <summary>
		/// Reads columns A to S of the Contents List sheet, header on row 1.
		/// </summary>
		public override string QuryString { get { return @"SELECT * FROM [Contents List$A1:S9999]"; } }

		// 3.3 and 4.0 moved this stuff around a bit, sorry for the confusion.
		public override Int32 HeaderRow { get { return 1; } }

		protected override Type ColumnEnum { get { return typeof (MILCol_3_3); } }
	}
}
