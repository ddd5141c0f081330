namespace Morphological.RoboMojo.Common.Delegates
{
    /// <summary>
    /// The delegates shared by the task executor providers and their callers.
    /// </summary>
    public class CommonDelegates
    {
        /// <summary>
        /// Raised when a task has completed.
        /// </summary>
        public delegate void OnTaskComplete();

        /// <summary>
        /// Raised when an error occurs during task execution.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        public delegate void OnError(string errorMessage);
    }
}
