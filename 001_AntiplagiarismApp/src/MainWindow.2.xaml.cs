/*
 * Runs a sentence-by-sentence plagiarism check in the main window. Text is loaded into the editor
 * from TXT, PDF or DOCX and hashed with MD5 in the background, then cut into sentences that are
 * each sent to an IInternetSearch, whose result page decides whether the sentence counts as
 * copied. One background task does the check and reaches controls only through the Dispatcher: it
 * paints flagged sentences red through the ranges in wordRanges, fills the results grid and
 * finally stores an AntiplagiarismResult. That stored result and the MD5 signature feed the
 * certificate flow. Runs share tokenSource and runTask with the cancel path, and the demo and full
 * builds differ in title, a sentence limit and the dialogs shown at load.
 */
using BusinessLayer;
using BusinessLayer.Abstracts;
using BusinessLayers.Abstracts;
using System;
using System.IO;
using System.Net;
using System.Windows;
using Microsoft.Win32;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BusinessLayers.Enums;
using System.Globalization;
using AntiplagiarismApp.Cultures;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System.Windows.Media;
using System.Collections.Generic;
using System.Linq;
using AntiplagiarismApp.UserSettings;
using AntiplagiarismApp.Dialogs;
using System.Windows.Input;
using System.Threading;
using BusinessLayers.Logic;
using System.Diagnostics;
using System.Reflection;
using AntiplagiarismApp.Certificate;
using System.Windows.Controls;
using MoreLinq;

namespace AntiplagiarismApp
{
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Passed to every Search call in TryCallInternetSearch and read anew each time, so a
        /// change from the speed dialog applies to the remaining sentences of a running check.
        /// </summary>
        public byte SpeedExecutionValue { get; set; }
        /// <summary>
        /// Pieces shorter than this are not searched; the same bound goes to GetAllWordRanges so
        /// editor ranges and searched sentences are cut alike.
        /// </summary>
        private int minLengthSentence = 40;
        /// <summary>
        /// Pieces of this length or more are cut by SplitSentence before searching.
        /// </summary>
        private int maxLengthSentence = 80;
        /// <summary>
        /// Maps sentence text to the editor ranges it covers; a sentence is painted only when its
        /// text equals a key exactly. After a finished run only keys painted red remain.
        /// </summary>
        private IDictionary<string, IList<System.Windows.Documents.TextRange>> wordRanges;
        /// <summary>
        /// The same instance is bound to dgResults; ClearAntiplagiarismResult empties it in place,
        /// while RunThread swaps in a new list and rebinds it on its next progress update.
        /// </summary>
        private IList<ViewModels.AntiplagiarismResultViewModel> results = new List<ViewModels.AntiplagiarismResultViewModel>();
        /// <summary>
        /// Sentence painted yellow by the last grid click, so the next click can repaint it red;
        /// reset to null when a run starts.
        /// </summary>
        private string selectedSentence;
        /// <summary>
        /// Set only when a run completes and cleared with the results; the certificate flow
        /// proceeds only while it is non-null.
        /// </summary>
        private AntiplagiarismResult antiplagiarismFinalResult;
        /// <summary>
        /// Created fresh for each run; both cancel paths cancel it and then await runTask.
        /// </summary>
        private CancellationTokenSource tokenSource;
        private Task runTask;
        /// <summary>
        /// MD5 of the last text loaded from a file, written by signiatureTask; GenerateCertificate
        /// awaits that task before reading it.
        /// </summary>
        private string signiature;
        private Task signiatureTask;

        /// <summary>
        /// LoadCulture runs before InitializeComponent, so the controls and LoadValuesInControls
        /// read resource strings after the saved culture is applied. A speed of 0 from settings
        /// becomes 2 only after the controls are filled; nothing in between reads it.
        /// </summary>
        public MainWindow()
        {
            LoadCulture();
            InitializeComponent();
            InitializeWindowTitle();
            SpeedExecutionValue = new UserSettingsProvider().GetSpeedExecution();
            LoadValuesInControls();

            if (SpeedExecutionValue == 0)
            {
                SpeedExecutionValue = 2;
            }
        }

        /// <summary>
        /// Picks the search entry from the saved language, falling back to the current culture's
        /// two-letter code when no language is saved.
        /// </summary>
        private void LoadValuesInControls()
        {
            string selectedLanguage = new UserSettingsProvider().GetSelectedLanguage();
            string selectedValue = string.Empty;
            if (string.IsNullOrWhiteSpace(selectedLanguage))
            {
                selectedLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            }

            // The saved or system two-letter language picks the matching search entry; other
            // languages select the English search.
            if (string.Equals(selectedLanguage, "pl", StringComparison.CurrentCultureIgnoreCase))
            {
                selectedValue = AntiplagiarismApp.Cultures.Resources.GooglePl;
            }
            else
            {
                selectedValue = AntiplagiarismApp.Cultures.Resources.GoogleEn;
            }

            // Items are matched by displayed content against the localized resource text;
            // SingleOrDefault throws if two items share that text, and when none matches the
            // selection stays as the XAML set it.
            var item = cbSelectedInternetSearch.Items.OfType<System.Windows.Controls.ComboBoxItem>().SingleOrDefault(x => x.Content.ToString() == selectedValue);
            if (item != null)
            {
                cbSelectedInternetSearch.SelectedIndex = cbSelectedInternetSearch.Items.IndexOf(item);
            }
        }

