namespace CytaRen.CompareEngine
{
    /// <summary>
    /// Směr zpracování
    /// </summary>
    public enum EDirection
    {
        /// <summary>
        /// Zleva doprava
        /// </summary>
        Left,
        /// <summary>
        /// Zprava doleva
        /// </summary>
        Right,
        /// <summary>
        /// Nedefinováno
        /// </summary>
        Null
    }
}
