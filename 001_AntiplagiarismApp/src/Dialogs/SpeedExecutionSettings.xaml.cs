/*
 * Shows a MahApps dialog for choosing a speed setting of 2, 4 or 6, labelled fast, medium and
 * slow. When opened, it preselects the value stored by UserSettingsProvider. On confirmation it
 * saves the chosen value, passes it to the callback, then hides itself; cancel only hides it.
 */
using AntiplagiarismApp.Cultures;
using AntiplagiarismApp.UserSettings;
using AntiplagiarismApp.ViewModels;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AntiplagiarismApp.Dialogs
{
    public partial class SpeedExecutionSettings : BaseMetroDialog
    {
        MetroWindow window;
        private Action<byte> performAfterConfirmation;

        public SpeedExecutionSettings(MetroWindow window, Action<byte> performAfterConfirmation) : base()
        {
            InitializeComponent();
            InitilizeValues();
            this.window = window;
            this.performAfterConfirmation = performAfterConfirmation;
        }

        private void InitilizeValues()
        {
            IList<SpeedExecutionViewModel> values = new List<SpeedExecutionViewModel>();
            values.Add(new SpeedExecutionViewModel() { Value = 2, Description = $"2 ({Cultures.Resources.SpeedExecutionFast})" });
            values.Add(new SpeedExecutionViewModel() { Value = 4, Description = $"4 ({Cultures.Resources.SpeedExecutionMedium})" });
            values.Add(new SpeedExecutionViewModel() { Value = 6, Description = $"6 ({Cultures.Resources.SpeedExecutionSlow})" });

            cbSpeedExecution.ItemsSource = values;
            cbSpeedExecution.DisplayMemberPath = "Description";

            byte currentSpeedExecution = new UserSettingsProvider().GetSpeedExecution();
            // A stored 0 counts as no setting, and a stored value outside 2, 4 and 6 (say 5) also
            // leaves nothing selected. A stored 4 preselects the medium entry.
            if(currentSpeedExecution != default(byte) && values.Any(elem => elem.Value == currentSpeedExecution))
            {
                cbSpeedExecution.SelectedItem = values.Where(elem => elem.Value == currentSpeedExecution).First();
            }
        }

        private void Affirmative_Click(object sender, RoutedEventArgs e)
        {
            // With nothing selected, the click is ignored and the dialog stays open.
            if (cbSpeedExecution.SelectedItem == null)
            {
                return;
            }

            var newValue = ((SpeedExecutionViewModel)cbSpeedExecution.SelectedItem).Value;
            // The setting is saved before the callback is invoked with the same value.
            new UserSettingsProvider().SaveSpeedExecution(newValue);
            performAfterConfirmation.Invoke(newValue);

            // This hide is not awaited, so the handler returns while the dialog is still being
            // hidden.
            DialogManager.HideMetroDialogAsync(window, this);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogManager.HideMetroDialogAsync(window, this);
        }
    }
}
