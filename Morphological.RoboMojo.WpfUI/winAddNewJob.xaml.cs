/*
 * Dialog that passes the typed job name to the assigned JobManager's AddNewJob, then closes.
 */
namespace Morphological.RoboMojo.WpfUI {
    using System.Windows;
    using Morphological.RoboMojo.BusinessLogic;

    public partial class winAddNewJob : Window {
        /// <summary>
        /// Must be set before the save button is clicked, or the handler throws on null.
        /// </summary>
        public JobManager JobManager = null;

        public winAddNewJob() {
            this.InitializeComponent();
        }

        private void btnSaveNewJob_Click(object sender, RoutedEventArgs e) {
            this.JobManager.AddNewJob(this.txtJobName.Text);
            this.Close();
        }
    }
}
