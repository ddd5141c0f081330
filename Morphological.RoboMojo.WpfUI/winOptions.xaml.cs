/*
 * Window that only displays an options string. Callers fill the text box through PopulateOptions,
 * and the Loaded handler does nothing.
 */
namespace Morphological.RoboMojo.WpfUI {
    using System.Windows;

    public partial class winOptions : Window {
        public winOptions() {
            this.InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e) {
        }

        public void PopulateOptions(string options) {
            this.txtOptions.Text = options;
        }
    }
}
