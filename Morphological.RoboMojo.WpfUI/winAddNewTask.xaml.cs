/*
 * Dialog that builds a task from the typed name, source, target and options, saves it under
 * CurrentJob through JobManager, then closes. The options button only raises ShowMeOptions, so a
 * listener decides what to show.
 */
namespace Morphological.RoboMojo.WpfUI {
    using System.Windows;
    using Morphological.RoboMojo.BusinessLogic;
    using Morphological.RoboMojo.Common.Info;

    public partial class winAddNewTask : Window {
        /// <summary>
        /// This and CurrentJob must be set before saving, since the save handler reads both without
        /// a null check.
        /// </summary>
        public JobManager JobManager = null;
        public JobInfo CurrentJob = null;
        public event OnShowMeOptions ShowMeOptions;
        public delegate void OnShowMeOptions();

        public winAddNewTask() {
            this.InitializeComponent();
        }

        private void btnShowHideOptions_Click(object sender, RoutedEventArgs e) {
            if (this.ShowMeOptions != null) {
                this.ShowMeOptions();
            }
        }

        private void btnSaveNewTask_Click(object sender, RoutedEventArgs e) {
            this.JobManager.AddNewTask(new SaveNewTaskInfo(this.CurrentJob.JobId, this.txtTaskName.Text, this.txtSource.Text, this.txtTarget.Text, this.txtOptions.Text, 100));
            this.Close();
        }
    }
}
