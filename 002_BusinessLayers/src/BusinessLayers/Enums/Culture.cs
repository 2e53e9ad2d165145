/*
 * Lists cultures; GoogleInternetSearch maps EN to .com and PL to .pl.
 */
namespace BusinessLayers.Enums
{
    public enum Culture
    {
        PL,
        EN
    }
}