        /// <summary>
        /// A blank saved language leaves the current culture untouched.
        /// </summary>
        private void LoadCulture()
        {
            var cultureLanguage = new CultureResources();
            string selectedLanguage = new UserSettingsProvider().GetSelectedLanguage();
            if (!string.IsNullOrWhiteSpace(selectedLanguage))
            {
                CultureResources.ChangeCulture(selectedLanguage.TryGetCultureInfo());
            }
        }

        /// <summary>
        /// The title depends only on the build flavor reported by BuildConfig.
        /// </summary>
        private void InitializeWindowTitle()
        {
            Title = BuildConfig.IsFullVersionFlavor()
                ? AntiplagiarismApp.Cultures.Resources.FullVersionFlavorTitle
                : AntiplagiarismApp.Cultures.Resources.DemoVersionFlavorTitle;
        }

        /// <summary>
        /// Metoda służy do eksportu wyników sprawdzenia plagiatów z danych uzyskanych ze struktury obiektu *results* do formatu csv.
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private async void Export_Click(object sender, RoutedEventArgs e)
        {
            // Writes a header and one row per entry of results in its current order, so rows
            // removed through the grid's delete column are not exported. A cancelled dialog writes
            // nothing.
            var saveDialog = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = $"{AntiplagiarismApp.Cultures.Resources.CsvExtensionTitle} (*.csv)|*.csv"
            };

