/*
 * Starts RoboMojoCMD as its own dotnet process and checks what it prints: /J lists the jobs, /C
 * the configuration, and a job id runs that job.
 */
namespace Morphological.RoboMojo.Tests
{
	using System;
	using System.Configuration;
	using System.Diagnostics;
	using System.IO;
	using Morphological.RoboMojo.BusinessLogic;
	using Morphological.RoboMojo.Common.Info;
	using Xunit;

	public class RoboMojoCMDTests
	{
		[Fact]
		public void JobsAndConfigArePrinted()
		{
			string repository = TestSettings.UseNewRepository();
			JobManager manager = new JobManager();
			manager.AddNewJob("Documents");
			manager.AddNewJob("Photos");

			string jobs = Run("/J");
			string config = Run("/C");

			Assert.Contains("2 Jobs Available:", jobs);
			Assert.Contains("1\tDocuments", jobs);
			Assert.Contains("2\tPhotos", jobs);
			// The program is expected to report the test's base directory, since Run starts the
			// program from that folder.
			Assert.Contains("Base Directory =" + Environment.NewLine + "\t" + AppContext.BaseDirectory, config);
			Assert.Contains("IJobDataProvider =" + Environment.NewLine + "\tMorphological.RoboMojo.DataProviderXml.XmlDataProvider", config);
			Assert.Contains("ITaskDataProvider =" + Environment.NewLine + "\tMorphological.RoboMojo.DataProviderXml.XmlDataProvider", config);
			Assert.Contains("ITaskExecutorProvider =" + Environment.NewLine + "\tMorphological.RoboMojo.TaskExecutorMSRoboCopy.RoboMojo", config);
			Assert.Contains("LocationOfRepositoryXml =" + Environment.NewLine + "\t" + repository, config);
			Assert.Contains("LocationOfRoboCopyEXE =", config);
		}

		[Fact]
		public void AJobRunsAllItsTasksBeforeTheProgramReturns()
		{
			TestSettings.UseNewRepository();
			string root = TestSettings.NewSourceFolder();
			JobManager manager = new JobManager();
			manager.AddNewJob("Backup");
			manager.AddNewTask(new SaveNewTaskInfo(1, "One", Path.Combine(root, "source"), Path.Combine(root, "one"), "/NP", 100));
			manager.AddNewTask(new SaveNewTaskInfo(1, "Two", Path.Combine(root, "source"), Path.Combine(root, "two"), "/NP", 100));

			// Run waits for the process to exit, so both copies existing afterwards means the
			// program ran every task before returning.
			Run("1");

			Assert.True(File.Exists(Path.Combine(root, "one", "a.txt")));
			Assert.True(File.Exists(Path.Combine(root, "two", "a.txt")));
		}

		[Fact]
		public void AnErrorRunningAJobIsPrintedAndTheProgramReturns()
		{
			TestSettings.UseNewRepository();
			// Points the executor at a robocopy that does not exist; the program must print that
			// path and still exit, or Run's ReadToEnd would never return.
			TestSettings.Set(TaskExecutorMSRoboCopy.AppSettingKeys.LocationOfRoboCopyEXE, "/no/such/robocopy");
			JobManager manager = new JobManager();
			manager.AddNewJob("Backup");
			manager.AddNewTask(new SaveNewTaskInfo(1, "One", "/a", "/b", "/NP", 100));

			Assert.Contains("'/no/such/robocopy'", Run("1"));
		}

		/// <summary>
		/// Runs RoboMojoCMD as a process, with the test's settings as its App.config.
		/// </summary>
		/// <returns>what it printed</returns>
		private static string Run(string arguments)
		{
			string program = Path.Combine(AppContext.BaseDirectory, "RoboMojoCMD.dll");
			// The child process reads its settings from RoboMojoCMD.dll.config, so the test host's
			// config file, holding the settings just set, is copied over it before each start,
			// overwriting any earlier copy.
			File.Copy(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath, program + ".config", true);
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + program + "\" " + arguments) { RedirectStandardOutput = true };
			using (Process process = Process.Start(start))
			{
				// Output is read to the end before WaitForExit, so a full output pipe cannot stall
				// the child while the test waits.
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output;
			}
		}
	}
}
