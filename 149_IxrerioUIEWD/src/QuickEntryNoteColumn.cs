/*
 * Draws the note indicator column. Modify rows show a note icon with the row's note count beside
 * it, note rows show an icon for their item type, and notes used as line breaks show a line-break
 * label. Icons are pack resources chosen by transfer item type and loaded through a relative Uri.
 * The constructor makes the column line-item only, read-only, unsortable and fixed in size.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Core.Data;
using Core.Data.Estimation;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using ItemType = Jalterel.Core.Project.TransferItemType;


namespace Ixrerio.UI.EWD
{
    public sealed class QuickEntryNoteColumn : QuickEntryDataColumn
    {
        #region Private Static Fields

        /// <summary>
        /// Relative paths into this assembly's Resources folder, resolved by BitmapImage through a
        /// relative Uri.
        /// </summary>
        private const string RESOURCE_NOTE = "/Ixrerio.UI.EWD;component/Resources/Note.PNG";
        private const string RESOURCE_IMAGE = "/Ixrerio.UI.EWD;component/Resources/camera.PNG";
        private const string RESOURCE_SOUND = "/Ixrerio.UI.EWD;component/Resources/Sound.PNG";
        /// <summary>
        /// Icons are 14 by 14 inside a 20 by 20 panel.
        /// </summary>
        private const int IMAGE_SIZE = 14;

        #endregion

        #region Constructors

        public QuickEntryNoteColumn() : base()
        {
            IsLineItemonlyColumn = true;
            IsReadOnly = true;
            IsSortable = false;
            IsResizable = false;
            // Editing is triggered by a click on the cell.
            EditTriggers = GridViewEditTriggers.CellClick;
        }

        #endregion

        #region Method

        protected override FrameworkElement GetAddRow(QuickEntryAddRow quickEntryAddRow)
        {
            return EmptyBlock;
        }

        // add the image count stack panel on a modify row
        protected override FrameworkElement GetModifyRow(IQuickEntryModifyRow quickEntryModifyRow)
        {
            // Modify rows always use the note icon, whatever kinds of notes they hold.
            var imageResource = GetImageResourceFromNoteRow(ItemType.Note);

            var stackpanel = new StackPanel
                                 {
                                     Width = 20,
                                     Height = 20,
                                     Orientation = Orientation.Horizontal,
                                     VerticalAlignment = VerticalAlignment.Center,
                                     HorizontalAlignment = HorizontalAlignment.Center
                                 };

            var img = new Image
                          {
                              Width = IMAGE_SIZE,
                              Height = IMAGE_SIZE,
                          };

            img.Source = new BitmapImage(new Uri(imageResource, UriKind.Relative));

            // The count is drawn in the row's own foreground colour, so it matches the row's text.
            var fg = quickEntryModifyRow.GetRowForegroundColor(false);

            var count = new TextBlock
                          {
                              Text = quickEntryModifyRow.NoteCount.ToString(CultureInfo.InvariantCulture),
                              FontSize = 9,
                              FontWeight = FontWeights.SemiBold,
                              TextAlignment = TextAlignment.Right,
                              Foreground = new SolidColorBrush(fg)
                          };

            stackpanel.Children.Add(img);

            // A zero count is hidden, so a row with no notes shows only the icon, while a row with
            // 3 notes shows the icon followed by "3".
            if (quickEntryModifyRow.NoteCount > 0)
            {
                stackpanel.Children.Add(count);
            }

            return stackpanel;
        }

        protected override FrameworkElement GetNoteRow(QuickEntryNoteRow noteRow)
        {
            // A note flagged as a line break shows the localized label instead of an icon.
            if (noteRow.TransferItemDoc.ItemNote != null && noteRow.TransferItemDoc.ItemNote.IsUsedAsLineBreak)
            {
                return new TextBlock { Text = RS.LINE_BREAK, FontWeight = FontWeights.ExtraBold};
               
            }
            else
            {
                var imageResource = GetImageResourceFromNoteRow(noteRow.TransferItemDoc.Type);

                var stackpanel = new StackPanel
                                     {
                                         Width = 20,
                                         Height = 20,
                                         Orientation = Orientation.Horizontal,
                                         VerticalAlignment = VerticalAlignment.Center,
                                         HorizontalAlignment = HorizontalAlignment.Center
                                     };

                var img = new Image
                              {
                                  Width = IMAGE_SIZE,
                                  Height = IMAGE_SIZE,
                              };

                img.Source = new BitmapImage(new Uri(imageResource, UriKind.Relative));
                stackpanel.Children.Add(img);

                return stackpanel;
            }
        }

        /// <summary>
        /// Maps each transfer item type to its icon path; any other type gives an empty string.
        /// </summary>
        private string GetImageResourceFromNoteRow(ItemType type)
        {
            switch (type)
            {
                case ItemType.Note:
                    return RESOURCE_NOTE;

                case ItemType.Image:
                    return RESOURCE_IMAGE;

                case ItemType.Sound:
                    return RESOURCE_SOUND;

                default:
                    return string.Empty;
            }
        }

        #endregion
    }
}
