/*
 * Opens a URL in one of two ways: in the program's own browser window, owned by the given window
 * and kept off the taskbar, or through the shell's default handler. In both cases any exception is
 * caught and its message is shown in a message box instead of propagating.
 */
using System;
using System.Windows;
using lorlavan.src.Dialogs;

namespace lorlavan.src
{
    public class CWebUtils
    {
        internal static void ShowUrl(string url, Window ownerWindow)
        {           
            try
            {
                CBrowserWindow browserWindow = new CBrowserWindow() { ShowInTaskbar = false, Owner = ownerWindow };
                browserWindow.Show(url);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }            
        }

        internal static void ShowUrlExternal(string url)
        {            
            try
            {
                // externi prohlizec
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }            
        }
    }
}
