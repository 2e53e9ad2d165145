/*
 * Shows a countdown message that hides the dialog by itself after about six seconds unless the
 * user presses a button first. A background task started in the constructor updates the label once
 * per second through the dispatcher. Both buttons cancel the shared token, so the task stops
 * before it tries to hide the dialog a second time. Only the cancel button runs the caller's
 * callback.
 */
namespace AntiplagiarismApp.Views.Dialogs
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using Cultures;
    using MahApps.Metro.Controls;
    using MahApps.Metro.Controls.Dialogs;

    /// <summary>
    /// Okienko z interaktywnym napisem informacyjnym.
    /// </summary>
    public partial class CheckedTextInfoFormDialog : BaseMetroDialog
    {
        #region FIELDS

        private MetroWindow _window;
        private Action _callbackOnCancelButtonClick;
        
        private Task _nextTextTask;
        /// <summary>
        /// Shared between the button handlers and the background loop; cancelling it is the only
        /// way to stop the countdown.
        /// </summary>
        private CancellationTokenSource _nextTextTokenSource;

        #endregion FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// Domyślny konstruktor.
        /// </summary>
        /// <param name="window">Okno interfejsu graficznego wywołujące dialog.</param>
        /// <param name="callbackOnCancelButtonClick">Callback przycisku na zdarzenie kliknięcia anuluj.</param>
        public CheckedTextInfoFormDialog(MetroWindow window, Action callbackOnCancelButtonClick)
        {
            InitializeComponent();

            this._window = window;
            this._callbackOnCancelButtonClick = callbackOnCancelButtonClick;

            // Ustaw token do anulowania zadań oczekiwania
            this._nextTextTokenSource = new CancellationTokenSource();

            // Wykonaj zadanie oczekiwania na kliknięcie przycisku
            this._nextTextTask = Task.Run(
                () =>
                {
                    // Passing the token to Task.Run only keeps the task from starting if the token
                    // is already cancelled; once the task runs, the loop polls
                    // IsCancellationRequested itself.
                    this.WaitingOnCancel();
                }, _nextTextTokenSource.Token);
        }

        #endregion CONSTRUCTORS

        #region PRIVATE METHODS

        /// <summary>
        /// Odlicza czas do automatycznego zamknięcia dialogu.
        /// </summary>
        private void WaitingOnCancel()
        {
            int seconds = 5;
            // The loop shows 5, 4, 3, 2, 1 and 0, one second apart, so the dialog closes about six
            // seconds after construction.
            while (seconds >= 0)
            {
                // Zamknij wątek
                if (this._nextTextTokenSource.IsCancellationRequested)
                {
                    return;
                }

                // Invoke runs the label update on the UI thread and waits for it to finish, so the
                // lambda reads the current value of seconds.
                this.Dispatcher.Invoke(() =>
                {
                    this.lCheckedTextInfo.Content = string.Format(Cultures.Resources.CheckedTextInfo, seconds);
                });

                // Czekaj co sekundę
                Thread.Sleep(1000);
                seconds--;
            }

            // Zamknij wątek
            if (this._nextTextTokenSource.IsCancellationRequested)
            {
                // A button press during the final sleep is caught here, before the dialog would be
                // hidden.
                return;
            }

            // Zamknij okienko dialogowe używając głównego wątku
            this.Dispatcher.Invoke(() =>
            {
                DialogManager.HideMetroDialogAsync(this._window, this);
            });
        }
        
        /// <summary>
        /// Kliknięcie twierdzącego przycisku.
        /// </summary>
        private void btnAffirmative_Click(object sender, RoutedEventArgs e)
        {
            this._nextTextTokenSource.Cancel();
            DialogManager.HideMetroDialogAsync(_window, this);
        }

        /// <summary>
        /// Kliknięcie przycisku anulowania.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this._nextTextTokenSource.Cancel();
            // The caller's callback runs before the hide is started.
            _callbackOnCancelButtonClick();
            DialogManager.HideMetroDialogAsync(_window, this);
        }

        #endregion PRIVATE METHODS
	}

}
