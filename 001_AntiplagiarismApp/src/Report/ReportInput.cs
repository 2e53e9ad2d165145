/*
 * Carries the data a PDF report is built from: the title, the author, the identifier of the
 * compared file, the overall result and the per-sentence matches. Every property is get-only and
 * is set once in the constructor, which accepts null for any of them without checking.
 */
namespace AntiplagiarismApp.Report
{
    using System.Collections.Generic;
    using Certificate;
    using ViewModels;

    /// <summary>
    /// Klasa wejściowa do generowania raportu w formacie PDF.
    /// </summary>
    internal class ReportInput
    {
        #region PROPERTIES

        /// <summary>
        /// Tytuł raportu.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Autor sprawdzanego pliku.
        /// </summary>
        public string Author { get; }

        /// <summary>
        /// Identyfikator pliku porównywanego. Stanowi ścieżkę do pliku.
        /// </summary>
        public string Fingerprint { get; }

        /// <summary>
        /// Wynik procentowy porównania.
        /// </summary>
        public AntiplagiarismResult FinalResult { get; }

        /// <summary>
        /// Lista wyników dopasowań z porównywaniem zdań.
        /// </summary>
        public IList<SentenceResultViewModel> Results { get; }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        /// <summary>
        /// Domyślny konstruktor.
        /// </summary>
        /// <param name="title">Tytuł raportu.</param>
        /// <param name="author">Autor sprawdzanego pliku.</param>
        /// <param name="fingerprint">Identyfikator pliku porównywanego.</param>
        /// <param name="antiplagiarismFinalResult">Wynik procentowy porównania.</param>
        /// <param name="results">Lista wyników dopasowań z porównywaniem zdań.</param>
        public ReportInput(
            string title,
            string author,
            string fingerprint,
            AntiplagiarismResult antiplagiarismFinalResult,
            IList<SentenceResultViewModel> results)
        {
            Title = title;
            Author = author;
            // Fingerprint is kept as a plain string, and nothing here checks that it names an
            // existing path.
            Fingerprint = fingerprint;
            FinalResult = antiplagiarismFinalResult;
            // The list is stored by reference rather than copied, so later changes to the caller's
            // list show up in Results.
            Results = results;
        }

        #endregion CONSTRUCTORS
    }
}
