using System;

using System.Collections.Generic;

using System.Linq;

using AntiplagiarismApp.Cultures;

using AntiplagiarismApp.ViewModels;

namespace AntiplagiarismApp.Report
{
    /// <summary>
    /// Provides a helper functions for generating pdf antiplagiarism report.
    /// </summary>
    class AntiplagiarismResultHelper
    {
        /// <summary>
        /// Maximum weight of a website in a rank in web search.
        /// </summary>
        private const int MAX_WEBISTE_RANK_WEIGHT = 5;

        /// <summary>
        /// List of sentences with it's hit results.
        /// </summary>
        private IList<SentenceResultViewModel> results;

        /// <summary>
        /// Initializes members of the class.
        /// </summary>
        ///
        /// <param name="results">List of sentences with it's hit results.</param>
        public AntiplagiarismResultHelper(IList<SentenceResultViewModel> results)
        {
            this.results = results;
        }

        /// <summary>
        /// Creates dictionary with link occurrences count.
        /// </summary>
        ///
        /// <returns>
        /// Dictionary that contains information about matched website links and their overall occurrences count.
        /// </returns>
        public Dictionary<string, int> GetLinksCountDictionary()
        {
            Dictionary<string, int> dictionary = new Dictionary<string, int>();
            foreach (SentenceResultViewModel result in results)
            {
                // The first link in each sentence's list has weight 5, and each later one has one
                // less, with a floor of 1.
                int weight = MAX_WEBISTE_RANK_WEIGHT;
                foreach (string link in result.MatchedLinksForText)
                {
                    if (dictionary.ContainsKey(link))
                    {
                        dictionary[link] += Math.Max(weight, 1);
                    }
                    else
                    {
                        dictionary[link] = Math.Max(weight, 1);
                    }

                    weight--;
                }
            }

            // OrderByDescending is stable, so links with equal totals keep the order in which they
            // were first seen.
            var sortedDictionary = dictionary.OrderByDescending(x => x.Value)
                .ToDictionary(x => x.Key, x => x.Value);

            return sortedDictionary;
        }

        /// <summary>
        /// Creates dictionary, by which one can acquire websites that matched a certain sentence.
        /// </summary>
        ///
        /// <returns>
        /// Dictionary that contains anti-plagiarism results grouped by a sentence.
        /// </returns>
        public Dictionary<string, List<Website>> GetMatchedWebsitesForSentencesDictionary()
        {
            var dictionary = new Dictionary<string, List<Website>>();
            foreach (SentenceResultViewModel result in results)
            {
                string sentence = result.Text;
                List<Website> websites = new List<Website>();
                int counter = 0;
                // The position in MatchedLinksForText is the search rank, starting at 1.
                foreach (string link in result.MatchedLinksForText)
                {
                    // For 7 links the weights are 5, 4, 3, 2, 1, 1, 1.
                    int weight = Math.Max(MAX_WEBISTE_RANK_WEIGHT - counter, 1);
                    var website = new Website(link, counter + 1, weight);
                    websites.Add(website);
                    counter++;
                }

                // When sentences have the same text, only the first one's websites are kept.
                if (!dictionary.ContainsKey(sentence))
                {
                    dictionary.Add(sentence, websites);
                }
            }

            return dictionary;
        }
    }

    /// <summary>
    /// Defines a website in a antiplagiarism report.
    /// </summary>
    public class Website
    {
        /// <summary>
        /// Link to the website.
        /// </summary>
        public string Link { get; }

        /// <summary>
        /// Indicates rank of the Link in web search.
        /// </summary>
        public int RankInWebSearch { get; }

        /// <summary>
        /// Indicates a weight with which this website adds to the overall sentence coverage.
        /// </summary>
        public int RankWeight { get; }

        /// <summary>
        /// Initializes member variables of the class.
        /// </summary>
        ///
        /// <param name="link">Link to the website.</param>
        /// <param name="rank">Rank of the website in web search.</param>
        /// <param name="rankWeight">Indicates a weight with which this website adds to the overall sentence coverage.</param>
        public Website(string link, int rank, int rankWeight)
        {
            Link = link;
            RankInWebSearch = rank;
            RankWeight = rankWeight;
        }
    }
}
