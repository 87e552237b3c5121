// Stand-in for the System.Data.OleDb members that DBAdmin calls (Mono has no OleDb provider).
// Compiled into the program, so these types take the place of Mono's (warning CS0436).
// Reads the .mdb named by "Data Source = ...;" with mdbtools' mdb-export and returns the
// columns the SELECT names ("SELECT [a],[b] FROM T"), in its order: values as strings, empty as DBNull.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
	public class OleDbConnection
	{
		internal string DataSource;

		public OleDbConnection(string connectionString)
		{
			Match m = Regex.Match(connectionString, @"Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
			DataSource = m.Groups[1].Value.Trim();
		}

		public void Open()
		{
			// Open only checks that the file exists, while the provider's Open also fails on a
			// file that is not a readable database; here such a file fails only when mdb-export
			// runs.
			if(!File.Exists(DataSource))
			{
				throw new FileNotFoundException("Could not find file '" + DataSource + "'.", DataSource);
			}
		}

		/// <summary>
		/// Close does nothing, and ExecuteReader never checks that Open was called, whereas
		/// OleDbCommand.ExecuteReader throws on a connection that is not open.
		/// </summary>
		public void Close()
		{
		}
	}

	public class OleDbCommand
	{
		private string commandText;

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			commandText = cmdText;
			Connection = connection;
		}

		public OleDbConnection Connection { get; private set; }

		public OleDbDataReader ExecuteReader()
		{
			Match m = Regex.Match(commandText, @"^\s*SELECT\s+(.+?)\s+FROM\s+(.+?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			if(!m.Success)
			{
				throw new InvalidOperationException("Unsupported statement: " + commandText);
			}
			string table = m.Groups[2].Value.Trim('[', ']', ' ');
			ProcessStartInfo psi = new ProcessStartInfo("mdb-export",
				"-Q -d \"\x1f\" -R \"\x1e\" \"" + Connection.DataSource + "\" \"" + table + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			psi.StandardOutputEncoding = Encoding.UTF8;
			string output, error;
			using(Process p = Process.Start(psi))
			{
				output = p.StandardOutput.ReadToEnd();
				error = p.StandardError.ReadToEnd();
				p.WaitForExit();
				if(p.ExitCode != 0)
				{
					throw new InvalidOperationException(error.Trim().Length > 0 ? error.Trim() : "mdb-export failed on table " + table);
				}
			}
			string[] lines = output.TrimEnd('\x1e').Split('\x1e');
			List<string> header = new List<string>(lines[0].Split('\x1f'));
			string[] names = m.Groups[1].Value.Split(',');
			int[] index = new int[names.Length];
			for(int i = 0; i < names.Length; i++)
			{
				string name = names[i].Trim().Trim('[', ']');
				index[i] = header.FindIndex(h => string.Equals(h, name, StringComparison.OrdinalIgnoreCase));
				if(index[i] < 0)
				{
					throw new InvalidOperationException("No column '" + name + "' in table " + table);
				}
			}
			List<object[]> rows = new List<object[]>();
			for(int r = 1; r < lines.Length; r++)
			{
				string[] fields = lines[r].Split('\x1f');
				object[] row = new object[index.Length];
				for(int i = 0; i < index.Length; i++)
				{
					string v = fields[index[i]];
					row[i] = v.Length == 0 ? (object)DBNull.Value : v;
				}
				rows.Add(row);
			}
			return new OleDbDataReader(rows);
		}
	}

	public class OleDbDataReader
	{
		private List<object[]> rows;
		private int current = -1;

		internal OleDbDataReader(List<object[]> rows)
		{
			this.rows = rows;
		}

		public bool Read()
		{
			return ++current < rows.Count;
		}

		public object this[int i]
		{
			get { return rows[current][i]; }
		}
	}
}
