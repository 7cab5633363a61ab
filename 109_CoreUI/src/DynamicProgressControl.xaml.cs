/*
 * A WindowBase tied to the dynamic progress presenter and model that adds no members of its own.
 */
using System.Windows;
using System.Windows.Controls;
using Core.MP.Model;
using Core.MP.Presenter;

namespace Core.UI
{
	public class DynamicProgressWPFWrapper : WindowBase<DynamicProgressPresenter, DynamicProgressModel>
	{
		public DynamicProgressWPFWrapper()
		{

		}
	}
}
