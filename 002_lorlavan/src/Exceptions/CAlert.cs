using System.Windows;

namespace lorlavan.src.Exceptions
{
    /// <summary>
    /// Message boxes owned by the given window.
    /// </summary>
    public static class CAlert
    {
        /// <summary>
        /// Error box: the message with the error code in the title.
        /// </summary>
        public static void Alert(uint errorCode, string message, Window owner)
        {
            MessageBox.Show(owner, message, "Error " + errorCode, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Box of CLang texts: title, message, and the hint below the message.
        /// </summary>
        public static void Alert(uint titleId, uint messageId, uint hintId, Window owner)
        {
            MessageBox.Show(owner, CLang.GetString((int)messageId) + "\n\n" + CLang.GetString((int)hintId),
                CLang.GetString((int)titleId), MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
