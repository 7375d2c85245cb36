/*
 * A lesson view whose code-behind holds only a constructor, which loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using SLF;
using lorlavan.src.Engine;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using CytaRen.RTB;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Interaction logic for ViewLesson6.xaml
    /// </summary>
    public partial class CViewLesson6 : UserControl
    {
        public CViewLesson6()
        {
            InitializeComponent();
        }
    }
}
