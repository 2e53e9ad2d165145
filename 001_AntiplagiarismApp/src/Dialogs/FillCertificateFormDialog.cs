/*
 * Reuses the thesis-details form under the certificate title, handing the host window and the
 * two-string affirmative-button callback to the base.
 */
using AntiplagiarismApp.Cultures;
using MahApps.Metro.Controls;
using System;

namespace AntiplagiarismApp.Dialogs
{
    class FillCertificateFormDialog : FillThesisDetailsFormDialog
    {
        public FillCertificateFormDialog(MetroWindow window, Action<string, string> CallbackOnAffirmativeButtonClicked)
            : base(window, Cultures.Resources.FillCertificateFormDialogTitle, CallbackOnAffirmativeButtonClicked) {}
    }
}
