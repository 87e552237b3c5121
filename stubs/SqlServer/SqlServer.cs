// A stand-in for SQL Server: a small TDS 7.4 server on 127.0.0.1 (port: env SQLSTUB_PORT, default 1433)
// that answers the requests Mono's System.Data.SqlClient sends and hands every call on to MariaDB
// through MySqlConnector (connection string: env SQLSTUB_MARIADB), one MariaDB connection per client
// connection. Stored procedures by name (parameters matched by name), sp_executesql, plain batches (a
// batch that is only a procedure name runs that procedure), and BACKUP/RESTORE DATABASE x TO/FROM
// DISK = @p through mariadb-dump and the mariadb client. Only what LumberAid uses.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MySqlConnector;

namespace SqlServerStandIn
{
	class Session
	{
		static readonly string MariaDb = Environment.GetEnvironmentVariable("SQLSTUB_MARIADB") ?? "Server=127.0.0.1;Port=3307;User ID=lumberaid;Password=lumberaid;AllowUserVariables=true";
		static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };	// SQL_Latin1_General_CP1_CI_AS
		static readonly DateTime Epoch = new DateTime(1900, 1, 1);
		static readonly Regex ProcName = new Regex(@"^\s*(?:\[?\w+\]?\.)?\[?(\w+)\]?\s*;?\s*$");
		static readonly Regex BackupRestore = new Regex(@"^\s*(BACKUP|RESTORE)\s+DATABASE\s+\[?(\w+)\]?\s+(?:TO|FROM)\s+DISK\s*=\s*(@\w+)\s*;?\s*$", RegexOptions.IgnoreCase);

		TcpClient client;
		NetworkStream net;
		MySqlConnection db;
		int packetSize = 4096;
		MemoryStream buf = new MemoryStream();
		BinaryWriter w;

