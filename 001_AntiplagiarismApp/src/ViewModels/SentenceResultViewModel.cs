/*
 * Holds one sentence of the checked text with its id, a link and its matched links.
 */
using System.Collections.Generic;

namespace AntiplagiarismApp.ViewModels
{
    public class SentenceResultViewModel
    {
        public int Id { get; set; }

        public string Text { get; set; }

        public string Link { get; set; }

        public IList<string> MatchedLinksForText { get; set; }
    }
}
