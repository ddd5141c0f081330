namespace Morphological.RoboMojo.Common.Info
{
    using System.Collections.Generic;

    /// <summary>
    /// A job: a named list of tasks.
    /// </summary>
    public class JobInfo
    {
        /// <summary>
        /// Gets or sets the unique identifier of the job.
        /// </summary>
        public int JobId { get; set; }

        /// <summary>
        /// Gets or sets the name of the job.
        /// </summary>
        public string JobName { get; set; }
    }

    /// <summary>
    /// A collection of jobs.
    /// </summary>
    public class JobInfoCollection : List<JobInfo>
    {
    }
}
