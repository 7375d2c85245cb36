using System.Windows.Forms;
using Microsoft.Win32;

namespace CytaRen.RTB
{
    /// <summary>
    /// ViewModeOnly is first, so it is the default (zero) value.
    /// </summary>
    public enum EEditMode
    {
        /// <summary>
        ///  Zobraz Mód
        /// </summary>
        ViewModeOnly,
        /// <summary>
        ///  Editovací mód
        /// </summary>
        EditMode,
        /// <summary>
        /// Svobodný mód
        /// </summary>
        FreeMode
    }
}
