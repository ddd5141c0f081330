using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Morphological.RoboMojo.Common.Delegates;
using Morphological.RoboMojo.Common.Info;
using Morphological.RoboMojo.Common.Interfaces;
using Morphological.RoboMojo.Common.Utilities;
using Morphological.RoboMojo.TaskExecutorMSRoboCopy.Properties;
using System.Text;


namespace Morphological.RoboMojo.TaskExecutorMSRoboCopy
{
	/// <summary>
	/// This interface is exposed so to allow the application to explicit know what the configuration
	/// of a providor (assembly) is.
	/// </summary>
	public class RoboMojo : ITaskExecutorProvider
	{
		/// <summary>
		/// Cached per process after the first non-empty read; an empty setting is re-read on every
		/// access, because the getter only skips the lookup when this value is non-empty.
		/// </summary>
		private static string locationOfRoboCopyEXE = string.Empty;

		private CommonDelegates.OnTaskComplete onTaskComplete;

		private CommonDelegates.OnError onError;

		private Dictionary<string, string> _config;

		/// <summary>
		/// This is used for the Async executions only.
		/// </summary>
		private Process pAsync;

		/// <summary>
		/// Notifies listeners that this task has completed.
		/// </summary>
		public event CommonDelegates.OnTaskComplete TaskComplete
		{
			add
			{
				CommonDelegates.OnTaskComplete invoker = this.onTaskComplete;
				CommonDelegates.OnTaskComplete prevInvoker;
				do
				{
					prevInvoker = invoker;
					CommonDelegates.OnTaskComplete newInvoker = (CommonDelegates.OnTaskComplete)Delegate.Combine(prevInvoker, value);

					// Lock-free subscribe: the swap only succeeds if no other thread changed the
					// field since it was read, otherwise the loop retries with the newer delegate
					// list.
					invoker = System.Threading.Interlocked.CompareExchange(ref this.onTaskComplete, newInvoker, prevInvoker);
				} while (invoker != prevInvoker);
			}
			remove
			{
				CommonDelegates.OnTaskComplete invoker = this.onTaskComplete;
				CommonDelegates.OnTaskComplete prevInvoker;
				do
				{
					prevInvoker = invoker;
					CommonDelegates.OnTaskComplete newInvoker = (CommonDelegates.OnTaskComplete)Delegate.Remove(prevInvoker, value);

					// Same compare-and-swap retry as in add, so a concurrent add and remove cannot
					// lose each other's change.
					invoker = System.Threading.Interlocked.CompareExchange(ref this.onTaskComplete, newInvoker, prevInvoker);
				} while (invoker != prevInvoker);
			}
		}


		/// <summary>
		/// Notifies listeners that an error has occured during task execution.
		/// </summary>
		public event CommonDelegates.OnError Error
		{
			add
			{
				CommonDelegates.OnError invoker = this.onError;
				CommonDelegates.OnError prevInvoker;
				do
				{
					prevInvoker = invoker;
					CommonDelegates.OnError newInvoker = (CommonDelegates.OnError)Delegate.Combine(prevInvoker, value);

					invoker = System.Threading.Interlocked.CompareExchange(ref this.onError, newInvoker, prevInvoker);
				} while (invoker != prevInvoker);
			}
			remove
			{
				CommonDelegates.OnError invoker = this.onError;
				CommonDelegates.OnError prevInvoker;
				do
				{
					prevInvoker = invoker;
					CommonDelegates.OnError newInvoker = (CommonDelegates.OnError)Delegate.Remove(prevInvoker, value);

					invoker = System.Threading.Interlocked.CompareExchange(ref this.onError, newInvoker, prevInvoker);
				} while (invoker != prevInvoker);
			}
		}
		
		/// <summary>
		/// Output's the current settings of the provider, will use default setting is they exist, else
		/// it will use the Web/AppSetting.config configurations.
		/// </summary>
		/// <returns>Returns the Dictionary object of all settings needed by any providers' configuration.</returns>
		public Dictionary<string, string> GuessWhatMyConfigIs()
		{
			_config = new Dictionary<string, string>();

			_config.Add("LocationOfRoboCopyEXE", LocationOfRoboCopyEXE);

			return _config;
		}

