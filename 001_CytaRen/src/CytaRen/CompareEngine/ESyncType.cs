namespace CytaRen.CompareEngine
{
    /// <summary>
    ///  Typ uživatelské synchronizace
    /// </summary>
    public enum ESyncType
    {
        /// <summary>
        ///  Shoda (show in substring mode is string1)
        /// </summary>
        Perfect, 
        /// <summary>
        /// Neshoda (show in substring mode is string2)
        /// </summary>
        Similar, 
        /// <summary>
        /// Nedefinováno
        /// </summary>
        Null
    }
}
