/*
 * Drives JobManager over the XML repository: ids the repository assigns, task edits kept within
 * their job, deleting a job together with its tasks, the JobChange event, backups only after a
 * change, and the provider settings that ConfigReporter gathers.
 */
namespace Morphological.RoboMojo.Tests
{
	using System.IO;
	using System.Linq;
	using Morphological.RoboMojo.BusinessLogic;
	using Morphological.RoboMojo.Common.Info;
	using Xunit;

	public class JobManagerTests
	{
		[Fact]
		public void AddedJobsAreListedWithTheIdsTheRepositoryGives()
		{
			TestSettings.UseNewRepository();
			JobManager manager = new JobManager();
			Assert.Empty(manager.ListAllJobs());

			manager.AddNewJob("Documents");
			manager.AddNewJob("Photos");

			// XmlDataProvider.NextId takes the highest Id plus one, and DefaultIfEmpty gives 0 for
			// an empty file, so the two jobs get ids 1 and 2.
			Assert.Equal(new[] { "1 Documents", "2 Photos" }, manager.ListAllJobs().Select(job => job.JobId + " " + job.JobName));
		}

		[Fact]
		public void TasksAreAddedUpdatedAndDeletedInTheirJob()
		{
			TestSettings.UseNewRepository();
			JobManager manager = new JobManager();
			manager.AddNewJob("Documents");
			manager.AddNewJob("Photos");
			manager.AddNewTask(new SaveNewTaskInfo(2, "Letters", "/a", "/b", "/S", 100));
			// Task ids come from NextId over every Task in the file through Descendants, not only
			// this job's tasks, so these two get 1 and 2.
			manager.AddNewTask(new SaveNewTaskInfo(2, "Bills", "/c", "/d", "/E", 100));

			TaskInfoCollection tasks = manager.ListTasksForJob(2);
			Assert.Equal(new[] { "1 2 Letters /a /b /S 100", "2 2 Bills /c /d /E 100" }, tasks.Select(Describe));
			Assert.Empty(manager.ListTasksForJob(1));

			// UpdateTask finds the element by ParentJobId and TaskId and replaces it entirely, so
			// every field is given here.
			manager.UpdateTask(new UpdateTaskInfo { TaskId = 1, ParentJobId = 2, TaskName = "Mail", SourcePath = "/e", TargetPath = "/f", Options = "/MIR", Priority = 5 });
			manager.DeleteTask(2, 2);

			Assert.Equal(new[] { "1 2 Mail /e /f /MIR 5" }, manager.ListTasksForJob(2).Select(Describe));
		}

		[Fact]
		public void AJobIsRenamedAndDeletedWithItsTasks()
		{
			string repository = TestSettings.UseNewRepository();
			JobManager manager = new JobManager();
			manager.AddNewJob("Documents");
			manager.AddNewJob("Photos");
			manager.AddNewTask(new SaveNewTaskInfo(1, "Letters", "/a", "/b", "/S", 100));

			manager.UpdateJobName(2, "Pictures");
			manager.DeleteJob(1);

			Assert.Equal(new[] { "2 Pictures" }, manager.ListAllJobs().Select(job => job.JobId + " " + job.JobName));
			// The Job element removed by DeleteJob contains its Task elements, so the task's name
			// must be gone from the file text.
			Assert.DoesNotContain("Letters", File.ReadAllText(repository));
		}

		[Fact]
		public void JobChangeFiresOnEveryChange()
		{
			TestSettings.UseNewRepository();
			JobManager manager = new JobManager();
			int changes = 0;
			manager.JobChange += () => changes++;

			manager.AddNewJob("Documents");
			manager.AddNewTask(new SaveNewTaskInfo(1, "Letters", "/a", "/b", "/S", 100));
			manager.DeleteTask(1, 1);

			// One event for each of the three changes: two adds and one delete.
			Assert.Equal(3, changes);
		}

		[Fact]
		public void BackupNowIfNeededBacksUpOnlyAfterAChange()
		{
			string repository = TestSettings.UseNewRepository();
			JobManager manager = new JobManager();

			manager.BackupNowIfNeeded();
			// With no change yet, no .bak file may be written.
			Assert.False(File.Exists(repository + ".bak"));

			manager.AddNewJob("Documents");
			manager.BackupNowIfNeeded();
			// After a change, the backup must hold the same text as the repository.
			Assert.Equal(File.ReadAllText(repository), File.ReadAllText(repository + ".bak"));
		}

		[Fact]
		public void ConfigReporterGivesEveryProviderAndItsSettings()
		{
			string repository = TestSettings.UseNewRepository();

			var config = ConfigReporter.GuessWhatMyConfigIs();

			// The expected entries map each interface name to its configured type, alongside each
			// provider's own settings such as the repository path.
			Assert.Equal("Morphological.RoboMojo.DataProviderXml.XmlDataProvider", config["IJobDataProvider"]);
			Assert.Equal("Morphological.RoboMojo.DataProviderXml.XmlDataProvider", config["ITaskDataProvider"]);
			Assert.Equal("Morphological.RoboMojo.TaskExecutorMSRoboCopy.RoboMojo", config["ITaskExecutorProvider"]);
			Assert.Equal(repository, config["LocationOfRepositoryXml"]);
			Assert.EndsWith("stubs/robocopy", config["LocationOfRoboCopyEXE"]);
		}

		private static string Describe(TaskInfo task)
		{
			// Joins every field with spaces, so a whole task can be compared as one string.
			return string.Join(" ", task.TaskId, task.ParentJobId, task.TaskName, task.SourcePath, task.TargetPath, task.Options, task.Priority);
		}
	}
}
