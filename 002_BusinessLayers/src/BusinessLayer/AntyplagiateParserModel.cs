/*
 * Scores how much of a searched text appears on pages found by an IInternetSearch, whose Search
 * must run first. GetPlagiarisms takes the links from that search and downloads each page through
 * BrowserHelper.GetSource. It keeps the pages that hold over half of the text, counted as its
 * longest leading run of whole words. The remaining methods test a sentence against snippet
 * elements picked from the results page by the browser's text class.
 */
using BusinessLayer.Abstracts;
using BusinessLayer.Model;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace BusinessLayer
{
    public class AntyplagiateParserModel
    {
        private IInternetSearch browser;

        /// <summary>
        /// Turns each CR LF pair into one space; a lone CR or LF stays as it is.
        /// </summary>
        public static string CleaningText(string text)
        {
            text = Regex.Replace(text, "(\\r\\n)", " ");
            return text;
        }

        public AntyplagiateParserModel(IInternetSearch browser)
        {
            this.browser = browser;
        }

        public AntyplagiateResult[] GetPlagiarisms()
        {
            IList<AntyplagiateResult> result = new List<AntyplagiateResult>();
            var links = this.browser.GetLinks();
            var text = this.browser.SearchText;
            foreach (var item in links)
            {
                var site = BrowserHelper.GetSource(item);
                var value = this.CheckInPercentageValue(site, text);
                result.Add(new AntyplagiateResult { Link = item, PercentageValue = value });
            }

            // Scores are integers and the test is strict, so a page scoring exactly 50 is dropped.
            return result.Where(elem => elem.PercentageValue > 50).ToArray();
        }

        public bool TextContainsOnWebSite(string source, string text)
        {
            var checkedText = string.Copy(text);
            // Tabs become spaces but line breaks are deleted, so "foo\r\nbar" reads "foobar"; the
            // compare then ignores case under the current culture.
            source = Regex.Replace(source, "(\\t)", " ");
            source = Regex.Replace(source, @"(\n)|(\r)", "");
            source = Regex.Replace(source, @"\s", " ");
            return source.CaseInsensitiveContains(checkedText, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Returns elements whose class attribute equals the search engine's text class exactly;
        /// multi-class values do not match.
        /// </summary>
        public HtmlNode[] GetNodesFromTextAboveLinkInSearcher(string html)
        {
            var textClassNameSearcher = this.browser.ClassNameCssForText;
            var document = new HtmlAgilityPack.HtmlDocument();
            document.LoadHtml(html);
            return document.DocumentNode.Descendants().Where(elem =>
              elem.Attributes["class"] != null
              && elem.Attributes["class"].Value == textClassNameSearcher).ToArray();
        }

        public bool TextContainsInSearcher(HtmlNode[] nodes, string sentence)
        {
            // Returns at the first node whose text holds the sentence; an empty array gives false.
            foreach (var node in nodes)
            {
                var result = node.InnerText;
                if (this.TextContainsOnWebSite(result, sentence))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// For each snippet that contains the sentence, in page order, the link of its result: the
        /// anchor in the h3 before the snippet, read as GoogleInternetSearch.GetLinks reads it.
        /// </summary>
        public IList<string> GetMatchedLinksForSentence(HtmlNode[] nodes, string sentence)
        {
            IList<string> result = new List<string>();
            foreach (var node in nodes)
            {
                // Snippets whose parent lacks an h3 holding an anchor with an href are skipped
                // rather than thrown on.
                var href = node.ParentNode?.Element("h3")?.Element("a")?.GetAttributeValue("href", null);
                if (href == null || !this.TextContainsOnWebSite(node.InnerText, sentence))
                    continue;

                var match = Regex.Match(WebUtility.UrlDecode(href), "http[^&]*");
                if (match.Success)
                    result.Add(match.Value);
            }

            return result;
        }

        /// <summary>
        /// Drops whole words from the end until the rest occurs in the page, then gives the kept
        /// length as an integer percentage. Example: "alpha beta gamma" (16 chars) on a page with
        /// "alpha beta" but not "gamma" keeps 10 chars, so 1000 / 16 = 62.
        /// </summary>
        private int CheckInPercentageValue(string source, string text)
        {
            var checkedText = string.Copy(text);
            // Line breaks and tabs become spaces here instead of being deleted as in
            // TextContainsOnWebSite.
            source = Regex.Replace(source, @"(\n)|(\t)|(\r)", " ");
            source = Regex.Replace(source, @"\s", " ");
            while (true)
            {
                // Ordinal and case-sensitive, unlike TextContainsOnWebSite; the loop ends because
                // cutting reaches the empty string, which every source contains.
                if (source.Contains(checkedText))
                    break;
                checkedText = checkedText.TrimEnd();
                checkedText = checkedText.Remove(Math.Max(checkedText.LastIndexOf(' '), 0));
            }

            return (checkedText.Length * 100) / text.Length;
        }
    }
}
