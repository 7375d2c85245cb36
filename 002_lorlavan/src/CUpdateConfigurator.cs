using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace lorlavan.src
{
    /// <summary>
    /// Pending-update flag (kept in the raw configuration) and the window set-up of update mode.
    /// </summary>
    public static class CUpdateConfigurator
    {
        public static bool LoadUpdatePending()
        {
            CRawConfig.Instance.Load();
            return CRawConfig.Instance.UpdatePending;
        }

        public static void SetUpdatePending()
        {
            CRawConfig.Instance.Load();
            CRawConfig.Instance.UpdatePending = true;
            CRawConfig.Instance.Save();
        }

        /// <summary>
        /// Update mode: the label's panel is shown with only the label active; in blind mode the
        /// label also takes the keyboard focus.
        /// </summary>
        public static void ConfigureBlindMode(Label label)
        {
            var panel = label.Parent as Panel;

            if (panel != null)
            {
                foreach (UIElement child in panel.Children)
                {
                    child.IsEnabled = child == label;
                }
                panel.Visibility = Visibility.Visible;
            }

            if (CRawConfig.Instance.FlagBlind)
            {
                label.Focusable = true;
                Keyboard.Focus(label);
            }
        }
    }
}
