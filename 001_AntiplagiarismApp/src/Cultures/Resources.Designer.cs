namespace AntiplagiarismApp.Cultures {
    using System.Reflection;
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AntiplagiarismApp.Cultures.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string AboutAntiplagiarismProgram {
            get {
                return ResourceManager.GetString("AboutAntiplagiarismProgram", resourceCulture);
            }
        }

        public static string AllSupportedExtensionsTitle {
            get {
                return ResourceManager.GetString("AllSupportedExtensionsTitle", resourceCulture);
            }
        }

        public static string AntiplagiarismStartsToAnalyseText {
            get {
                return ResourceManager.GetString("AntiplagiarismStartsToAnalyseText", resourceCulture);
            }
        }

        public static string AntiplagiarismWebPageUrl {
            get {
                return ResourceManager.GetString("AntiplagiarismWebPageUrl", resourceCulture);
            }
        }

        public static string ApplicationRestartMessage {
            get {
                return ResourceManager.GetString("ApplicationRestartMessage", resourceCulture);
            }
        }

        public static string ApplicationRestartTitle {
            get {
                return ResourceManager.GetString("ApplicationRestartTitle", resourceCulture);
            }
        }

        public static string BmpExtensionTitle {
            get {
                return ResourceManager.GetString("BmpExtensionTitle", resourceCulture);
            }
        }

        public static string BuyFullVersionDialogMessage {
            get {
                return ResourceManager.GetString("BuyFullVersionDialogMessage", resourceCulture);
            }
        }

        public static string BuyFullVersionDialogTitle {
            get {
                return ResourceManager.GetString("BuyFullVersionDialogTitle", resourceCulture);
            }
        }

        public static string BuyNow {
            get {
                return ResourceManager.GetString("BuyNow", resourceCulture);
            }
        }

        public static string Cancelled {
            get {
                return ResourceManager.GetString("Cancelled", resourceCulture);
            }
        }

        public static string Certificate {
            get {
                return ResourceManager.GetString("Certificate", resourceCulture);
            }
        }

        public static global::System.Drawing.Bitmap CertificateTemplateImage {
            get {
                object obj = ResourceManager.GetObject("CertificateTemplateImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static string Check {
            get {
                return ResourceManager.GetString("Check", resourceCulture);
            }
        }

        public static string CheckDocumentFirstDialogMessage {
            get {
                return ResourceManager.GetString("CheckDocumentFirstDialogMessage", resourceCulture);
            }
        }

        public static string CheckDocumentFirstDialogTitle {
            get {
                return ResourceManager.GetString("CheckDocumentFirstDialogTitle", resourceCulture);
            }
        }

        public static string Checked {
            get {
                return ResourceManager.GetString("Checked", resourceCulture);
            }
        }

        public static string CheckedAllTextsDialogMessage {
            get {
                return ResourceManager.GetString("CheckedAllTextsDialogMessage", resourceCulture);
            }
        }

        public static string CheckedSentencesProgress {
            get {
                return ResourceManager.GetString("CheckedSentencesProgress", resourceCulture);
            }
        }

        public static string CheckedTextInfo {
            get {
                return ResourceManager.GetString("CheckedTextInfo", resourceCulture);
            }
        }

        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }

        public static string CsvExtensionTitle {
            get {
                return ResourceManager.GetString("CsvExtensionTitle", resourceCulture);
            }
        }

        public static string Default {
            get {
                return ResourceManager.GetString("Default", resourceCulture);
            }
        }

        public static string DemoVersionFlavorTitle {
            get {
                return ResourceManager.GetString("DemoVersionFlavorTitle", resourceCulture);
            }
        }

        public static string DemoVersionFlavorTooLongTextDialogMessage {
            get {
                return ResourceManager.GetString("DemoVersionFlavorTooLongTextDialogMessage", resourceCulture);
            }
        }

        public static string DemoVersionFlavorTooLongTextDialogTitle {
            get {
                return ResourceManager.GetString("DemoVersionFlavorTooLongTextDialogTitle", resourceCulture);
            }
        }

        public static string Document {
            get {
                return ResourceManager.GetString("Document", resourceCulture);
            }
        }

        public static string EncodingFile {
            get {
                return ResourceManager.GetString("EncodingFile", resourceCulture);
            }
        }

        public static string English {
            get {
                return ResourceManager.GetString("English", resourceCulture);
            }
        }

        public static string EnterLicenseKeyDialogMessage {
            get {
                return ResourceManager.GetString("EnterLicenseKeyDialogMessage", resourceCulture);
            }
        }

        public static string EnterLicenseKeyDialogTitle {
            get {
                return ResourceManager.GetString("EnterLicenseKeyDialogTitle", resourceCulture);
            }
        }

        public static string ErrorNetwork {
            get {
                return ResourceManager.GetString("ErrorNetwork", resourceCulture);
            }
        }

        public static string ErrorNetworkHint {
            get {
                return ResourceManager.GetString("ErrorNetworkHint", resourceCulture);
            }
        }

        public static string ExecutionAntiPlagiarismMessage {
            get {
                return ResourceManager.GetString("ExecutionAntiPlagiarismMessage", resourceCulture);
            }
        }

        public static string ExecutionAntiPlagiarismTitle {
            get {
                return ResourceManager.GetString("ExecutionAntiPlagiarismTitle", resourceCulture);
            }
        }

        public static string ExitFromProgramButtonText {
            get {
                return ResourceManager.GetString("ExitFromProgramButtonText", resourceCulture);
            }
        }

        public static string FailedToSaveReportDialogMessage {
            get {
                return ResourceManager.GetString("FailedToSaveReportDialogMessage", resourceCulture);
            }
        }

        public static string FailedToSaveReportDialogTitle {
            get {
                return ResourceManager.GetString("FailedToSaveReportDialogTitle", resourceCulture);
            }
        }

        public static string FillCertificateFormDialogTitle {
            get {
                return ResourceManager.GetString("FillCertificateFormDialogTitle", resourceCulture);
            }
        }

        public static string FillReportFormDialogTitle {
            get {
                return ResourceManager.GetString("FillReportFormDialogTitle", resourceCulture);
            }
        }

        public static string FullVersionFlavorTitle {
            get {
                return ResourceManager.GetString("FullVersionFlavorTitle", resourceCulture);
            }
        }

        public static string GoogleEn {
            get {
                return ResourceManager.GetString("GoogleEn", resourceCulture);
            }
        }

        public static string GooglePl {
            get {
                return ResourceManager.GetString("GooglePl", resourceCulture);
            }
        }

        public static string InvalidLicenseKeyDialogMessage {
            get {
                return ResourceManager.GetString("InvalidLicenseKeyDialogMessage", resourceCulture);
            }
        }

        public static string InvalidLicenseKeyDialogTitle {
            get {
                return ResourceManager.GetString("InvalidLicenseKeyDialogTitle", resourceCulture);
            }
        }

        public static string NewBookmark {
            get {
                return ResourceManager.GetString("NewBookmark", resourceCulture);
            }
        }

        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        public static global::System.Drawing.Bitmap PatternImage {
            get {
                object obj = ResourceManager.GetObject("PatternImage", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static string PdfExtensionTitle {
            get {
                return ResourceManager.GetString("PdfExtensionTitle", resourceCulture);
            }
        }

        public static string PlagiarismScore {
            get {
                return ResourceManager.GetString("PlagiarismScore", resourceCulture);
            }
        }

        public static string Polish {
            get {
                return ResourceManager.GetString("Polish", resourceCulture);
            }
        }

        public static string RemoveTabConfirmationDialogMessage {
            get {
                return ResourceManager.GetString("RemoveTabConfirmationDialogMessage", resourceCulture);
            }
        }

        public static string RemoveTabConfirmationDialogTitle {
            get {
                return ResourceManager.GetString("RemoveTabConfirmationDialogTitle", resourceCulture);
            }
        }

        public static string Report {
            get {
                return ResourceManager.GetString("Report", resourceCulture);
            }
        }

        public static string ReportAuthor {
            get {
                return ResourceManager.GetString("ReportAuthor", resourceCulture);
            }
        }

        public static string ReportCharactersCount {
            get {
                return ResourceManager.GetString("ReportCharactersCount", resourceCulture);
            }
        }

        public static string ReportChartCategoryOther {
            get {
                return ResourceManager.GetString("ReportChartCategoryOther", resourceCulture);
            }
        }

        public static string ReportChartDescription {
            get {
                return ResourceManager.GetString("ReportChartDescription", resourceCulture);
            }
        }

        public static string ReportDateOfGeneration {
            get {
                return ResourceManager.GetString("ReportDateOfGeneration", resourceCulture);
            }
        }

        public static string ReportDocumentFingerprint {
            get {
                return ResourceManager.GetString("ReportDocumentFingerprint", resourceCulture);
            }
        }

        public static string ReportPlagiarismScore {
            get {
                return ResourceManager.GetString("ReportPlagiarismScore", resourceCulture);
            }
        }

        public static string ReportSentencesCount {
            get {
                return ResourceManager.GetString("ReportSentencesCount", resourceCulture);
            }
        }

        public static string ReportTableColumnNumber {
            get {
                return ResourceManager.GetString("ReportTableColumnNumber", resourceCulture);
            }
        }

        public static string ReportTableColumnPlagiarizedText {
            get {
                return ResourceManager.GetString("ReportTableColumnPlagiarizedText", resourceCulture);
            }
        }

        public static string ReportTableColumnSource {
            get {
                return ResourceManager.GetString("ReportTableColumnSource", resourceCulture);
            }
        }

        public static string ReportTableColumnWebsiteRank {
            get {
                return ResourceManager.GetString("ReportTableColumnWebsiteRank", resourceCulture);
            }
        }

        public static string ReportTableColumnWebsiteWeight {
            get {
                return ResourceManager.GetString("ReportTableColumnWebsiteWeight", resourceCulture);
            }
        }

        public static string ReportTableDescription {
            get {
                return ResourceManager.GetString("ReportTableDescription", resourceCulture);
            }
        }

        public static string ReportThesisTitle {
            get {
                return ResourceManager.GetString("ReportThesisTitle", resourceCulture);
            }
        }

        public static string ReportTitle {
            get {
                return ResourceManager.GetString("ReportTitle", resourceCulture);
            }
        }

        public static string ResultExportCsvMessageError {
            get {
                return ResourceManager.GetString("ResultExportCsvMessageError", resourceCulture);
            }
        }

        public static string ResultExportCsvMessageSuccess {
            get {
                return ResourceManager.GetString("ResultExportCsvMessageSuccess", resourceCulture);
            }
        }

        public static string ResultExportCsvTitle {
            get {
                return ResourceManager.GetString("ResultExportCsvTitle", resourceCulture);
            }
        }

        public static string SpeedExecutionFast {
            get {
                return ResourceManager.GetString("SpeedExecutionFast", resourceCulture);
            }
        }

        public static string SpeedExecutionMedium {
            get {
                return ResourceManager.GetString("SpeedExecutionMedium", resourceCulture);
            }
        }

        public static string SpeedExecutionSlow {
            get {
                return ResourceManager.GetString("SpeedExecutionSlow", resourceCulture);
            }
        }

        public static string Text1 {
            get {
                return ResourceManager.GetString("Text1", resourceCulture);
            }
        }

        public static string TextExtensionTitle {
            get {
                return ResourceManager.GetString("TextExtensionTitle", resourceCulture);
            }
        }

        public static string TooManyDocumentesToCheckDialogMessage {
            get {
                return ResourceManager.GetString("TooManyDocumentesToCheckDialogMessage", resourceCulture);
            }
        }

        public static string TooManyDocumentsToCheckDialogTitle {
            get {
                return ResourceManager.GetString("TooManyDocumentsToCheckDialogTitle", resourceCulture);
            }
        }

        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }

        public static string Waiting {
            get {
                return ResourceManager.GetString("Waiting", resourceCulture);
            }
        }

        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
    }
}
