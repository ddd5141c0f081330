namespace Morphological.RoboMojo.BusinessLogic
{
	using System;
	using Morphological.RoboMojo.Common.Info;
	using Morphological.RoboMojo.Common.Interfaces;
	using Morphological.RoboMojo.Common.Utilities;

	/// <summary>
	/// Manages jobs and their tasks through the configured data providers
	/// </summary>
	public class JobManager
	{
		/// <summary>
		/// A common delegate for when the job changes
		/// </summary>
		public delegate void OnJobChange();

		/// <summary>
		/// event fired when job changes
		/// </summary>
		public event OnJobChange JobChange;

		// using a simple bool flag to determine when to make a backup.
		private bool dataHasChanged = false;
		private IJobDataProvider jobDataProvider = null;
		private ITaskDataProvider taskDataProvider = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="JobManager"/> class.
		/// loads the IJobDataProvider and ITaskDataProvider implementations
		/// Uses the AppSettingKeys.IJobDataProviderKey and AppSettingKeys.ITaskDataProviderKey for config keys
		/// </summary>
		public JobManager()
		{
			// Both providers are loaded from configuration at construction; a failure here leaves
			// no usable manager.
			this.jobDataProvider = (IJobDataProvider)ProviderLoader.CreateInstanceFromConfig(AppSettingKeys.IJobDataProviderKey);
			this.taskDataProvider = (ITaskDataProvider)ProviderLoader.CreateInstanceFromConfig(AppSettingKeys.ITaskDataProviderKey);
		}

		/// <summary>
		/// Gets a collection of all jobs
		/// </summary>
		/// <returns>collection of jobs</returns>
		public JobInfoCollection ListAllJobs()
		{
			return this.jobDataProvider.GetAllJobs();
		}

		/// <summary>
		/// Gets all the tasks for job.
		/// </summary>
		/// <param name="jobId">The job id.</param>
		/// <returns>collection of tasks</returns>
		public TaskInfoCollection ListTasksForJob(Int32 jobId)
		{
			return this.taskDataProvider.GetAllTasksForJob(jobId);
		}

		/// <summary>
		/// Updates the name of the job. Job id must exist
		/// </summary>
		/// <param name="jobId">the unique identifier of an existing job</param>
		/// <param name="jobName">a new name for the job. Keep it clean.</param>
		public void UpdateJobName(int jobId, string jobName)
		{
			this.jobDataProvider.UpdateJobName(jobId, jobName);
			// Set only after the provider call returns, so a throwing update neither marks data as
			// changed nor fires JobChange.
			this.dataHasChanged = true;
			// Every mutating method follows the same order: provider call, flag, then event, so
			// handlers see the stored change.
			if (this.JobChange != null)
			{
				this.JobChange();
			}
		}

		/// <summary>
		/// Updates the task. Task must exist.
		/// </summary>
		/// <param name="task">The task.</param>
		public void UpdateTask(UpdateTaskInfo task)
		{
			this.taskDataProvider.UpdateTask(task);
			this.dataHasChanged = true;
			if (this.JobChange != null)
			{
				this.JobChange();
			}
		}

		/// <summary>
		/// Adds the new task. A unique id and parent job id must be specified.
		/// </summary>
		/// <param name="task">The task.</param>
		public void AddNewTask(SaveNewTaskInfo task)
		{
			this.taskDataProvider.AddNewTask(task);
			this.dataHasChanged = true;
			if (this.JobChange != null)
			{
				this.JobChange();
			}
		}

		/// <summary>
		/// Adds the new job. Job id is not required.
		/// </summary>
		/// <param name="jobName">Name of the job. Keep it clean.</param>
		public void AddNewJob(string jobName)
		{
			this.jobDataProvider.AddNewJob(jobName);
			this.dataHasChanged = true;
			if (this.JobChange != null)
			{
				this.JobChange();
			}
		}

		/// <summary>
		/// Deletes the job. Job id must exist
		/// </summary>
		/// <param name="jobId">job id of a job</param>
		public void DeleteJob(Int32 jobId)
		{
			this.jobDataProvider.DeleteJob(jobId);
			this.dataHasChanged = true;
			if (this.JobChange != null)
			{
				this.JobChange();
			}
		}

		/// <summary>
		/// Deletes the task. Task and Job id must exist.
		/// </summary>
		/// <param name="parentJobId">The parent job id.</param>
		/// <param name="taskId">The task id.</param>
		public void DeleteTask(int parentJobId, int taskId)
		{
			this.taskDataProvider.DeleteTask(parentJobId, taskId);
			this.dataHasChanged = true;
			if (this.JobChange != null)
			{
				this.JobChange();
			}
		}

		/// <summary>
		/// Backs up the job repository if the data has changed.
		/// </summary>
		public void BackupNowIfNeeded()
		{
			// The flag is reset after each backup, so a later call backs up only after a new change.
			if (this.dataHasChanged)
			{
				// Only the job store is backed up; task changes also set the flag but go through
				// this same job provider call.
				this.jobDataProvider.BackUpRepository();
				this.dataHasChanged = false;
			}
		}
	}
}
