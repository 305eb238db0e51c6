using System.Windows;
using System.Windows.Controls;

namespace HotKeys2
{
    /// <summary>
    /// Logica di interazione per WarnWindow.xaml
    /// </summary>
    public partial class WarnWindow : Window
    {
        public WarnWindow()
        {
            // Loads the layout from WarnWindow.xaml; named elements exist only after this call.
            InitializeComponent();
        }
    }
}
