/*
 * Presents the ECS download option of an inspection screen. Its command raises
 * CloseInspectionWriterEvent, and Cleanup drops the command and all handlers. SaveData always
 * reports false and ReloadData always reports true.
 */
using System.Linq.Expressions;
using Ixrerio.MP.EWD.Model;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Data.Res;


namespace Ixrerio.MP.EWD.Presenter
{
	public class ECSDownloadPresenter : Core.Sys.Presenter<Ixrerio.MP.EWD.Model.ECSDownloadModel>, Core.Sys.IInspectionPresenter
	{
		#region Commands
		#region ECSCommand
		public ICommand ECSCommand
		{
			get; private set;
		}

		#endregion

		public string ECSHeader
		{
			get { return RS.INSPECT_ECS; }
		}

		public string ECSDownloadText
		{
			get { return  RS.INSPECT_ECS_DOWNLOAD; }
		}

		internal event Core.Sys.VoidDelegate CloseInspectionWriterEvent;
		#endregion

		#region Constructor
		public ECSDownloadPresenter(Ixrerio.MP.EWD.Model.ECSDownloadModel model)
			: base(model)
		{
			ECSCommand = new Core.Sys.RelayCommand(ECSDownloadClick);
		}
		#endregion

		#region Initialized
		public override void Initialized()
		{

		}
		#endregion

		#region Private methods
		private void ECSDownloadClick()
		{
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave it null.
            Core.Sys.VoidDelegate eventHandler = this.CloseInspectionWriterEvent;
            if (eventHandler != null)
            eventHandler();
		}
		#endregion

		#region ClosePresenter - stop the messages
		public void Cleanup()
		{
			// After Cleanup the bound command is gone, so clicks no longer raise the event.
			this.ECSCommand = null;
            this.CloseInspectionWriterEvent = null;
		}
		#endregion

		#region IInspectionPresenter

		public bool SaveData()
		{
			return false;
		}

		public bool ReloadData()
		{
			return true;
		}
		
		#endregion
	}
}
