using System.Linq;

using System.Collections.Generic;

using AntiplagiarismApp.Cultures;

using AntiplagiarismApp.ViewModels;

using MigraDocCore.DocumentObjectModel;

using MigraDocCore.DocumentObjectModel.Shapes;

using MigraDocCore.DocumentObjectModel.Shapes.Charts;

namespace AntiplagiarismApp.Report
{
    /// <summary>
    /// Creates plagiarism sources chart using MigraDoc library.
    /// </summary>
    class PlagiarismSourcesChartGenerator
    {
        /// <summary>
        /// Chart width.
        /// </summary>
        private const string CHART_WIDTH = "18cm";

        /// <summary>
        /// Chart height.
        /// </summary>
        private const string CHART_HEIGHT = "20cm";

        /// <summary>
        /// Maximum categories on a chart.
        /// </summary>
        private const int MAX_PIE_CHART_CATEGORIES = 9;

        /// <summary>
        /// List of sentences with it's hit results.
        /// </summary>
        private IList<SentenceResultViewModel> results;

        /// <summary>
        /// List of colors for pie chart.
        /// </summary>
        private static readonly Color[] PIE_CHART_COLORS_MIGRADOC = new Color[]
        {
            new Color(38, 114, 120),
            new Color(101, 51, 141),
            new Color(71, 112, 179),
            new Color(210, 31, 117),
            new Color(59, 54, 137),
            new Color(80, 174, 211),
            new Color(72, 178, 79),
            new Color(229, 116, 56),
            new Color(88, 89, 91),
            new Color(202, 217, 63)
        };

        /// <summary>
        /// Initializes members of the class.
        /// </summary>
        ///
        /// <param name="results">List of sentences with it's hit results.</param>
        public PlagiarismSourcesChartGenerator(IList<SentenceResultViewModel> results)
        {
            this.results = results;
        }

        /// <summary>
        /// Attaches a pie chart to a migradoc section objects.
        /// </summary>
        ///
        /// <param name="section">MigraDoc section object.</param>
        public void AttachChartToPdf(Section section)
        {
            var dictionary = createLinksCountDictionaryForChart();
            // Without any matched links, no chart is added and the section stays unchanged.
            if (dictionary.Count == 0)
            {
                return;
            }

            var chart = section.AddChart(ChartType.Pie2D);
            chart.Width = CHART_WIDTH;
            chart.Height = CHART_HEIGHT;
            var series = chart.SeriesCollection.AddSeries();
            foreach (KeyValuePair<string, int> item in dictionary)
            {
                // Values and X labels are added in the same enumeration order, so legend entry i
                // names slice i.
                series.Add(item.Value);
            }

            // This must run after all values are added, because it colours only the points that
            // exist.
            SetupSeriesElementsColors(series);
            var xSeries = chart.XValues.AddXSeries();
            foreach (KeyValuePair<string, int> item in dictionary)
            {
                xSeries.Add(item.Key);
            }

            chart.BottomArea.AddLegend();
            chart.DataLabel.Position = DataLabelPosition.Center;
            chart.DataLabel.Type = DataLabelType.Percent;
            chart.Left = ShapePosition.Center;
        }

        /// <summary>
        /// Sets up series elements colors.
        /// </summary>
        ///
        /// <param name="series">Series with elements.</param>
        private void SetupSeriesElementsColors(Series series)
        {
            // Each value added to the series is a Point, which is where the fill colour is set.
            var elements = series.Elements.Cast<Point>().ToArray();
            for (int i = 0; i < series.Elements.Count; i++)
            {
                // At most 10 slices reach the chart, one for each colour, so the modulo keeps only
                // larger series from going out of range.
                elements[i].FillFormat.Color = PIE_CHART_COLORS_MIGRADOC[i % PIE_CHART_COLORS_MIGRADOC.Length];
            }
        }

        /// <summary>
        /// Creates dictionary for chart generation.
        /// </summary>
        ///
        /// <returns>
        /// Dictionary with up to 10 elements.
        /// </returns>
        private Dictionary<string, int> createLinksCountDictionaryForChart()
        {
            var dictionary = new AntiplagiarismResultHelper(results).GetLinksCountDictionary();
            // Above 9 links, the first 9 in descending order stay and the rest are summed into one
            // extra slice. That gives 10 slices in total, matching the 10 colours. For example,
            // with 12 links the 3 smallest make up that slice.
            if (dictionary.Count > MAX_PIE_CHART_CATEGORIES)
            {
                var resultDictionary = new Dictionary<string, int>();
                int counter = 0;
                int otherItemsCount = 0;
                foreach (KeyValuePair<string, int> item in dictionary)
                {
                    if (counter < MAX_PIE_CHART_CATEGORIES)
                    {
                        resultDictionary.Add(item.Key, item.Value);
                    }
                    else
                    {
                        otherItemsCount += item.Value;
                    }

                    counter++;
                }

                resultDictionary.Add(Resources.ReportChartCategoryOther, otherItemsCount);

                // Sorting again places the combined slice by its total, so it can come before
                // individual links.
                var sortedDictionary = resultDictionary.OrderByDescending(x => x.Value)
                    .ToDictionary(x => x.Key, x => x.Value);

                return sortedDictionary;
            }

            return dictionary;
        }
    }
}
