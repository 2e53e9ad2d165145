// Stand-in for the web search engine: answers GET /search?q=TEXT with a result page in the markup
// that GoogleInternetSearch and AntyplagiateParserModel read, one result for each page of the
// folder that holds TEXT, and GET /pages/<file> with that page.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace SearchServer
{
    public sealed class SearchEngine : IDisposable
    {
        private const int CONTEXT_WORDS = 4;

        // The code page in which BrowserHelper.GetSource decodes every page.
        private static readonly Encoding PageEncoding = Encoding.GetEncoding(28592);

        private readonly TcpListener _listener;
        private readonly string _folder;

        /// <summary>
        /// Port 0 takes any free port; Port tells which one once started.
        /// </summary>
        public SearchEngine(int port, string folder)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _folder = folder;
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (var client = _listener.AcceptTcpClient())
                    {
                        Answer(client.GetStream());
                    }
                }
            }
            catch (Exception exception) when (exception is SocketException || exception is ObjectDisposedException)
            {
                // The listener was stopped.
            }
        }

        private void Answer(NetworkStream stream)
        {
            var reader = new StreamReader(stream, Encoding.ASCII);
            var target = (reader.ReadLine() ?? string.Empty).Split(' ').ElementAtOrDefault(1) ?? string.Empty;
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
                // The headers are not needed.
            }

            var status = "200 OK";
            string body;
            if (target.StartsWith("/search?"))
            {
                var query = target.Substring("/search?".Length).Split('&').FirstOrDefault(part => part.StartsWith("q=")) ?? "q=";
                body = Search(WebUtility.UrlDecode(query.Substring(2)));
            }
            else if (target.StartsWith("/pages/") && File.Exists(PagePath(target)))
            {
                body = File.ReadAllText(PagePath(target));
            }
            else
            {
                status = "404 Not Found";
                body = "<html><body>Not found</body></html>";
            }

            var content = PageEncoding.GetBytes(body);
            var head = Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: text/html; charset=iso-8859-2\r\n" +
                $"Content-Length: {content.Length}\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(content, 0, content.Length);
        }

        private string PagePath(string target)
        {
            return Path.Combine(_folder, Path.GetFileName(WebUtility.UrlDecode(target.Substring("/pages/".Length))));
        }

        private string Search(string text)
        {
            var searched = Normalize(text);
            var results = new StringBuilder();
            // Files are read in ordinal file-name order and every matching page is listed. A real
            // web search engine ranks its results by relevance instead.
            foreach (var path in Directory.GetFiles(_folder).OrderBy(path => path, StringComparer.Ordinal))
            {
                var page = Normalize(Regex.Replace(File.ReadAllText(path), "<[^>]*>", " "));
                // A page matches only when it holds the whole query as one run, compared
                // case-insensitively after tags are stripped and white space collapsed. An empty
                // query matches nothing. A real web search engine also finds pages whose words
                // appear apart.
                var index = searched.Length == 0 ? -1 : page.IndexOf(searched, StringComparison.OrdinalIgnoreCase);
                if (index < 0)
                {
                    continue;
                }

                var file = Path.GetFileName(path);
                var before = page.Substring(0, index).Split(' ').Reverse().Take(CONTEXT_WORDS + 1).Reverse();
                var after = page.Substring(index + searched.Length).Split(' ').Take(CONTEXT_WORDS + 1);
                var snippet = string.Join(" ", before) + page.Substring(index, searched.Length) + string.Join(" ", after);
                results.Append($"<div class=\"g\"><h3 class=\"r\"><a href=\"/url?q=http://127.0.0.1:{Port}/pages/{Uri.EscapeDataString(file)}&amp;sa=U\">" +
                    $"{WebUtility.HtmlEncode(file)}</a></h3><div class=\"s\">{WebUtility.HtmlEncode(snippet)}</div></div>\n");
            }

            return $"<html><body>\n{results}</body></html>";
        }

        /// <summary>
        /// Runs of white space become one space.
        /// </summary>
        private static string Normalize(string text)
        {
            return Regex.Replace(WebUtility.HtmlDecode(text), @"\s+", " ").Trim();
        }
    }
}
