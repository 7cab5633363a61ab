/*
 * Edits a folder path held in the Directory dependency property, which binds two-way by default.
 * Typed text is committed only when the text box loses focus and passes a check. The Browse button
 * picks a folder through the Windows Forms dialog instead. Both routes write with SetCurrentValue,
 * so an existing binding on Directory is kept rather than replaced.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Core.Data.Res;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.Drawing;
using Telerik.Windows.Controls;
using Screen = System.Windows.Forms.Screen;

namespace Core.UI
{
    /// <summary>
    /// Interaction logic for FolderEditorWPF.xaml
    /// </summary>
    [LanguageReplacerHelper(ShouldBeTranslatedFromParent = true, NamesOfControlsThatShouldNeverBeTranslated = new[] { "_textBox_leaveNameAloneForL10nPurposes_FolderEditor" })]
    public partial class FolderEditorWPF
    {

        [NotNull]
        public static readonly DependencyProperty DirectoryProperty =
            DependencyProperty.Register("Directory", typeof(string),
                                        typeof(FolderEditorWPF), new FrameworkPropertyMetadata(String.Empty) { BindsTwoWayByDefault = true });
        public FolderEditorWPF()
        {
            InitializeComponent();
        }



        public string Directory
        {
            get { return (string)GetValue(DirectoryProperty); }
            set { SetValue(DirectoryProperty, value); }
        }

        // Checks the text box contents rather than Directory, so it reflects typed text that has
        // not been committed yet.
        public bool IsValidPath
        {
            get
            {
                return !string.IsNullOrEmpty(_textBox_leaveNameAloneForL10nPurposes_FolderEditor.Text) && System.IO.Directory.Exists(_textBox_leaveNameAloneForL10nPurposes_FolderEditor.Text);
            }
        }

        public bool AllowNonExistingPaths { get; set; }

        private void TextBox_LostFocus( [NotNull] object sender, [NotNull] RoutedEventArgs e )
        {
            var newPath = _textBox_leaveNameAloneForL10nPurposes_FolderEditor.Text;

            // An empty path is always accepted. Any other path must exist unless
            // AllowNonExistingPaths is set.
            if ( string.IsNullOrEmpty( newPath ) || AllowNonExistingPaths || System.IO.Directory.Exists( newPath ) )
            {
                SetCurrentValue( DirectoryProperty, newPath );
                return;
            }

            MessageBoxNew.Warning(this, RS.INVALID_PATH_WARNING, null);
            // After the warning, the text box is reset to the last committed Directory value.
            _textBox_leaveNameAloneForL10nPurposes_FolderEditor.Text = Directory;
        }

        private void Browse_Click( [NotNull] object sender, [NotNull] RoutedEventArgs e )
        {
            var openDialog = new System.Windows.Forms.FolderBrowserDialog { ShowNewFolderButton = true };

            var folderName = Directory;
            // The dialog starts at the current folder only when that folder still exists.
            if ( !string.IsNullOrEmpty( folderName ) && System.IO.Directory.Exists( folderName ) )
                openDialog.SelectedPath = folderName;

            var result = openDialog.ShowDialog( Win32Window );
            if ( result == System.Windows.Forms.DialogResult.OK )
            {
                folderName = openDialog.SelectedPath;
                // A trailing backslash is appended, so C:\Data becomes C:\Data\, while a path that
                // already ends in one is left unchanged.
                if ( folderName.Length > 0 && folderName[folderName.Length - 1] != '\\' )
                    folderName = folderName + '\\';

                SetCurrentValue( DirectoryProperty, folderName );
            }
        }

    }
}
