/*
 * Code-behind of a results view that shows the analysed files in dgFiles, the sentence matches in
 * dgResults and the result tabs in tcResults, and forwards user actions to callbacks that the
 * owner assigns. The file list arrives through filesTabItem_Changed, which the owner attaches to a
 * collection-changed event; until then the file grid has no items source. A click on a result row
 * goes to DgResultsMouseLeftButtonUpCallback and a double-click to
 * DgResultsMouseDoubleClickCallback. A click on a file row sends its Id to
 * ChangedBookmarkCallback, and a tab header click sends its index to ChangedTcResultsTab.
 * SelectFileOnItemTab and SelectTabInTabControlResults let the owner move the selection the other
 * way.
 */
namespace AntiplagiarismApp.Views.AntiplagiarismBookmark
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Certificate;
    using Helpers;
    using Microsoft.Win32;
    using ViewModels;

    /// <summary>
    /// Okno z wynikami analizy antyplagiatu.
    /// </summary>
    public partial class AntiplagiarismBookmarkControl : UserControl
    {
        #region PROPERTIES

        /// <summary>
        /// Backing field for PlagiarismPercentValue, null until a value is set.
        /// </summary>
        private double? _plagiarismPercentValue;

        /// <summary>
        /// Last collection that raised a change. It stays null until filesTabItem_Changed first
        /// runs, and every selection lookup depends on it.
        /// </summary>
        private IList<FileTabItemViewModel> _filesTabItem;

        /// <summary>
        /// Procentowy wynik fingerprintu.
        /// </summary>
        public Nullable<double> PlagiarismPercentValue
        {
            get => _plagiarismPercentValue;
            set
            {
                _plagiarismPercentValue = value;
                // The tooltip text is rebuilt on every set, and a null value leaves nothing before
                // the percent sign.
                this.PlagiarismPercentValueToolpit = $"Plagiat w {value}%";
            }
        }

        /// <summary>
        /// Tooltip wartości procentowej plagiatu.
        /// </summary>
        public string PlagiarismPercentValueToolpit { get; set; }

        /// <summary>
        /// Flow document parsowanego tekstu
        /// </summary>
        public FlowDocument FdParserText
        {
            get { return fdParserText; }
        }

        /// <summary>
        /// Sprawdzane zdania.
        /// </summary>
        public IList<string> CheckedSentences { get; internal set; }

        /// <summary>
        /// Daje możliwość podłączenie wyników przekazanych z listy zdań jako wyniki
        /// </summary>
        public IList<SentenceResultViewModel> Results { get; set; }

        /// <summary>
        /// Informacja o plagiatach zapisana do certyfikatu.
        /// </summary>
        public AntiplagiarismResult AntiplagiarismFinalResult { get; set; }

        /// <summary>
        /// Pobiera callback na zdarzenie kliknięcia elementu na liście wyników.
        /// </summary>
        public Action<object, MouseButtonEventArgs> DgResultsMouseLeftButtonUpCallback { get; set; }

        /// <summary>
        /// Pobiera callback na zdarzenie podwójego kliknięcia elementu na liście wyników.
        /// </summary>
        public Action<object, MouseButtonEventArgs> DgResultsMouseDoubleClickCallback { get; set; }

        /// <summary>
        /// Pobiera zapis identyfikatorów fingerprintów.
        /// </summary>
        public IDictionary<string, IList<TextRange>> WordRanges { get; set; }

        /// <summary>
        /// Pobiera callback na zdarzenie zmiany zakładki 
        /// </summary>
        public Action<string> ChangedBookmarkCallback { get; set; }

        /// <summary>
        /// Pobiera callback na zdarzenie zmiany zakładki w zakładce wyniku porównywania
        /// </summary>
        public Action<int> ChangedTcResultsTab { get; set; }

        /// <summary>
        /// Pobiera presenter okna z wynikami porównywania.
        /// </summary>
        public DataGrid DgResults
        {
            get { return dgResults; }
        }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        /// <summary>
        /// Domyślny konstruktor.
        /// </summary>
        public AntiplagiarismBookmarkControl()
        {
            InitializeComponent();
            InitData();
        }

        #endregion CONSTRUCTORS

        #region PRIVATE METHODS

        /// <summary>
        /// Inicjalizacja danych.
        /// </summary>
        private void InitData()
        {
            this.Results = new List<SentenceResultViewModel>();
            // _filesTabItem is still null during construction, so this leaves the file grid empty
            // until a collection is supplied.
            dgFiles.ItemsSource = _filesTabItem;
            this.AntiplagiarismFinalResult = new AntiplagiarismResult();
        }

        /// <summary>
        /// Pobiera callback na zdarzenie kliknięcia elementu na liście wyników.
        /// </summary>
        private void dgResults_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The callback is called without a null check, so it must be assigned before the grid
            // can be clicked.
            this.DgResultsMouseLeftButtonUpCallback(sender, e);
        }

        private void dgFiles_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) //callback Id ustawiony
        {
            // SelectedItem is null when the click does not land on a row, and that case is
            // ignored.
            FileTabItemViewModel selectedRow = (FileTabItemViewModel)((DataGrid)sender).SelectedItem;
            if (selectedRow != null)
            {
                this.ChangedBookmarkCallback(selectedRow.Id);
            }
        }

        /// <summary>
        /// Pobiera callback na zdarzenie podwójego kliknięcia elementu na liście wyników.
        /// </summary>
        private void dgResults_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.DgResultsMouseDoubleClickCallback(sender, e);
        }

        public void filesTabItem_Changed(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The sender itself is taken as the file list, so this handler may only be attached to
            // an event raised by an IList<FileTabItemViewModel>.
            _filesTabItem = (IList<FileTabItemViewModel>)sender;
            dgFiles.ItemsSource = _filesTabItem;
            // Refresh makes the grid re-read its items even when the same list instance is
            // assigned again.
            dgFiles.Items.Refresh();
        }

        public void SelectFileOnItemTab(string path)
        {
            if ((_filesTabItem == null) || (path == null))
                return;
            // SingleOrDefault throws if two items share the Id, so file Ids must be unique. An
            // unknown path clears the selection by setting the index to -1.
            FileTabItemViewModel item = _filesTabItem.SingleOrDefault(elem => elem.Id == path);
            if (item == null)
            {
                dgFiles.SelectedIndex = -1;
                return;
            }

            int index = _filesTabItem.IndexOf(item);
            dgFiles.SelectedIndex = index;
        }

        public void SelectTabInTabControlResults(int index)
        {
            tcResults.SelectedIndex = index;
        }

        #endregion PRIVATE METHODS

        private void tcResults_DragEnter(object sender, DragEventArgs e)
        {

        }

        private void tcResults_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void tcResultsTab_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ChangedTcResultsTab != null)
            {
                DockPanel pnl = (DockPanel)sender;
                // The Tag of the header DockPanel must hold an integer string, because int.Parse
                // throws on anything else.
                ChangedTcResultsTab(int.Parse(pnl.Tag.ToString()));
            }
        }

    }
}
