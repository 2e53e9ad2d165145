/*
 * Names three file kinds, TXT, PDF and DOCX, each with a reader class here.
 */
namespace BusinessLayers.Enums
{
    public enum Extension
    {
        TXT,
        PDF,
        DOCX
    }
}
