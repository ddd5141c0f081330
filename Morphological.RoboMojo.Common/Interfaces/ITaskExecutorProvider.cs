namespace Morphological.RoboMojo.Common.Interfaces
{
    using System.Collections.Generic;
    using Morphological.RoboMojo.Common.Delegates;
    using Morphological.RoboMojo.Common.Info;

    /// <summary>
    /// A provider that executes tasks.
    /// </summary>
    public interface ITaskExecutorProvider
    {
        /// <summary>
        /// Occurs when a task has completed.
        /// </summary>
        event CommonDelegates.OnTaskComplete TaskComplete;

        /// <summary>
        /// Occurs when an error occurs during task execution.
        /// </summary>
        event CommonDelegates.OnError Error;

        /// <summary>
        /// Executes a task and waits for it to end.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <returns>true for success otherwise false</returns>
        bool ExecuteTask(TaskInfo task);

        /// <summary>
        /// Executes the tasks one after the other, without waiting.
        /// </summary>
        /// <param name="tasks">The tasks.</param>
        void ExecuteTasks(TaskInfoCollection tasks);

        /// <summary>
        /// Gets the help on the options the provider takes.
        /// </summary>
        /// <returns>the options text</returns>
        string Options();

        /// <summary>
        /// Gets the settings of the provider.
        /// </summary>
        /// <returns>a dictionary of setting names and values</returns>
        Dictionary<string, string> GuessWhatMyConfigIs();
    }
}
