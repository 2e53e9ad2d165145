/*
 * Static helpers for fetching and tidying web content. GetSource downloads a page after an
 * optional pause and returns it with HTML entities decoded; both the search and the scoring
 * classes download through it. RemoveUnwantedTags reduces markup to strong, em and u, and
 * OpenWebPage passes a URL to Process.Start.
 */
using System.Collections.Generic;
using HtmlAgilityPack;
using System.Net;
using System;
using System.Diagnostics;
using System.Linq;

namespace BusinessLayer
{
    public static class BrowserHelper
    {
        public static string GetSource(string url, byte speedExecution = 0)
        {
            // speedExecution is a pause in whole seconds, 0 to 255 as a byte; Search passes its
            // own value through.
            System.Threading.Thread.Sleep(speedExecution * 1000);
            var html = string.Empty;
            using (WebClient client = new WebClient())
            {
                // The page is read in a fixed code page and then entity-decoded, so later parsing
                // sees "&amp;" as a plain "&".
                client.Encoding = System.Text.Encoding.GetEncoding(28592);
                html = client.DownloadString(url);
                html = System.Net.WebUtility.HtmlDecode(html);
            }

            return html;
        }

        /// <summary>
        /// Walks the tree breadth first: an element other than strong, em or u is unwrapped, its
        /// children moved in front of it and queued so they are checked in turn; text is kept.
        /// Example: "&lt;p&gt;a &lt;b&gt;b&lt;/b&gt; &lt;em&gt;c&lt;/em&gt;&lt;/p&gt;" becomes "a b
        /// &lt;em&gt;c&lt;/em&gt;". Null or empty input gives an empty string.
        /// </summary>
        public static string RemoveUnwantedTags(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return string.Empty;
            }

            var document = new HtmlAgilityPack.HtmlDocument();
            document.LoadHtml(data);

            string[] acceptableTags = new string[] { "strong", "em", "u" };

            var nodes = new Queue<HtmlNode>(document.DocumentNode.SelectNodes("./*|./text()"));
            while (nodes.Count > 0)
            {
                var node = nodes.Dequeue();
                var parentNode = node.ParentNode;

                if (!acceptableTags.Contains(node.Name) && node.Name != "#text")
                {
                    var childNodes = node.SelectNodes("./*|./text()");

                    if (childNodes != null)
                    {
                        foreach (var child in childNodes)
                        {
                            nodes.Enqueue(child);
                            parentNode.InsertBefore(child, node);
                        }
                    }

                    parentNode.RemoveChild(node);

                }
                else if (node.Name != "#text")
                {
                    // A kept tag stays, but its children are checked as well.
                    foreach (var child in node.SelectNodes("./*|./text()") ?? Enumerable.Empty<HtmlNode>())
                    {
                        nodes.Enqueue(child);
                    }
                }
            }

            return document.DocumentNode.InnerHtml;
        }

        public static void OpenWebPage(string url)
        {
            Process.Start(url);
        }
    }

}
