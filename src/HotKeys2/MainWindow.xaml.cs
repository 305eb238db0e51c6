using System.Windows;
using System.Windows.Controls;

namespace HotKeys2
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            // Check the file of each layer, creating the folder and the default file where missing or broken
            FileUtils.InitializeFile(FileUtils.filepath);
            FileUtils.InitializeFile(FileUtils.filepath2);
            FileUtils.InitializeFile(FileUtils.filepath3);
            FileUtils.InitializeFile(FileUtils.filepath4);
        }

        private void Layer_Click(object sender, RoutedEventArgs e)
        {
            int layerNo = int.Parse((string)((Button)sender).Tag);
            Key1Window keyWindow = new Key1Window(layerNo, ((App)Application.Current).productdevice);
            keyWindow.Key1WindowClosed += Key1Window_Closed;
            Hide();
            keyWindow.Show();
        }

        // Show the main window again once the layer's key settings window is closed
        private void Key1Window_Closed(object sender, Key1Window.Key1WindowClosedEventArgs e)
        {
            Show();
        }
    }
}
