/*
 * A user control whose code only loads its XAML layout through InitializeComponent and adds no
 * behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace lorlavan.src.Controls
{
    /// <summary>
    /// Interaction logic for SemaphoreControl.xaml
    /// </summary>
    public partial class CSemaphoreControl : UserControl
    {
        public CSemaphoreControl()
        {
            InitializeComponent();
        }
    }
}
