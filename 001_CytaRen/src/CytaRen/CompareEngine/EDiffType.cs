using DiffMatchPatch;

namespace CytaRen.CompareEngine
{
    /// <summary>
    /// Typ tokenu
    /// </summary>
    public enum ETokenType
    {
        /// <summary>
        /// Text
        /// </summary>
        Text,
        /// <summary>
        /// Dělící znak
        /// </summary>
        Separator
    }

    /// <summary>
    /// Typ rozdílu
    /// </summary>
    public enum EDiffType
    {
        /// <summary>
        /// Text se shoduje
        /// </summary>
        Equal,
        /// <summary>
        /// Text se neshoduje
        /// </summary>
        Mismatch,
        /// <summary>
        /// Text je nově vložen
        /// </summary>
        Insert,
        /// <summary>
        /// Text je smazán
        /// </summary>
        Delete
    }

    /// <summary>
    /// Typ počítání chyb
    /// </summary>
    public enum EErrorCounting 
    {
        /// <summary>
        /// Sloučit chyby dohromady
        /// </summary>
        Merge,
        /// <summary>
        ///  počítat chyby left right odděleně
        /// </summary>
        Separate
    }
}
