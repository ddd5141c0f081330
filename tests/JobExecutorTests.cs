/*
 * Runs JobExecutor against real folders in three ways: ExecuteTask, which returns a success flag;
 * ExecuteTasks, which returns at once and reports later through the TaskComplete and Error events;
 * and the options help text. Tests that wait for background work block on a CountdownEvent or
 * ManualResetEvent with a 30-second limit, so a missing event fails the test instead of hanging
 * it.
 */
namespace Morphological.RoboMojo.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading;
	using Morphological.RoboMojo.BusinessLogic;
	using Morphological.RoboMojo.Common.Info;
	using Xunit;

	public class JobExecutorTests
	{
		[Fact]
		public void ExecuteTaskCopiesTheSourceIntoTheDateStampedTarget()
		{
			TestSettings.UseNewRepository();
			string root = TestSettings.NewSourceFolder();

			bool success = new JobExecutor().ExecuteTask(new TaskInfo { SourcePath = Path.Combine(root, "source"), TargetPath = Path.Combine(root, "*DS*"), Options = "/NP" });

			Assert.True(success);
			// The *DS* in the target is expected to become today's date as yyyy-M-d, with month
			// and day unpadded, so a single-digit month gives one digit.
			Assert.True(File.Exists(Path.Combine(root, DateTime.Now.ToString("yyyy-M-d"), "a.txt")));
		}

		[Fact]
		public void ExecuteTasksRunsEveryTaskAndRaisesTaskCompleteForEach()
		{
			TestSettings.UseNewRepository();
			string root = TestSettings.NewSourceFolder();
			JobExecutor executor = new JobExecutor();
			// Set to two for the two tasks; Wait returns true only after TaskComplete has fired
			// once for each of them.
			CountdownEvent completed = new CountdownEvent(2);
			executor.TaskComplete += () => completed.Signal();

			executor.ExecuteTasks(new TaskInfoCollection
			{
				new TaskInfo { SourcePath = Path.Combine(root, "source"), TargetPath = Path.Combine(root, "one"), Options = "/NP" },
				new TaskInfo { SourcePath = Path.Combine(root, "source"), TargetPath = Path.Combine(root, "two"), Options = "/NP" }
			});

			Assert.True(completed.Wait(TimeSpan.FromSeconds(30)));
			Assert.True(File.Exists(Path.Combine(root, "one", "a.txt")));
			Assert.True(File.Exists(Path.Combine(root, "two", "a.txt")));
		}

		[Fact]
		public void ExecuteTaskOfATaskWithNoTargetFailsWithTheLikelyCause()
		{
			TestSettings.UseNewRepository();
			JobExecutor executor = new JobExecutor();
			List<string> errors = new List<string>();
			executor.Error += errors.Add;

			// A task with no TargetPath must return false and raise an error text containing
			// "Likely Cause".
			Assert.False(executor.ExecuteTask(new TaskInfo { SourcePath = "/a", Options = "/NP" }));
			Assert.Contains(errors, error => error.Contains("Likely Cause"));
		}

		[Fact]
		public void ARobocopyFailureIsAnErrorAndStopsTheJob()
		{
			TestSettings.UseNewRepository();
			string root = TestSettings.NewSourceFolder();
			JobExecutor executor = new JobExecutor();
			List<string> errors = new List<string>();
			int completed = 0;
			ManualResetEvent failed = new ManualResetEvent(false);
			executor.Error += error => { errors.Add(error); failed.Set(); };
			executor.TaskComplete += () => completed++;
			TaskInfo noSource = new TaskInfo { SourcePath = Path.Combine(root, "none"), TargetPath = Path.Combine(root, "one"), Options = "/NP" };

			// Run on its own, a missing source gives false and the plain message.
			Assert.False(executor.ExecuteTask(noSource));
			Assert.Equal("Unable to execute task.", errors[0]);

			// Cleared so that the wait below sees only an error from the ExecuteTasks run.
			failed.Reset();
			executor.ExecuteTasks(new TaskInfoCollection { noSource, new TaskInfo { SourcePath = Path.Combine(root, "source"), TargetPath = Path.Combine(root, "two"), Options = "/NP" } });
			Assert.True(failed.WaitOne(TimeSpan.FromSeconds(30)));
			// Inside a run of tasks, the same missing source must surface as robocopy's exit code
			// 16, and the run must stop there: no completions, and the second task's folder never
			// made.
			Assert.Equal("Robocopy failed with exit code 16.", errors[1]);
			Assert.Equal(0, completed);
			Assert.False(Directory.Exists(Path.Combine(root, "two")));
		}

		[Fact]
		public void AFollowingTaskThatCannotStartIsAnError()
		{
			TestSettings.UseNewRepository();
			string root = TestSettings.NewSourceFolder();
			JobExecutor executor = new JobExecutor();
			ManualResetEvent failed = new ManualResetEvent(false);
			executor.Error += error => failed.Set();

			executor.ExecuteTasks(new TaskInfoCollection
			{
				new TaskInfo { SourcePath = Path.Combine(root, "source"), TargetPath = Path.Combine(root, "one"), Options = "/NP" },
				new TaskInfo { SourcePath = Path.Combine(root, "source"), Options = "/NP" }
			});

			// The first task can succeed; Error must still fire for the second task, which has no
			// target.
			Assert.True(failed.WaitOne(TimeSpan.FromSeconds(30)));
		}

		[Fact]
		public void OptionsHoldTheHeaderAndTheRobocopyOptionsText()
		{
			TestSettings.UseNewRepository();

			string options = new JobExecutor().Options();

			// The text must hold the provider header followed by robocopy's own option help.
			Assert.Contains("Options For TaskExecutorMSRoboCopy", options);
			Assert.Contains("/log[+]:XXX", options);
			Assert.Contains("/MIR", options);
		}
	}
}
