using System.Windows.Controls;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// On-screen keyboard: CCharacterInputControl shows in it the picture of the finger to use.
    /// </summary>
    public class CKbControl : Image
    {
    }
}
