/*
 * Tests three business-layer helpers. It checks AddRange and predicate removal on
 * ObservableRangeCollection, the task from AntiplagiarismThread that waits for the thread to be
 * enabled, and the SplitSentence extension.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using BusinessLayer;
using BusinessLayers.Antiplagiarism;
using BusinessLayers.Collections;
using Xunit;

namespace AntiplagiarismApp.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void RangeCollectionTakesLazyQueriesOverItselfAndRemovesByPredicate()
        {
            var collection = new ObservableRangeCollection<string> { "a" };
            var resets = 0;
            collection.CollectionChanged += (sender, e) => resets += e.Action == NotifyCollectionChangedAction.Reset ? 1 : 0;

            // As the loading of files adds the tabs that have no entry yet.
            var ids = collection.Select(id => id);
            collection.AddRange(new[] { "a", "b" }.Where(item => ids.All(id => id != item)));
            // The source enumerates the collection itself. Getting only a2 and b2 shows the items
            // are read before any is added.
            collection.AddRange(collection.Select(id => id + "2"));

            Assert.Equal(new[] { "a", "b", "a2", "b2" }, collection);
            Assert.Equal(2, resets);

            collection.Remove(id => id.EndsWith("2"));
            Assert.Equal(new[] { "a", "b" }, collection);
        }

        [Fact]
        public async Task WaitingEndsOnlyOnceTheThreadIsEnabled()
        {
            var thread = new AntiplagiarismThread();
            thread.Disabled();

            var waiting = thread.WaitUntilEnabledThread();
            await Task.Delay(500);
            Assert.False(waiting.IsCompleted);

            thread.Enabled();
            // WhenAny returns whichever task ends first, so this passes only if the wait ends
            // within five seconds of Enabled.
            Assert.Same(waiting, await Task.WhenAny(waiting, Task.Delay(5000)));
        }

        [Fact]
        public void SplitSentenceCutsLongTextJustBeforeSpaces()
        {
            var text = string.Join(" ", Enumerable.Range(1, 40).Select(i => "word" + i));

            // word1 to word40 come to 270 characters (9×5 + 31×6 letters plus 39 spaces), so a
            // limit of 80 must give more than two pieces.
            var positions = text.SplitSentence(' ', 80);
            var pieces = positions.Select(position => text.Substring(position.Start, position.Length)).ToArray();

            Assert.True(pieces.Length > 2);
            Assert.Equal(text, string.Concat(pieces));
            Assert.All(positions.Take(positions.Length - 1), position => Assert.Equal(' ', text[position.End + 1]));
        }
    }
}
