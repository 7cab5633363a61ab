/*
 * A token entry for display: Token builds its placeholder from TokenName, treating null as empty,
 * and the tooltip combines text, token and a copy hint.
 */
using System;
using Ixrerio.Rpt.ProjAB;

namespace Ixrerio.MP.Global.Model
{
	public class SortedTokenItem
	{
		#region * Properties *
		
		public string DisplayText
		{
			get;
			set;
		}
		
		public string TokenName
		{
			get;
			set;
		}
		
		public string Token
		{
			get { return OfficeBusi.BuildTokenPlaceholder(TokenName ?? string.Empty); }
		}
		
		public string TooltipText
		{
			get { return String.Format("{0} - {1}\n{2}", DisplayText, Token, "Double Click To Copy"); }
		}
		
		#endregion
	}
}
