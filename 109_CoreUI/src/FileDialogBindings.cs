/*
 * Attached properties let a WPF button open a file dialog and hand the result to a RelayCommand.
 * Assigning OpenFileDialogCommand or SaveFileDialogCommand to a ButtonBase hooks its Click event.
 * On click, the handler reads the other attached properties from that same button to configure the
 * dialog. If the user confirms, it runs the command with an array of FileInfo or with the stream
 * from OpenFile. Each command's Control is pointed at its button, and the shared CanExecuteChanged
 * handler copies the command's IsEnabled onto that button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.IO;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Timers;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using Core.Sys;
using Core.Busi;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Data;
using Core.Rpt.Data;

namespace Core.UI
{
	public class FileDialogBindings
	{
		/// <summary>
		/// Both dialogs receive this value as DefaultExt, including the empty-string default.
		/// </summary>
		public static readonly DependencyProperty DefaultExtProperty =
			DependencyProperty.RegisterAttached("DefaultExt", typeof(string), typeof(FileDialogBindings), new PropertyMetadata(string.Empty));

		[NotNull]
		public static string GetDefaultExt([NotNull] DependencyObject obj)
		{
			return (string)obj.GetValue(DefaultExtProperty);
		}

		public static void SetDefaultExt([NotNull] DependencyObject obj, [NotNull] string value)
		{
			obj.SetValue(DefaultExtProperty, value);
		}

		/// <summary>
		/// Both dialogs receive this as their Filter string.
		/// </summary>
		public static readonly DependencyProperty FiltersProperty =
			DependencyProperty.RegisterAttached("Filters", typeof(string), typeof(FileDialogBindings), new PropertyMetadata(string.Empty));

		[NotNull]
		public static string GetFilters([NotNull] DependencyObject obj)
		{
			return (string)obj.GetValue(FiltersProperty);
		}

		public static void SetFilters([NotNull] DependencyObject obj, [NotNull] string value)
		{
			obj.SetValue(FiltersProperty, value);
		}

		public static readonly DependencyProperty FileNameProperty =
			DependencyProperty.RegisterAttached("FileName", typeof(string), typeof(FileDialogBindings), new PropertyMetadata(string.Empty));

		[NotNull]
		public static string GetFileName([NotNull] DependencyObject obj)
		{
			return (string)obj.GetValue(FileNameProperty);
		}

		public static void SetFileName([NotNull] DependencyObject obj, [NotNull] string value)
		{
			obj.SetValue(FileNameProperty, value);
		}

		public static readonly DependencyProperty InitialDirectoryProperty =
			DependencyProperty.RegisterAttached("InitialDirectory", typeof(string), typeof(FileDialogBindings), new PropertyMetadata(string.Empty));

		[NotNull]
		public static string GetInitialDirectory([NotNull] DependencyObject obj)
		{
			return (string)obj.GetValue(InitialDirectoryProperty);
		}

		public static void SetInitialDirectory([NotNull] DependencyObject obj, [NotNull] string value)
		{
			obj.SetValue(InitialDirectoryProperty, value);
		}

		/// <summary>
		/// Only the open dialog reads this; the save dialog ignores it.
		/// </summary>
		public static readonly DependencyProperty MultiSelectProperty =
			DependencyProperty.RegisterAttached("MultiSelect", typeof(bool), typeof(FileDialogBindings), new PropertyMetadata(false));

		public static bool GetMultiSelect([NotNull] DependencyObject obj)
		{
			return (bool)obj.GetValue(MultiSelectProperty);
		}

		public static void SetMultiSelect([NotNull] DependencyObject obj, bool value)
		{
			obj.SetValue(MultiSelectProperty, value);
		}

		public static readonly DependencyProperty TitleProperty =
			DependencyProperty.RegisterAttached("Title", typeof(string), typeof(FileDialogBindings), new PropertyMetadata(string.Empty));

		[NotNull]
		public static string GetTitle([NotNull] DependencyObject obj)
		{
			return (string)obj.GetValue(TitleProperty);
		}

		public static void SetTitle([NotNull] DependencyObject obj, [NotNull] string value)
		{
			obj.SetValue(TitleProperty, value);
		}

		/// <summary>
		/// The change callback wires and unwires the button every time the command is assigned,
		/// replaced or cleared.
		/// </summary>
		public static readonly DependencyProperty OpenFileDialogCommandProperty =
			DependencyProperty.RegisterAttached("OpenFileDialogCommand", typeof(RelayCommand<FileInfo[]>), typeof(FileDialogBindings), new PropertyMetadata(null, OnOpenFileDialogCommandChanged));

		[CanBeNull]
		public static RelayCommand<FileInfo[]> GetOpenFileDialogCommand([NotNull] DependencyObject obj)
		{
			return (RelayCommand<FileInfo[]>)obj.GetValue(OpenFileDialogCommandProperty);
		}

		public static void SetOpenFileDialogCommand([NotNull] DependencyObject obj, [CanBeNull] RelayCommand<FileInfo[]> value)
		{
			obj.SetValue(OpenFileDialogCommandProperty, value);
		}

		private static void OnOpenFileDialogCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ButtonBase button = d as ButtonBase;
			// Attaching this property to anything other than a ButtonBase throws.
			if (button == null) { throw new ArgumentException("Must be of type button!"); }
			// The click handler is removed first so that reassigning the command never stacks
			// handlers. It is added back at the end only when the new value is non-null, so
			// clearing the property leaves the button unhooked.
			button.Click -= HandleOpenFileDialogCommandClick;
			DetachOldCommand(e.OldValue as RelayCommand<FileInfo[]>, button);
			// A button cannot use its own Command together with this property. This check runs
			// after the old command has already been detached.
			if (button.Command != null) { throw new ArgumentException("Command Cannot be used if FileDialogCommand is used"); }
			RelayCommand<FileInfo[]> command = button.GetValue(OpenFileDialogCommandProperty) as RelayCommand<FileInfo[]>;
			if (command == null) { return; }
			// Removing before adding keeps the static handler subscribed once, even when the same
			// command is assigned again. Control holds a single button, so a command shared by two
			// buttons drives only the one assigned last.
			command.CanExecuteChanged -= HandleCanExecuteChanged;
			command.Control = button;
			// Syncing IsEnabled here gives the button the right state before any change event
			// fires.
			HandleCanExecuteChanged(command, EventArgs.Empty);
			command.CanExecuteChanged += HandleCanExecuteChanged;
			button.Click += HandleOpenFileDialogCommandClick;
		}

		private static void HandleOpenFileDialogCommandClick(object sender, RoutedEventArgs e)
		{
			ButtonBase button = sender as ButtonBase;
			if (button == null) { return; }
			RelayCommand<FileInfo[]> command = button.GetValue(OpenFileDialogCommandProperty) as RelayCommand<FileInfo[]>;
			if (command == null) { return; }
			// The default empty strings are passed through as they are; the null checks below skip
			// only values explicitly set to null.
			OpenFileDialog dialog = new OpenFileDialog
			{
				DefaultExt = button.GetValue(DefaultExtProperty) as string,
				Filter = button.GetValue(FiltersProperty) as string,
				Multiselect = (bool)button.GetValue(MultiSelectProperty)
			};
			string initialDirectory = button.GetValue(InitialDirectoryProperty) as string;
			if (initialDirectory != null) { dialog.InitialDirectory = initialDirectory; }
			string title = button.GetValue(TitleProperty) as string;
			if (title != null) { dialog.Title = title; }
			string fileName = button.GetValue(FileNameProperty) as string;
			if (fileName != null) { dialog.FileName = fileName; }

            // ShowDialog returns a nullable bool, so a cancel or a null result leaves the command
            // unexecuted.
            if (dialog.ShowDialog() == true)
			{
				FileInfo[] result = GetFileInfos(dialog);
				if (result != null) { command.Execute(result); }
			}
		}

		/// <summary>
		/// Builds one FileInfo per selected path, in the dialog's order. With MultiSelect false,
		/// the array holds a single entry.
		/// </summary>
		[NotNull]
		private static FileInfo[] GetFileInfos([NotNull] OpenFileDialog dialog)
		{
			string[] fileNames = dialog.FileNames;
			if(fileNames != null)
			{
				FileInfo[] fileInfos = new FileInfo[fileNames.Length];
				for(int i = 0; i < fileNames.Length; i = checked(i + 1)) { fileInfos[i] = new FileInfo(fileNames[i]); }
				return fileInfos;
			}
			return null;
		}

		/// <summary>
		/// The save variant passes the command a writable stream instead of file infos.
		/// </summary>
		public static readonly DependencyProperty SaveFileDialogCommandProperty =
			DependencyProperty.RegisterAttached("SaveFileDialogCommand", typeof(RelayCommand<Stream>), typeof(FileDialogBindings), new PropertyMetadata(null, OnSaveFileDialogCommandChanged));

		[CanBeNull]
		public static RelayCommand<Stream> GetSaveFileDialogCommand([NotNull] DependencyObject obj)
		{
			return (RelayCommand<Stream>)obj.GetValue(SaveFileDialogCommandProperty);
		}

		public static void SetSaveFileDialogCommand([NotNull] DependencyObject obj, [CanBeNull] RelayCommand<Stream> value)
		{
			obj.SetValue(SaveFileDialogCommandProperty, value);
		}

		private static void OnSaveFileDialogCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			ButtonBase button = d as ButtonBase;
			if (button == null) { throw new ArgumentException("Must be of type button!"); }
			button.Click -= HandleSaveFileDialogCommandClick;
			DetachOldCommand(e.OldValue as RelayCommand<Stream>, button);
			if (button.Command != null) { throw new ArgumentException("Command Cannot be used if FileDialogCommand is used"); }
			RelayCommand<Stream> command = button.GetValue(SaveFileDialogCommandProperty) as RelayCommand<Stream>;
			if (command == null) { return; }
			command.CanExecuteChanged -= HandleCanExecuteChanged;
			command.Control = button;
			HandleCanExecuteChanged(command, EventArgs.Empty);
			command.CanExecuteChanged += HandleCanExecuteChanged;
			button.Click += HandleSaveFileDialogCommandClick;
		}

		private static void HandleSaveFileDialogCommandClick(object sender, RoutedEventArgs e)
		{
			ButtonBase button = sender as ButtonBase;
			if (button == null) { return; }
			RelayCommand<Stream> command = button.GetValue(SaveFileDialogCommandProperty) as RelayCommand<Stream>;
			if (command == null) { return; }
			SaveFileDialog dialog = new SaveFileDialog
			{
				DefaultExt = button.GetValue(DefaultExtProperty) as string,
				Filter = button.GetValue(FiltersProperty) as string
			};
			string fileName = button.GetValue(FileNameProperty) as string;
			if (fileName != null) { dialog.FileName = fileName; }
			string initialDirectory = button.GetValue(InitialDirectoryProperty) as string;
			if (initialDirectory != null) { dialog.InitialDirectory = initialDirectory; }
			string title = button.GetValue(TitleProperty) as string;
			if (title != null) { dialog.Title = title; }

            // OpenFile creates or opens the chosen file. The handler keeps no reference to the
            // stream and does not close it, so disposing it is left to the command.
            if (dialog.ShowDialog() == true) { command.Execute(dialog.OpenFile()); }
		}

		/// <summary>
		/// The old command stops driving this button; a command that now drives another button
		/// keeps its subscription.
		/// </summary>
		private static void DetachOldCommand([CanBeNull] RelayCommandBase oldCommand, [NotNull] ButtonBase button)
		{
			// Example: a command moved from button A to button B has Control pointing at B. When
			// A's property later changes, the command is left alone and keeps updating B.
			if (oldCommand != null && ReferenceEquals(oldCommand.Control, button))
			{
				oldCommand.CanExecuteChanged -= HandleCanExecuteChanged;
				oldCommand.Control = null;
			}
		}

		/// <summary>
		/// All commands share this handler, and it finds the target button through the sender's
		/// Control.
		/// </summary>
		private static void HandleCanExecuteChanged(object sender, EventArgs e)
		{
			RelayCommandBase command = sender as RelayCommandBase;
			if (command != null && command.Control != null) { command.Control.IsEnabled = command.IsEnabled; }
		}
	}
}
