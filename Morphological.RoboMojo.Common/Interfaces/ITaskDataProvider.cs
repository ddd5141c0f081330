namespace Morphological.RoboMojo.Common.Interfaces
{
    using Morphological.RoboMojo.Common.Info;

    /// <summary>
    /// A repository of the tasks of jobs.
    /// </summary>
    public interface ITaskDataProvider
    {
        /// <summary>
        /// Gets the tasks of a job, in the order they were added.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns>collection of tasks</returns>
        TaskInfoCollection GetAllTasksForJob(int jobId);

        /// <summary>
        /// Updates an existing task.
        /// </summary>
        /// <param name="task">The task.</param>
        void UpdateTask(UpdateTaskInfo task);

        /// <summary>
        /// Adds a task to its parent job; the repository gives its id.
        /// </summary>
        /// <param name="task">The task.</param>
        void AddNewTask(SaveNewTaskInfo task);

        /// <summary>
        /// Deletes a task of a job.
        /// </summary>
        /// <param name="parentJobId">The parent job id.</param>
        /// <param name="taskId">The task id.</param>
        void DeleteTask(int parentJobId, int taskId);
    }
}
