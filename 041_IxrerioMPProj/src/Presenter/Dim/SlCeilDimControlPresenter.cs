/*
 * Presenter for the sloped-ceiling dimension control, exposing the tall and short wall heights and
 * the sloping and non-sloping wall lengths of its model.
 */
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.Dim;

namespace Ixrerio.MP.Proj.Presenter.Dim
{
	public class SlCeilDimControlPresenter : BaseDimControlPresenter
	{
		public SlCeilDimControlPresenter(SlCeilDimControlModel model)
			: base(model)
		{
		}

		#region properties

		public double TallWallHeight
		{
			// The cast holds because the constructor only accepts an SlCeilDimControlModel; each
			// accessor repeats it instead of keeping a typed field.
			get { return ((SlCeilDimControlModel)_model).TallWallHeight; }
			set { ((SlCeilDimControlModel)_model).TallWallHeight = value; }
		}

		public double SlopingWallLength
		{
			get { return ((SlCeilDimControlModel)_model).SlopingWallLength; }
			set { ((SlCeilDimControlModel)_model).SlopingWallLength = value; }
		}

		public double NonSlopingWallLength
		{
			get { return ((SlCeilDimControlModel)_model).NonSlopingWallLength; }
			set { ((SlCeilDimControlModel)_model).NonSlopingWallLength = value; }
		}

		public double ShortWallHeight
		{
			get { return ((SlCeilDimControlModel)_model).ShortWallHeight; }
			set { ((SlCeilDimControlModel)_model).ShortWallHeight = value; }
		}

		#endregion
	}
}
