namespace CytaRen.CompareEngine
{
    /// <summary>
    /// Typ operace rozdílu
    /// </summary>
    public enum Operation
    {
        /// <summary>
        /// Smazání textu
        /// </summary>
        DELETE,
        /// <summary>
        /// Vložení textu
        /// </summary>
        INSERT,
        /// <summary>
        /// Shodný text
        /// </summary>
        EQUAL
    }
}
