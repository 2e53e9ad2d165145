/*
 * Holds one checked link and the share of the searched text found there.
 */
namespace BusinessLayer.Model
{
    public class AntyplagiateResult
    {
        public string Link { get; set; }

        public int PercentageValue { get; set; }
    }
}
