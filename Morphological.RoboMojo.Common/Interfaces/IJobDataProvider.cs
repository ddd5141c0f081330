namespace Morphological.RoboMojo.Common.Interfaces
{
    using System.Collections.Generic;
    using Morphological.RoboMojo.Common.Info;

    /// <summary>
    /// A repository of jobs.
    /// </summary>
    public interface IJobDataProvider
    {
        /// <summary>
        /// Gets all jobs.
        /// </summary>
        /// <returns>collection of jobs</returns>
        JobInfoCollection GetAllJobs();

        /// <summary>
        /// Renames an existing job.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="jobName">The new name.</param>
        void UpdateJobName(int jobId, string jobName);

        /// <summary>
        /// Adds a job; the repository gives its id.
        /// </summary>
        /// <param name="jobName">The name of the job.</param>
        void AddNewJob(string jobName);

        /// <summary>
        /// Deletes a job and its tasks.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        void DeleteJob(int jobId);

        /// <summary>
        /// Backs up the repository.
        /// </summary>
        void BackUpRepository();

        /// <summary>
        /// Gets the settings of the provider.
        /// </summary>
        /// <returns>a dictionary of setting names and values</returns>
        Dictionary<string, string> GuessWhatMyConfigIs();
    }
}
