/*
 * Sends a query to a Google results page, or to the engine named by an environment variable, and
 * reads result links from the returned HTML. Search stores the text, URL and downloaded page;
 * GetLinks parses that stored page, so it reflects the last Search only. ClassNameCssForText
 * defaults to "s", the snippet class AntyplagiateParserModel looks for.
 */
using BusinessLayer.Abstracts;
using BusinessLayers.Enums;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;

namespace BusinessLayer
{
    public class GoogleInternetSearch : IInternetSearch
    {
        private string baseUrl { get; set; }

        public string Html { get; set; }
        public string SearchText { get; set; }
        public string Url { get; set; }
        public string ClassNameCssForText { get; set; } = "s";

        public GoogleInternetSearch(Culture culture)
        {
            var pathCulture = GetAddressUrl(culture);
            // The variable points the search at another engine, such as stubs/SearchServer.
            var searchUrl = Environment.GetEnvironmentVariable("ANTIPLAGIARISM_SEARCH_URL");
            // Trailing slashes are trimmed so Search can append "/search?q=" without doubling one;
            // an unset or empty variable falls back to the culture's domain.
            this.baseUrl = string.IsNullOrEmpty(searchUrl) ? $"https://www.google.{pathCulture}" : searchUrl.TrimEnd('/');
        }

        public void Search(string text, byte speedExecution)
        {
            SearchText = text;
            // Cleared before the download, so if GetSource throws, Html holds no page from an
            // earlier query.
            this.Html = string.Empty;
            // UrlEncode turns spaces into '+' and escapes other reserved characters.
            this.Url = $"{this.baseUrl}/search?q={HttpUtility.UrlEncode(text)}";
            this.Html = BrowserHelper.GetSource(this.Url, speedExecution);
        }

        private static string GetAddressUrl(Culture culture)
        {
            string result;
            switch (culture)
            {
                case Culture.EN:
                    result = "com"; break;
                case Culture.PL:
                // PL and any value not listed fall to the .pl domain.
                default:
                    result = "pl"; break;
            }

            return result;
        }

        /// <summary>
        /// Takes anchors with an href sitting directly under an h3 whose class is exactly "r". Each
        /// href is URL-decoded and the part from the first "http" up to the first &amp; is kept, so
        /// a redirect of the form /url?q=&lt;target&gt;&amp;sa=... yields &lt;target&gt;. An href
        /// without "http" adds nothing, and an empty Html gives an empty array.
        /// </summary>
        public string[] GetLinks()
        {
            IList<string> result = new List<string>();
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(this.Html);

            var linksInSearcher = doc.DocumentNode.Descendants().Where(elem =>
                elem.ParentNode.Name == "h3"
                && elem.ParentNode.Attributes["class"] != null
                && elem.ParentNode.Attributes["class"].Value == "r"
                && elem.Name == "a"
                && elem.Attributes["href"] != null).ToList();

            var pattern = new Regex(@"(http[^&]*)|(http[^&]*?.*)");
            foreach (var item in linksInSearcher)
            {
                var line = WebUtility.UrlDecode(item.Attributes["href"].Value);
                var match = pattern.Match(line);

                if (match.Success)
                {
                    if (!string.IsNullOrWhiteSpace(match.Groups[1].Value))
                    {
                        result.Add(match.Groups[1].Value);
                    }

                    if (!string.IsNullOrWhiteSpace(match.Groups[2].Value))
                    {
                        result.Add(match.Groups[2].Value);
                    }
                }
            }

            return result.ToArray();
        }
    }
}