            var result = saveDialog.ShowDialog();
            if (result == true)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Text;Link");
                string newLine;
                // Each row is the quoted text, a semicolon and a space, then the link; e.g. the
                // text She said "no"; then left with link L becomes "She said ""no""; then left";
                // L.
                foreach (var resultValue in results)
                {
                    // The text is quoted, its quotes doubled, so a semicolon in a sentence stays in
                    // its column.
                    newLine = $"\"{resultValue.Text.Replace("\"", "\"\"")}\"; {resultValue.Link}";
                    sb.AppendLine(newLine);
                }

                // A write failure is logged and reported, and the return keeps the success message
                // from following it.
                try
                {
                    File.WriteAllText(saveDialog.FileName, sb.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Error("Failed to export Antiplagiarism result as CSV", ex);
                    await this.ShowMessageAsync(AntiplagiarismApp.Cultures.Resources.ResultExportCsvTitle, AntiplagiarismApp.Cultures.Resources.ResultExportCsvMessageError);
                    return;
                }

                await this.ShowMessageAsync(AntiplagiarismApp.Cultures.Resources.ResultExportCsvTitle, AntiplagiarismApp.Cultures.Resources.ResultExportCsvMessageSuccess);
            }
        }

        /// <summary>
        /// Metoda służąca do wyświetlenia dialogu do wygenerowania certyfikatu
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private void MenuItem_GenerateCertificate_Click(object sender, RoutedEventArgs args)
        {
            // Does nothing unless a finished run left a result.
            StartCertificateGenerationFlow();
        }

        /// <summary>
        /// Metoda służąca do sprawdzenia poprawnosci certyfikatu
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private async void MenuItem_CheckingCertificate_Click(object sender, RoutedEventArgs args)
        {
            var dialog = new CheckingCertificateDialog(this);
            await this.ShowMetroDialogAsync(dialog, new MetroDialogSettings());
        }

        /// <summary>
        /// Zdarzenie służące do wyświetlenia dialogu do otwarcia pliku
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private async void MenuItemOpen_Click(object sender, RoutedEventArgs e)
        {
            await GetTextFromFileDialog();
        }

        /// <summary>
        /// Zdarzenie służące do wyświetlenia dialogu do otwarcia pliku
        /// </summary>
        private async Task GetTextFromFileDialog()
        {
            string path;
            string extension;
            string text = null;
            // Only .txt, .pdf and .docx are offered; the extension is compared exactly, and a text
            // file first asks for an encoding.
            var saveDialog = new OpenFileDialog
            {
                DefaultExt = ".txt",
                Filter = $"{AntiplagiarismApp.Cultures.Resources.TextExtensionTitle}|*.txt|Pdf|*.pdf|Docx|*.docx",
            };
            var result = saveDialog.ShowDialog();

            if (result == true)
            {
                path = saveDialog.FileName;
                extension = Path.GetExtension(path);
                if (extension.Equals(".txt"))
                {
                    // Reading and hashing happen in the callback that the encoding dialog invokes
                    // with the chosen encoding, so text is set only once the user picks one.
                    var encodingForm = new EncodingFormDialog(
                        this,
                        encoding =>
                            {
                                text = LoadingTxtThread(encoding, path);
                                CreateSigniatureTask(text);
                            });

                    await this.ShowMetroDialogAsync(encodingForm, new MetroDialogSettings());
                }
                else if (extension.Equals(".pdf"))
                {
                    // Extraction runs on a pool thread; the await returns here with text filled
                    // in, and only then is the hash started from it.
                    await Task.Factory.StartNew(() => { text = LoadingFileThread(path, new PdfHelper()); });
                    CreateSigniatureTask(text);
                }
                else if (extension.Equals(".docx"))
                {
                    await Task.Factory.StartNew(() => { text = LoadingFileThread(path, new DocxHelper()); });
                    CreateSigniatureTask(text);
                }
            }
        }

        /// <summary>
        /// Replaces signiatureTask with an MD5 of the given text computed on a pool thread, so
        /// GenerateCertificate waits for the hash of the latest loaded file.
        /// </summary>
        private void CreateSigniatureTask(string text)
        {
            signiatureTask = Task.Factory.StartNew(() =>
            {
                signiature = new Hash().CalculateMD5Hash(text);
            });
        }

        /// <summary>
        /// UI changes are queued with BeginInvoke instead of made directly, so the method can run
        /// off the UI thread. The queued clear runs before SetText, so results of an earlier run do
        /// not remain beside the new text.
        /// </summary>
        private string LoadingTxtThread(Encoding encoding, string path)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SetProgressRingVisibility(true);
            }));

            // File.ReadAllText lets a byte order mark in the file decide the encoding over the one
            // passed.
            string text = File.ReadAllText(path, encoding);

            Dispatcher.BeginInvoke(new Action(() =>
            {
                SetProgressRingVisibility(false);
                ClearAntiplagiarismResult();
                fdParserText.SetText(text);
            }));

            return text;
        }

        /// <summary>
        /// Same flow as LoadingTxtThread with extraction left to the given IFileHelper; it runs on
        /// a pool thread, so every control access goes through the Dispatcher.
        /// </summary>
        private string LoadingFileThread(string path, IFileHelper fileHelper)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SetProgressRingVisibility(true);
            }));

            string text = fileHelper.GetTextFromFile(path);
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SetProgressRingVisibility(false);
                ClearAntiplagiarismResult();
                fdParserText.SetText(text);
            }));

            return text;
        }

        /// <summary>
        /// Zdarzenie służące do uruchomienia funkcji do porównania liter w celu sprawdzenia plagiatów
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private async void AntyplagiatRun_Click(object sender, RoutedEventArgs e)
        {
            // A blank editor starts nothing and leaves the buttons as they are.
            if (string.IsNullOrWhiteSpace(fdParserText.GetText()))
            {
                return;
            }

            // A check still running is cancelled and awaited, so it has ended before a new token
            // source and task replace the shared fields.
            if (runTask != null && runTask.Status == TaskStatus.Running)
            {
                tokenSource.Cancel();
                await runTask;
            }

            SetProgressBarsVisibility(true);
            SetDisabledActionButtons(true);

            IInternetSearch internetSearch = null;
            selectedSentence = null;

            // LoadValuesInControls always selects one search entry.
            if (cbSelectedInternetSearch.Text == AntiplagiarismApp.Cultures.Resources.GooglePl)
            {
                internetSearch = new GoogleInternetSearch(Culture.Poland);
            }
            else if (cbSelectedInternetSearch.Text == AntiplagiarismApp.Cultures.Resources.GoogleEn)
            {
                internetSearch = new GoogleInternetSearch(Culture.EnglishUS);
            }

            // A new source per run, because a cancelled source stays cancelled; RunThread takes
            // its token for the task and the loop checks.
            tokenSource = new CancellationTokenSource();
            RunThread(internetSearch);
        }

        /// <summary>
        /// Called from a pool thread by AntyplagiatCancel_Click, hence the queued UI updates. While
        /// the running check is cancelled and awaited, buttons stay disabled and the spinner shows;
        /// afterwards results, highlights and buttons are reset. With no run in progress it only
        /// does the reset.
        /// </summary>
        private async Task CancelAntyplagiatThread()
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                SetDisabledActionButtons(true);
                SetProgressBarsVisibility(false);
                SetProgressRingVisibility(true);
            }));

            if (runTask != null && runTask.Status == TaskStatus.Running)
            {
                tokenSource.Cancel();
                await runTask;
            }

            Dispatcher.BeginInvoke(new Action(() =>
            {
                ClearAntiplagiarismResult();
                ClearWordRanges();
                SetDisabledActionButtons(false);
                SetProgressRingVisibility(false);
            }));
        }

        /// <summary>
        /// ClearAllProperties removes all character formatting on the stored ranges, not only the
        /// red or yellow background.
        /// </summary>
        private void ClearWordRanges()
        {
            if (wordRanges != null)
            {
                wordRanges.ForEach(elem =>
                {
                    // Every range of the sentence is cleared, as every one was painted.
                    elem.Value.ForEach(range => range.ClearAllProperties());
                });
            }
        }

        /// <summary>
        /// The whole check is one pool task kept in runTask: a snapshot of text and ranges taken on
        /// the UI thread, the sentence list, one search per sentence in order, hits and progress
        /// sent to the UI, then a queued summary that saves the result and opens the certificate
        /// form. A cancelled run returns early and queues no summary, leaving the reset to
        /// CancelAntyplagiatThread.
        /// </summary>
        private void RunThread(IInternetSearch internetSearch)
        {
            var ct = tokenSource.Token;
            runTask = Task.Factory.StartNew(() =>
            {
                string searchText = null;

                // Invoke blocks until the UI thread has run this, so searchText and wordRanges are
                // set before splitting starts.
                Dispatcher.Invoke(new Action(() =>
                {
                    ClearAntiplagiarismResult();
                    ClearWordRanges();
                    results = new List<ViewModels.AntiplagiarismResultViewModel>();
                    wordRanges = fdParserText.GetAllWordRanges(minLengthSentence, maxLengthSentence);
                    searchText = fdParserText.GetText();
                }));

                var sentences = new List<string>();
                var allSentences = new List<string>();
                // Lines split on CRLF, each line on periods; blank pieces and pieces shorter than
                // minLengthSentence are dropped before trimming, then stray line breaks go, a lone
                // LF without a space. E.g. Short one. This part is clearly long enough to pass the
                // forty character bound. keeps only the second piece, leading space included.
                var splittedTextByNewLine = searchText.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                foreach (var textFromLine in splittedTextByNewLine)
                {
                    allSentences.AddRange(textFromLine
                        .Split('.')
                        .Where(x => !string.IsNullOrWhiteSpace(x))
                        .Where(elem => elem.Length >= minLengthSentence)
                        .Select(elem => elem.Replace("\r\n", " ").Replace("\n", "").Replace("\r", ""))
                        .ToList());
                }

                // The limit counts pieces before long ones are split, so a demo run may search
                // more than 100 sentences after splitting.
                if (ShouldShowTooLongTextDialog(allSentences.Count))
                {
                    Dispatcher.Invoke(new Action(() => {
                        SetProgressBarsVisibility(false);
                        ShowTooLongTextDialog();
                    }));
                    return;
                }

                for (int i = 0; i < allSentences.Count; i++)
                {
                    string sentence1 = allSentences[i];

                    // Long pieces are cut at spaces and each trimmed part is kept only if it still
                    // reaches minLengthSentence. Shorter pieces are just trimmed, so one that
                    // passed the filter at 40 characters with a leading space is kept with 39.
                    if (sentence1.Length >= maxLengthSentence)
                    {
                        sentence1.SplitSentence(' ', maxLengthSentence).ForEach(
                            positionElement =>
                            {
                                string sentence2 = sentence1.Substring(positionElement.Start, positionElement.Length).Trim();

                                if (sentence2.Length >= minLengthSentence)
                                {
                                    sentences.Add(sentence2);
                                }
                            }
                            );
                    }
                    else
                    {
                        sentence1 = sentence1.Trim();
                        sentences.Add(sentence1);
                    }
                }

                int plagiatSentenceCount = 0;
                // With more than 10000 sentences, hits are not painted as they arrive; all
                // painting happens once in the final update.
                bool isBigText = sentences.Count > 10000;
                int id = 1;
                for (int i = 0; i < sentences.Count; i++)
                {
                    // Cancellation is checked before and after each search, so a cancel takes
                    // effect at most one search later and the task ends without a summary.
                    if (ct.IsCancellationRequested)
                    {
                        return;
                    }
                    string sentence = sentences[i];
                    // testText is only the search query: line breaks removed, ends trimmed, each
                    // whitespace character made a space and runs of spaces collapsed, e.g. a, two
                    // tabs, b becomes a b. The untouched sentence stays the key for results and
                    // wordRanges.
                    string testText = sentences[i].Replace("\n", "").Replace("\r", "").Trim();
                    testText = Regex.Replace(testText, @"\s", " ");
                    testText = testText.Replace("  ", " ");
                    while (testText.Contains("  "))
                    {
                        testText = testText.Replace("  ", " ");
                    }

                    // Blocks until a search succeeds; on network errors it waits for the user to
                    // close the message and retries until the run is cancelled.
                    TryCallInternetSearch(internetSearch, testText);
                    if (ct.IsCancellationRequested)
                    {
                        return;
                    }
                    // A parser is built per sentence over the page HTML the search holds after
                    // Search; the sentence is a hit when TextContainsInSearcher finds it in the
                    // extracted nodes.
                    AntyplagiateParserModel antyplagiateParserModel = new AntyplagiateParserModel(internetSearch);
                    var nodesFromTextAboveAndBelowLink = antyplagiateParserModel.GetNodesFromTextAboveLinkInSearcher(internetSearch.Html);

                    if (antyplagiateParserModel.TextContainsInSearcher(nodesFromTextAboveAndBelowLink, testText))
                    {
                        plagiatSentenceCount++;
                        // Invoke is synchronous, so results changes and id++ happen on the UI
                        // thread in sentence order; every hit is recorded at 100 percent with the
                        // search URL as its link.
                        Dispatcher.Invoke(new Action(() => 
                        {
                            IList<ViewModels.AntiplagiarismResultViewModel> localResults = results;
                            localResults.Add(new ViewModels.AntiplagiarismResultViewModel()
                            {
                                Id = id++,
                                Link = internetSearch.Url,
                                PlagiarismPercentValue = 100,
                                Text = sentence
                            });

                            if (!isBigText)
                            {
                                if (wordRanges.ContainsKey(sentence))
                                {
                                    wordRanges[sentence].ForEach(elem => { elem.ApplyPropertyValue(System.Windows.Documents.TextElement.BackgroundProperty, System.Windows.Media.Brushes.Red); });
                                }
                            }
                        }));
                    }

                    int index = i;
                    Dispatcher.BeginInvoke(new Action(() => {
                        // Progress uses i, copied for this queued update, before the sentence
                        // counts as done, so it peaks below 100%; e.g. 4 sentences give 0, 25, 50
                        // and 75.
                        double progressValue = (double)(index * 100) / sentences.Count;
                        cpbAntyplagiateResult.Value = progressValue;
                        cpbAntyplagiateResult.Text = $"{Math.Round(progressValue, 2)}%";
                        sentencesProgressLabel.Content = string.Format(AntiplagiarismApp.Cultures.Resources.CheckedSentencesProgress, index, sentences.Count);
                        // Rebinding is needed here because results became a new list at the start
                        // of the run.
                        dgResults.ItemsSource = results;
                        dgResults.Items.Refresh();
                    }));
                }

                // Queued after every progress update. The score is hits over searched sentences,
                // e.g. 3 hits in 12 sentences give 25; no sentences give 0. The message shows the
                // rounded score and the certificate form opens once it is closed.
                Dispatcher.BeginInvoke(new Action(async () =>
                {
                    if (isBigText)
                    {
                        foreach (var result in results)
                        {
                            if (wordRanges.ContainsKey(result.Text))
                            {
                                wordRanges[result.Text].ForEach(elem => { elem.ApplyPropertyValue(System.Windows.Documents.TextElement.BackgroundProperty, System.Windows.Media.Brushes.Red); });
                            }
                        }
                    }

                    SetDisabledActionButtons(false);
                    double plagiarism = sentences.Count != 0 ? (double)(plagiatSentenceCount * 100) / sentences.Count : 0;
                    mpbAntyplagiateResult.Value = plagiarism;
                    double plagiarismRounded = Math.Round(mpbAntyplagiateResult.Value, 2);
                    dgResults.ItemsSource = results;
                    dgResults.Items.Refresh();
                    SetProgressBarsVisibility(false);
                    miAntyplagiateResult.Visibility = Visibility.Visible;
                    // This label uses fixed text, while lAntyplagiateResult uses the localized
                    // PlagiarismScore format.
                    lbAntyplagiateResult.Content = $"Plagiat w {plagiarismRounded}%";
                    lAntyplagiateResult.Content = string.Format(AntiplagiarismApp.Cultures.Resources.PlagiarismScore, plagiarismRounded);

                    // Whether an entry is flagged is read back from the background of its first
                    // range; entries not red are removed, so later clears and grid clicks touch
                    // only flagged sentences.
                    foreach (var notPlagiarismResult in wordRanges.Where(elem => !elem.Value.First().GetPropertyValue(System.Windows.Documents.TextElement.BackgroundProperty).Equals(System.Windows.Media.Brushes.Red)).ToList())
                    {
                        wordRanges.Remove(notPlagiarismResult.Key);
                    }

                    //Zapisanie wynikow antyplagiatu
                    SaveAntiplagiarismResult(plagiarismRounded, sentences);

                    await this.ShowMessageAsync(AntiplagiarismApp.Cultures.Resources.ExecutionAntiPlagiarismTitle,
                                string.Format(AntiplagiarismApp.Cultures.Resources.ExecutionAntiPlagiarismMessage, plagiarismRounded));

                    // antiplagiarismFinalResult was just set, so the certificate form opens here.
                    StartCertificateGenerationFlow();
                }));
            }, tokenSource.Token);
        }

        /// <summary>
        /// Retries the search until it returns without a WebException or the run is cancelled;
        /// other exceptions are not caught and end the background task.
        /// </summary>
        private void TryCallInternetSearch(IInternetSearch internetSearch, string sentenceParse)
        {
            // called stays false while WebException is thrown; the loop also stops on
            // cancellation, after which the caller checks the token and returns.
            var called = false;
            while (!called && !tokenSource.IsCancellationRequested)
            {
                try
                {
                    internetSearch.Search(sentenceParse, SpeedExecutionValue);
                    called = true;
                }
                catch (WebException ex)
                {
                    Logger.Error("Failed call TryCallInternetSearch", ex);
                    var isAffirmitiveConnectedNetwork = false;
                    // Invoke with an async lambda returns once the message is shown, not when it
                    // closes, so the worker polls the flag every 2 seconds until the user
                    // dismisses it and only then retries.
                    Dispatcher.Invoke(new Action(async () =>
                    {
                        await this.ShowMessageAsync(AntiplagiarismApp.Cultures.Resources.ErrorNetwork, AntiplagiarismApp.Cultures.Resources.ErrorNetworkHint);
                        isAffirmitiveConnectedNetwork = true;
                    }));
                    while (!isAffirmitiveConnectedNetwork)
                    {
                        Thread.Sleep(2000);
                    }
                }
            }
        }

        /// <summary>
        /// Metoda służy do zapisu wyników obiektu <see cref="AntiplagiarismResult"/>.
        /// </summary>
        /// <param name="plagiarismPercentage">Procentowa wartość wyniku plagiatu</param>
        /// <param name="sentences">Parametr określający listę zdań z tekstu uzyskany z dokumentu</param>
        private void SaveAntiplagiarismResult(double plagiarismPercentage, IList<string> sentences)
        {
            // Totals cover the searched pieces: CharactersCount sums their lengths, e.g. pieces of
            // 45 and 60 characters give 105 with SentencesCount 2.
            antiplagiarismFinalResult = new AntiplagiarismResult();
            antiplagiarismFinalResult.PlagiarismPercentage = plagiarismPercentage;

            sentences.ForEach(sentence =>
            {
                antiplagiarismFinalResult.CharactersCount += sentence.Length;
            });
            antiplagiarismFinalResult.SentencesCount = sentences.Count;
        }

        /// <summary>
        /// Metoda służy do ustawienia widoczności progressbarów
        /// </summary>
        /// <param name="enabled">Parametr określający widoczność progressbarów</param>
        private void SetProgressBarsVisibility(bool enabled)
        {
            // Rows 3 and 4 of grMain hold the progress bars, shown by sizing the rows to content
            // and hidden by collapsing them to zero height; the indexes must match the grid's row
            // layout.
            if (enabled)
            {
                grMain.RowDefinitions[3].Height = new GridLength(0, GridUnitType.Auto);
                grMain.RowDefinitions[4].Height = new GridLength(0, GridUnitType.Auto);
            }
            else
            {
                grMain.RowDefinitions[3].Height = new GridLength(0);
                grMain.RowDefinitions[4].Height = new GridLength(0);
            }
        }

        /// <summary>
        /// Metoda służy do ustawienia widoczności progressringu
        /// </summary>
        /// <param name="enabled">Parametr określający widoczność progressringu</param>
        private void SetProgressRingVisibility(bool enabled)
        {
            // Row 2 of grMain holds the progress ring, shown and hidden the same way.
            if (enabled)
            {
                grMain.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Auto);
            }
            else
            {
                grMain.RowDefinitions[2].Height = new GridLength(0);
            }
        }

        /// <summary>
        /// Metoda służy do wyczyszczenia struktur wyników sprawdzenia plagiatów.
        /// </summary>
        private void ClearAntiplagiarismResult()
        {
            // Touches controls, so it must run on the UI thread; highlighting in the editor is
            // left to ClearWordRanges.
            antiplagiarismFinalResult = null;
            miAntyplagiateResult.Visibility = Visibility.Hidden;
            results.Clear();
            dgResults.ItemsSource = results;
            dgResults.Items.Refresh();
            cpbAntyplagiateResult.Value = 0;
            cpbAntyplagiateResult.Text = "0%";
            sentencesProgressLabel.Content = AntiplagiarismApp.Cultures.Resources.AntiplagiarismStartsToAnalyseText;
        }

        /// <summary>
        /// Metoda służąca do uruchomienia elementów tworzących certyfikat
        /// </summary>
        private void StartCertificateGenerationFlow()
        {
            // Does nothing before a run has finished or after results were cleared.
            if (antiplagiarismFinalResult != null)
            {
                ShowFillCertificateFormDialog();
            }
        }

        /// <summary>
        /// Metoda służąca do uruchomienia dialogu do uzupełnienia informacji o autorze i tytule
        /// </summary>
        private async void ShowFillCertificateFormDialog()
        {
            // The form calls GenerateCertificate with the entered title and author.
            var fillForm = new FillCertificateFormDialog(this, (title, author) => this.GenerateCertificate(title, author));
            var settings = new MetroDialogSettings();
            await this.ShowMetroDialogAsync(fillForm, settings);
        }

        private async void GenerateCertificate(string title, string author)
        {
            var saveCertificateDialog = new SaveCertificateDialog();
            string certificatePath = saveCertificateDialog.Show();
            // A null path means the save dialog was cancelled, and nothing is generated.
            if (certificatePath != null)
            {
                // The hash is awaited so signiature is complete; with no file loaded since start
                // or since the editor was cleared, an empty signature is passed.
                if (signiatureTask != null)
                {
                    await signiatureTask;
                }

                new CertificateGenerator().Generate(title, author, signiatureTask != null ? signiature : string.Empty, antiplagiarismFinalResult, certificatePath);
                ImageUtils.OpenImageInGallery(certificatePath);
            }
        }

        /// <summary>
        /// Zdarzenie służące do wyczyszczenia okna z sentencją
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private void ClearParserText_Click(object sender, RoutedEventArgs e)
        {
            // Dropping signiatureTask makes the next certificate carry an empty signature instead
            // of the hash of the cleared text.
            fdParserText.SetText(string.Empty);
            signiatureTask = null;
            ClearAntiplagiarismResult();
        }

        /// <summary>
        /// Zdarzenie służące do zaznaczenia kolorem czerwonym wszystkich plagiatów i zaznaczenia kolorem żółtym plagiatu używanego w tabeli
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private void dgResults_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is System.Windows.Controls.DataGrid))
            {
                return;
            }

            System.Windows.Controls.DataGrid dataGrid = (System.Windows.Controls.DataGrid)sender;
            ViewModels.AntiplagiarismResultViewModel selectedRow = (ViewModels.AntiplagiarismResultViewModel)dataGrid.CurrentItem;

            // The sentence painted yellow by the previous click goes back to red before the
            // clicked row is painted yellow and remembered, so only the latest clicked sentence
            // stays yellow.
            if (!string.IsNullOrWhiteSpace(selectedSentence) && wordRanges.ContainsKey(selectedSentence))
            {
                wordRanges[selectedSentence].ForEach(elem => { elem.ApplyPropertyValue(System.Windows.Documents.TextElement.BackgroundProperty, System.Windows.Media.Brushes.Red); });
            }

            if (wordRanges != null)
            {
                if (selectedRow != null && wordRanges.ContainsKey(selectedRow.Text))
                {
                    wordRanges[selectedRow.Text].ForEach(elem => { elem.ApplyPropertyValue(System.Windows.Documents.TextElement.BackgroundProperty, System.Windows.Media.Brushes.Yellow); });
                    selectedSentence = selectedRow.Text;
                }
            }

            // Display column 3 copies the link and column 4 removes the row from results; removal
            // leaves the score and the stored result unchanged. With no current column the index
            // is -1 and neither applies.
            int currentCell = dataGrid.CurrentColumn?.DisplayIndex ?? -1;
            if (currentCell == 3)
            {
                Clipboard.SetText(selectedRow.Link);
            }

            if (currentCell == 4)
            {
                results.Remove(selectedRow);
                dgResults.Items.Refresh();
            }
        }

        /// <summary>
        /// Zdarzenie służące do wejścia do linka
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private void dgResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is System.Windows.Controls.DataGrid))
            {
                return;
            }

            System.Windows.Controls.DataGrid dataGrid = (System.Windows.Controls.DataGrid)sender;
            ViewModels.AntiplagiarismResultViewModel selectedRow = (ViewModels.AntiplagiarismResultViewModel)dataGrid.CurrentItem;

            // Display column 2 opens the row's link through Process.Start.
            int currentCell = dataGrid.CurrentColumn?.DisplayIndex ?? -1;
            if (currentCell == 2)
            {
                System.Diagnostics.Process.Start(selectedRow.Link);
            }
        }

        private void wbParserText_KeyDown(object sender, KeyEventArgs e)
        {

        }

        /// <summary>
        /// Zdarzenie służące do wyświetlenia okna do zmiany ustawienia prędkości programu podczas pobierania linków ze strony wyszukiwarki google
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private async void SpeedExecutionSettings_Click(object sender, RoutedEventArgs e)
        {
            // The callback sets SpeedExecutionValue, which TryCallInternetSearch reads on each
            // call.
            var dialog = new SpeedExecutionSettings(this, value => SpeedExecutionValue = value);

            await this.ShowMetroDialogAsync(dialog, new MetroDialogSettings());
        }

        /// <summary>
        /// Zdarzenie służące do wyświetlena wersji programu
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private async void MenuItem_Version_Click(object sender, RoutedEventArgs e)
        {
            // ProductVersion comes from the file version resource of the running assembly.
            string version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;

            await this.ShowMessageAsync(AntiplagiarismApp.Cultures.Resources.AboutAntiplagiarismProgram,
                $"{AntiplagiarismApp.Cultures.Resources.Version}: {version}");
        }

        /// <summary>
        /// Zdarzenie służące do zmiany języka Antiplagiatu
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private async void MenuItem_ChangeLanguage_Click(object sender, RoutedEventArgs e)
        {
            ChangeLanguageFormDialog changeLanguageFormDialog = new ChangeLanguageFormDialog(this);
            await this.ShowMetroDialogAsync(changeLanguageFormDialog, new MetroDialogSettings());
        }

        /// <summary>
        /// Zdarzenie służące do wejścia na stronę programu
        /// </summary>
        /// <param name="sender">Parametr określający sender z metody ASYNC</param>
        /// <param name="e">Parametr określający typ wywołania komunikatu zdarzenia z metody ASYNC</param>
        private void MenuItem_VisitUs_Click(object sender, RoutedEventArgs e)
        {
            // The address comes from localized resources.
            BrowserHelper.OpenWebPage(AntiplagiarismApp.Cultures.Resources.AntiplagiarismWebPageUrl);
        }

        /// <summary>
        /// Metoda służy do sprawdzenia czy wyświetlić komunikat o zbyt długiej treści tekstu do analizy w przypadku wersji demo.
        /// </summary>
        private bool ShouldShowTooLongTextDialog(
            int sentencesCount)
        {
            // E.g. in the demo build 101 sentences show the dialog and 100 do not; the full build
            // never shows it.
            return BuildConfig.IsDemoVersionFlavor() && sentencesCount > 100;
        }

        /// <summary>
        /// Metoda służy do wyświetlenia komunikatu o zbyt długiej treści tekstu do analizy w przypadku wersji demo.
        /// </summary>
        private async void ShowTooLongTextDialog()
        {
            MetroDialogSettings dialogSettings = new MetroDialogSettings();
            dialogSettings.AffirmativeButtonText = Cultures.Resources.BuyNow;
            dialogSettings.NegativeButtonText = Cultures.Resources.Close;
            dialogSettings.DefaultButtonFocus = MessageDialogResult.Affirmative;

            var dialogResult = await this.ShowMessageAsync(
                Cultures.Resources.DemoVersionFlavorTooLongTextDialogTitle,
                Cultures.Resources.DemoVersionFlavorTooLongTextDialogMessage,
                MessageDialogStyle.AffirmativeAndNegative,
                dialogSettings);

            // Only the affirmative button opens the pricing page; closing does nothing further.
            if (dialogResult == MessageDialogResult.Affirmative)
            {
                BrowserHelper.OpenWebPage(BUY_NOW_WEBPAGE_URL);
            }
        }

        /// <summary>
        /// Metoda służy do wyświetlenia komunikatu o konieczności zakupu pełnej wersji w przypadku wersji demo.
        /// </summary>
        private void ShowBuyFullVersionDialogIfNecessary()
        {
          
                // Runs in MetroWindow_Loaded before the launch counter is incremented, so it sees
                // the state before this launch is counted.
                if (BuildConfig.IsDemoVersionFlavor() && !new UserSettingsProvider().IsFirstAppLaunch())
                {
                    ShowBuyFullVersionDialog();
                }
            
        }

        /// <summary>
        /// Metoda służy do wyświetlenia dialogu o informacji o zakupie pełnej wersji.
        /// </summary>
        private async void ShowBuyFullVersionDialog()
        {
            MetroDialogSettings dialogSettings = new MetroDialogSettings();
            dialogSettings.AffirmativeButtonText = Cultures.Resources.BuyNow;
            dialogSettings.NegativeButtonText = Cultures.Resources.Close;
            dialogSettings.DefaultButtonFocus = MessageDialogResult.Affirmative;

            var dialogResult = await this.ShowMessageAsync(
                Cultures.Resources.BuyFullVersionDialogTitle,
                Cultures.Resources.BuyFullVersionDialogMessage,
                MessageDialogStyle.AffirmativeAndNegative,
                dialogSettings);

            if (dialogResult == MessageDialogResult.Affirmative)
            {
                BrowserHelper.OpenWebPage(BUY_NOW_WEBPAGE_URL);
            }
        }

        /// <summary>
        /// Metoda służy do ustawienia stanu wyłączonego/włączonego przycisków akcji.
        /// </summary>
        private void SetDisabledActionButtons(bool disabled)
        {
            // Only the open, clear, export and certificate items in the menu and the dock are
            // toggled; other controls are left as they are.
            var enabled = !disabled;

            btnMenuItemOpen.IsEnabled = enabled;
            btnMenuItemClearParserText.IsEnabled = enabled;
            btnMenuItemExport.IsEnabled = enabled;
            btnMenuItemGenerateCertificate.IsEnabled = enabled;

            btnDockMenuItemOpen.IsEnabled = enabled;
            btnDockMenuItemExport.IsEnabled = enabled;
            btnDockMenuItemGenerateCertificate.IsEnabled = enabled;
        }

        /// <summary>
        /// Static, so it is built once when the class is first initialized, before any constructor
        /// applies the saved culture, and keeps that text afterwards.
        /// </summary>
        public static readonly string BUY_NOW_WEBPAGE_URL = $"{AntiplagiarismApp.Cultures.Resources.AntiplagiarismWebPageUrl}/#pricing";


        private async void AntyplagiatCancel_Click(object sender, RoutedEventArgs e)
        {
            // The cancel flow runs on a pool thread and is not awaited, so the click returns at
            // once; CancelAntyplagiatThread queues its own UI updates.
            var awaitCancelTask = Task.Factory.StartNew(async () =>
            {
                await CancelAntyplagiatThread();
            });
        }

        //-----------------LICENSING STUFF-------------------

        /// <summary>
        /// Metoda służy do wyświetlenia komunikatu o podaniu licencji.
        /// </summary>
        private void ShowEnterLicenseKeyDialogIfNecessary()
        {
            // Opens only in the full build while no license key has been accepted.
            if (ShouldShowEnterLicenseKeyDialog())
            {
                new AntiplagiarismApp.License.EnterLicenseKeyDialog(this).Show();
            }
        }

        /// <summary>
        /// Metoda służy do sprawdzenia czy wyświetlić komunikat o podaniu licencji.
        /// </summary>
        private bool ShouldShowEnterLicenseKeyDialog()
        {
            bool hasAcceptedLicenseKey = new UserSettingsProvider().HasAcceptedLicenseKey();
            return BuildConfig.IsFullVersionFlavor() && !hasAcceptedLicenseKey;
        }

        /// <summary>
        /// The license prompt comes first, then the buy prompt, and only then is this launch
        /// counted, so the buy prompt's first-launch check precedes the increment.
        /// </summary>
        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            ShowEnterLicenseKeyDialogIfNecessary();

            ShowBuyFullVersionDialogIfNecessary();

            new UserSettingsProvider().IncrementAppLaunchCounter();
        }
    }
}
