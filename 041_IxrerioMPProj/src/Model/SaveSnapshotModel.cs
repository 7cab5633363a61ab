/*
 * Drives the save-snapshot dialog: it checks the entered name, asks the estimate data to save a
 * snapshot, and can then start a quick project copy. Results go back through the onComplete
 * callback, while warnings and change notices go through two optional delegate properties that do
 * nothing when unset. QuickCopyProjCode and RefreshProjectSL are filled in by the copy callback
 * for the caller to read afterward.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
	public class SaveSnapshotModel : IModel
	{
		string _snapshotName;
		bool _quickCopyChecked;
		string _quickCopyProjCode;
		bool _fromSmartList;
		bool _refreshProjectSL;

		EstData _estData;
		IXm8State _xm8State;

		public DelegateShowWarning EventShowWarning { get; set; }
		internal VoidDelegate EventSetChanged { get; set; }

		public SaveSnapshotModel(EstData estData, IXm8State xm8State, bool fromSmartList)
		{
			_estData = estData;
			_xm8State = xm8State;
			_fromSmartList = fromSmartList;
		}

		public bool ViewSmartList { get; set; }

		public bool RefreshProjectSL
		{
			get { return _refreshProjectSL; }
			set { _refreshProjectSL = value; }
		}

		public bool FromSmartList
		{
			get { return _fromSmartList; }
		}

		public string SnapshotName
		{
			get { return _snapshotName; }
			set { _snapshotName = value; }
		}

		public bool QuickCopyChecked
		{
			get { return _quickCopyChecked; }
			set { _quickCopyChecked = value; }
		}

		public string QuickCopyProjCode
		{
			get { return _quickCopyProjCode; }
			set { _quickCopyProjCode = value; }
		}

		public bool DialogAccepted { get; internal set; }

		public void HandleSaveBtnClicked(System.Action<bool> onComplete)
		{
			// A null or empty name raises a warning and completes with false before any uniqueness
			// check.
			if (string.IsNullOrEmpty(SnapshotName))
			{
				ThrowWarningEvent(RS.EWD2__CANT_BE_EMPTY(RS.NAME));
				onComplete(false);
				return;
			}

			if (_estData.ProjectSnapshots.IsSnapShotNameUnique(SnapshotName))
			{
				// The save result is what onComplete receives on both paths below, and only a
				// successful save raises the change notice.
				bool saved = _estData.SaveSnapshot(SnapshotName, true);
				if (saved)
				{
					this.SetChanged();
				}

				// If "create project copy" is checked, do that now
				if (QuickCopyChecked)
				{
					// The copy is started after the save attempt whatever its result; onComplete
					// waits for this callback, which first stores the new project code and flags
					// the list for refresh.
					_estData.CreateQuickCopy((string newProjCode) =>
					{
						_quickCopyProjCode = newProjCode;

						// After the SaveAs, we want to refresh
						_refreshProjectSL = true;

						onComplete(saved);
					});
				}
				else
				{
					onComplete(saved);
				}
			}
			else
			{
				// A name that is not unique raises a warning quoting it and completes with false
				// without saving.
				ThrowWarningEvent(RS.XM_UI_QBCF_ENTER_UNIQUE_NAME(SnapshotName));
				onComplete(false);
			}
		}

		void ThrowWarningEvent(string msg)
		{
			// The delegate is read into a local once, so the null check and the call use the same
			// handler.
			DelegateShowWarning handler = EventShowWarning;
			if (handler != null)
			{
				handler(msg);
			}
		}

		public void SetChanged()
		{
			VoidDelegate handler = EventSetChanged;
			if (handler != null)
			{
				handler();
			}
		}

		public delegate void DelegateShowWarning(string msg);
	}
}
