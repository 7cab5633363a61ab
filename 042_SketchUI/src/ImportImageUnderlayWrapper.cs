/*
 * Pairs ImportImageUnderlayPresenter and ImportImageUnderlayModel with WindowBase, adding no
 * behavior of its own.
 */
using System.Windows;
using Sketch.MP.Model;
using Sketch.MP.Presenter;
using Core.UI;

namespace Sketch.UI
{
	public class ImportImageUnderlayWrapper : WindowBase<ImportImageUnderlayPresenter, ImportImageUnderlayModel>
  {
    #region Public Members
    public ImportImageUnderlayWrapper()
		{
    }
    #endregion
  }
}
