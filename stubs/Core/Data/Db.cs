// Stand-in for the Welririx framework (not the product): data access shared by the components and the search,
// over PostgreSQL through Npgsql. Arguments are bound in order as @p0, @p1, ...
using System;
using System.Configuration;
using System.Data;
using Npgsql;

namespace Welririx.Core.Data
{
	public static class Db
	{
		#region Fields
		public const long FAILEDDatabase = 3;
		private static string m_connectionString;
		#endregion

		#region Properties
		/// <summary>The connection string named "billing" in the configuration, unless set.</summary>
		public static string ConnectionString
		{
			get
			{
				if (m_connectionString == null)
					m_connectionString = ConfigurationManager.ConnectionStrings["billing"].ConnectionString;
				return m_connectionString;
			}
			set { m_connectionString = value; }
		}
		#endregion

		#region Methods
		/// <summary>Runs a query into a new table.</summary>
		public static Result Fill(string p_sql, out DataTable p_table, params object[] p_args)
		{
			Result result = Result.Success;
			p_table = new DataTable();
			try
			{
				using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
				using (NpgsqlCommand command = CreateCommand(connection, p_sql, p_args))
				using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(command))
				{
					adapter.Fill(p_table);
				}
			}
			catch (Exception e)
			{
				result += new Result(typeof(Db), FAILEDDatabase, ResultSeverity.Error, e.Message);
			}
			return result;
		}

		/// <summary>Runs a statement; p_count gets the rows it touched.</summary>
		public static Result Execute(string p_sql, out int p_count, params object[] p_args)
		{
			Result result = Result.Success;
			p_count = 0;
			try
			{
				using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
				using (NpgsqlCommand command = CreateCommand(connection, p_sql, p_args))
				{
					connection.Open();
					p_count = command.ExecuteNonQuery();
				}
			}
			catch (Exception e)
			{
				result += new Result(typeof(Db), FAILEDDatabase, ResultSeverity.Error, e.Message);
			}
			return result;
		}

		/// <summary>Runs a query for its first value (null when no row).</summary>
		public static Result Scalar(string p_sql, out object p_value, params object[] p_args)
		{
			Result result = Result.Success;
			p_value = null;
			try
			{
				using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
				using (NpgsqlCommand command = CreateCommand(connection, p_sql, p_args))
				{
					connection.Open();
					p_value = command.ExecuteScalar();
					if (p_value is DBNull)
						p_value = null;
				}
			}
			catch (Exception e)
			{
				result += new Result(typeof(Db), FAILEDDatabase, ResultSeverity.Error, e.Message);
			}
			return result;
		}

		private static NpgsqlCommand CreateCommand(NpgsqlConnection p_connection, string p_sql, object[] p_args)
		{
			NpgsqlCommand command = new NpgsqlCommand(p_sql, p_connection);
			for (int index = 0; p_args != null && index < p_args.Length; index++)
			{
				command.Parameters.AddWithValue("p" + index, p_args[index] ?? DBNull.Value);
			}
			return command;
		}
		#endregion
	}
}
