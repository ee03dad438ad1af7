/*
 * Starts the program under test once per test run and gives the tests its URL, its database and
 * the repository root. Parallel tests are turned off for the whole assembly because all tests
 * share one host, one database and one list file.
 */
using System;
using System.Diagnostics;
using System.IO;
using Welririx.Core;
using Welririx.Core.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.Billing.Tests
{
	/// <summary>Starts the program once with the README's command and loads the test bills.</summary>
	public static class Host
	{
		#region Fields
		private static readonly object m_lock = new object();
		private static bool m_started;
		#endregion

		#region Properties
		public static string Root
		{
			get
			{
				// Walks up from the test binaries until a directory holds host.sh. TrimEnd is
				// needed because BaseDirectory ends with '/': for example, /r/tests/bin/ trims to
				// /r/tests/bin and climbs to /r/tests.
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "host.sh")))
					dir = Path.GetDirectoryName(dir.TrimEnd('/'));
				return dir;
			}
		}

		public static string BaseUrl
		{
			get { return "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080"); }
		}
		#endregion

		#region Methods
		public static void Ensure()
		{
			lock (m_lock)
			{
				// m_started is set only after start-up and data loading succeed, so a failed start
				// is tried again by the next test.
				if (m_started)
					return;
				Db.ConnectionString = "Server=127.0.0.1;Port=5432;Database=billing;User Id=billing;Password=billing";
				Run("bash", "host.sh start");
				LoadData();
				m_started = true;
			}
		}

		/// <summary>Puts the test bills back as the data file has them.</summary>
		public static void LoadData()
		{
			int count;
			Result result = Db.Execute(File.ReadAllText(Path.Combine(Root, "tests", "data", "bills.sql")), out count);
			Assert.True(result.IsSuccess, result.Message);
		}

		public static void Sql(string p_sql, params object[] p_args)
		{
			int count;
			Result result = Db.Execute(p_sql, out count, p_args);
			Assert.True(result.IsSuccess, result.Message);
		}

		public static string Scalar(string p_sql, params object[] p_args)
		{
			object value;
			Result result = Db.Scalar(p_sql, out value, p_args);
			Assert.True(result.IsSuccess, result.Message);
			// Invariant culture keeps numbers in a fixed form, so counts compare as strings like
			// "2".
			return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		private static void Run(string p_file, string p_args)
		{
			ProcessStartInfo info = new ProcessStartInfo(p_file, p_args);
			info.WorkingDirectory = Root;
			info.UseShellExecute = false;
			using (Process process = Process.Start(info))
			{
				// Waits for the script to exit; a non-zero exit code fails the test.
				process.WaitForExit();
				Assert.True(process.ExitCode == 0, p_file + " " + p_args + " failed");
			}
		}
		#endregion
	}
}
