namespace Morphological.RoboMojo.WpfUI {
    using System.Windows;

    /// <summary>
    /// Interaction logic for winStyleTestBed.xaml
    /// </summary>
    public partial class winStyleTestBed : Window {
        /// <summary>
        /// None of the controls has an event handler, so this window only displays them.
        /// </summary>
        public winStyleTestBed() {
            this.InitializeComponent();
        }
    }
}
