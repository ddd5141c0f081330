/*
 * Runs a stored job by integer id, or prints the config, executor options, job list or help for a
 * command-line argument. Main creates the JobManager and JobExecutor in static fields that the
 * helper methods share. Each report helper rebuilds the shared StringBuilder and returns its text
 * for Main to write. ExecuteJob blocks until every task of the job has reported completion or an
 * error arrives.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using Morphological.RoboMojo.BusinessLogic;
using Morphological.RoboMojo.Common;
using Morphological.RoboMojo.Common.Info;

// ReSharper disable ConvertPropertyToExpressionBody
namespace RoboMojoCMD
{
    public class Program
    {
        /* args[0]
         * /C Config
         * /O Options
         * /J Jobs
         * Job Id
         */
        static JobManager jobMng;
        static JobExecutor jobExec;
        /// <summary>
        /// Each report helper replaces this builder, so its text must be taken before another
        /// helper runs.
        /// </summary>
        static StringBuilder sb;

        static void Main(string[] args)
        {
            jobMng = new JobManager();
            jobExec = new JobExecutor();

            // With no arguments, help is printed and the program waits for Enter before exiting.
            if (args.Length == 0)
            {
                Console.Write(ShowHelp());
                Console.ReadLine();
                return;
            }

            int jobId = 0;
            // The number check comes before the switches, so "7" runs job 7 and a negative number
            // such as "-1" is also passed on as a job id.
            if (int.TryParse(args[0], out jobId))
            {
                ExecuteJob(jobId);
                return;
            }

            switch (args[0])
            {
                case "/C":
                    // show config
                    Console.Write(ShowConfig());
                    break;
                case "/O":
                     // show options
                    Console.Write(jobExec.Options());
                    break;
                case "/J":
                    // show jobs
                    Console.Write(ShowJobsList());
                    break;
                default:
                     // show help
                    Console.Write(ShowHelp());
                    break;
            }
        }

        private static string ShowConfig()
        {
            var config = ConfigReporter.GuessWhatMyConfigIs();
            sb = new StringBuilder();
            foreach (var kv in config)
            {
                // An empty value prints the key as a heading, e.g. "Paths... "; otherwise the key
                // is followed by its value on a tab-indented next line.
                if (kv.Value.Equals(string.Empty))
                {
                    sb.AppendFormat("{1}... {0}", Environment.NewLine, kv.Key);
                }
                else
                {
                    sb.AppendFormat("{1} ={0}\t{2}{0}", Environment.NewLine, kv.Key, kv.Value);
                }
            }

            return sb.ToString();
        }

        private static string ShowJobsList()
        {
            sb = new StringBuilder();
            var allJobs = jobMng.ListAllJobs();
            // Prints e.g. "3 Jobs Available:", then one "id<tab>name" line per job.
            sb.AppendFormat("{0}{1} Jobs Available:{0}",Environment.NewLine,allJobs.Count);
            foreach (JobInfo ji in allJobs)
            {
                sb.AppendFormat("{0}{1}\t{2}",Environment.NewLine,ji.JobId,ji.JobName);
            }
            return sb.ToString();
        }

        private static string ShowHelp()
        {
            sb = new StringBuilder();
            sb.AppendFormat("{0}Help:", Environment.NewLine);
            sb.AppendFormat("{0}\t/C\tShow Config.", Environment.NewLine);
            sb.AppendFormat("{0}\t/O\tShow Options.", Environment.NewLine);
            sb.AppendFormat("{0}\t/J\tShow Jobs List.", Environment.NewLine);
            sb.AppendFormat("{0}\tx\tWhere x is a valid job id (integer).{0}", Environment.NewLine);
            return sb.ToString();
        }

        private static void ExecuteJob(int jobId)
        {
            TaskInfoCollection tasksToDo = jobMng.ListTasksForJob(jobId);
            // ExecuteTasks starts the first task and returns, and each next task starts when the
            // one before ends: wait for a TaskComplete per task, or for an Error.
            int tasksLeft = tasksToDo.Count;
            // The event starts signalled for a job with no tasks, since no TaskComplete would
            // arrive and WaitOne would block forever.
            ManualResetEvent done = new ManualResetEvent(tasksLeft == 0);
            // Both handlers are attached before ExecuteTasks so that no completion is missed.
            jobExec.TaskComplete += () => { if (--tasksLeft == 0) done.Set(); };
            // An error releases the wait even when tasks are still counted as left.
            jobExec.Error += errorMessage => { Console.WriteLine(errorMessage); done.Set(); };
            jobExec.ExecuteTasks(tasksToDo);
            done.WaitOne();
        }
    }
}
