/*
 * Checks the library path of a check end to end. The constructor writes four pages into the
 * temporary folder and starts a SearchEngine over that folder. Each test then runs a sentence
 * through GoogleInternetSearch and AntyplagiateParserModel the way Check does, and asserts on the
 * flag, the links and the plagiarisms that come back. The port is read from _engine.Port after
 * Start, and the URL variable and every expected link are built from it. Dispose clears the
 * variable and stops the engine before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BusinessLayer;
using BusinessLayers.Enums;
using SearchServer;
using Xunit;

namespace AntiplagiarismApp.Tests
{
    /// <summary>
    /// The check's library path, as MainWindow.RunThread takes it, against the search stand-in.
    /// </summary>
    public class SearchTests : TemporaryFolderTests
    {
        /// <summary>
        /// Appears in both a.html and b.txt, so a search for it should return two links.
        /// </summary>
        private const string SHARED_SENTENCE = "Wspólne zdanie stoi na dwóch stronach naraz";
        /// <summary>
        /// Written exactly in c.txt and with its last two parts upper-cased in d.txt, so the two
        /// pages match differently when case counts.
        /// </summary>
        private const string SCORED_SENTENCE = "Pierwsza część zdania, druga część zdania, trzecia część zdania";

        private readonly SearchEngine _engine;

        public SearchTests()
        {
            // The line break, the extra spaces and the upper-case word inside the paragraph test
            // that matching ignores case and white space.
            File.WriteAllText(Path.Combine(Folder, "a.html"),
                $"<html><body><p>Wstęp. Zażółć GĘŚLĄ\n   jaźń w starym domu.</p> {SHARED_SENTENCE}.</body></html>");
            File.WriteAllText(Path.Combine(Folder, "b.txt"), $"Inny tekst. {SHARED_SENTENCE}.");
            File.WriteAllText(Path.Combine(Folder, "c.txt"), $"{SCORED_SENTENCE}.");
            File.WriteAllText(Path.Combine(Folder, "d.txt"), "Pierwsza część zdania, DRUGA CZĘŚĆ ZDANIA, TRZECIA CZĘŚĆ ZDANIA.");
            _engine = new SearchEngine(0, Folder);
            _engine.Start();
            // Set only after Start, so the URL holds the port the engine reports once it is
            // running.
            Environment.SetEnvironmentVariable("ANTIPLAGIARISM_SEARCH_URL", $"http://127.0.0.1:{_engine.Port}");
        }

        public override void Dispose()
        {
            // Cleared so the value does not carry over past this instance.
            Environment.SetEnvironmentVariable("ANTIPLAGIARISM_SEARCH_URL", null);
            _engine.Dispose();
            base.Dispose();
        }

        private string Link(string file)
        {
            // Builds the full link expected for a file, so assertions compare whole URLs rather
            // than file names.
            return $"http://127.0.0.1:{_engine.Port}/pages/{file}";
        }

        private static (bool found, IList<string> links, AntyplagiateParserModel parserModel) Check(string sentence)
        {
            // Runs the same steps as a check: search, hand the search to the parser, take nodes
            // from the returned HTML, then ask whether the sentence is found and which links hold
            // it. The parser model is returned too, so the last test can call GetPlagiarisms on
            // that same instance after these calls.
            var internetSearch = new GoogleInternetSearch(Culture.PL);
            internetSearch.Search(sentence, 0);
            var parserModel = new AntyplagiateParserModel(internetSearch);
            var nodes = parserModel.GetNodesFromTextAboveLinkInSearcher(internetSearch.Html);
            return (parserModel.TextContainsInSearcher(nodes, sentence), parserModel.GetMatchedLinksForSentence(nodes, sentence), parserModel);
        }

        [Fact]
        public void SentenceOnOnePageIsFoundWhateverItsCaseAndWhiteSpace()
        {
            var result = Check("zażółć gęślą jaźń w starym domu");

            Assert.True(result.found);
            Assert.Equal(new[] { Link("a.html") }, result.links);
        }

        [Fact]
        public void SentenceGivesTheLinksOfAllPagesHoldingIt()
        {
            // Assert.Equal compares the sequences in order, so a.html must come before b.txt.
            Assert.Equal(new[] { Link("a.html"), Link("b.txt") }, Check(SHARED_SENTENCE).links);

            var missing = Check("Tego zdania nie ma na żadnej ze stron");
            Assert.False(missing.found);
            Assert.Empty(missing.links);
        }

        [Fact]
        public void PlagiarismsKeepOnlyPagesHoldingMoreThanHalfOfTheText()
        {
            // d.txt is found too, since the search ignores letter case, but its copy matches the
            // text case by case only in the first third.
            var result = Check(SCORED_SENTENCE);
            Assert.Equal(new[] { Link("c.txt"), Link("d.txt") }, result.links);

            var plagiarisms = result.parserModel.GetPlagiarisms();

            // Only c.txt is kept: it matches the whole text exactly, which gives 100, while d.txt
            // matches case by case in only a third, which is not more than half.
            var plagiarism = Assert.Single(plagiarisms);
            Assert.Equal(Link("c.txt"), plagiarism.Link);
            Assert.Equal(100, plagiarism.PercentageValue);
        }
    }
}
