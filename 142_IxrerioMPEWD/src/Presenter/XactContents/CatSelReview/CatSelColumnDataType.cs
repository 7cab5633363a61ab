/*
 * Data type of a CatSel review column, String = 0 or Int = 1.
 */
using System;

namespace Ixrerio.MP.EWD.Presenter.XactContents.CatSelReview
{
	public enum CatSelColumnDataType
	{
		String,
		Int
	}
}
