/*
 * Reuses the thesis-details form under the report title, passing the window and the two-string
 * callback for the affirmative button to the base.
 */
using AntiplagiarismApp.Cultures;
using MahApps.Metro.Controls;
using System;

namespace AntiplagiarismApp.Dialogs
{
    class FillReportFormDialog : FillThesisDetailsFormDialog
    {
        public FillReportFormDialog(MetroWindow window, Action<string, string> CallbackOnAffirmativeButtonClicked)
            : base(window, Cultures.Resources.FillReportFormDialogTitle, CallbackOnAffirmativeButtonClicked){}
    }
}