		static void Main()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			int port = int.Parse(Environment.GetEnvironmentVariable("SQLSTUB_PORT") ?? "1433");
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
			while (true)
			{
				Session s = new Session { client = listener.AcceptTcpClient() };
				new Thread(s.Run) { IsBackground = true }.Start();
			}
		}

		void Run()
		{
			w = new BinaryWriter(buf);
			try
			{
				net = client.GetStream();
				while (true)
				{
					int type;
					bool reset;
					byte[] msg = ReadMessage(out type, out reset);
					if (type == 18)
					{
						// PRELOGIN: VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS (off)
						w.Write(new byte[] { 0, 0, 26, 0, 6, 1, 0, 32, 0, 1, 2, 0, 33, 0, 1, 3, 0, 34, 0, 0, 4, 0, 34, 0, 1, 0xFF,
							14, 0, 0, 0, 0, 0, 2, 0, 0 });
					}
					else if (type == 16)
					{
						Login(msg);
					}
					else if (type == 1 || type == 3)
					{
						BinaryReader r = new BinaryReader(new MemoryStream(msg));
						r.ReadBytes(r.ReadInt32() - 4);	// ALL_HEADERS
						try
						{
							if (reset)	// a pooled connection taken again starts with a fresh session
								db.ResetConnectionAsync().AsTask().Wait();
							if (type == 1)
								Batch(Encoding.Unicode.GetString(r.ReadBytes(msg.Length - (int)r.BaseStream.Position)));
							else
								Rpc(r);
						}
						catch (Exception e)
						{
							Console.WriteLine("error: " + e.Message);
							MySqlException me = e as MySqlException;
							// Each failure goes back as one error with state 1 and severity 16.
							// MariaDB's duplicate-key error 1062 is sent as 2627, SQL Server's
							// number for a unique-key violation, other MariaDB codes go unchanged,
							// and any other exception goes as 50000, so numbers can differ from
							// what SQL Server would raise.
							Error(me == null ? 50000 : (int)me.ErrorCode == 1062 ? 2627 : (int)me.ErrorCode, e.Message);
						}
					}
					else if (type == 6)
					{
						// Only the acknowledgement is sent, because the request before the
						// attention has already run to its end on this thread, whereas SQL Server
						// stops a batch that is still running.
						Done(0xFD, 0x20, 0, 0);	// attention acknowledged
					}
					Send();
				}
			}
			catch (IOException)
			{
			}
			finally
			{
				if (db != null)
					db.Dispose();
				client.Dispose();
			}
		}

		byte[] ReadMessage(out int type, out bool reset)
		{
			MemoryStream m = new MemoryStream();
			byte[] h = new byte[8];
			reset = false;
			do
			{
				net.ReadExactly(h);
				reset |= (h[1] & 0x18) != 0;	// RESETCONNECTION, RESETCONNECTIONSKIPTRAN
				byte[] data = new byte[((h[2] << 8) | h[3]) - 8];
				net.ReadExactly(data);
				m.Write(data);
			} while ((h[1] & 1) == 0);	// status bit 1: end of message
			type = h[0];
			return m.ToArray();
		}

		void Send()
		{
			w.Flush();
			byte[] data = buf.ToArray();
			buf.SetLength(0);
			int off = 0, id = 1;
			do
			{
				int n = Math.Min(packetSize - 8, data.Length - off);
				net.Write(new byte[] { 4, (byte)(off + n == data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 1, (byte)id++, 0 });
				net.Write(data, off, n);
				off += n;
			} while (off < data.Length);
		}

		/// <summary>
		/// The login's user name and password are never read, so any login gets a session on the
		/// one configured MariaDB account, where SQL Server would check them.
		/// </summary>
		void Login(byte[] m)
		{
			int size = BitConverter.ToInt32(m, 8);
			string dbName = Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 68), BitConverter.ToUInt16(m, 70) * 2);
			MySqlConnectionStringBuilder cs = new MySqlConnectionStringBuilder(MariaDb);
			// A login to master, or one naming no database, opens MariaDB with no default
			// database, since master has no counterpart here.
			if (dbName != "" && !dbName.Equals("master", StringComparison.OrdinalIgnoreCase))
				cs.Database = dbName;
			try
			{
				db = new MySqlConnection(cs.ConnectionString);
				db.Open();
			}
			catch (MySqlException e)
			{
				Error(4060, "Cannot open database \"" + dbName + "\" requested by the login. " + e.Message);
				return;
			}
			Token(0xE3, b => { b.Write((byte)1); BVar(b, dbName == "" ? "master" : dbName); BVar(b, "master"); });
			Token(0xE3, b => { b.Write((byte)7); b.Write((byte)5); b.Write(Collation); b.Write((byte)0); });
			Token(0xAD, b => { b.Write((byte)1); b.Write(new byte[] { 0x74, 0, 0, 4 }); BVar(b, "Microsoft SQL Server"); b.Write(new byte[] { 14, 0, 0, 0 }); });
			if (size >= 512)
				packetSize = size;
			Token(0xE3, b => { b.Write((byte)4); BVar(b, packetSize.ToString()); BVar(b, "4096"); });
			Done(0xFD, 0, 0, 0);
		}

		void Batch(string sql)
		{
			Match m = ProcName.Match(sql);
			List<string> names = m.Success ? Params(m.Groups[1].Value) : null;
			if (names != null)
				Call(m.Groups[1].Value, names, new List<KeyValuePair<string, object>>());
			else
				Text(sql, new List<KeyValuePair<string, object>>(), false);
		}

		void Rpc(BinaryReader r)
		{
			int n = r.ReadUInt16();
			string name = n == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "") : Encoding.Unicode.GetString(r.ReadBytes(n * 2));
			r.ReadUInt16();	// option flags
			List<KeyValuePair<string, object>> ps = new List<KeyValuePair<string, object>>();
			while (r.BaseStream.Position < r.BaseStream.Length)
			{
				string pn = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
				r.ReadByte();	// status flags
				ps.Add(new KeyValuePair<string, object>(pn, Value(r)));
			}
			Match m = ProcName.Match(name);
			string proc = m.Success ? m.Groups[1].Value : name;
			if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
			{
				// The statement text goes to MariaDB untranslated and the declaration list in the
				// second parameter is skipped. Only SQL that MariaDB accepts runs, and parameter
				// types come from the values sent, not from the declarations.
				Text((string)ps[0].Value, ps.Skip(2).ToList(), true);
				return;
			}
			List<string> names = Params(proc);
			if (names == null)
				throw new Exception("Could not find stored procedure '" + proc + "'.");
			Call(proc, names, ps);
		}

		// The procedure's parameter names in order, or null if there is no such procedure.
		List<string> Params(string proc)
		{
			MySqlCommand c = new MySqlCommand("SELECT p.PARAMETER_NAME FROM information_schema.ROUTINES r LEFT JOIN information_schema.PARAMETERS p " +
				"ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME " +
				"WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @name AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION", db);
			c.Parameters.AddWithValue("@name", proc);
			List<string> names = null;
			using (MySqlDataReader rd = c.ExecuteReader())
			{
				while (rd.Read())
				{
					names = names ?? new List<string>();
					if (!rd.IsDBNull(0))
						names.Add(rd.GetString(0));
				}
			}
			return names;
		}

		void Call(string proc, List<string> names, List<KeyValuePair<string, object>> ps)
		{
			MySqlCommand c = new MySqlCommand("CALL `" + proc + "`(" + string.Join(",", names.Select((x, i) => "@p" + i)) + ")", db);
			for (int i = 0; i < names.Count; i++)
				c.Parameters.AddWithValue("@p" + i, ps.FirstOrDefault(p => p.Key.TrimStart('@').Equals(names[i], StringComparison.OrdinalIgnoreCase)).Value ?? DBNull.Value);
			Results(c, true);
		}

		void Text(string sql, List<KeyValuePair<string, object>> ps, bool rpc)
		{
			Match m = BackupRestore.Match(sql);
			if (m.Success)
			{
				Tool(m.Groups[1].Value.ToUpperInvariant() == "BACKUP", m.Groups[2].Value,
					(string)ps.First(p => p.Key.Equals(m.Groups[3].Value, StringComparison.OrdinalIgnoreCase)).Value);
				Results(null, rpc);
				return;
			}
			MySqlCommand c = new MySqlCommand(sql, db);
			foreach (KeyValuePair<string, object> p in ps)
				c.Parameters.AddWithValue(p.Key, p.Value);
			Results(c, rpc);
		}

		// BACKUP: mariadb-dump of the database (tables, data, routines) to the file; RESTORE: the database
		// is dropped, created again and loaded from the file with the mariadb client.
		void Tool(bool backup, string name, string path)
		{
			MySqlConnectionStringBuilder cs = new MySqlConnectionStringBuilder(MariaDb);
			ProcessStartInfo si = new ProcessStartInfo(backup ? "mariadb-dump" : "mariadb") { RedirectStandardInput = !backup, RedirectStandardError = true };
			foreach (string a in new[] { "-h", cs.Server, "-P", cs.Port.ToString(), "-u", cs.UserID })
				si.ArgumentList.Add(a);
			si.Environment["MYSQL_PWD"] = cs.Password;
			if (backup)
			{
				si.ArgumentList.Add("--routines");
				si.ArgumentList.Add("--result-file=" + path);
			}
			si.ArgumentList.Add(name);
			using (FileStream f = backup ? null : File.OpenRead(path))
			{
				if (!backup)
					new MySqlCommand("DROP DATABASE IF EXISTS `" + name + "`; CREATE DATABASE `" + name + "`", db).ExecuteNonQuery();
				using (Process p = Process.Start(si))
				{
					try
					{
						if (!backup)
							f.CopyTo(p.StandardInput.BaseStream);
					}
					catch (IOException)
					{
					}
					if (!backup)
						p.StandardInput.Close();
					string err = p.StandardError.ReadToEnd();
					p.WaitForExit();
					if (p.ExitCode != 0)
						throw new Exception(err.Trim());
				}
			}
		}

		// Every result set goes back as COLMETADATA, ROWs and DONE(INPROC); a procedure call ends with
		// RETURNSTATUS 0 and DONEPROC.
		void Results(MySqlCommand c, bool rpc)
		{
			int done = rpc ? 0xFF : 0xFD, affected = -1;
			if (c != null)
			{
				using (MySqlDataReader rd = c.ExecuteReader())
				{
					do
					{
						if (rd.FieldCount > 0)
							Done(done, 0x11, 0xC1, ResultSet(rd));
					} while (rd.NextResult());
					affected = rd.RecordsAffected;
				}
			}
			if (affected > 0)
				Done(done, 0x11, 0, affected);
			if (rpc)
			{
				w.Write((byte)0x79);
				// The return status is always 0, while SQL Server sends the value the procedure
				// returns.
				w.Write(0);
			}
			Done(rpc ? 0xFE : 0xFD, 0, 0, 0);
		}

		long ResultSet(MySqlDataReader rd)
		{
			int n = rd.FieldCount;
			char[] kind = new char[n];
			int[] scale = new int[n];
			System.Collections.ObjectModel.ReadOnlyCollection<System.Data.Common.DbColumn> schema = rd.GetColumnSchema();
			w.Write((byte)0x81);
			w.Write((ushort)n);
			for (int i = 0; i < n; i++)
			{
				Type t = rd.GetFieldType(i);
				w.Write(0);
				w.Write((ushort)1);	// nullable
				if (t == typeof(int) || t == typeof(short) || t == typeof(ushort) || t == typeof(sbyte) || t == typeof(byte))
				{
					kind[i] = 'i';
					w.Write(new byte[] { 0x26, 4 });
				}
				else if (t == typeof(long) || t == typeof(uint) || t == typeof(ulong))
				{
					kind[i] = 'l';
					w.Write(new byte[] { 0x26, 8 });
				}
				else if (t == typeof(decimal))
				{
					kind[i] = 'd';
					// Scale is capped at 10 and precision is always given as 38, unlike SQL
					// Server, which sends the column's own. A value with 11 decimals such as
					// 1.23456789012 therefore goes out rounded to 1.2345678901.
					scale[i] = Math.Min(schema[i].NumericScale ?? 4, 10);
					w.Write(new byte[] { 0x6A, 17, 38, (byte)scale[i] });
				}
				else if (t == typeof(double) || t == typeof(float))
				{
					kind[i] = 'f';
					w.Write(new byte[] { 0x6D, 8 });
				}
				else if (t == typeof(DateTime))
				{
					kind[i] = 't';
					w.Write(new byte[] { 0x6F, 8 });
				}
				else if (t == typeof(bool))
				{
					kind[i] = 'b';
					w.Write(new byte[] { 0x68, 1 });
				}
				else
				{
					kind[i] = 's';
					// Strings and every type not matched above go out as nvarchar(max) text built
					// with the invariant culture, where SQL Server sends each column in its own
					// type.
					w.Write(new byte[] { 0xE7, 0xFF, 0xFF });	// nvarchar(max)
					w.Write(Collation);
				}
				BVar(w, rd.GetName(i));
			}
			long rows = 0;
			while (rd.Read())
			{
				rows++;
				w.Write((byte)0xD1);
				for (int i = 0; i < n; i++)
				{
					object v = rd.GetValue(i);
					if (v is DBNull)
					{
						if (kind[i] == 's')
							w.Write(ulong.MaxValue);
						else
							w.Write((byte)0);
						continue;
					}
					switch (kind[i])
					{
					case 'i':
						w.Write((byte)4);
						w.Write(Convert.ToInt32(v));
						break;
					case 'l':
						w.Write((byte)8);
						w.Write(Convert.ToInt64(v));
						break;
					case 'd':
						decimal d = decimal.Round((decimal)v, scale[i]);
						int[] bits = decimal.GetBits(decimal.Truncate(Math.Abs(d) * (decimal)Math.Pow(10, scale[i])));
						w.Write((byte)17);
						w.Write((byte)(d < 0 ? 0 : 1));
						w.Write(bits[0]);
						w.Write(bits[1]);
						w.Write(bits[2]);
						w.Write(0);
						break;
					case 'f':
						w.Write((byte)8);
						w.Write(Convert.ToDouble(v));
						break;
					case 't':
						DateTime dt = (DateTime)v;
						w.Write((byte)8);
						w.Write((dt.Date - Epoch).Days);
						w.Write((int)Math.Round(dt.TimeOfDay.Ticks / 10000 * 0.3));
						break;
					case 'b':
						w.Write((byte)1);
						w.Write((byte)((bool)v ? 1 : 0));
						break;
					default:
						byte[] s = Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
						w.Write((ulong)s.Length);
						if (s.Length > 0)
						{
							w.Write(s.Length);
							w.Write(s);
						}
						w.Write(0);
						break;
					}
				}
			}
			return rows;
		}

		// One RPC parameter value, from the types SqlClient sends.
		object Value(BinaryReader r)
		{
			byte t = r.ReadByte();
			if (t == 0x26 || t == 0x68 || t == 0x6D || t == 0x6E || t == 0x6F)	// INTN BITN FLTN MONEYN DATETIMN
			{
				r.ReadByte();
				int len = r.ReadByte();
				if (len == 0)
					return DBNull.Value;
				byte[] b = r.ReadBytes(len);
				switch (t)
				{
				case 0x26:
					return len == 1 ? b[0] : len == 2 ? BitConverter.ToInt16(b) : len == 4 ? BitConverter.ToInt32(b) : (object)BitConverter.ToInt64(b);
				case 0x68:
					return b[0] != 0;
				case 0x6D:
					return len == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b);
				case 0x6E:
					return (len == 4 ? BitConverter.ToInt32(b) : ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m;
				default:
					return len == 4 ? Epoch.AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
						: Epoch.AddDays(BitConverter.ToInt32(b)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(b, 4) / 0.3));
				}
			}
			if (t == 0x6A || t == 0x6C)	// DECIMALN NUMERICN
			{
				r.ReadBytes(2);
				byte scale = r.ReadByte();
				int len = r.ReadByte();
				if (len == 0)
					return DBNull.Value;
				bool negative = r.ReadByte() == 0;
				byte[] m = new byte[16];
				r.Read(m, 0, len - 1);
				return new decimal(BitConverter.ToInt32(m, 0), BitConverter.ToInt32(m, 4), BitConverter.ToInt32(m, 8), negative, scale);
			}
			if (t == 0xA7 || t == 0xAF || t == 0xE7 || t == 0xEF || t == 0xA5 || t == 0xAD)	// (N)VARCHAR (N)CHAR VARBINARY BINARY
			{
				int max = r.ReadUInt16();
				if (t != 0xA5 && t != 0xAD)
					r.ReadBytes(5);	// collation
				byte[] b;
				if (max == 0xFFFF)
				{
					if (r.ReadUInt64() == ulong.MaxValue)
						return DBNull.Value;
					MemoryStream m = new MemoryStream();
					for (int n; (n = r.ReadInt32()) > 0; )
						m.Write(r.ReadBytes(n));
					b = m.ToArray();
				}
				else
				{
					int len = r.ReadUInt16();
					if (len == 0xFFFF)
						return DBNull.Value;
					b = r.ReadBytes(len);
				}
				return t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(b) : t == 0xA7 || t == 0xAF ? Encoding.GetEncoding(1252).GetString(b) : (object)b;
			}
			throw new NotSupportedException("Parameter type 0x" + t.ToString("X2") + " is not supported.");
		}

		void Error(int number, string message)
		{
			Token(0xAA, b => { b.Write(number); b.Write((byte)1); b.Write((byte)16); b.Write((ushort)message.Length); b.Write(Encoding.Unicode.GetBytes(message)); BVar(b, "LumberAid"); BVar(b, ""); b.Write(1); });
			Done(0xFD, 2, 0, 0);
		}

		void Done(int token, int status, int command, long count)
		{
			w.Write((byte)token);
			w.Write((ushort)status);
			w.Write((ushort)command);
			w.Write(count);
		}

		void Token(byte token, Action<BinaryWriter> body)
		{
			MemoryStream m = new MemoryStream();
			BinaryWriter b = new BinaryWriter(m);
			body(b);
			b.Flush();
			w.Write(token);
			w.Write((ushort)m.Length);
			w.Write(m.ToArray());
		}

		static void BVar(BinaryWriter b, string s)
		{
			b.Write((byte)s.Length);
			b.Write(Encoding.Unicode.GetBytes(s));
		}
	}
}
