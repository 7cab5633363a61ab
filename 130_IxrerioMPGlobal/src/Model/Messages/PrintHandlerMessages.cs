/*
 * Carries print requests through a dedicated MVVM Light messenger: PrintMessage is an immutable
 * payload holding a grid object, a title and preview and landscape flags, all set only by its
 * constructor.
 */
namespace Ixrerio.MP.Global.Model.Messages
{
	public class PrintMessage
	{
		public object Grid
		{
			get;
			private set;
		}
		
		public string Title
		{
			get;
			private set;
		}
		
		public bool ShowPreview
		{
			get;
			private set;
		}
		
		public bool PrintLandscape
		{
			get;
			private set;
		}
		
		#region * PrintMessage *
		
		public PrintMessage(object grid, string title, bool preview, bool printLandscape)
		{
			Grid = grid;
			Title = title;
			ShowPreview = preview;
			PrintLandscape = printLandscape;
		}
		
		#endregion
	}

	public class PrintServiceMessenger
	{
		
		#region * PrintServiceMessenger *
		
		public PrintServiceMessenger() {}
		
		#endregion

		/// <summary>
		/// A single static instance shared by every user of the type, separate from any other
		/// messenger.
		/// </summary>
		public static readonly GalaSoft.MvvmLight.Messaging.Messenger PrintMessenger = new GalaSoft.MvvmLight.Messaging.Messenger();
	}
}
