/*
 * Exercises the administration features end to end through the real forms: backing up and
 * restoring the database, running one chosen SQL script, running every script in the update
 * folder, and converting starting balances from an Access file. Each test adds its own customers
 * with Harness.AddCustomer and drives the main window or its administration child through menu
 * items, toolbar buttons or private handlers. Harness answers each dialog from the given queue.
 * The test then checks the message texts shown and the tbl_customer values read back with Column.
 * The update-folder tests clean up in finally blocks, so the folder is put back even when a
 * handler throws.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace LumberAid.Tests
{
	public class AdminTests
	{
		/// <summary>
		/// Text of the closing message box of both update handlers; the tests expect it last, even
		/// after an error box.
		/// </summary>
		const string Completed = "Completed, click ok to continue.";

		// A file name no earlier run has used (the backup dialog then asks to create it).
		static string NewFile(string ext)
		{
			return Path.Combine(Path.GetTempPath(), "admintest-" + Guid.NewGuid().ToString("N") + ext);
		}

		static string SharedData(string file)
		{
			// Walks six folders up from the test output folder into shared/data; GetFullPath
			// collapses the .. segments into an absolute path.
			return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../../shared/data", file));
		}

		// A column of the customer as the database holds it; null when there is no such customer.
		static object Column(string column, int number)
		{
			// Uses the dsn entry of the settings/database section as the connection string; the
			// column name is concatenated into the SQL, so only fixed names are passed, while the
			// id goes in as a parameter.
			NameValueCollection config = (NameValueCollection)ConfigurationSettings.GetConfig("settings/database");
			using (SqlConnection con = new SqlConnection(config["dsn"]))
			using (SqlCommand cmd = new SqlCommand("SELECT " + column + " FROM tbl_customer WHERE customer_id = @id", con))
			{
				cmd.Parameters.AddWithValue("@id", number);
				con.Open();
				// ExecuteScalar gives the first column of the first row, or null when no row
				// matches, which the restore test relies on for the deleted customer.
				return cmd.ExecuteScalar();
			}
		}

		static Form Admin(out Form main)
		{
			// The administration window is the main window's first MDI child; closing main closes
			// both.
			return Harness.Open("mnuAdministration", out main);
		}

		[Fact]
		public void BackupWritesTheDatabaseToTheChosenFile()
		{
			Harness.AddCustomer("Gus", "Backupman", "", "");
			string file = NewFile(".bak");
			Form main = new LumberAid.Core.cMainForm();
			main.Show();
			// The backup button opens a save dialog answered with the new path; the dialog then
			// asks to create the missing file and "Yes" confirms, so that question is the one
			// message recorded.
			List<string> shown = Harness.Press(main, "btnBackup", file, "Yes");
			main.Close();
			Assert.Equal(new[] {"\"" + file + "\" does not exist. Do you want to create it?"}, shown);
			// The backup, read as text, must contain the surname just added.
			Assert.Contains("Backupman", File.ReadAllText(file));
			File.Delete(file);
		}

		[Fact]
		public void RestoreBringsBackAChangedAndADeletedCustomer()
		{
			int kept = Harness.AddCustomer("Hal", "Keep", "", "");
			int gone = Harness.AddCustomer("Ida", "Gone", "", "");
			string file = NewFile(".bak");
			Form main;
			Form form = Harness.Open("mnuCustomer", out main);
			// The backup is taken before either change, so it holds both customers as first added.
			Harness.Click(main, "mnuBackup", file, "Yes");
			Harness.LoadCustomer(form, gone);
			Harness.Call(form, "btnDelete_Click", "Yes");
			Harness.LoadCustomer(form, kept);
			Harness.Type(form, "txtFirstName", "Changed");
			Harness.Call(form, "btnSave_Click");
			Assert.Equal("Changed", Column("first_name", kept));
			Assert.Null(Column("first_name", gone));
			// A successful restore shows no message box.
			Assert.Empty(Harness.Click(main, "mnuRestore", file));
			main.Close();
			File.Delete(file);

			// A fresh window reloads its lookups from the database, so the deleted number
			// reappearing and the old first name returning show both rows were restored.
			form = Harness.Open("mnuCustomer", out main);
			Assert.Single(Harness.Get<DataSet>(form, "dsLookup").Tables["NumberLookup"].Select("Value = " + gone));
			Harness.LoadCustomer(form, kept);
			Assert.Equal("Hal", Harness.Get<TextBox>(form, "txtFirstName").Text);
			main.Close();
		}

		[Fact]
		public void UpdateRunsTheChosenScriptAsOneBatch()
		{
			int number = Harness.AddCustomer("Jo", "Script", "", "");
			string file = NewFile(".sql");
			// The procedure body holds a semicolon inside BEGIN…END, so the city becomes Proc only
			// if the file runs as one batch.
			File.WriteAllText(file, "CREATE OR REPLACE PROCEDURE spAdminTest()\nBEGIN\n\tUPDATE tbl_customer SET city = 'Proc' WHERE customer_id = " + number
				+ ";\nEND;\nCALL spAdminTest();\nDROP PROCEDURE spAdminTest;\n");
			Form main;
			Form admin = Admin(out main);
			// The path reaches the handler through its file dialog; on success only the completion
			// message is shown.
			Assert.Equal(new[] {Completed}, Harness.Call(admin, "btnSPUpdate_Click", file));
			main.Close();
			File.Delete(file);
			Assert.Equal("Proc", Column("city", number));
		}

		[Fact]
		public void UpdateOfAScriptThatCannotBeOpenedShowsWhy()
		{
			string file = NewFile(".sql");
			File.WriteAllText(file, "SELECT 1;");
			Form main;
			Form admin = Admin(out main);
			List<string> shown;
			// Held open with no sharing, the script cannot be opened by the program.
			using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
				shown = Harness.Call(admin, "btnSPUpdate_Click", file);
			main.Close();
			File.Delete(file);
			// The fatal-error text includes the script's path, and the completion message still
			// follows it.
			Assert.StartsWith("There has been a fatal error, please contact your administrator.\n", shown[0]);
			Assert.Contains(file, shown[0]);
			Assert.Equal(Completed, shown[1]);
		}

		[Fact]
		public void DBUpdateRunsEveryScriptInNameOrderOnItsOwnConnectionPastAFailingOne()
		{
			int number = Harness.AddCustomer("Kim", "Batch", "", "");
			// The program reads StartupPath\update\; under the test host that is the host's folder.
			string dir = Path.Combine(Application.StartupPath, "update");
			// Remembers whether the folder was absent, so finally deletes only a folder this test
			// made.
			bool made = !Directory.Exists(dir);
			Directory.CreateDirectory(dir);
			string where = " WHERE customer_id = " + number + ";";
			// Script 0 sets @seen, script 1 fails on a missing table, and script 2 appends to the
			// city and reads @seen. The result one+three+own shows that script 2 ran after script
			// 0, ran despite script 1 failing, and did not see the session variable.
			string[] scripts = {
				"SET @seen = 'same'; UPDATE tbl_customer SET city = 'one'" + where,
				"UPDATE admintest_missing SET x = 1;",
				"UPDATE tbl_customer SET city = CONCAT(city, '+three+', IFNULL(@seen, 'own'))" + where};
			// Files are written in reverse, so their creation order differs from their name order.
			for (int i = scripts.Length - 1; i >= 0; i--)
				File.WriteAllText(Path.Combine(dir, "zz_admintest_" + i + ".sql"), scripts[i]);
			Form main;
			Form admin = Admin(out main);
			List<string> shown;
			try
			{
				shown = Harness.Call(admin, "btnDBUpdate_Click");
			}
			finally
			{
				// Cleanup sits in finally so a throwing handler does not leave the scripts in the
				// folder.
				foreach (string f in Directory.GetFiles(dir, "zz_admintest_*.sql"))
					File.Delete(f);
				if (made)
					Directory.Delete(dir);
				main.Close();
			}
			Assert.Contains(shown, s => s.Contains("admintest_missing"));
			// The failing script's error appears among the messages, but the completion message
			// comes last.
			Assert.Equal(Completed, shown[shown.Count - 1]);
			Assert.Equal("one+three+own", Column("city", number));
		}

		[Fact]
		public void DBUpdateWithoutAnUpdateFolderShowsWhy()
		{
			string dir = Path.Combine(Application.StartupPath, "update");
			// An existing update folder is moved aside and moved back in finally.
			bool moved = Directory.Exists(dir);
			if (moved)
				Directory.Move(dir, dir + "-away");
			Form main;
			Form admin = Admin(out main);
			List<string> shown;
			try
			{
				shown = Harness.Call(admin, "btnDBUpdate_Click");
			}
			finally
			{
				if (moved)
					Directory.Move(dir + "-away", dir);
				main.Close();
			}
			// Only the fatal-error box appears; no completion message follows a missing folder.
			Assert.Single(shown);
			Assert.StartsWith("There has been a fatal error, please contact your administrator.\n", shown[0]);
		}

		[Fact]
		public void ConvertOfAnMdbWithoutCustomerTableNamesTheMissingTable()
		{
			string mdb = SharedData("nwind.mdb");
			Form main;
			Form admin = Admin(out main);
			// The .mdb path is given to the handler's file dialog; a file with no Customer table
			// yields one box naming that table.
			List<string> shown = Harness.Call(admin, "btnConvertBal_Click", mdb);
			main.Close();
			Assert.Equal(new[] {"There has been a fatal error, please contact your administrator.\nError: Table Customer does not exist in this database."}, shown);
		}

		[Fact]
		public void ConvertWithAMalformedDatabaseSettingShowsWhy()
		{
			Form main;
			Form admin = Admin(out main);
			NameValueCollection config = new NameValueCollection();
			config["dsn"] = "LumberAid";
			// Swaps the form's private dataConfig for one whose dsn is not a connection string, so
			// the conversion fails on the database setting.
			admin.GetType().GetField("dataConfig", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(admin, config);
			List<string> shown = Harness.Call(admin, "btnConvertBal_Click", SharedData("customers.mdb"));
			main.Close();
			Assert.Single(shown);
			Assert.StartsWith("There has been a fatal error, please contact your administrator.\n", shown[0]);
		}

		[Fact]
		public void ConvertSetsTheStartingBalancesOfTheMdbFileCustomersAndNoOthers()
		{
			// customers.mdb numbers its customers 1 to 77; 5 has 21.35 and 7 has 30.00.
			Harness.AddCustomer("Lou", "Five", "", "1.00", 5);
			// Numbers 5 and 7 get balances unlike the file's so the conversion is visible;
			// AddCustomer with a taken number resaves that customer.
			Harness.AddCustomer("Mae", "Seven", "", "2.00", 7);
			// This customer is not in the file, so its 250.75 must survive the conversion.
			int other = Harness.AddCustomer("Ned", "Other", "", "250.75");
			// Confirms the value stored before converting.
			Assert.Equal(1.00m, Column("starting_balance", 5));
			Form main;
			Form admin = Admin(out main);
			List<string> shown = Harness.Call(admin, "btnConvertBal_Click", SharedData("customers.mdb"));
			main.Close();
			// A successful conversion shows no message box.
			Assert.Empty(shown);
			Assert.Equal(21.35m, Column("starting_balance", 5));
			Assert.Equal(30.00m, Column("starting_balance", 7));
			Assert.Equal(250.75m, Column("starting_balance", other));
		}
	}
}
