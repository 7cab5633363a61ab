/*
 * A folder-path picker control that keeps the two-way Directory dependency property and the
 * editable Text in step. Writes to Directory, from code, a binding or the Browse dialog, are
 * copied into Text. Typed text is pushed back into Directory only on lost focus, and only when it
 * passes the allow rules. The IDataErrorInfo indexer marks Text as invalid when it is empty and
 * AllowEmptyPath is false, or when it names a folder that does not exist and AllowNonExistingPaths
 * is false.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Core.Data.Res;

namespace Core.UI.MaterialControls
{
	public partial class MaterialFolderBrowser : IDataErrorInfo
	{
		public MaterialFolderBrowser()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Binds two-way by default so values the control commits reach the bound source, and the
		/// change callback mirrors each new value into Text.
		/// </summary>
		private static readonly DependencyProperty DirectoryProperty =
			DependencyProperty.Register(nameof(Directory),
				typeof (string), typeof (MaterialFolderBrowser),
				new FrameworkPropertyMetadata(string.Empty,
					OnDirectoryChanged) { BindsTwoWayByDefault = true });

		private static readonly DependencyProperty UseFolderImageProperty =
			DependencyProperty.Register(nameof(UseFolderImage),
				typeof (bool), typeof (MaterialFolderBrowser),
				new FrameworkPropertyMetadata(false));

		private string _text;
		private string _label;
		private string _automationId;
		private bool _hasError;

		public bool AllowNonExistingPaths { get; set; }
		public bool AllowEmptyPath { get; set; }

		public string AutomationId
		{
			get => _automationId;
			set
			{
				_automationId = value;
				OnChange(nameof(AutomationId));
			}
		}

		public string Directory
		{
			get => (string)GetValue(DirectoryProperty);
			set
			{
				SetValue(DirectoryProperty, value);
				if (Text != value)
				{
					Text = value;
				}
			}
		}

		public bool UseFolderImage
		{
			get => (bool)GetValue(UseFolderImageProperty);
			set => SetValue(UseFolderImageProperty, value);
		}

		public string Label
		{
			get => _label;
			set
			{
				_label = value;
				OnChange(nameof(Label));
			}
		}

		public string Text
		{
			get => _text;
			set
			{
				_text = value;
				OnChange(nameof(Text));
			}
		}

		public bool HasError
		{
			get => _hasError;
			set
			{
				_hasError = value;
				OnChange(nameof(HasError));
			}
		}

		public string this[string propertyName]
		{
			get
			{
				// Reset on every query, so asking about any property other than Text clears a flag
				// left by an earlier Text check.
				HasError = false;
				if (propertyName == nameof(Text))
				{
					if (string.IsNullOrEmpty(Text))
					{
						HasError = !AllowEmptyPath;
					}
					else
					{
						HasError = !AllowNonExistingPaths &&
								   !System.IO.Directory.Exists(Text);
					}
				}

				if (HasError)
				{
					return RS.INVALID_PATH;
				}

				return "";
			}
		}

		public string Error { get; }

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// Falls back to the control's Name when no automation id was set.
			if (string.IsNullOrEmpty(AutomationId) && !string.IsNullOrEmpty(Name))
			{
				AutomationId = Name;
			}

			// The inner text box is named after the control, e.g. "OutDir" gives "OutDir_tb".
			_directoryTb.Name = Name + "_tb";
		}

		private void Browse_Click(object sender, RoutedEventArgs e)
		{
			using var fbd = new System.Windows.Forms.FolderBrowserDialog();
			fbd.ShowNewFolderButton = true;
			var path = Directory;
			// The dialog starts at the current directory only when that folder exists.
			if (!string.IsNullOrEmpty(path) && System.IO.Directory.Exists(path))
			{
				fbd.SelectedPath = path;
			}
			
			if (fbd.ShowDialog(Win32Window) == System.Windows.Forms.DialogResult.OK)
			{
				path = fbd.SelectedPath;
				// A trailing backslash is added, e.g. "C:\Data" becomes "C:\Data\"; a path already
				// ending in one is left as is.
				if (path.Length > 0 && path[path.Length - 1] != '\\')
				{
					path += "\\";
				}
				// SetCurrentValue changes the value without replacing a binding on Directory with
				// a local value.
				SetCurrentValue(DirectoryProperty, path);
				Text = path;
			}
		}

		private static void OnDirectoryChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			if (d is MaterialFolderBrowser tb && string.CompareOrdinal(tb.Text, tb.Directory) != 0)
			{
				tb.Text = tb.Directory;
			}
		}

		private void TextBox_LostFocus(object sender, RoutedEventArgs e)
		{
			// Empty text is committed even when AllowEmptyPath is false; a missing folder is
			// committed only when AllowNonExistingPaths is true, otherwise Directory keeps its
			// last value.
			if (string.IsNullOrEmpty(Text) || AllowNonExistingPaths ||
				System.IO.Directory.Exists(Text))
			{
				SetCurrentValue(DirectoryProperty, Text);
			}
		}
	}
}
