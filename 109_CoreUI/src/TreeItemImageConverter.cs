/*
 * Maps a tree node's default-icon value to one of seven icons embedded in this assembly, for
 * one-way bindings. Each icon is loaded the first time Convert asks for it: GetImageResource reads
 * the resource bytes, a BinaryImageConverter turns them into an ImageSource, and the result is
 * cached in a field of this converter instance. Values without an icon give null, and ConvertBack
 * is not supported.
 */
using System;
using System.Windows.Data;
using Core.Sys;
using System.Reflection;

namespace Core.UI
{
	public class TreeItemImageConverter : IValueConverter
	{
		/// <summary>
		/// These are manifest resource names; the lookup must match the embedded name exactly,
		/// including the upper-case extension of the invalid icon.
		/// </summary>
		private const string INBOX_ICON = "Core.UI.items.XA-inbox-icon.png";
		private const string OUTBOX_ICON = "Core.UI.items.XA-outbox-icon.png";
		private const string SENT_ITEMS_ICON = "Core.UI.items.XA-arrow-folder-icon.png";
		private const string MESSAGES_ICON = "Core.UI.items.XA-folder-plus-icon.png";
		private const string INNER_ITEMS_ICON = "Core.UI.items.XA-folder-icon.png";
		private const string VALID_ICON = "Core.UI.items.Valid.png";
        private const string INVALID_ICON = "Core.UI.items.InValid.PNG";

		/// <summary>
		/// One byte-to-image converter is shared by all seven lazy icon properties.
		/// </summary>
		private BinaryImageConverter converter = new BinaryImageConverter();
		private System.Windows.Media.ImageSource _inboxIcon = null;
		/// <summary>
		/// The ?? operator returns the cached image, or otherwise loads, stores and returns it in
		/// one expression; if the conversion yields null, the field stays null and the next read
		/// tries again.
		/// </summary>
		private System.Windows.Media.ImageSource InboxIcon { get { return _inboxIcon ?? (_inboxIcon = converter.Convert(GetImageResource(INBOX_ICON), null, null, null) as System.Windows.Media.ImageSource); } }
		private System.Windows.Media.ImageSource _outboxIcon = null;
		private System.Windows.Media.ImageSource OutboxIcon { get { return _outboxIcon ?? (_outboxIcon = converter.Convert(GetImageResource(OUTBOX_ICON), null, null, null) as System.Windows.Media.ImageSource); } }
		private System.Windows.Media.ImageSource _sentItemsIcon = null;
		private System.Windows.Media.ImageSource SentItemsIcon { get { return _sentItemsIcon ?? (_sentItemsIcon = converter.Convert(GetImageResource(SENT_ITEMS_ICON), null, null, null) as System.Windows.Media.ImageSource); } }
		private System.Windows.Media.ImageSource _messagesIcon = null;
		private System.Windows.Media.ImageSource MessagesIcon { get { return _messagesIcon ?? (_messagesIcon = converter.Convert(GetImageResource(MESSAGES_ICON), null, null, null) as System.Windows.Media.ImageSource); } }
		private System.Windows.Media.ImageSource _innerItemsIcon = null;
		private System.Windows.Media.ImageSource InnerItemsIcon { get { return _innerItemsIcon ?? (_innerItemsIcon = converter.Convert(GetImageResource(INNER_ITEMS_ICON), null, null, null) as System.Windows.Media.ImageSource); } }
        private System.Windows.Media.ImageSource _validIcon = null;
        private System.Windows.Media.ImageSource ValidIcon
        {
            get
            {
                // Same caching as the one-line properties above, written out in steps.
                if (_validIcon == null)
                {
                    var resource = GetImageResource(VALID_ICON);
                    _validIcon = converter.Convert(resource, null, null, null) as System.Windows.Media.ImageSource;
                }
                return _validIcon;
            }
        }
        private System.Windows.Media.ImageSource _invalidIcon = null;
        private System.Windows.Media.ImageSource InvalidIcon
        {
            get
            {
                if (_invalidIcon == null)
                {
                    var resource = GetImageResource(INVALID_ICON);
                    _invalidIcon = converter.Convert(resource, null, null, null) as System.Windows.Media.ImageSource;
                }
                return _invalidIcon;
            }
        }
		internal static byte[] GetImageResource(string resource)
		{
			// Reads the whole resource into an array sized to the stream length; the using block
			// disposes the stream once the bytes are copied.
			using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
			{
				var bytes = new byte[stream.Length];
				stream.Read(bytes, 0, (int)stream.Length);
				return bytes;
			}
		}

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The unboxing cast needs a TreeNodeController.DefaultIcon value; a value of any other
			// type throws.
			var input = (TreeNodeController.DefaultIcon)value;
			switch (input)
			{
				case TreeNodeController.DefaultIcon.Inbox:
					return InboxIcon;
				case TreeNodeController.DefaultIcon.Outbox:
					return OutboxIcon;
				case TreeNodeController.DefaultIcon.SentItems:
					return SentItemsIcon;
				// Group and Class show the folder-plus icon and the plain folder icon
				// respectively.
				case TreeNodeController.DefaultIcon.Group:
					return MessagesIcon;
				case TreeNodeController.DefaultIcon.Class:
					return InnerItemsIcon;
                case TreeNodeController.DefaultIcon.IsValid:
                    return ValidIcon;
                case TreeNodeController.DefaultIcon.InValid:
                    return InvalidIcon;
				default:
					// Any other value gives null, so the bound image shows nothing.
					return null;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