		/// <summary>
		/// Argument setup examples: '"D:\Files to Robo\File1.txt" /Log:"D:\RoboMojoRepositoryBackupNew\logGniFlog.txt" /MOVE /V /MIR /MOT:0 /LCP /NP /TEE /FP'
		/// 
		/// This hosting provider will concatenate a string in the following format:
		///		'"source" "destination" Options'
		/// </summary>
		public static string LocationOfRoboCopyEXE
		{
			get
			{
				if (locationOfRoboCopyEXE.Equals(string.Empty))
				{
					locationOfRoboCopyEXE = ConfigHelper.GetAppSetting(AppSettingKeys.LocationOfRoboCopyEXE);
				}

				return locationOfRoboCopyEXE;
			}
		}

		/// <summary>
		/// Synchronous task execution.
		/// </summary>
		/// <param name="task">The task object.</param>
		/// <returns>Returns bool indicating the success of the task.</returns>
		public bool ExecuteTask(TaskInfo task)
		{
			// Set before the try so the catch block can record it even when the failure happens
			// before parsing.
			string targetPath = "[not set]";
			try
			{
				 // Pre-parse any "tags" in target path.
				targetPath = task.TargetPath;
				// *DS* is replaced before *DTS*, and the two tags share no text, so the order does
				// not matter. Each stamp reads the clock on its own, so two tags in one path can
				// differ across a second or date boundary.
				targetPath = targetPath.Replace("*DS*", this.DateStamp());
				targetPath = targetPath.Replace("*DTS*", this.DateTimeStamp());
				using (Process p = new Process())
				{
					p.EnableRaisingEvents = true;

					p.StartInfo.FileName = LocationOfRoboCopyEXE;
					// Paths are wrapped in quotes so spaces survive. Options are appended raw and
					// must already be valid robocopy switches.
					p.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" {2}", task.SourcePath, targetPath, task.Options);
					p.StartInfo.UseShellExecute = true;

					p.Start();
					// Blocks until robocopy ends. Exit codes of 8 and above are robocopy's failures.
					p.WaitForExit();
					return p.ExitCode < 8;
				}
				
			}
			catch (Exception ex)
			{
				// Data.Add throws if a key is already present, so an exception that already
				// carries one of these keys will escape this catch.
				ex.Data.Add("LocationOfRoboCopyEXE", RoboMojo.LocationOfRoboCopyEXE);
				ex.Data.Add("task.SourcePath", task.SourcePath);
				ex.Data.Add("task.TargetPath", task.TargetPath);
				ex.Data.Add("targetPath (after parsing)", targetPath);
				ex.Data.Add("task.Options", task.Options);
				ex.Data.Add("Likely Cause", "You possibly have not correctly set the loaction of the ROBOCOPY.EXE, check your config.");

				if (onError != null) {
					onError(ExceptionHelper.ExceptionAsString(ex));
				}  
			}
			// Reached only through the catch, after listeners are notified; errors are reported
			// through the event, not rethrown.
			return false;
		}

		/// <summary>
		/// Execution of supplied task asynchronously.
		/// </summary>
		/// <param name="task">The task object.</param>
		private void ExecuteTaskAsync(TaskInfo task)
		{
			try
			{

				 // Pre-parse any "tags" in target path.
				string targetPath = task.TargetPath;
				targetPath = targetPath.Replace("*DS*", this.DateStamp());
				targetPath = targetPath.Replace("*DTS*", this.DateTimeStamp());

				// Only one async process is held at a time. The queue relies on each Exited event
				// to start the next task.
				pAsync = new Process();
				pAsync.EnableRaisingEvents = true;

				pAsync.StartInfo.FileName = LocationOfRoboCopyEXE;
				pAsync.StartInfo.Arguments = String.Format("\"{0}\" \"{1}\" {2}", task.SourcePath, targetPath, task.Options);
				pAsync.StartInfo.UseShellExecute = true;
 
				// Exited fires on a thread-pool thread, so completion handling and starting the
				// next task run off the caller's thread.
				pAsync.Exited += p_Exited;

                pAsync.Start();
			}
			catch (Exception ex)
			{
                // If new Process() itself threw, pAsync still holds the previous, already disposed
                // process, or null on the first task.
                pAsync?.Dispose();

				// We rethrow the error as we want to kill the task queue.
				throw ex;
			}
		}

