/*
 * Pairs a text fragment with its diff type; both are fixed at construction.
 */
namespace CytaRen.CompareEngine
{
    public class CDiffItem
    {
        public CDiffItem(string text, EDiffType type)
        {
            pText = text;
            pType = type;
        }

        public string pText { get; private set; }
        public EDiffType pType { get; private set; }
    }
}
