namespace Morphological.RoboMojo.WpfUI {
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Morphological.RoboMojo.BusinessLogic;
    using Morphological.RoboMojo.Common.Info;

    /// <summary>
    /// Lists the jobs and the selected job's tasks, and opens the dialogs that add them.
    /// </summary>
    public partial class MainWindow : Window {
        private JobManager jobManager = new JobManager();
        private JobExecutor jobExecutor = new JobExecutor();

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindow"/> class and lists the jobs.
        /// </summary>
        public MainWindow() {
            this.InitializeComponent();
            this.jobManager.JobChange += this.ListJobs;
            this.ListJobs();
        }

        /// <summary>
        /// Reloads the jobs, keeping the selected job, which reloads its tasks.
        /// </summary>
        private void ListJobs() {
            JobInfo selectedJob = this.lstJobs.SelectedItem as JobInfo;
            JobInfoCollection jobs = this.jobManager.ListAllJobs();
            this.lstJobs.ItemsSource = jobs;
            this.lstJobs.SelectedItem = selectedJob == null ? null : jobs.Find(job => job.JobId == selectedJob.JobId);
        }

        private void lstJobs_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            JobInfo selectedJob = this.lstJobs.SelectedItem as JobInfo;
            this.lstTasks.ItemsSource = selectedJob == null ? null : this.jobManager.ListTasksForJob(selectedJob.JobId);
            this.btnAddTask.IsEnabled = selectedJob != null;
        }

        private void btnAddJob_Click(object sender, RoutedEventArgs e) {
            new winAddNewJob { JobManager = this.jobManager, Owner = this }.ShowDialog();
        }

        private void btnAddTask_Click(object sender, RoutedEventArgs e) {
            winAddNewTask addNewTask = new winAddNewTask { JobManager = this.jobManager, CurrentJob = (JobInfo)this.lstJobs.SelectedItem, Owner = this };
            addNewTask.ShowMeOptions += () => {
                winOptions options = new winOptions { Owner = addNewTask };
                options.PopulateOptions(this.jobExecutor.Options());
                options.Show();
            };
            addNewTask.ShowDialog();
        }

        private void Window_Closing(object sender, CancelEventArgs e) {
            this.jobManager.BackupNowIfNeeded();
        }
    }
}
