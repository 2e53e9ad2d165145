/*
 * Describes a web search: Search fetches a results page into Html, and GetLinks reads result links
 * from it.
 */
using HtmlAgilityPack;

namespace BusinessLayer.Abstracts
{
    public interface IInternetSearch
    {
        string ClassNameCssForText { get; set; }
        string Html { get; set; }
        string SearchText { get; set; }
        string Url { get; set; }

        string[] GetLinks();
        void Search(string text, byte speedExecution);
    }
}
