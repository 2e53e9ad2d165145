/*
 * Declares a parser that scores a text as one double value.
 */
namespace BusinessLayer.Abstracts
{
    internal interface IAntiplagiarismParser
    {
        double Calculate(string text);
    }
}
