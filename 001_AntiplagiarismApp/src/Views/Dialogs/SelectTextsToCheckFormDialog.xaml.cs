/*
 * Lists the identifiers of the loaded documents as check boxes, all checked at first, and on
 * confirmation passes the identifiers still checked to the caller's callback. Each box shows the
 * path that IdGeneratorBookmarkModelHelper derives from its identifier and keeps the raw
 * identifier in its Tag, which is what the callback receives. Cancelling only hides the dialog and
 * calls nothing.
 */
namespace AntiplagiarismApp.Views.Dialogs
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Abstracts;
    using Helpers;
    using MahApps.Metro.Controls;
    using MahApps.Metro.Controls.Dialogs;

    /// <summary>
    /// Okienko z informacją o wczytanych dokumentach.
    /// </summary>
    public partial class SelectTextsToCheckFormDialog : BaseMetroDialog
    {
        #region FIELDS

        private MetroWindow _window;
        private System.Action<IEnumerable<string>> _callbackOnAffirmativeButtonClick;
        private IIdGeneratorBookmarkModelHelper _idGeneratorBookmarkModelHelper;

        #endregion FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// Domyślny konstruktor.
        /// </summary>
        /// <param name="window">Okno interfejsu użytkownika używania dialog.</param>
        /// <param name="bookmarkIds">Identyfikatory analizowanych plików.</param>
        /// <param name="callbackOnAffirmativeButtonClick">Callback akceptacji zaznaczenia wyrażeń do porównania.</param>
        public SelectTextsToCheckFormDialog(
            MetroWindow window,
            IEnumerable<string> bookmarkIds,
            System.Action<IEnumerable<string>> callbackOnAffirmativeButtonClick)
        {
            InitializeComponent();
            // InitData runs before the fields are set, which works because it only creates the
            // helper and sizes the scroll viewer. The helper must exist before the check boxes are
            // drawn.
            InitData();

            this._window = window;
            this._callbackOnAffirmativeButtonClick = callbackOnAffirmativeButtonClick;
            DrawCheckBoxesWithBookmarkIds(bookmarkIds);
        }

        #endregion CONSTRUCTORS

        #region PRIVATE METHODS

        /// <summary>
        /// Initializacja danych domyślnych.
        /// </summary>
        private void InitData()
        {
            _idGeneratorBookmarkModelHelper = new IdGeneratorBookmarkModelHelper();
            // The list height follows the primary screen: on a screen 1080 units high it is 135.
            svBookmarkIds.Height = SystemParameters.PrimaryScreenHeight / 8;
        }

        /// <summary>
        /// Zaznacza wyrażenia do porównywania.
        /// </summary>
        /// <param name="bookmarkIds">Identyfikatory analizowanych plików.</param>
        private void DrawCheckBoxesWithBookmarkIds(IEnumerable<string> bookmarkIds)
        {
            foreach (string id in bookmarkIds)
            {
                CheckBox cb = new CheckBox
                {
                    Tag = id,
                    Content = _idGeneratorBookmarkModelHelper.GetPath(id),
                    Margin = new Thickness(0, 5, 0, 0),
                    IsChecked = true,
                    FontSize = 14
                };

                spBookmarkIds.Children.Add(cb);
            }
        }

        #endregion PRIVATE METHODS

        private void btnAffirmative_Click(object sender, RoutedEventArgs e)
        {
            // The hide is started but not awaited, so the callback below may run while the dialog
            // is still closing.
            DialogManager.HideMetroDialogAsync(_window, this);

            IList<string> bookmarkIds = new List<string>();
            // Every child of the panel is cast to CheckBox, so the panel must hold only the boxes
            // added in DrawCheckBoxesWithBookmarkIds.
            foreach (CheckBox bookmarkId in spBookmarkIds.Children)
            {
                // Zaznaczone wyrażenia do porównania
                if (bookmarkId.IsChecked.Value)
                {
                    bookmarkIds.Add(bookmarkId.Tag.ToString());
                }
            }

            // Identifiers arrive in display order. If every box is cleared, the callback still
            // runs, with an empty list.
            this._callbackOnAffirmativeButtonClick(bookmarkIds);
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogManager.HideMetroDialogAsync(_window, this);
        }
    }
}