		/// <summary>
		/// Whenever the async process exits this method shell be called.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void p_Exited(object sender, EventArgs e)
		{
            // Disposed before the next task replaces pAsync, so each process is released exactly
            // once.
            int exitCode = pAsync.ExitCode;
            pAsync.Dispose();

			// A robocopy failure (exit code 8 or above) stops the queue, as an error starting a task does.
			if (exitCode >= 8)
			{
				if (onError != null)
				{
					onError(string.Format("Robocopy failed with exit code {0}.", exitCode));
				}
				return;
			}

			// Notify anybody that the following task has finished.
			if (onTaskComplete != null)
			{
				onTaskComplete();
			}
			// -  Remove the complete task from the Collection
			innerTaskList.RemoveAt(0);

			// If we still have tasks to execute run the next one...
			if (innerTaskList.Count > 0)
			{
				// An exception here stops the queue; it is reported through the error event, as
				// nothing above the Exited handler could catch it.
				try
				{
					this.ExecuteTaskAsync(this.innerTaskList[0]);
				}
				catch (Exception ex)
				{
					if (onError != null)
					{
						onError(ExceptionHelper.ExceptionAsString(ex));
					}
				}
			}
		}
		
		TaskInfoCollection innerTaskList = new TaskInfoCollection();
		
		
		/// <summary>
		/// Async tasks execution.
		/// </summary>
		/// <param name="task">The TaskCollection object.</param>
		public void ExecuteTasks(TaskInfoCollection tasks)
		{
			// Setup the inner collection reference...
			if (tasks.Count > 0)
			{
				// The caller's collection is kept by reference and is emptied as tasks complete.
				// An empty collection starts nothing and raises no event.
				this.innerTaskList = tasks;
				this.ExecuteTaskAsync(this.innerTaskList[0]);
			}
		}

        private string DateStamp()
        {
            // Month and day are not zero-padded, e.g. 27 Sep 2010 gives "2010-9-27", not the
            // "YYYY-MM-DD" shown in the help text.
            return string.Format("{0}-{1}-{2}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        }
        private string DateTimeStamp()
		{
			// Unpadded as well: 7:18:34 gives "7.18.34". Dots are used because colons are not
			// allowed in Windows paths.
			return string.Format("{0}-{1}-{2} {3}.{4}.{5}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
		}

		/// <summary>
		/// Similar to GuessWhatMyConfigIs(), except outputs the help documentation.
		/// </summary>
		/// <returns>Returns a string.</returns>
		public string Options()
		{
            StringBuilder help = new StringBuilder();
            help.Append("================================================================");
            help.AppendFormat("{0}Options For TaskExecutorMSRoboCopy", Environment.NewLine);
            help.AppendFormat("{0}================================================================", Environment.NewLine);
            help.AppendFormat("{0}{0}The following options are specific to this ITaskExecutorProvider: ", Environment.NewLine);
            help.AppendFormat("{0}{0}*DS*\tInserts a Date stamp 'YYYY-MM-DD'.", Environment.NewLine);
            help.AppendFormat("{0}*DTS*\tInserts a Date-Time stamp 'YYYY-MM-DD HH.MM.SS'.", Environment.NewLine);
            help.AppendFormat("{0}Both of these options can be used in 'Destination' directory paths.",Environment.NewLine);
            help.AppendFormat("{0}E.g: 'D:\\New folder\\*DTS*\\blah' results in 'D:\\New folder\\2010-9-27 7.18.34\\blah'", Environment.NewLine);
            help.AppendFormat("{0}{0}{0}================================================================", Environment.NewLine);
            help.AppendFormat("{0}Options for RoboCopy", Environment.NewLine);
            help.AppendFormat("{0}================================================================{0}{0}",Environment.NewLine);
			try
			{
                // Get an instance of the txt file with fall back options..
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Morphological.RoboMojo.TaskExecutorMSRoboCopy.Robocopy Options.txt");
                
                // A missing resource gives a null stream, and the constructor then throws; the
                // catch returns only the error text and drops the header built above.
                using StreamReader reader = new StreamReader(stream);
                help.AppendFormat("{1}{0}", Environment.NewLine, reader.ReadToEnd());
			}
			catch (Exception ex)
			{
                return ExceptionHelper.ExceptionAsString(ex);
            }

            return help.ToString();
        }
	}
}
