/*
 * Declares the shared types for answer lookups: a status enum, a large-object kind, the
 * IAnswerBase contract and callback signatures. IAnswerBase returns an ABStatus and hands the
 * found value back through an out parameter. CreateXVABDelegate builds an AnswerBase from an
 * EstDataBase, and SketchImageHandler fixes the argument list for sketch-image callbacks.
 */
using System;
using System.Linq.Expressions;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.AnswerBase
{
	/// <summary>
	/// OK is the first member, so it is the enum's zero value and an unassigned ABStatus reads as
	/// OK rather than as a failure.
	/// </summary>
	public enum ABStatus
	{
		OK,
		NotFound,
		NotHandled,
		WildcardNotSupported,
		InvalidAnswer,
		InvalidAnswerType,
		IncompleteFilter,
		CantFindPrevious,
		FoundWithProblems
	}

	public enum ABLargeObjectType
	{
		ImageToCompress,
		ImageNotToCompress
	}

	public delegate AnswerBase CreateXVABDelegate(EstDataBase estData);

	public interface IAnswerBase
	{
		/// <summary>
		/// The status is the return value and the answer travels in the out parameter, which C#
		/// makes every implementation assign before returning, even when the status is not OK.
		/// </summary>
		ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer);
	}

	public interface IConvertLabelOrFailSilently
	{
		string ConvertLabel(string label);
	}

	public interface IEstDataAB
	{
		EstDataBase EstData { get; }
		string TranslatorCulture { get; }
		void SetTranslatorCultureAsync(string culture, Action onComplete);
	}

	/// <summary>
	/// The trailing baseFont parameter defaults to null, so callers may leave it out; every other
	/// argument must be passed in this order.
	/// </summary>
	public delegate void SketchImageHandler(double recHeight, double recWidth, double recX, double redY, int docIdx, int imageType, int pageIdx, long itemID, long structID, long levelID, long roofGroupID,
	    uint sketchFlags, object directContent, object directContentUnder, object baseFont = null);
}
