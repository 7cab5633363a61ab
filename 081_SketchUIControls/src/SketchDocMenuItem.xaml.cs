/*
 * A WPF list entry for one sketch document. It shows a name plus rename and delete image buttons,
 * and its clicks raise RenameEvent or DeleteEvent carrying SketchDocInx. The owner therefore has
 * to assign that index and subscribe to the events. Language replacement runs after
 * InitializeComponent so the named elements it updates already exist.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Core.UI;
using Sketch.Data.Res;
using Sketch.Interface;

namespace Sketch.UI.Controls
{
	public partial class SketchDocMenuItem : UserControl
	{
		/// <summary>
		/// Handlers get only the stored index, not the control, so the owner maps the index back to
		/// its document.
		/// </summary>
		public delegate void SketchDocEventHandler(int index);
		public event SketchDocEventHandler RenameEvent;
		public event SketchDocEventHandler DeleteEvent;

		#region Construction and Destruction

		public SketchDocMenuItem()
		{
			InitializeComponent();
			LanguageReplacer.Replace("LevelsTab", this);

			Image deleteImage = new Image();
			deleteImage.MaxHeight = 10;
			deleteImage.MaxWidth = 10;
			deleteImage.Source = (ImageSource)SktRC.GetImageResource("tab.stop.png");
			_deleteBtn.Content = deleteImage;
			ToolTipService.SetToolTip(_deleteBtn, RC.GetStr("DELETE"));

			Image renameImage = new Image();
			renameImage.MaxHeight = 10;
			renameImage.MaxWidth = 10;
			renameImage.Source = (ImageSource)SktRC.GetImageResource("ToolBars.MainToolBar.properties.png");
			_renameBtn.Content = renameImage;
			ToolTipService.SetToolTip(_renameBtn, RC.GetStr("MORE_EDIT_RENAME"));
		}
		#endregion

		#region Data Members

		public string Text
		{
			get { return _nameBlk.Text; }
			set { _nameBlk.Text = value; }
		}

		/// <summary>
		/// Not validated or changed here; whatever the owner assigns is passed back unchanged in
		/// both events.
		/// </summary>
		public int SketchDocInx { get; set; }
		#endregion

		#region Event Handlers

		private void _deleteBtn_Click(object sender, RoutedEventArgs e)
		{
			// With no subscriber the click does nothing.
			if (DeleteEvent != null) DeleteEvent(SketchDocInx);
		}

		private void _renameBtn_Click(object sender, RoutedEventArgs e)
		{
			if (RenameEvent != null) RenameEvent(SketchDocInx);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Collapsed also gives up the buttons' layout space, unlike Hidden.
		/// </summary>
		public void HideButtons()
		{
			_deleteBtn.Visibility = Visibility.Collapsed;
			_renameBtn.Visibility = Visibility.Collapsed;
		}

		public void EnableDeleteBtn(bool enable)
		{
			_deleteBtn.IsEnabled = enable;
		}

		public void EnableRenameButton(bool enable)
		{
			_renameBtn.IsEnabled = enable;
		}
		#endregion
	}
}
