using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Morphological.RoboMojo.Common.Info;
using Morphological.RoboMojo.Common.Interfaces;
using Morphological.RoboMojo.Common.Utilities;

namespace Morphological.RoboMojo.DataProviderXml
{
	/// <summary>
	/// The job repository: the jobs with their tasks in one XML file. Every call reads the file,
	/// and every change writes it, so one instance per provider key sees the same data.
	/// </summary>
	public class XmlDataProvider : IJobDataProvider, ITaskDataProvider
	{
		/// <summary>
		/// The full path of the repository's XML file; a relative setting is taken from the
		/// program's base directory.
		/// </summary>
		public static string LocationOfRepositoryXml
		{
			get
			{
				return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigHelper.GetAppSetting(AppSettingKeys.LocationOfRepositoryXml));
			}
		}

		/// <summary>
		/// Output's the current settings of the provider.
		/// </summary>
		/// <returns>Returns the Dictionary object of the provider's settings.</returns>
		public Dictionary<string, string> GuessWhatMyConfigIs()
		{
			return new Dictionary<string, string> { { "LocationOfRepositoryXml", LocationOfRepositoryXml } };
		}

		/// <summary>
		/// Gets all jobs.
		/// </summary>
		/// <returns>collection of jobs</returns>
		public JobInfoCollection GetAllJobs()
		{
			JobInfoCollection jobs = new JobInfoCollection();
			jobs.AddRange(Load().Elements("Job").Select(job => new JobInfo { JobId = (int)job.Attribute("Id"), JobName = (string)job.Attribute("Name") }));
			return jobs;
		}

		/// <summary>
		/// Adds a job, giving it the next free id.
		/// </summary>
		/// <param name="jobName">The name of the job.</param>
		public void AddNewJob(string jobName)
		{
			XElement jobs = Load();
			jobs.Add(new XElement("Job", new XAttribute("Id", NextId(jobs.Elements("Job"))), new XAttribute("Name", jobName)));
			Save(jobs);
		}

		/// <summary>
		/// Renames an existing job.
		/// </summary>
		/// <param name="jobId">The job id.</param>
		/// <param name="jobName">The new name.</param>
		public void UpdateJobName(int jobId, string jobName)
		{
			XElement jobs = Load();
			FindJob(jobs, jobId).SetAttributeValue("Name", jobName);
			Save(jobs);
		}

		/// <summary>
		/// Deletes an existing job with its tasks.
		/// </summary>
		/// <param name="jobId">The job id.</param>
		public void DeleteJob(int jobId)
		{
			XElement jobs = Load();
			FindJob(jobs, jobId).Remove();
			Save(jobs);
		}

		/// <summary>
		/// Copies the repository file to the same name plus .bak, replacing the last backup.
		/// </summary>
		public void BackUpRepository()
		{
			File.Copy(LocationOfRepositoryXml, LocationOfRepositoryXml + ".bak", true);
		}

		/// <summary>
		/// Gets the tasks of a job, in the order they were added.
		/// </summary>
		/// <param name="jobId">The job id.</param>
		/// <returns>collection of tasks, empty for an unknown job</returns>
		public TaskInfoCollection GetAllTasksForJob(int jobId)
		{
			TaskInfoCollection tasks = new TaskInfoCollection();
			tasks.AddRange(Load().Elements("Job").Where(job => (int)job.Attribute("Id") == jobId).Elements("Task").Select(task => new TaskInfo
			{
				TaskId = (int)task.Attribute("Id"),
				ParentJobId = jobId,
				TaskName = (string)task.Attribute("Name"),
				SourcePath = (string)task.Attribute("Source"),
				TargetPath = (string)task.Attribute("Target"),
				Options = (string)task.Attribute("Options"),
				Priority = (int)task.Attribute("Priority")
			}));
			return tasks;
		}

		/// <summary>
		/// Adds a task to its parent job, giving it the next free id.
		/// </summary>
		/// <param name="task">The task.</param>
		public void AddNewTask(SaveNewTaskInfo task)
		{
			XElement jobs = Load();
			FindJob(jobs, task.ParentJobId).Add(TaskElement(NextId(jobs.Descendants("Task")), task));
			Save(jobs);
		}

		/// <summary>
		/// Replaces an existing task's values.
		/// </summary>
		/// <param name="task">The task, found by its ParentJobId and TaskId.</param>
		public void UpdateTask(UpdateTaskInfo task)
		{
			XElement jobs = Load();
			FindTask(jobs, task.ParentJobId, task.TaskId).ReplaceWith(TaskElement(task.TaskId, task));
			Save(jobs);
		}

		/// <summary>
		/// Deletes an existing task of a job.
		/// </summary>
		/// <param name="parentJobId">The parent job id.</param>
		/// <param name="taskId">The task id.</param>
		public void DeleteTask(int parentJobId, int taskId)
		{
			XElement jobs = Load();
			FindTask(jobs, parentJobId, taskId).Remove();
			Save(jobs);
		}

		/// <summary>
		/// A missing file is an empty repository.
		/// </summary>
		private static XElement Load()
		{
			return File.Exists(LocationOfRepositoryXml) ? XElement.Load(LocationOfRepositoryXml) : new XElement("Jobs");
		}

		private static void Save(XElement jobs)
		{
			jobs.Save(LocationOfRepositoryXml);
		}

		private static int NextId(IEnumerable<XElement> elements)
		{
			return elements.Select(element => (int)element.Attribute("Id")).DefaultIfEmpty().Max() + 1;
		}

		private static XElement FindJob(XElement jobs, int jobId)
		{
			return jobs.Elements("Job").Single(job => (int)job.Attribute("Id") == jobId);
		}

		private static XElement FindTask(XElement jobs, int parentJobId, int taskId)
		{
			return FindJob(jobs, parentJobId).Elements("Task").Single(task => (int)task.Attribute("Id") == taskId);
		}

		private static XElement TaskElement(int taskId, TaskInfo task)
		{
			return new XElement(
				"Task",
				new XAttribute("Id", taskId),
				new XAttribute("Name", task.TaskName),
				new XAttribute("Source", task.SourcePath),
				new XAttribute("Target", task.TargetPath),
				new XAttribute("Options", task.Options),
				new XAttribute("Priority", task.Priority));
		}
	}
}
