/*
 * Implementers receive a Windows Forms Message and return a bool.
 */
using System.Windows.Forms;
using Microsoft.Win32;

namespace CytaRen.RTB
{
    public interface IKeyboardProcessor
    {

       

        bool HandleMessage(Message m);
    }

}
