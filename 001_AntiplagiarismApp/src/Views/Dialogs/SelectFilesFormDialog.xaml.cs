/*
 * A MahApps dialog in which the user builds up a list of files to check. Each picked file becomes
 * a FileModel, and a text file must first get an encoding from an EncodingFormDialog. Every kept
 * file is shown as a row with its own remove button. The affirmative button hands the collected
 * list to the caller's async callback, shows a progress row while that callback runs, and then
 * hides the dialog. The buttons are disabled while files are being added or the callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using AntiplagiarismApp.Cultures;
using AntiplagiarismApp.Dialogs;
using BusinessLayers.Enums;
using BusinessLayers.Helpers;
using BusinessLayers.Models;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;

namespace AntiplagiarismApp.Views.Dialogs
{
    /// <summary>
    ///     Interaction logic for SelectFilesFormDialog.xaml
    /// </summary>
    public partial class SelectFilesFormDialog : BaseMetroDialog
    {
        private readonly MetroWindow _window;
        /// <summary>
        /// Kept in step with the rows in spFiles: a row is drawn only for a file added to this
        /// list, and removing a row removes one matching entry.
        /// </summary>
        private IList<FileModel> _files;
        
        /// <summary>
        /// The dialog is hidden only after the task returned by this callback completes.
        /// </summary>
        private readonly Func<IList<FileModel>, Task> _callbackOnAffirmativeButtonClick;
        
        public SelectFilesFormDialog(MetroWindow window, Func<IList<FileModel>, Task> callbackOnAffirmativeButtonClick)
        {
            InitializeComponent();
            _window = window;
            _callbackOnAffirmativeButtonClick = callbackOnAffirmativeButtonClick;

            InitData();
        }
        
        private void InitData()
        {
            _files = new List<FileModel>();
            // The scroll area gets an eighth of the primary screen height, e.g. 135 units for a
            // height of 1080.
            svFiles.Height = SystemParameters.PrimaryScreenHeight / 8;
        }
        
        private async void btnAffirmative_Click(object sender, RoutedEventArgs e)
        {
            SetEnableButtons(false);
            SetProgressRingVisibility(true);
            // The list object itself is passed, so the callback sees exactly the files still
            // listed.
            await _callbackOnAffirmativeButtonClick.Invoke(_files);
            SetProgressRingVisibility(false);
            await _window.HideMetroDialogAsync(this);
        }

        private async void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            await _window.HideMetroDialogAsync(this);
        }

        private async void AddFile_Click(object sender, RoutedEventArgs e)
        {
            SetEnableButtons(false);
            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = ".txt",
                Filter = string.Format("{0}|*.txt;*.pdf;*.docx|{1}|*.txt|Pdf|*.pdf|Docx|*.docx",
                    Cultures.Resources.AllSupportedExtensionsTitle, Cultures.Resources.TextExtensionTitle),
                Multiselect = true
            };

            // Cancelling the picker only re-enables the buttons, and files already in the list are
            // kept.
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                SetEnableButtons(true);
                return;
            }
            
            foreach (var fileName in openFileDialog.FileNames)
            {
                var fileModel = CreateFileModel(fileName);
                await SelectEncodingForFile(fileModel);
                
                // A text file still without an encoding gets neither a list entry nor a row.
                if (fileModel.Extension == Extension.TXT && fileModel.Encoding == null)
                    continue;
                
                _files.Add(fileModel);
                // Nothing stops the same path from being added twice, which gives two entries and
                // two rows.
                DrawFileNameButton(fileName);
            }
            
            SetEnableButtons(true);
        }

        private void SetEnableButtons(bool value)
        {
            btnAddFile.IsEnabled = value;
            btnCancel.IsEnabled = value;
            btnAffirmative.IsEnabled = value;
        }
        
        private async Task SelectEncodingForFile(FileModel fileModel)
        {
            // Only text files are asked for an encoding here.
            if (fileModel.Extension == Extension.TXT)
            {
                var dialog = new EncodingFormDialog(fileModel.Path, _window, encoding => { fileModel.Encoding = encoding; });

                await _window.ShowMetroDialogAsync(dialog, new MetroDialogSettings());

                await dialog.WaitUntilUnloadedAsync();
            }
        }

        private void DrawFileNameButton(string fileName)
        {
            var gridElement = new Grid();

            // The label column takes three quarters of the row width and the button column one
            // quarter.
            var col1 = new ColumnDefinition {Width = new GridLength(3, GridUnitType.Star)};
            var col2 = new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)};

            gridElement.ColumnDefinitions.Add(col1);
            gridElement.ColumnDefinitions.Add(col2);
            
            var label = new Label
            {
                Content = fileName,
                FontSize = 14
            };
                
            var image = new Image
            {
                Width = 20,
                Height = 20,
                Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/Images/remove-symbol-black.png", UriKind.RelativeOrAbsolute))
            };

            var button = new Button
            {
                Style = Resources["simpleButton"] as Style,
                Content = image,
                Margin = new Thickness(0, 0, 10, 10),
                Width = 26,
                Height = 26,
                Background = System.Windows.Media.Brushes.Transparent,
                BorderBrush = System.Windows.Media.Brushes.Transparent
            };

            // RemoveFile_Click reads the full path from this Tag to find the matching list entry.
            button.Tag = fileName;
            button.Click += RemoveFile_Click;

            Grid.SetColumn(label, 0);
            Grid.SetColumn(button, 1);
                
            gridElement.Children.Add(label);
            gridElement.Children.Add(button);
                
            spFiles.Children.Add(gridElement);
        }
        
        private FileModel CreateFileModel(string fileName)
        {
            return new FileModel
            {
                Path = fileName,
                Extension = new ExtensionHelper().GetExtension(fileName)
            };
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // The hide task is not awaited, so this handler returns before the dialog is gone.
            _window.HideMetroDialogAsync(this);
        }

        private void RemoveFile_Click(object sender, RoutedEventArgs e)
        {
            var removedFilePath = ((Button) sender).Tag.ToString();
            
            // The button's parent is the row Grid built in DrawFileNameButton, so the whole row
            // goes away.
            var parent = (Grid) ((Button) sender).Parent;
            spFiles.Children.Remove(parent);
            
            // When two entries share a path, the last one is removed no matter which of their rows
            // was clicked.
            _files.Remove(_files.Last(elem => elem.Path == removedFilePath));
        }

        private void SetProgressRingVisibility(bool enabled)
        {
            // Auto height lets row 0 size itself to its content so it shows, and a height of zero
            // collapses it.
            if (enabled)
            {
                grMain.RowDefinitions[0].Height = new GridLength(0, GridUnitType.Auto);
            }
            else
            {
                grMain.RowDefinitions[0].Height = new GridLength(0);
            }
        }
    }
}
