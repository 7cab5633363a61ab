/*
 * Holds the state a schedule-template selection dialog binds to: the IXm8State given at
 * construction, a title, a result flag, a read-only flag that starts false, and a list of
 * InstanceDataSelectionItem entries.
 */
using System.Collections.ObjectModel;

using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model {
	public class ScheduleTemplateSLManagerModel : IModel {

		ObservableCollection<InstanceDataSelectionItem> _selectionItems;

		bool _dialogResult;
		string _windowTitle;
		IXm8State _xm8State;

		public ScheduleTemplateSLManagerModel( [NotNull]IXm8State xm8State ) {

			Xm8State = xm8State;
			IsReadOnly = false;
		}

		public bool DialogResult { [NotNull] get { return _dialogResult; } [NotNull] set { _dialogResult = value; } }
		public string WindowTitle { [NotNull] get { return _windowTitle; } [NotNull] set { _windowTitle = value; } }

		[NotNull]
		public IXm8State Xm8State { [NotNull] get { return _xm8State; } [NotNull] set { _xm8State = value; } }
		public bool IsReadOnly { get; set; }

		public ObservableCollection<InstanceDataSelectionItem> SelectionItems { [NotNull] get {
				
				// The list is created on first read and again after null is assigned, so the
				// getter never returns null.
				if( _selectionItems == null) {
					_selectionItems = new ObservableCollection<InstanceDataSelectionItem>();
				}
				
				return _selectionItems; }

			[NotNull] set {
				_selectionItems = value;
			}
		}
	}
}
