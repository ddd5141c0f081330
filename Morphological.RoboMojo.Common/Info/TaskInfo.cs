namespace Morphological.RoboMojo.Common.Info
{
    using System.Collections.Generic;

    /// <summary>
    /// A task of a job: one copy from a source folder to a target folder.
    /// </summary>
    public class TaskInfo
    {
        /// <summary>
        /// Gets or sets the unique identifier of the task.
        /// </summary>
        public int TaskId { get; set; }

        /// <summary>
        /// Gets or sets the id of the job the task belongs to.
        /// </summary>
        public int ParentJobId { get; set; }

        /// <summary>
        /// Gets or sets the name of the task.
        /// </summary>
        public string TaskName { get; set; }

        /// <summary>
        /// Gets or sets the source folder.
        /// </summary>
        public string SourcePath { get; set; }

        /// <summary>
        /// Gets or sets the target folder.
        /// </summary>
        public string TargetPath { get; set; }

        /// <summary>
        /// Gets or sets the options handed to the task executor.
        /// </summary>
        public string Options { get; set; }

        /// <summary>
        /// Gets or sets the priority of the task.
        /// </summary>
        public int Priority { get; set; }
    }

    /// <summary>
    /// A collection of tasks.
    /// </summary>
    public class TaskInfoCollection : List<TaskInfo>
    {
    }

    /// <summary>
    /// A new task to be saved; the repository gives its id.
    /// </summary>
    public class SaveNewTaskInfo : TaskInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SaveNewTaskInfo"/> class.
        /// </summary>
        /// <param name="parentJobId">The id of the job the task belongs to.</param>
        /// <param name="taskName">The name of the task.</param>
        /// <param name="sourcePath">The source folder.</param>
        /// <param name="targetPath">The target folder.</param>
        /// <param name="options">The options handed to the task executor.</param>
        /// <param name="priority">The priority of the task.</param>
        public SaveNewTaskInfo(int parentJobId, string taskName, string sourcePath, string targetPath, string options, int priority)
        {
            this.ParentJobId = parentJobId;
            this.TaskName = taskName;
            this.SourcePath = sourcePath;
            this.TargetPath = targetPath;
            this.Options = options;
            this.Priority = priority;
        }
    }

    /// <summary>
    /// An existing task, found by its TaskId and ParentJobId, with its new values.
    /// </summary>
    public class UpdateTaskInfo : TaskInfo
    {
    }
}
