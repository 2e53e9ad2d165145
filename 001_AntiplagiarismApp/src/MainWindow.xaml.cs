/*
 * A WPF MahApps window that checks texts for passages found on the web, with one tab per text.
 * Opening files reads each one and parks its text in _contents until its tab is first selected.
 * Reading also starts an MD5 task under the tab's id, which report and certificate generation
 * await later. A check runs as one task from RunThread: it splits the text into sentences,
 * searches each through the chosen internet search, highlights matches in red and records a
 * percentage. FilesTabItem holds a view model per tab whose Status decides what the result area
 * and the export, report and certificate actions allow. UI work from the worker goes through
 * Dispatcher, and stopping a check goes through _tokenSource and _antiplagiarismThread.
 */
using AntiplagiarismApp.Abstracts;
using AntiplagiarismApp.Abstracts.Queries;
using AntiplagiarismApp.Certificate;
using AntiplagiarismApp.Constants;
using AntiplagiarismApp.Cultures;
using AntiplagiarismApp.Dialogs;
using AntiplagiarismApp.Helpers;
using AntiplagiarismApp.Models;
using AntiplagiarismApp.Queries;
using AntiplagiarismApp.Report;
using AntiplagiarismApp.UserSettings;
using AntiplagiarismApp.Utils;
using AntiplagiarismApp.ViewModels;
using AntiplagiarismApp.Views.AntiplagiarismBookmark;
using AntiplagiarismApp.Views.Dialogs;
using BusinessLayer;
using BusinessLayer.Abstracts;
using BusinessLayers.Abstracts;
using BusinessLayers.Antiplagiarism;
using BusinessLayers.Collections;
using BusinessLayers.Configs;
using BusinessLayers.Enums;
using BusinessLayers.Helpers;
using BusinessLayers.Logic;
using BusinessLayers.Models;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using MoreLinq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace AntiplagiarismApp
{
    public partial class MainWindow : MetroWindow
    {
        #region Fields
        /// <summary>
        /// Static, so every window shares it; one slot makes the text placement in
        /// tcBookmarks_SelectionChanged run for one selection at a time.
        /// </summary>
        private static readonly SemaphoreSlim SemaphoreSlim = new SemaphoreSlim(1, 1);
        /// <summary>
        /// Text of the result last painted yellow in the grid; the next click paints its ranges
        /// back to red before painting the new one.
        /// </summary>
        private string _selectedSentence;
        /// <summary>
        /// Replaced by RunSelectedBookmark for every check and cancelled by Cancel, by removing the
        /// checked tab, or by starting another check while one is running.
        /// </summary>
        private CancellationTokenSource _tokenSource;
        /// <summary>
        /// Id of the checked tab and its task; a Running status decides whether run, cancel and tab
        /// removal must cancel and await it first.
        /// </summary>
        private TaskModel _checkingDocumentTask;
        /// <summary>
        /// Sentence pieces shorter than this are dropped; it is also passed to
        /// Helper.GetAllWordRanges.
        /// </summary>
        private int _minLengthSentence = 40;
        /// <summary>
        /// Pieces of at least this length are cut at spaces with SplitSentence, using this as the
        /// limit.
        /// </summary>
        private int _maxLengthSentence = 80;
        /// <summary>
        /// MD5 task of each tab's loaded text, keyed by tab id; removed when the text is cleared or
        /// the tab removed.
        /// </summary>
        private ConcurrentDictionary<string, Task<string>> _signiatureTasks = new ConcurrentDictionary<string, Task<string>>();
        /// <summary>
        /// Control of the selected tab, which export, reports, clearing and the result area act on;
        /// _checkedBookmarkControl is the one a check writes to, and the two can differ while the
        /// user switches tabs.
        /// </summary>
        private AntiplagiarismBookmarkControl _currentBookmarkControl;
        private AntiplagiarismBookmarkControl _checkedBookmarkControl;
        /// <summary>
        /// One entry per text tab, starting with the designer tab tiBookmark0; the add tab is never
        /// in it.
        /// </summary>
        private List<BookmarkModel> _allBookmarks;
        /// <summary>
        /// Enabled when a check task starts and disabled by CancelAntiplagiarismThread; the batch
        /// loop stops when it finds it disabled.
        /// </summary>
        private AntiplagiarismThread _antiplagiarismThread;
        private string _selectedFilePath;
        private List<ContentModel> _contents;
        /// <summary>
        /// Disabled while files are being loaded so SetTextOnCurrentBookmark leaves the progress
        /// ring shown until loading ends.
        /// </summary>
        private AntiplagiarismThread _blockingOffProgressBarThread;
        /// <summary>
        /// Disabled when a tab selection starts and enabled once its parked text is in the editor;
        /// the batch check waits on it after switching tabs.
        /// </summary>
        private AntiplagiarismThread _changeBookmarkThread;
        /// <summary>
        /// Only ever incremented, so header names of new bookmarks never repeat within a session.
        /// </summary>
        private int _bookmarkCounter;
        /// <summary>
        /// Results tab last chosen in any bookmark control; it is reapplied to every control so
        /// they all show the same tab.
        /// </summary>
        private int _selectedIndexTcResults;
        private readonly OpenDialogHelper _openDialogHelper;
        private readonly IBookmarksUiHelper _bookmarksUiHelper;
        private readonly IIdGeneratorBookmarkModelHelper _idGeneratorBookmarkModelHelper;
        private readonly IFileTabItemQuery _fileTabItemQuery;
        #endregion

        #region Properties
        /// <summary>
        /// One entry per text tab, matched to its tab by Id; every bookmark control listens to its
        /// changes, and FireChange makes them refresh.
        /// </summary>
        public ObservableRangeCollection<FileTabItemViewModel> FilesTabItem { get; set; }

        /// <summary>
        /// Passed to every Search call; a stored 0 is replaced by 2 in InitData.
        /// </summary>
        public byte SpeedExecutionValue { get; set; }
        #endregion

        /// <summary>
        /// The site address with the pricing anchor appended.
        /// </summary>
        public static readonly string BuyNowWebpageUrl = Cultures.Resources.AntiplagiarismWebPageUrl + "/#pricing";

        /// <summary>
        /// LoadCulture runs before InitializeComponent, so the controls are built after the saved
        /// culture is applied. The id helper must exist before InitData, which calls GetPath.
        /// FileTabItemQuery is created after InitData because InitData creates FilesTabItem.
        /// </summary>
        public MainWindow()
        {
            LoadCulture();
            InitializeComponent();

            InitializeWindowTitle();

            SpeedExecutionValue = new UserSettingsProvider().GetSpeedExecution();

            LoadValuesInControls();

            _idGeneratorBookmarkModelHelper = new IdGeneratorBookmarkModelHelper();
            _openDialogHelper = new OpenDialogHelper(this);
            _bookmarksUiHelper = new BookmarksUiHelper();
            InitData();
            _fileTabItemQuery = new FileTabItemQuery(FilesTabItem);
        }

        private void InitData()
        {
            // Ids have the form "header?counter", the same shape AddNewBookmarkUi builds for new
            // tabs.
            tiBookmark0.Tag = Cultures.Resources.Text1 + "?1";

            // 0 is taken as no stored speed.
            if (SpeedExecutionValue == 0)
            {
                SpeedExecutionValue = 2;
            }

            _contents = new List<ContentModel>();

            // The first bookmark pairs the tab from the designer with its control.
            _allBookmarks = new List<BookmarkModel>
            {
                new BookmarkModel
                {
                    TabItem = tiBookmark0,
                    AntiplagiarismBookmarkControl = NewBookmark0
                },
            };

            _currentBookmarkControl = NewBookmark0;
            _antiplagiarismThread = new AntiplagiarismThread();
            _blockingOffProgressBarThread = new AntiplagiarismThread();
            _changeBookmarkThread = new AntiplagiarismThread();

            FilesTabItem = new ObservableRangeCollection<FileTabItemViewModel>();
            // The first tab's FilesTabItem entry must exist before CreateEventForBookmark raises
            // FireChange.
            var id = _allBookmarks[0].TabItem.Tag.ToString();
            FilesTabItem.Add(new FileTabItemViewModel
            {
                Id = id,
                Path = _idGeneratorBookmarkModelHelper.GetPath(id)
            });

            CreateEventForBookmark(_currentBookmarkControl);
            // Shown after "Document:" in the result label when a check starts.
            _selectedFilePath = Cultures.Resources.Text1;
            _checkingDocumentTask = new TaskModel();
        }

        /// <summary>
        /// Wires a bookmark control's grid clicks, results-tab changes and tab-change requests to
        /// this window, and subscribes it to FilesTabItem. The += calls would add a handler again
        /// for a control passed twice, so each control is passed once, when its tab is made.
        /// FireChange lets the new control fill its list at once.
        /// </summary>
        private void CreateEventForBookmark(AntiplagiarismBookmarkControl bookmarkControl)
        {
            bookmarkControl.DgResultsMouseLeftButtonUpCallback = dgResults_MouseLeftButtonUp;

            bookmarkControl.DgResultsMouseDoubleClickCallback = dgResults_MouseDoubleClick;

            bookmarkControl.ChangedTcResultsTab = (index) => _selectedIndexTcResults = index;

            bookmarkControl.ChangedBookmarkCallback += ChangedBookmarkCallbackUi;

            FilesTabItem.CollectionChanged += bookmarkControl.filesTabItem_Changed;

            FilesTabItem.FireChange();
        }

        private void ChangedBookmarkCallbackUi(string id)
        {
            // Single throws when no tab, or more than one, has this id.
            var tabItem = _allBookmarks.Single(elem => elem.TabItem.Tag.ToString() == id).TabItem;
            _currentBookmarkControl = (AntiplagiarismBookmarkControl)tabItem.Content;
            _selectedFilePath = _idGeneratorBookmarkModelHelper.GetPath(id);
            tcBookmarks.SelectedItem = tabItem;
            // Index 1 selects the second results tab in every bookmark control.
            SetSelectedDocumentInTabItemUi(1, _fileTabItemQuery.GetIdByAntiplagiarismTabControl(_currentBookmarkControl));
        }

        /// <summary>
        /// Queued with BeginInvoke, so it may be called from any thread and runs after the
        /// dispatcher work already queued. Every bookmark control is set to the same file and
        /// results tab.
        /// </summary>
        private void SetSelectedDocumentInTabItemUi(int tabIndex, string parentId)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                foreach (var bookmark in _allBookmarks)
                {
                    var antiplagiarismBookmarkControl = (AntiplagiarismBookmarkControl)bookmark.TabItem.Content;
                    antiplagiarismBookmarkControl.SelectFileOnItemTab(parentId);
                    antiplagiarismBookmarkControl.SelectTabInTabControlResults(tabIndex);
                }

            }));
        }

        private void LoadValuesInControls()
        {
            // Any language other than Polish selects the English search.
            var selectedValue = string.Empty;
            // A stored language wins; when none is stored the operating system culture's
            // two-letter code is used. The comparison ignores case, so "pl" matches PL.
            var selectedLanguage = new UserSettingsProvider().GetSelectedLanguage();

            if (string.IsNullOrWhiteSpace(selectedLanguage))
            {
                selectedLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            }

            if (string.Equals(selectedLanguage, Culture.PL.ToString(), StringComparison.CurrentCultureIgnoreCase))
            {
                selectedValue = Cultures.Resources.GooglePl;
            }
            else
            {
                selectedValue = Cultures.Resources.GoogleEn;
            }

            // SingleOrDefault throws if two items show the same text. With no match the combo
            // keeps its current selection.
            var selectInternetSearch = cbSelectedInternetSearch.Items.OfType<ComboBoxItem>()
                .SingleOrDefault(x => x.Content.ToString().Equals(selectedValue));

            if (selectInternetSearch != null)
            {
                cbSelectedInternetSearch.SelectedIndex =
                    cbSelectedInternetSearch.Items.IndexOf(selectInternetSearch);
            }
        }

        /// <summary>
        /// With no stored language the culture is left as it is.
        /// </summary>
        private void LoadCulture()
        {
            var culture = new UserSettingsProvider().GetSelectedLanguage();
            if (!string.IsNullOrWhiteSpace(culture))
            {
                CultureResources.ChangeCulture(culture.TryGetCultureInfo());
            }
        }

        private void InitializeWindowTitle()
        {
            Title = BuildConfig.IsFullVersionFlavor() ? Cultures.Resources.FullVersionFlavorTitle : Cultures.Resources.DemoVersionFlavorTitle;
        }

        /// <summary>
        /// Exports the results of the selected tab, and only once that tab is Checked with a final
        /// result.
        /// </summary>
        private async void Export_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckIfDocumentIsChecked())
            {
                ShowPleaseCheckDocumentFirstDialog();
                return;
            }

            var dlg = new SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = $"{ Cultures.Resources.CsvExtensionTitle} (*.csv)|*.csv"
            };

            var result = dlg.ShowDialog();

            if (result == true)
            {
                var sb = new StringBuilder();
                // Writes a header "Text;Link", then one "text"; link row per result, with the text
                // quoted (its quotes doubled) and a space after the separator.
                sb.AppendLine($"Text;Link");
                foreach (var item in _currentBookmarkControl.Results)
                {
                    // For example, text He said "no" with link L becomes the row "He said ""no""";
                    // L.
                    var newLine = $"\"{item.Text.Replace("\"", "\"\"")}\"; {item.Link}";
                    sb.AppendLine(newLine);
                }

                // A failed write is logged and reported, and the success message is skipped.
                try
                {
                    File.WriteAllText(dlg.FileName, sb.ToString());
                }
                catch (Exception exception)
                {
                    Logger.Error("Failed to export Antiplagiarism result as CSV", exception);

                    await this.ShowMessageAsync(Cultures.Resources.ResultExportCsvTitle,
                        Cultures.Resources.ResultExportCsvMessageError);
                    return;
                }

                await this.ShowMessageAsync(Cultures.Resources.ResultExportCsvTitle,
                    Cultures.Resources.ResultExportCsvMessageSuccess);
            }
        }

        /// <summary>
        /// The certificate dialog opens only when the selected tab is checked.
        /// </summary>
        private void MenuItem_GenerateCertificate_Click(object sender, RoutedEventArgs args)
        {
            StartCertificateGenerationFlow();
        }

        private void MenuItem_GenerateReport_Click(object sender, RoutedEventArgs args)
        {
            StartReportGenerationFlow();
        }

        private async void MenuItem_CheckingCertificate_Click(object sender, RoutedEventArgs args)
        {
            var dialog = new Dialogs.CheckingCertificateDialog(this);
            await this.ShowMetroDialogAsync(dialog, new MetroDialogSettings());
        }

        /// <summary>
        /// An empty selection does nothing.
        /// </summary>
        private async void MenuItemOpenFile_Click(object sender, RoutedEventArgs e)
        {
            var files = await _openDialogHelper.GetFiles();

            if (files.Count > 0)
            {
                await LoadTextFromFilesAndSetBookmarks(files.ToList());
            }
        }

        private async void MenuItemOpenFiles_Click(object sender, RoutedEventArgs e)
        {
            // The callback starts loading on a pool thread and does not await it, so the dialog
            // closes at once. The load method does its UI work through Dispatcher for this reason.
            var dialog = new SelectFilesFormDialog(this,
                async files =>
                {
                    var _ = Task.Run(() => LoadTextFromFilesAndSetBookmarks(files));
                });

            await this.ShowMetroDialogAsync(dialog, new MetroDialogSettings());
        }

        /// <summary>
        /// If the selected tab's editor is empty, the first file goes into that tab, which is
        /// renamed and takes a new id. Each other file gets a new tab. For example, with three
        /// files and an empty current tab, file 0 fills it, files 1 and 2 get new tabs, and the
        /// counter grows by 3. Then FilesTabItem gains entries for tabs it lacks, and selection is
        /// reapplied. UI work goes through Dispatcher.Invoke so this can run on the UI thread or a
        /// pool thread.
        /// </summary>
        private async Task LoadTextFromFilesAndSetBookmarks(IList<FileModel> files)
        {
            var isEmptyTextInCurrentBookmark = false;
            // While disabled, selecting a tab does not hide the ring, so it stays up until loading
            // ends.
            _blockingOffProgressBarThread.Disabled();

            Dispatcher.Invoke(() =>
            {
                isEmptyTextInCurrentBookmark = string.IsNullOrWhiteSpace(Helper.GetText(_currentBookmarkControl.FdParserText));
            });

            Dispatcher.Invoke(() =>
            {
                SetProgressRingVisibilityAndDisabledActionButtons(true);
            });

            if (isEmptyTextInCurrentBookmark)
            {
                // The counter rises even for a reused tab, though the id comes from GenerateId on
                // the file path.
                _bookmarkCounter++;
                var newId = GetTabItemBookamarkId(files[0], _bookmarkCounter);

                Dispatcher.Invoke(() =>
                {
                    // The old id is read before SetHeaderNameInBookmarkUi replaces the tag.
                    var id = ((TabItem)_currentBookmarkControl.Parent).Tag.ToString();
                    SetHeaderNameInBookmarkUi(Path.GetFileName(files[0].Path), id, newId);
                });

                await LoadTextFromFile(files[0], newId);
            }

            // Starting at 1 skips the file already placed in the reused tab.
            for (var index = isEmptyTextInCurrentBookmark ? 1 : 0; index < files.Count; index++)
            {
                var file = files[index];
                _bookmarkCounter++;

                var id = GetTabItemBookamarkId(file, _bookmarkCounter);

                var fileName = Path.GetFileName(file.Path);
                CreateNewBookmarkUi(fileName, id, _bookmarkCounter);
                await LoadTextFromFile(file, id);
            }

            // Ids already listed; any tab whose tag is not among them gets an entry, such as a
            // renamed tab whose old entry SetHeaderNameInBookmarkUi removed.
            var filesTabItemIds = FilesTabItem.Select(elem => elem.Id);

            string parentId = null;
            Dispatcher.Invoke(() =>
            {
                FilesTabItem.AddRange(_allBookmarks.Select(elem => elem.TabItem)
                    .Where(elem => filesTabItemIds.All(id => id != elem.Tag.ToString())).Select(elem => new FileTabItemViewModel()
                    {
                        Id = elem.Tag.ToString(),
                        Path = _idGeneratorBookmarkModelHelper.GetPath(elem.Tag.ToString())
                    }));

                parentId = _fileTabItemQuery.GetIdByAntiplagiarismTabControl(_currentBookmarkControl);
            });

            SetSelectedDocumentInTabItemUi(_selectedIndexTcResults, parentId);

            // The ring may be hidden by tab selection again, and buttons come back.
            _blockingOffProgressBarThread.Enabled();
            Dispatcher.Invoke(() => { SetProgressRingVisibilityAndDisabledActionButtons(false); });
        }

        /// <summary>
        /// Reads the tag of the TabItem hosting the selected control, so it runs on the UI thread.
        /// </summary>
        private string GetCurrentBookmarkIdUi() => ((TabItem)_currentBookmarkControl.Parent).Tag.ToString();

        /// <summary>
        /// The id comes from the file path alone, through GenerateId.
        /// </summary>
        private string GetTabItemBookamarkId(FileModel file, int counter)
        {
            return _idGeneratorBookmarkModelHelper.GenerateId(file.Path);
        }

        private async Task LoadTextFromFile(FileModel file, string id)
        {
            string text = null;
            try
            {
                // The reader is picked for the file by ExtensionHelper; LoadingFileThread awaits
                // nothing, so the read runs on the calling thread.
                text = await LoadingFileThread(file.Path, fileHelper: new ExtensionHelper().GetFileHelper(file));
            }
            catch (Exception exception)
            {
                // A file that cannot be read leaves its tab empty, and loading goes on.
                Logger.Error("Failed to load text from file", exception);
                return;
            }

            // Text is parked in _contents under the bookmark id and moves into the editor the
            // first time that tab is selected.
            // Added on the UI thread, which reads and removes the parked texts.
            Dispatcher.Invoke(() => _contents.Add(new ContentModel { Source = id, Text = text }));
            // Each loaded text's MD5 is kept under its bookmark id.
            CreateSigniatureTask(text, id);
        }

        /// <summary>
        /// The last item of tcBookmarks is the add tab. The new tab takes its slot, and the add tab
        /// is appended again so it stays last. For example, [Text1, +] becomes [Text1, New, +]. The
        /// bookmark goes into _allBookmarks before its events are wired, and selection is then
        /// reapplied to all controls.
        /// </summary>
        private void CreateNewBookmarkUi(string fileName, string id, int counter)
        {
            Dispatcher.Invoke(() =>
            {
                // With no "simpleButton" resource, or one that is not a Style, the style passed is
                // null.
                var style = this.Resources["simpleButton"] as Style;

                var bookmarkData = _bookmarksUiHelper.CreateNewBookmark(fileName, id, RemoveTab_Click, counter, style, dpBookmark_MouseLeftButtonDown);

                var placementNewBookmarkTabItem = tcBookmarks.Items.Count - 1;
                object addBookmarkTabItem = tcBookmarks.Items[placementNewBookmarkTabItem];

                tcBookmarks.Items[placementNewBookmarkTabItem] = bookmarkData.TabItem;
                tcBookmarks.Items.Add(addBookmarkTabItem);
                
                _allBookmarks.Add(bookmarkData);

                CreateEventForBookmark(bookmarkData.AntiplagiarismBookmarkControl);

                SetSelectedDocumentInTabItemUi(_selectedIndexTcResults, _fileTabItemQuery.GetIdByAntiplagiarismTabControl(_currentBookmarkControl));
            });
        }

        /// <summary>
        /// Renames the selected tab for a loaded file. The FilesTabItem entry for the old tag is
        /// removed, the tab takes newId, and the header panel keeps the old id in its Tag. The
        /// header panel must be a DockPanel whose first child is a Label. The entry for newId is
        /// added later by LoadTextFromFilesAndSetBookmarks.
        /// </summary>
        private void SetHeaderNameInBookmarkUi(string headerName, string id, string newId)
        {
            Dispatcher.Invoke(() =>
            {
                var tabItem = _currentBookmarkControl.Parent as TabItem;

                FilesTabItem.Remove(elem => elem.Id == tabItem.Tag.ToString());

                tabItem.Tag = newId;
                var panel = (DockPanel)tabItem.Header;

                panel.Tag = id;
                // A header click is handled by dpBookmark_MouseLeftButtonDown, which reads the
                // tab's tag and not the panel's.
                panel.PreviewMouseLeftButtonUp += dpBookmark_MouseLeftButtonDown;
                (panel.Children[0] as Label).Content = headerName;

                FilesTabItem.FireChange();
            });
        }

        private void CreateSigniatureTask(string text, string id)
        {
            // The hash is computed off the UI thread. Report and certificate generation await the
            // task of the current bookmark.
            _signiatureTasks[id] = Task.Factory.StartNew(() =>
            {
                // A later load under the same id replaces the task, so reports use the newest
                // text's hash.
                return new Hash().CalculateMD5Hash(text);
            });
        }

        /// <summary>
        /// The task is already complete when returned, because nothing here awaits.
        /// </summary>
        private async Task<string> LoadingFileThread(string path, IFileHelper fileHelper)
        {
            return fileHelper.GetTextFromFile(path);
        }

        /// <summary>
        /// With several tabs the user picks which to check. ids stays null when the dialog closes
        /// without its callback, and nothing runs. A demo build refuses more than three documents.
        /// A running check is cancelled before the chosen documents are set to Waiting and checked
        /// in turn. With one tab it is checked directly as a foreground check, which ends with a
        /// message and the report dialog.
        /// </summary>
        private async void AntyplagiatRun_Click(object sender, RoutedEventArgs e)
        {
            List<string> ids = null;

            if (_allBookmarks.Count > 1)
            {
                var dialog = new SelectTextsToCheckFormDialog(this, _allBookmarks.Select(elem => elem.TabItem.Tag.ToString()),
                    bookmarkIds => ids = bookmarkIds.ToList());

                await this.ShowMetroDialogAsync(dialog, new MetroDialogSettings());
                await dialog.WaitUntilUnloadedAsync();

                if (ids == null)
                {
                    return;
                }

                if (ShouldShowTooManyDocumentsToCheckDialog(ids.Count))
                {
                    ShowTooManyDocumentsToCheckDialog();
                    return;
                }

                // ProgressBarsVisibility true keeps the progress rows shown while any earlier
                // check is cancelled.
                await CancelAntiplagiarismThread(new VisibilityPropertyModel() { ProgressBarsVisibility = true });
                ChangeStatusForFileTabItemAllByIds(ids, Cultures.Resources.Waiting);
                await RunAntiplagiarismByBookmarkIds(ids);
            }
            else
            {
                await CancelAntiplagiarismThread(new VisibilityPropertyModel() { ProgressBarsVisibility = true });
                var id = _allBookmarks[0].TabItem.Tag.ToString();
                // Set before the run, because RunThread finds the tab's FilesTabItem entry through
                // this control.
                _checkedBookmarkControl = _allBookmarks[0].AntiplagiarismBookmarkControl;
                var fileTabItem = FilesTabItem.Single(elem => elem.Id == id);
                ChangeStatusForFileTabItemAllByIds(new[] { id }, Cultures.Resources.Waiting);
                fileTabItem.Status = Cultures.Resources.Check;
                RunSelectedBookmark(id, false);
                fileTabItem.Status = Cultures.Resources.Checked;
            }
        }

        /// <summary>
        /// Clears each score so an older percentage is not shown next to the new status. Single
        /// throws for an id missing from FilesTabItem. FireChange is raised once, after all
        /// updates.
        /// </summary>
        private void ChangeStatusForFileTabItemAllByIds(IEnumerable<string> ids, string status)
        {
            foreach (var id in ids)
            {
                var fileTabItem = FilesTabItem.Single(elem => elem.Id == id);
                fileTabItem.Status = status;
                fileTabItem.PlagiarismPercentValue = null;
            }

            FilesTabItem.FireChange();
        }

        /// <summary>
        /// Documents run in tab order, not selection order: with tabs A, B, C and chosen [C, A], A
        /// goes first. Before each document after the first, the user is asked whether to go on. A
        /// cancel, seen through a disabled _antiplagiarismThread, ends the loop without the final
        /// message.
        /// </summary>
        private async Task RunAntiplagiarismByBookmarkIds(List<string> bookmarkIds)
        {
            var ids = _allBookmarks.Where(elem => bookmarkIds.Contains(elem.TabItem.Tag.ToString())).Select(elem => elem.TabItem.Tag.ToString()).ToArray();
            int countOfCheckedDocuments = 0;

            for (var index = 0; index < ids.Count(); index++)
            {
                countOfCheckedDocuments++;
                var id = ids[index];

                // A tab removed during earlier awaits is skipped.
                if (_allBookmarks.Any(elem => elem.TabItem.Tag.ToString() == id))
                {
                    var bookmark = _allBookmarks.Single(elem => elem.TabItem.Tag.ToString() == id);

                    if (index > 0 && !await CheckNextText())
                    {
                        return;
                    }

                    // Compares tag references; the same tab gives the same object.
                    var equalsBookmarks = ((TabItem)_currentBookmarkControl.Parent).Tag == bookmark.TabItem.Tag;

                    // Selecting the tab moves its parked text into the editor through
                    // tcBookmarks_SelectionChanged, which is waited for below before the text is
                    // read.
                    tcBookmarks.SelectedItem = bookmark.TabItem;

                    if (!equalsBookmarks)
                    {
                        SetProgressRingVisibility(true);
                        await _changeBookmarkThread.WaitUntilEnabledThread();
                    }

                    SetSelectedDocumentInTabItemUi(_selectedIndexTcResults, _fileTabItemQuery.GetIdByAntiplagiarismTabControl(_currentBookmarkControl));

                    _currentBookmarkControl = bookmark.AntiplagiarismBookmarkControl;
                    _checkedBookmarkControl = bookmark.AntiplagiarismBookmarkControl;

                    // An empty text is recorded as Checked at 0% with no search.
                    if (string.IsNullOrWhiteSpace(Helper.GetText(bookmark.AntiplagiarismBookmarkControl.FdParserText)))
                    {
                        SetProgressRingVisibility(false);
                        var fileTabItem = _fileTabItemQuery.GetByAntiplagiarismTabControl(_checkedBookmarkControl);
                        fileTabItem.PlagiarismPercentValue = 0;
                        ChangeStatusForFileTabItem(fileTabItem, Cultures.Resources.Checked);
                        continue;
                    }

                    // isBackground true skips the per-document message and report dialog.
                    await RunSelectedBookmark(id, true);

                    if (!_antiplagiarismThread.IsEnabled())
                    {
                        return;
                    }

                    // countOfCheckedDocuments counts every id visited, including empty texts.
                    if (countOfCheckedDocuments == bookmarkIds.Count)
                    {
                        break;
                    }
                }
            }

            await this.ShowMessageAsync(Cultures.Resources.ExecutionAntiPlagiarismTitle, Cultures.Resources.CheckedAllTextsDialogMessage);
        }

        /// <summary>
        /// The dialog's callback marks a refusal; closing it any other way lets the batch go on.
        /// </summary>
        private async Task<bool> CheckNextText()
        {
            bool result = true;
            var dialog = new CheckedTextInfoFormDialog(this, () =>
            {
                result = false;
            });

            await this.ShowMetroDialogAsync(dialog, new MetroDialogSettings());
            await dialog.WaitUntilUnloadedAsync();
            return result;
        }

        /// <summary>
        /// Does nothing for an empty editor. If a check is running, its document is marked
        /// Cancelled and the method awaits its end, so checks never overlap. The search comes from
        /// the combo text: Polish or English, and any other text gives null. A new token source is
        /// made for every check.
        /// </summary>
        private async Task RunSelectedBookmark(string id, bool isBackground)
        {
            if (string.IsNullOrWhiteSpace(Helper.GetText(_currentBookmarkControl.FdParserText)))
            {
                return;
            }

            if (_checkingDocumentTask.Task != null &&
                _checkingDocumentTask.Task.Status == TaskStatus.Running)
            {
                var fileTabItem = _fileTabItemQuery.GetByAntiplagiarismTabControl(_checkedBookmarkControl);
                Dispatcher.Invoke(() =>
                {
                    ChangeStatusForFileTabItem(fileTabItem, Cultures.Resources.Cancelled);
                });

                _tokenSource.Cancel();
                await _checkingDocumentTask.Task;
            }

            SetProgressRingVisibility(false);
            SetProgressBarsVisibility(true);
            SetDisabledActionButtons(true);
            IInternetSearch internetSearch;

            _selectedSentence = null;

            if (cbSelectedInternetSearch.Text == Cultures.Resources.GooglePl)
            {
                internetSearch = new GoogleInternetSearch(Culture.PL);
            }
            else if (cbSelectedInternetSearch.Text == Cultures.Resources.GoogleEn)
            {
                internetSearch = new GoogleInternetSearch(Culture.EN);
            }
            else
            {
                internetSearch = null;
            }

            _tokenSource = new CancellationTokenSource();

            await RunThread(id, internetSearch, isBackground);
        }

        /// <summary>
        /// ClearAllProperties on every stored range of the selected control removes the red and
        /// yellow highlighting.
        /// </summary>
        private void ClearWordRanges()
        {
            if (_currentBookmarkControl.WordRanges != null)
            {
                _currentBookmarkControl.WordRanges.ForEach(elem =>
                {
                    elem.Value.ForEach(range => range.ClearAllProperties());
                });
            }
        }

        /// <summary>
        /// Without a FilesTabItem entry for the checked control the check does not start. The work
        /// runs on a task, and all control access goes through Dispatcher.
        /// </summary>
        private async Task RunThread(string id, IInternetSearch internetSearch, bool isBackground)
        {
            var ct = _tokenSource.Token;
            var fileTabItem = _fileTabItemQuery.GetByAntiplagiarismTabControl(_checkedBookmarkControl);

            if (fileTabItem == null)
            {
                Logger.Error("File tab item is null - stopping running thread");
                return;
            }

            _checkingDocumentTask.Id = id;
            // Because the token is passed here, a cancel before the task starts means the body
            // never runs.
            _checkingDocumentTask.Task = Task.Factory.StartNew(() =>
            {
                _antiplagiarismThread.Enabled();
                string searchText = null;

                // A synchronous Invoke, because the word ranges and the text must be ready before
                // splitting starts.
                Dispatcher.Invoke(() =>
                {
                    lSelectedFileNameForAntyplagiateResult.Content = $"{Cultures.Resources.Document}: {_selectedFilePath}";
                    ChangeStatusForFileTabItem(fileTabItem, Cultures.Resources.Check);
                    SetResultInProgressBar();
                    ClearAntiplagiarismResult();
                    ClearWordRanges();
                    _checkedBookmarkControl.Results = new List<SentenceResultViewModel>();
                    // Keyed by sentence text; the keys are looked up with the raw sentence when a
                    // match is highlighted.
                    _checkedBookmarkControl.WordRanges = Helper.GetAllWordRanges(_checkedBookmarkControl.FdParserText, _minLengthSentence, _maxLengthSentence);
                    searchText = Helper.GetText(_checkedBookmarkControl.FdParserText);
                });

                IList<string> sentences = new List<string>();
                var splittedSentences = new List<string>();

                // Lines split only on CRLF, then on '.'. Blank pieces and pieces under the minimum
                // length are dropped. A 100-character line with no period stays one piece, while
                // "Short." is dropped.
                foreach (var line in searchText.Split(new[] { "\r\n" }, StringSplitOptions.None))
                {
                    splittedSentences.AddRange(line.Split('.')
                        .Where(elem => !string.IsNullOrWhiteSpace(elem) && elem.Length >= _minLengthSentence)
                        .Select(elem => elem.Replace("\r\n", " ").Replace("\n", "").Replace("\r", ""))
                        .ToList());
                }

                // In a demo build, more than 100 pieces ends the check without results. The worker
                // blocks until the dialog closes.
                if (ShouldShowTooLongTextDialog(splittedSentences.Count))
                {
                    ShowTooLongTextDialogAndWaitTillClosed();
                    return;
                }

                foreach (var splittedSentence in splittedSentences)
                {
                    var sentence = splittedSentence;

                    // A piece of 80 or more is cut at spaces; parts under 40 after trimming are
                    // dropped. Shorter pieces are trimmed and kept even if trimming brings them
                    // under 40.
                    if (sentence.Length >= _maxLengthSentence)
                    {
                        sentence.SplitSentence(' ', _maxLengthSentence).ForEach(elem =>
                        {
                            var part = sentence.Substring(elem.Start, elem.Length).Trim();
                            if (part.Length >= _minLengthSentence)
                            {
                                sentences.Add(part);
                            }
                        });
                    }
                    else
                    {
                        sentence = sentence.Trim();
                        sentences.Add(sentence);
                    }
                }

                var plagiatSentenceCount = 0;
                // Above 10000 sentences, highlighting waits for one pass at the end instead of one
                // per match.
                var isBigText = sentences.Count > 10000;
                var sentenceId = 1;

                for (var i = 0; i < sentences.Count; i++)
                {
                    if (ct.IsCancellationRequested)
                    {
                        return;
                    }

                    var sentence = sentences[i];
                    // The searched form drops line breaks, turns every whitespace into a space and
                    // collapses runs: "a\t\tb" becomes "a b". The raw sentence is still used for
                    // the result and the WordRanges key.
                    var sentenceParse = sentences[i].Replace("\n", "").Replace("\r", "").Trim();
                    sentenceParse = Regex.Replace(sentenceParse, "\\s", " ");

                    while (sentenceParse.Contains("  "))
                    {
                        sentenceParse = sentenceParse.Replace("  ", " ");
                    }

                    // Blocks until the search succeeds or the check is cancelled.
                    TryCallInternetSearch(internetSearch, sentenceParse);

                    // A cancel while the search was retried ends the check here too.
                    if (ct.IsCancellationRequested)
                    {
                        return;
                    }

                    var parserModel = new AntyplagiateParserModel(internetSearch);
                    // Html holds the page of the Search just made.
                    var nodes = parserModel.GetNodesFromTextAboveLinkInSearcher(internetSearch.Html);

                    if (parserModel.TextContainsInSearcher(nodes, sentenceParse))
                    {
                        plagiatSentenceCount++;
                        var matchedLinksForSentence = parserModel.GetMatchedLinksForSentence(nodes, sentenceParse);

                        Dispatcher.Invoke(() =>
                        {
                            // Invoke is synchronous, so sentenceId numbers the matches 1, 2, 3 in
                            // order.
                            _checkedBookmarkControl.Results.Add(new SentenceResultViewModel
                            {
                                Id = sentenceId++,
                                Link = internetSearch.Url,
                                Text = sentence,
                                MatchedLinksForText = matchedLinksForSentence
                            });

                            if (!isBigText && _checkedBookmarkControl.WordRanges.ContainsKey(sentence))
                            {
                                _checkedBookmarkControl.WordRanges[sentence].ForEach(elem =>
                                {
                                    elem.ApplyPropertyValue(TextElement.BackgroundProperty, Brushes.Red);
                                });
                            }
                        });
                    }

                    var index = i;
                    // Queued without waiting, so the display may lag the worker. Reassigning
                    // ItemsSource and refreshing shows results added since.
                    Dispatcher.BeginInvoke((Action)(() =>
                    {
                        // The loop index, copied for this queued update, is used before the current
                        // sentence is done: 3 of 8 shows 37.5%.
                        var progress = (double)(index * 100) / sentences.Count;
                        cpbAntyplagiateResult.Value = progress;
                        cpbAntyplagiateResult.Text = $"{Math.Round(progress, 2)}%";
                        sentencesProgressLabel.Content = string.Format(Cultures.Resources.CheckedSentencesProgress, index, sentences.Count);
                        _checkedBookmarkControl.DgResults.ItemsSource = _checkedBookmarkControl.Results;
                        _checkedBookmarkControl.DgResults.Items.Refresh();
                    }));
                }

                // Queued when the loop finishes; a cancel returns earlier and skips it. The check
                // task ends once this is queued, so callers awaiting it are not waiting for this
                // block.
                Dispatcher.BeginInvoke((Action)(async () =>
                {
                    if (isBigText)
                    {
                        foreach (var result in _checkedBookmarkControl.Results)
                        {
                            if (_checkedBookmarkControl.WordRanges.ContainsKey(result.Text))
                            {
                                _checkedBookmarkControl.WordRanges[result.Text].ForEach(elem =>
                                {
                                    elem.ApplyPropertyValue(TextElement.BackgroundProperty, Brushes.Red);
                                });
                            }
                        }
                    }

                    SetDisabledActionButtons(false);
                    // For example, 3 matches of 8 sentences give 37.5; no sentences give 0.
                    var plagiarismPercentValue = Math.Round(sentences.Count != 0 ? (double)(plagiatSentenceCount * 100) / sentences.Count : 0, 2);
                    _checkedBookmarkControl.PlagiarismPercentValue = plagiarismPercentValue;
                    _checkedBookmarkControl.DgResults.ItemsSource = _checkedBookmarkControl.Results;
                    _checkedBookmarkControl.DgResults.Items.Refresh();
                    _checkedBookmarkControl.CheckedSentences = sentences;
                    SetProgressBarsVisibility(false);
                    SetResultInProgressBar();

                    // Ranges whose first run is not the exact red brush are removed, so WordRanges
                    // keeps only matched sentences. These are the ones the grid click handler
                    // repaints.
                    var notMatchedWordRanges = _checkedBookmarkControl.WordRanges
                        .Where(elem => !(elem.Value.First().GetPropertyValue(TextElement.BackgroundProperty) == (object)Brushes.Red))
                        .ToList();

                    foreach (var wordRange in notMatchedWordRanges)
                    {
                        _checkedBookmarkControl.WordRanges.Remove(wordRange.Key);
                    }

                    FillAntiplagiarismResult(_checkedBookmarkControl);
                    // The tab's FilesTabItem entry gets the score and Checked status, which enable
                    // export and reports.
                    fileTabItem.PlagiarismPercentValue = plagiarismPercentValue;
                    ChangeStatusForFileTabItem(fileTabItem, Cultures.Resources.Checked);
                    SetResultInProgressBar();

                    if (isBackground)
                    {
                        return;
                    }

                    await this.ShowMessageAsync(Cultures.Resources.ExecutionAntiPlagiarismTitle,
                        string.Format(Cultures.Resources.ExecutionAntiPlagiarismMessage, plagiarismPercentValue));

                    // The report dialog opens only if the selected tab is this checked one, since
                    // StartReportGenerationFlow looks at the selected tab.
                    StartReportGenerationFlow();
                }));
            }, _tokenSource.Token);

            await _checkingDocumentTask.Task;
        }

        /// <summary>
        /// A null entry is logged and left alone; FireChange makes the bookmark controls refresh
        /// their lists.
        /// </summary>
        private void ChangeStatusForFileTabItem(FileTabItemViewModel fileTabItem, string status)
        {
            if (fileTabItem == null)
            {
                Logger.Error("Failed to change status for file tab item - provided item is null");
                return;
            }

            fileTabItem.Status = status;
            FilesTabItem.FireChange();
        }

        /// <summary>
        /// An empty string stands for a tab without a FilesTabItem entry.
        /// </summary>
        private string CurrentStatus()
        {
            var fileTabItem = _fileTabItemQuery.GetByAntiplagiarismTabControl(_currentBookmarkControl);

            if (fileTabItem == null)
            {
                return string.Empty;
            }

            return fileTabItem.Status;
        }

        /// <summary>
        /// Shows the selected tab's score, not the checked one's. A Checked tab with no score shows
        /// 0. The final result shows only with a score and a status other than Cancelled, Check or
        /// Waiting; Checked at 12.5 shows the bar at 12.5.
        /// </summary>
        private void SetResultInProgressBar()
        {
            if (_currentBookmarkControl == null)
            {
                return;
            }

            var plagiarismPercentValue = _currentBookmarkControl.PlagiarismPercentValue;

            if (!plagiarismPercentValue.HasValue && CheckIfDocumentIsChecked())
            {
                plagiarismPercentValue = 0;
            }

            lAntyplagiateResult.Content = string.Format(Cultures.Resources.PlagiarismScore, plagiarismPercentValue);

            var status = CurrentStatus();

            if (plagiarismPercentValue.HasValue &&
                status != Cultures.Resources.Cancelled &&
                status != Cultures.Resources.Check &&
                status != Cultures.Resources.Waiting)
            {
                VisibilityFinalResult(Visibility.Visible);
                mpbAntyplagiateResult.Value = plagiarismPercentValue.Value;
                return;
            }

            VisibilityFinalResult(Visibility.Hidden);
        }

        private void VisibilityFinalResult(Visibility visibility)
        {
            miAntyplagiateResult.Visibility = visibility;
            lAntyplagiateResult.Visibility = visibility;
            mpbAntyplagiateResult.Visibility = visibility;
        }

        /// <summary>
        /// Retries the same sentence until Search succeeds or the check is cancelled. On a
        /// WebException it shows a network error dialog and polls every 2 s until the user
        /// dismisses it, so the worker thread waits here. Exceptions other than WebException
        /// propagate out of the check.
        /// </summary>
        private void TryCallInternetSearch(IInternetSearch internetSearch, string sentenceParse)
        {
            var isSearched = false;

            while (!isSearched && !_tokenSource.IsCancellationRequested)
            {
                try
                {
                    internetSearch.Search(sentenceParse, SpeedExecutionValue);
                    isSearched = true;
                }
                catch (WebException exception)
                {
                    Logger.Error("Failed call TryCallInternetSearch", exception);

                    var isAffirmitiveConnectedNetwork = false;

                    // Invoke returns as soon as the async lambda reaches its await, so the flag
                    // set after the dialog closes is what releases the loop below.
                    Dispatcher.Invoke(async () =>
                    {
                        await this.ShowMessageAsync(Cultures.Resources.ErrorNetwork, Cultures.Resources.ErrorNetworkHint);
                        isAffirmitiveConnectedNetwork = true;
                    });

                    while (!isAffirmitiveConnectedNetwork)
                    {
                        Thread.Sleep(2000);
                    }
                }
            }
        }

        /// <summary>
        /// Characters are summed over the checked sentence parts, not the whole text: parts of 45
        /// and 60 give 105 characters and 2 sentences. Without checked sentences the result is left
        /// unchanged.
        /// </summary>
        private void FillAntiplagiarismResult(AntiplagiarismBookmarkControl antiplagiarismBookmark)
        {
            var checkedSentences = antiplagiarismBookmark.CheckedSentences;

            if (checkedSentences == null)
            {
                return;
            }

            var antiplagiarismFinalResult = antiplagiarismBookmark.AntiplagiarismFinalResult;
            antiplagiarismFinalResult.PlagiarismPercentage = antiplagiarismBookmark.PlagiarismPercentValue;
            antiplagiarismFinalResult.CharactersCount = 0;

            checkedSentences.ForEach(sentence =>
            {
                antiplagiarismFinalResult.CharactersCount += sentence.Length;
            });

            antiplagiarismFinalResult.SentencesCount = checkedSentences.Count;
        }

        /// <summary>
        /// Rows 3 and 4 of grMain hold the progress display; Auto height shows them and 0 hides
        /// them.
        /// </summary>
        private void SetProgressBarsVisibility(bool enabled)
        {
            if (enabled)
            {
                grMain.RowDefinitions[3].Height = new GridLength(0, GridUnitType.Auto);
                grMain.RowDefinitions[4].Height = new GridLength(0, GridUnitType.Auto);
                return;
            }

            grMain.RowDefinitions[3].Height = new GridLength(0);
            grMain.RowDefinitions[4].Height = new GridLength(0);
        }

        /// <summary>
        /// Row 2 holds the progress ring; its Auto height is also what CheckLoading reads.
        /// </summary>
        private void SetProgressRingVisibility(bool enabled)
        {
            if (enabled)
            {
                grMain.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Auto);
            }
            else
            {
                grMain.RowDefinitions[2].Height = new GridLength(0);
            }

            grMain.RowDefinitions[2].Dispatcher.Invoke(() => { }, DispatcherPriority.Send);
        }

        /// <summary>
        /// True while the ring row is shown; tab removal is refused then.
        /// </summary>
        private bool CheckLoading()
        {
            return grMain.RowDefinitions[2].Height.IsAuto;
        }

        private void SetProgressRingVisibilityAndDisabledActionButtons(bool enabled)
        {
            SetDisabledActionButtons(enabled);
            SetProgressRingVisibility(enabled);
        }

        /// <summary>
        /// Clears the selected control's list in place and resets the progress display.
        /// </summary>
        private void ClearAntiplagiarismResult()
        {
            _currentBookmarkControl.Results.Clear();
            _currentBookmarkControl.DgResults.ItemsSource = _currentBookmarkControl.Results;
            _currentBookmarkControl.DgResults.Items.Refresh();
            cpbAntyplagiateResult.Value = 0;
            cpbAntyplagiateResult.Text = "0%";
            sentencesProgressLabel.Content = Cultures.Resources.AntiplagiarismStartsToAnalyseText;
        }

        private async void ShowPleaseCheckDocumentFirstDialog()
        {
            await this.ShowMessageAsync(Cultures.Resources.CheckDocumentFirstDialogTitle,
                Cultures.Resources.CheckDocumentFirstDialogMessage);
        }

        /// <summary>
        /// The certificate dialog opens only when the selected tab is Checked with a final result.
        /// </summary>
        private void StartCertificateGenerationFlow()
        {
            bool isDocumentChecked = CheckIfDocumentIsChecked();

            if (isDocumentChecked)
            {
                ShowFillCertificateFormDialog();
            }
            else
            {
                ShowPleaseCheckDocumentFirstDialog();
            }
        }

        private async void ShowFillCertificateFormDialog()
        {
            var fillCertificateDialog = new FillCertificateFormDialog(this, GenerateCertificate);
            await this.ShowMetroDialogAsync(fillCertificateDialog, new MetroDialogSettings());
        }

        private async void GenerateCertificate(string title, string author)
        {
            var fileDialog = new Dialogs.File.SaveCertificateDialog();
            var certificatePath = fileDialog.Show();
            if (certificatePath != null)
            {
                // Wait until signiature hash is calculated; a text loaded from no file has none
                var signiature = _signiatureTasks.TryGetValue(GetCurrentBookmarkIdUi(), out var signiatureTask) ? await signiatureTask : string.Empty;

                // The certificate uses the selected tab's final result and opens the written
                // image.
                var generator = new CertificateGenerator();
                generator.Generate(title, author, signiature,
                    _currentBookmarkControl.AntiplagiarismFinalResult, certificatePath);

                ImageUtils.OpenImageInGallery(certificatePath);
            }
        }

        private async void ShowFillReportFormDialog()
        {
            var fillReportDialog = new FillReportFormDialog(this, GenerateReport);
            await this.ShowMetroDialogAsync(fillReportDialog, new MetroDialogSettings());
        }

        /// <summary>
        /// The report dialog opens only when the selected tab is Checked with a final result.
        /// </summary>
        private void StartReportGenerationFlow()
        {
            bool isDocumentChecked = CheckIfDocumentIsChecked();

            if (isDocumentChecked)
            {
                ShowFillReportFormDialog();
            }
            else
            {
                ShowPleaseCheckDocumentFirstDialog();
            }
        }

        private async void GenerateReport(string title, string author)
        {
            var fileDialog = new Dialogs.File.SaveReportDialog();
            var path = fileDialog.Show();

            if (path != null)
            {
                // Wait until signiature hash is calculated; a text loaded from no file has none
                var signiature = _signiatureTasks.TryGetValue(GetCurrentBookmarkIdUi(), out var signiatureTask) ? await signiatureTask : string.Empty;

                // The report also lists the selected tab's results, including any removal made in
                // the grid.
                var input = new ReportInput(title, author, signiature, _currentBookmarkControl.AntiplagiarismFinalResult, _currentBookmarkControl.Results);

                var generator = new ReportGenerator(this);
                generator.Generate(input, path);

                PdfUtils.OpenPdfDocument(path);
            }
        }

        /// <summary>
        /// Also drops the tab's hash task, so later reports get an empty signature. The tab's
        /// status is left as it is.
        /// </summary>
        private void ClearParserText_Click(object sender, RoutedEventArgs e)
        {
            Helper.SetText(_currentBookmarkControl.FdParserText, string.Empty);
            _signiatureTasks.TryRemove(GetCurrentBookmarkIdUi(), out _);
            ClearAntiplagiarismResult();
        }

        /// <summary>
        /// The previously selected sentence goes back to red and the clicked one turns yellow, but
        /// only for sentences still in WordRanges. A click in display column 3 copies the link, and
        /// one in column 4 removes the result from the grid. Without a current column the index is
        /// -1 and neither runs.
        /// </summary>
        private void dgResults_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is DataGrid)
            {
                var dataGrid = (DataGrid)sender;
                var sentenceResult = (SentenceResultViewModel)dataGrid.CurrentItem;

                if (!string.IsNullOrWhiteSpace(_selectedSentence) && _currentBookmarkControl.WordRanges != null &&
                    _currentBookmarkControl.WordRanges.ContainsKey(_selectedSentence))
                {
                    _currentBookmarkControl.WordRanges[_selectedSentence].ForEach(elem =>
                    {
                        elem.ApplyPropertyValue(TextElement.BackgroundProperty, Brushes.Red);
                    });
                }

                if (_currentBookmarkControl.WordRanges != null && sentenceResult != null &&
                    _currentBookmarkControl.WordRanges.ContainsKey(sentenceResult.Text))
                {
                    _currentBookmarkControl.WordRanges[sentenceResult.Text].ForEach(elem =>
                    {
                        elem.ApplyPropertyValue(TextElement.BackgroundProperty, Brushes.Yellow);
                    });

                    _selectedSentence = sentenceResult.Text;
                }
                
                var columnIndex = dataGrid.CurrentColumn != null ? dataGrid.CurrentColumn.DisplayIndex : -1;

                switch (columnIndex)
                {
                    case 3:
                        {
                            Clipboard.SetText(sentenceResult.Link);
                            break;
                        }
                    case 4:
                        {
                            _currentBookmarkControl.Results.Remove(sentenceResult);
                            _currentBookmarkControl.DgResults.Items.Refresh();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// A double click in display column 2 opens the result link through the shell.
        /// </summary>
        private void dgResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (sender is DataGrid)
            {
                var dataGrid = (DataGrid)sender;
                var sentenceResult = (SentenceResultViewModel)dataGrid.CurrentItem;
                var columnIndex = dataGrid.CurrentColumn != null ? dataGrid.CurrentColumn.DisplayIndex : -1;

                if (columnIndex == 2)
                    Process.Start(sentenceResult.Link);
            }
        }

        private void wbParserText_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private async void SpeedExecutionSettings_Click(object sender, RoutedEventArgs e)
        {
            // The dialog's callback stores the new speed on this window, and later searches use
            // it.
            var speedExecutionDialog = new SpeedExecutionSettings(this, v => SpeedExecutionValue = v);
            await this.ShowMetroDialogAsync(speedExecutionDialog, new MetroDialogSettings());
        }

        private async void MenuItem_Version_Click(object sender, RoutedEventArgs e)
        {
            // The product version of the running assembly's file.
            var version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
            await this.ShowMessageAsync(Cultures.Resources.AboutAntiplagiarismProgram, $"{Cultures.Resources.Version}: {version}");
        }

        private async void MenuItem_ChangeLanguage_Click(object sender, RoutedEventArgs e)
        {
            var changeLanguageFormDialog = new ChangeLanguageFormDialog(this);
            await this.ShowMetroDialogAsync(changeLanguageFormDialog, new MetroDialogSettings());
        }

        private void MenuItem_VisitUs_Click(object sender, RoutedEventArgs e)
        {
            BrowserHelper.OpenWebPage(Cultures.Resources.AntiplagiarismWebPageUrl);
        }

        /// <summary>
        /// Demo builds allow up to 100 sentence pieces; 101 is refused.
        /// </summary>
        private bool ShouldShowTooLongTextDialog(int sentencesCount)
        {
            return BuildConfig.IsDemoVersionFlavor() && sentencesCount > 100;
        }

        /// <summary>
        /// Demo builds allow up to three documents in one run.
        /// </summary>
        private bool ShouldShowTooManyDocumentsToCheckDialog(int countOfTextsToCheck)
        {
            return BuildConfig.IsDemoVersionFlavor() && countOfTextsToCheck > 3;
        }

        /// <summary>
        /// Blocks the check task until the dialog closes. Invoke returns at the lambda's first
        /// await, so WaitOne is what holds the worker. On the UI thread the wait would block the
        /// dialog it waits for.
        /// </summary>
        private void ShowTooLongTextDialogAndWaitTillClosed()
        {
            var semaphore = new Semaphore(0, 1);
            Dispatcher.Invoke(async () =>
            {
                SetProgressBarsVisibility(false);
                await ShowTooLongTextDialog();
                semaphore.Release();
            });

            semaphore.WaitOne();
        }

        private async Task ShowTooLongTextDialog()
        {
            await ShowBuyNowDialog(Cultures.Resources.DemoVersionFlavorTooLongTextDialogTitle, Cultures.Resources.DemoVersionFlavorTooLongTextDialogMessage);
        }

        private async Task ShowTooManyDocumentsToCheckDialog()
        {
            await ShowBuyNowDialog(Cultures.Resources.TooManyDocumentsToCheckDialogTitle, Cultures.Resources.TooManyDocumentesToCheckDialogMessage);
        }

        /// <summary>
        /// The affirmative button opens the pricing page.
        /// </summary>
        private async Task ShowBuyNowDialog(string title, string message)
        {
            var settings = CreateBuyNowMetroDialogSettings();

            var result = await this.ShowMessageAsync(title, message, MessageDialogStyle.AffirmativeAndNegative, settings);

            if (result == MessageDialogResult.Affirmative)
            {
                BrowserHelper.OpenWebPage(BuyNowWebpageUrl);
            }
        }

        private MetroDialogSettings CreateBuyNowMetroDialogSettings()
        {
            return new MetroDialogSettings()
            {
                AffirmativeButtonText = Cultures.Resources.BuyNow,
                NegativeButtonText = Cultures.Resources.Close,
                DefaultButtonFocus = MessageDialogResult.Affirmative
            };
        }

        /// <summary>
        /// The launch counter is raised after this in MetroWindow_Loaded, so this reads the state
        /// from before the current launch.
        /// </summary>
        private void ShowBuyFullVersionDialogIfNecessary()
        {
            if (BuildConfig.IsDemoVersionFlavor() && !new UserSettingsProvider().IsFirstAppLaunch())
            {
                ShowBuyFullVersionDialog();
            }
        }

        private async void ShowBuyFullVersionDialog()
        {
            var settings = new MetroDialogSettings();
            settings.AffirmativeButtonText = Cultures.Resources.BuyNow;
            settings.NegativeButtonText = Cultures.Resources.Close;
            settings.DefaultButtonFocus = MessageDialogResult.Affirmative;

            var result = await this.ShowMessageAsync(Cultures.Resources.BuyFullVersionDialogTitle, Cultures.Resources.BuyFullVersionDialogMessage, MessageDialogStyle.AffirmativeAndNegative, settings);

            if (result == MessageDialogResult.Affirmative)
            {
                BrowserHelper.OpenWebPage(BuyNowWebpageUrl);
            }
        }

        /// <summary>
        /// Covers both the menu buttons and the dock buttons for the same actions.
        /// </summary>
        private void SetDisabledActionButtons(bool disabled)
        {
            var enabled = !disabled;
            btnMenuItemOpenFile.IsEnabled = enabled;
            btnMenuItemOpenFiles.IsEnabled = enabled;
            btnMenuItemClearParserText.IsEnabled = enabled;
            btnMenuItemExport.IsEnabled = enabled;
            btnMenuItemGenerateCertificate.IsEnabled = enabled;
            btnMenuItemGenerateReport.IsEnabled = enabled;

            btnDockMenuItemOpen.IsEnabled = enabled;
            btnDockMenuItemOpenFiles.IsEnabled = enabled;
            btnDockMenuItemExport.IsEnabled = enabled;
            btnDockMenuItemGenerateCertificate.IsEnabled = enabled;
            btnDockMenuItemGenerateReport.IsEnabled = enabled;
        }

        private async void AntyplagiatCancel_Click(object sender, RoutedEventArgs e)
        {
            // Runs off the UI thread, so waiting for the check task does not block the window; UI
            // changes inside go through Dispatcher.
            await Task.Factory.StartNew(async () =>
            {
                await CancelAntiplagiarismThread(new VisibilityPropertyModel { ProgressBarsVisibility = false });
            });
        }

        /// <summary>
        /// Does nothing if no check was ever started. The flag is disabled before the token is
        /// cancelled, so a batch stops after the current document. Afterwards, pending and running
        /// entries become Cancelled and the selected tab's results are cleared.
        /// </summary>
        private async Task CancelAntiplagiarismThread(VisibilityPropertyModel visibilityProperty)
        {
            if (_checkedBookmarkControl == null)
            {
                return;
            }

            await Dispatcher.BeginInvoke((Action)(() =>
            {
                SetDisabledActionButtons(true);
                SetProgressBarsVisibility(visibilityProperty.ProgressBarsVisibility);
                SetProgressRingVisibilityAndDisabledActionButtons(true);
            }));

            if (_checkingDocumentTask.Task != null && _checkingDocumentTask.Task.Status == TaskStatus.Running)
            {
                _antiplagiarismThread.Disabled();
                _tokenSource.Cancel();
                await _checkingDocumentTask.Task;
            }

            await Dispatcher.BeginInvoke((Action)(() =>
            {
                CancellAllPendingAndInProgressTabItems();
                ClearAntiplagiarismResult();
                ClearWordRanges();
                SetDisabledActionButtons(false);
                SetProgressRingVisibilityAndDisabledActionButtons(false);
                SetResultInProgressBar();
            }));
        }

        /// <summary>
        /// Only full builds ask, and only until a key has been accepted.
        /// </summary>
        private void ShowEnterLicenseKeyDialogIfNecessary()
        {
            if (ShouldShowEnterLicenseKeyDialog())
            {
                new License.EnterLicenseKeyDialog(this).Show();
            }
        }

        private bool ShouldShowEnterLicenseKeyDialog()
        {
            var userSettingsProvider = new UserSettingsProvider();
            if (!BuildConfig.IsFullVersionFlavor())
            {
                return false;
            }
            var hasAcceptedLicenseKey = userSettingsProvider.HasAcceptedLicenseKey();
            return !hasAcceptedLicenseKey;
        }

        /// <summary>
        /// The license and buy prompts run before the launch counter is raised.
        /// </summary>
        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            ShowEnterLicenseKeyDialogIfNecessary();

            ShowBuyFullVersionDialogIfNecessary();

            new UserSettingsProvider().IncrementAppLaunchCounter();
        }

        private void MenuItemNewBookmark_Click(object sender, RoutedEventArgs e)
        {
            AddNewBookmarkUi();
        }

        /// <summary>
        /// Builds an id like "&lt;NewBookmark&gt;_4?4" for counter 4. The FilesTabItem entry is
        /// added before the tab so the tab's list already contains it. Tabs for loaded files take
        /// GenerateId ids instead.
        /// </summary>
        private void AddNewBookmarkUi()
        {
            _bookmarkCounter++;
            var headerName = $"{Cultures.Resources.NewBookmark}_{_bookmarkCounter}";

            var id = $"{headerName}?{_bookmarkCounter}";

            FilesTabItem.Add(new FileTabItemViewModel() { Id = id, Path = headerName });
            CreateNewBookmarkUi(headerName, id, _bookmarkCounter);
        }

        private void AddTab_Click(object sender, RoutedEventArgs e)
        {
            AddNewBookmarkUi();
            SelectLastBookmark();
        }

        /// <summary>
        /// Count - 2 because the last item is the add tab.
        /// </summary>
        private void SelectLastBookmark()
        {
            tcBookmarks.SelectedIndex = tcBookmarks.Items.Count - 2;
        }

        /// <summary>
        /// The last remaining bookmark cannot be removed, and nothing is removed while loading. A
        /// tab being checked or already checked needs confirmation. If this tab's check is running,
        /// it is cancelled and awaited before removal. Handled stops the click from reaching the
        /// tab header.
        /// </summary>
        private async void RemoveTab_Click(object sender, RoutedEventArgs e)
        {
            if (_allBookmarks.Count() == 1 || CheckLoading())
            {
                return;
            }

            var id = (sender as Button).Parent.TryFindParent<TabItem>().Tag?.ToString();

            var canRemoveTabWithoutConfirmation = CanRemoveTabWithoutConfirmation(id);

            if (!canRemoveTabWithoutConfirmation)
            {
                var result = await ShowRemoveTabConfirmationDialog();
                if (result == MessageDialogResult.Negative)
                    return;
            }

            if (_checkingDocumentTask.Id == id &&
                _checkingDocumentTask.Task != null &&
                _checkingDocumentTask.Task.Status == TaskStatus.Running)
            {
                _tokenSource.Cancel();
                await _checkingDocumentTask.Task;
            }

            RemoveTabUi(id, _allBookmarks);

            SetSelectedDocumentInTabItemUi(_selectedIndexTcResults, _fileTabItemQuery.GetIdByAntiplagiarismTabControl(_currentBookmarkControl));

            e.Handled = true;
        }

        private async Task<MessageDialogResult> ShowRemoveTabConfirmationDialog()
        {
            var settings = new MetroDialogSettings
            {
                AffirmativeButtonText = Cultures.Resources.Yes,
                NegativeButtonText = Cultures.Resources.No,
                DefaultButtonFocus = MessageDialogResult.Affirmative
            };

            return await this.ShowMessageAsync(Cultures.Resources.RemoveTabConfirmationDialogTitle, Cultures.Resources.RemoveTabConfirmationDialogMessage, MessageDialogStyle.AffirmativeAndNegative, settings);
        }

        /// <summary>
        /// Single throws for an id missing from FilesTabItem.
        /// </summary>
        private bool CanRemoveTabWithoutConfirmation(string id)
        {
            var fileTabItem = FilesTabItem.Single(elem => elem.Id == id);
            return fileTabItem.Status == null ||
                  (!fileTabItem.Status.Equals(Cultures.Resources.Check) && !fileTabItem.Status.Equals(Cultures.Resources.Checked));
        }

        private FileTabItemViewModel GetCurrentFileTabItem()
        {
            var id = GetCurrentBookmarkIdUi();

            return FilesTabItem?.SingleOrDefault(elem => elem.Id == id);
        }

        /// <summary>
        /// Needs both a Checked status and a final result on the selected control.
        /// </summary>
        private bool CheckIfDocumentIsChecked()
        {
            var fileTabItemViewModel = GetCurrentFileTabItem();

            return fileTabItemViewModel != null &&
                   fileTabItemViewModel.Status != null &&
                   fileTabItemViewModel.Status.Equals(Cultures.Resources.Checked) &&
                   _currentBookmarkControl.AntiplagiarismFinalResult != null;
        }

        /// <summary>
        /// If the removed tab is selected, selection falls back to the first bookmark. The removed
        /// control stops listening to FilesTabItem, and the tab's hash task and list entry are
        /// dropped.
        /// </summary>
        private void RemoveTabUi(string id, List<BookmarkModel> allBookmarks)
        {
            var tabItem = allBookmarks.Select(elem => elem.TabItem).SingleOrDefault(elem => elem.Tag.ToString() == id);

            if (tabItem == null)
            {
                Logger.Warning("Unable to find tab item for given ID - tab will not be removed correctly");
                return;
            }

            if (GetCurrentBookmarkIdUi() == tabItem.Tag.ToString())
            {
                _currentBookmarkControl = allBookmarks[0].AntiplagiarismBookmarkControl;
                tcBookmarks.SelectedIndex = 0;
            }

            tcBookmarks.Items.Remove(tabItem);
            FilesTabItem.CollectionChanged -= ((AntiplagiarismBookmarkControl)tabItem.Content).filesTabItem_Changed;
            _signiatureTasks.TryRemove(id, out _);

            allBookmarks.RemoveAll(elem => elem.AntiplagiarismBookmarkControl == (AntiplagiarismBookmarkControl)tabItem.Content);

            if (id != null && FilesTabItem.Any(elem => elem.Id == id))
                FilesTabItem.Remove(FilesTabItem.Single(elem => elem.Id == id));

            FilesTabItem.FireChange();
        }

        /// <summary>
        /// Choosing the add tab creates a bookmark, then reselects the tab of
        /// _currentBookmarkControl, so the add tab does not stay selected. Otherwise the chosen
        /// control becomes current, and its parked text is moved into the editor under the shared
        /// semaphore.
        /// </summary>
        private async void tcBookmarks_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if ((sender as TabControl)?.SelectedItem == null) return;

            // Stays disabled until the text is placed, which holds the batch check waiting on it.
            _changeBookmarkThread.Disabled();

            var currentTabControl = sender as TabControl;
            AntiplagiarismBookmarkControl item = null;
            var isTabItem = currentTabControl != null && currentTabControl.SelectedItem is TabItem;

            if (isTabItem && ((TabItem)currentTabControl.SelectedItem).Tag.ToString() == "AddBookmark")
            {
                AddNewBookmarkUi();
                SelectLastBookmark();

                if (_currentBookmarkControl == null)
                {
                    return;
                }

                var currentTabItem = (TabItem)_currentBookmarkControl.Parent;

                var tabItemToSelect =
                    tcBookmarks.Items.Cast<TabItem>().Single(elem => elem.Tag == currentTabItem.Tag);

                tcBookmarks.SelectedItem = tabItemToSelect;

                return;
            }

            if (isTabItem)
            {
                item = (AntiplagiarismBookmarkControl)((TabItem)currentTabControl.SelectedItem).Content;
            }
            else if (currentTabControl?.SelectedItem is AntiplagiarismBookmarkControl)
            {
                item = (AntiplagiarismBookmarkControl)currentTabControl.SelectedItem;
            }

            _currentBookmarkControl = item;
            SetResultInProgressBar();

            // _currentBookmarkControl is already set before waiting, so the result area updates at
            // once.
            await SemaphoreSlim.WaitAsync();
            try
            {
                if (!isTabItem)
                {
                    return;
                }

                var id = ((TabItem)currentTabControl.SelectedItem).Tag.ToString();

                _selectedFilePath = _idGeneratorBookmarkModelHelper.GetPath(id);

                await SetTextOnCurrentBookmark(id, _contents, _currentBookmarkControl);
                _changeBookmarkThread.Enabled();
            }
            finally
            {
                SemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// Parked text is placed once and removed, so later selections keep whatever the editor
        /// holds. The ring shows during the configured delay and is hidden afterwards only when no
        /// file load is running.
        /// </summary>
        private async Task SetTextOnCurrentBookmark(string id, List<ContentModel> contents, AntiplagiarismBookmarkControl currentBookmarkControl)
        {
            if (contents.Any(elem => elem.Source == id))
            {
                var text = contents.First(elem => elem.Source == id).Text;

                SetProgressRingVisibility(true);
                await Task.Delay(AntiplagiarismParametersConfig.DelayMillisecondUiThread);
                Helper.SetText(currentBookmarkControl.FdParserText, text);

                if (_blockingOffProgressBarThread.IsEnabled())
                {
                    SetProgressRingVisibility(false);
                }

                contents.RemoveAll(elem => elem.Source == id);
            }
        }

        private async Task StartProgressRingTask()
        {
            await Task.Run(() =>
            {
                // Queued from a pool thread, so it runs on the dispatcher after current work.
                Dispatcher.BeginInvoke((Action)(() =>
                {
                    SetProgressRingVisibilityAndDisabledActionButtons(true);
                }));
            });
        }

        /// <summary>
        /// A header click selects this tab's file in every control's list. A tab without a tag is
        /// ignored.
        /// </summary>
        private void dpBookmark_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var tabItem = (TabItem)((DockPanel)sender).Parent;

            if (tabItem.Tag == null)
            {
                return;
            }

            string id = tabItem.Tag.ToString();

            _selectedFilePath = _idGeneratorBookmarkModelHelper.GetPath(id);

            _allBookmarks.ForEach(elem => ((AntiplagiarismBookmarkControl)elem.TabItem.Content).SelectFileOnItemTab(id));

            SetSelectedDocumentInTabItemUi(_selectedIndexTcResults, id);
        }

        private void CancellAllPendingAndInProgressTabItems()
        {
            foreach (var fileTabItem in FilesTabItem)
            {
                // With && binding tighter than ||, the null test guards only the Check comparison;
                // the Waiting comparison takes a null status as its argument.
                if (fileTabItem.Status != null && CheckingStatus.Check.Equals(fileTabItem.Status) ||
                    CheckingStatus.Waiting.Equals(fileTabItem.Status))
                {
                    ChangeStatusForFileTabItem(fileTabItem, Cultures.Resources.Cancelled);
                }
            }
        }
    }
}
