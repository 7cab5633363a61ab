/*
 * Wraps one XV_SQ_FT_DETAIL element. Each property reads or writes one named attribute through the
 * base class's typed ReadInt/ReadBool and Write helpers.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc 
{
	public class XVSqFtDetailDoc : XactDocContained
	{
		public XVSqFtDetailDoc() : base(XVSqFtDetailDoc.TAG_NAME) { } 
		/// <summary>
		/// Accepts any XactDocContained peer, not only another XVSqFtDetailDoc.
		/// </summary>
		public XVSqFtDetailDoc(XactDocContained peer) : base(peer) { }
		
		protected override XMLTag EleTag { get { return XVSqFtDetailDoc.TAG_NAME; } }
		
		public Int32 GradeType { get { return ReadInt(ATTR_GRADE_TYPE); } set { Write(ATTR_GRADE_TYPE, value); } }
		public Int32 CalcType { get { return ReadInt(ATTR_CALC_TYPE); } set { Write(ATTR_CALC_TYPE, value); } }
		public Boolean IsBiLevel { get { return ReadBool(ATTR_IS_BI_LEVEL); } set { Write(ATTR_IS_BI_LEVEL, value); } }
		public Boolean IsSplitLevel { get { return ReadBool(ATTR_IS_SPLIT_LEVEL); } set { Write(ATTR_IS_SPLIT_LEVEL, value); } }
		public Int32 Level { get { return ReadInt(ATTR_LEVEL); } set { Write(ATTR_LEVEL, value); } }
		/// <summary>
		/// Both percentages are Int32 attributes, so only whole-number percentages are kept.
		/// </summary>
		public Int32 PercentOfGround { get { return ReadInt(ATTR_PERCENT_OF_GROUND); } set { Write(ATTR_PERCENT_OF_GROUND, value); } }
		public Int32 PercentFinished { get { return ReadInt(ATTR_PERCENT_FINISHED); } set { Write(ATTR_PERCENT_FINISHED, value); } }
		/// <summary>
		/// TotalSF and FinishedSF are separate attributes. Nothing here derives either one from
		/// PercentFinished, so callers keep them consistent.
		/// </summary>
		public Int32 TotalSF { get { return ReadInt(ATTR_TOTAL_SF); } set { Write(ATTR_TOTAL_SF, value); } }
    public Int32 FinishedSF { get { return ReadInt(ATTR_FINISHED_SF); } set { Write(ATTR_FINISHED_SF, value); } }
    public Int32 PercentFullBasement { get { return ReadInt(ATTR_PCT_FULL_BASEMENT); } set { Write(ATTR_PCT_FULL_BASEMENT, value); } }

		#region Private Data
		/// <summary>
		/// These strings are the element and attribute names in the XML. Renaming one reads and
		/// writes a different attribute, and values already stored under the old name are no longer
		/// seen.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "XV_SQ_FT_DETAIL" );
		
		private static readonly XMLTag ATTR_GRADE_TYPE = XMLTagStrings.GetTag("gradeType");
		private static readonly XMLTag ATTR_CALC_TYPE = XMLTagStrings.GetTag("calcType");
		private static readonly XMLTag ATTR_LEVEL = XMLTagStrings.GetTag("level");
		private static readonly XMLTag ATTR_PERCENT_OF_GROUND = XMLTagStrings.GetTag("percentOfGround");
    private static readonly XMLTag ATTR_TOTAL_SF = XMLTagStrings.GetTag("totalSF");
    private static readonly XMLTag ATTR_FINISHED_SF = XMLTagStrings.GetTag("finishedSF");
		private static readonly XMLTag ATTR_PERCENT_FINISHED = XMLTagStrings.GetTag("percentFinished");
		private static readonly XMLTag ATTR_IS_BI_LEVEL = XMLTagStrings.GetTag("isBiLevel");
		private static readonly XMLTag ATTR_IS_SPLIT_LEVEL = XMLTagStrings.GetTag("isSplitLevel");
    private static readonly XMLTag ATTR_PCT_FULL_BASEMENT = XMLTagStrings.GetTag("pctFullBasement");
		#endregion
	}
}
