namespace Morphological.RoboMojo.BusinessLogic
{
	using System;
	using Morphological.RoboMojo.Common.Delegates;
	using Morphological.RoboMojo.Common.Info;
	using Morphological.RoboMojo.Common.Interfaces;
	using Morphological.RoboMojo.Common.Utilities;

	/// <summary>
	/// This job executor executes tasks through the configured
	/// task executor provider.
	/// </summary>
	public class JobExecutor
	{
		private ITaskExecutorProvider taskExecutorProvider = null;

		/// <summary>
		/// Occurs when task complete.
		/// </summary>
		public event CommonDelegates.OnTaskComplete TaskComplete;

		/// <summary>
		/// Occurs when error.
		/// </summary>
		public event CommonDelegates.OnError Error;

		/// <summary>
		/// Initializes a new instance of the <see cref="JobExecutor"/> class.
		/// </summary>
		public JobExecutor()
		{
			// The provider is loaded once per executor; a load failure here escapes the
			// constructor.
			this.taskExecutorProvider = (ITaskExecutorProvider)ProviderLoader.CreateInstanceFromConfig(AppSettingKeys.ITaskExecutorProvider);
			this.taskExecutorProvider.TaskComplete += this.taskExecutorProvider_TaskComplete;
			// Provider events are re-raised through this class, so callers subscribe here and
			// never see the provider directly.
			this.taskExecutorProvider.Error += new CommonDelegates.OnError(taskExecutorProvider_Error);
		}

		/// <summary>
		/// Raises the Error event.
		/// </summary>
		/// <param name="errorMessage">The error message.</param>
		private void taskExecutorProvider_Error(string errorMessage)
		{
			// With no subscribers the message is silently dropped.
			if (this.Error != null)
			{
				this.Error(errorMessage);
			}
		}

		/// <summary>
		/// Raises the TaskComplete event.
		/// </summary>
		private void taskExecutorProvider_TaskComplete()
		{
			if (this.TaskComplete != null)
			{
				this.TaskComplete();
			}
		}

		/// <summary>
		/// Execute the process for task
		/// </summary>
		/// <param name="task">the job to execute</param>
		/// <returns>true for success otherwise false</returns>
		public bool ExecuteTask(TaskInfo task)
		{
			// Never throws to the caller: a false result or any exception becomes an Error event
			// plus a false return.
			try
			{
				bool success = this.taskExecutorProvider.ExecuteTask(task);

				if (success)
				{
					return true;
				}
				else
				{
					// The provider gives no reason on false, so a generic message is raised.
					this.taskExecutorProvider_Error("Unable to execute task.");

					return false;
				}
			}
			catch (Exception exception)
			{
				this.taskExecutorProvider_Error(exception.Message);

				return false;
			}
		}

		/// <summary>
		/// Execute the process for tasks
		/// </summary>
		/// <param name="tasks">the jobs to execute</param>
		public void ExecuteTasks(TaskInfoCollection tasks)
		{
			try
			{
				// No result is returned; failures surface only through the Error event.
				this.taskExecutorProvider.ExecuteTasks(tasks);
			}
			catch (Exception exception)
			{
				this.taskExecutorProvider_Error(exception.Message);
			}
		}

		/// <summary>
		/// Options for the task executor, as given by the provider
		/// </summary>
		/// <returns>the provider's options</returns>
		public string Options()
		{
			// Not wrapped, so provider exceptions propagate to the caller.
			return this.taskExecutorProvider.Options();
		}
	}
}
