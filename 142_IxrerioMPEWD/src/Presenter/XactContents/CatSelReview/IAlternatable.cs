/*
 * Contract exposing one read-write integer, AlternationIndex, that implementers must provide.
 */
using Core.Data;

namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
	public interface IAlternatable
	{
		int AlternationIndex
		{
			get;
			set;
		}
	}
}
