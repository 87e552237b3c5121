/*
 * Provides a Windows Forms administration window that runs maintenance against the SQL Server
 * database named by the "dsn" entry of the "settings/database" configuration section. The static
 * Instance property hands out one shared form, and closing the form clears it so the next request
 * builds a fresh one. Each of the three buttons picks its input and runs it: balances from an
 * Access file are written into customer starting balances, one chosen .sql file is run as a single
 * command, and the .sql files in the update folder under the startup path are run in name order.
 * The button handlers report errors in message boxes instead of throwing them.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;

using System.Collections;
using System.Collections.Specialized;

using System.Windows.Forms;
using System.Configuration;

using System.Data.SqlClient;
using System.Data.OleDb;

namespace LumberAid.DBAdmin
{
	/// <summary>
	/// Summary description for DBAdmin.	
	/// </summary>
	public class DBAdmin : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblConvertBal;
		private System.Windows.Forms.Button btnConvertBal;
		private System.Windows.Forms.Label lblDBSPUpdate;
		private System.Windows.Forms.Button btnSPUpdate;
		private System.Windows.Forms.Button btnDBUpdate;
		private System.Windows.Forms.Label lblDBUpdate;

		// Configuration data
		private NameValueCollection dataConfig;

		/// <summary>
		/// The one shared form. DBAdmin_Closed resets it to null.
		/// </summary>
		private static DBAdmin instance = null;

		public static DBAdmin Instance
		{
			get
			{
				// If the constructor throws because the configuration is missing or unreadable,
				// the constructor has already shown its message and Instance returns null, so
				// callers must check the result. An existing form is maximized again rather than
				// rebuilt.
				if(instance == null)
				{
					try
					{
						instance = new DBAdmin();
					}
					catch(Exception)
					{
						instance = null;
					}
				}
				else
				{
					instance.WindowState = FormWindowState.Maximized;
				}
				return instance;
			}
		}
		public DBAdmin()
		{
			InitializeComponent();
			try{
			// The cast also throws if the section is not a NameValueCollection, so that case lands
			// in the same corrupt-file message.
			this.dataConfig = (NameValueCollection)ConfigurationSettings.GetConfig("settings/database");
			}catch(Exception e) {
				MessageBox.Show(this,"The LumberAid configuration file is corrupt or contains errors.  Please Contact your systems administrator.\n" + e.Message,"Critical Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				throw new Exception("Stop Loading");
			}

			// GetConfig returns null when the section is absent, which is treated separately from
			// a section that fails to parse.
			if(this.dataConfig == null)
			{
				MessageBox.Show(this,"The LumberAid configuration file is missing.  Please contact your systems administrator.","Critical Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				throw new Exception("Stop Loading");
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}//if
			}//if
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.lblConvertBal = new System.Windows.Forms.Label();
			this.btnConvertBal = new System.Windows.Forms.Button();
			this.lblDBSPUpdate = new System.Windows.Forms.Label();
			this.btnSPUpdate = new System.Windows.Forms.Button();
			this.btnDBUpdate = new System.Windows.Forms.Button();
			this.lblDBUpdate = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblConvertBal
			// 
			this.lblConvertBal.Location = new System.Drawing.Point(10, 12);
			this.lblConvertBal.Name = "lblConvertBal";
			this.lblConvertBal.Size = new System.Drawing.Size(142, 23);
			this.lblConvertBal.TabIndex = 0;
			this.lblConvertBal.Text = "Convert Balances";
			// 
			// btnConvertBal
			// 
			this.btnConvertBal.Location = new System.Drawing.Point(160, 8);
			this.btnConvertBal.Name = "btnConvertBal";
			this.btnConvertBal.TabIndex = 1;
			this.btnConvertBal.Text = "Convert...";
			this.btnConvertBal.Click += new System.EventHandler(this.btnConvertBal_Click);
			// 
			// lblDBSPUpdate
			// 
			this.lblDBSPUpdate.Location = new System.Drawing.Point(10, 48);
			this.lblDBSPUpdate.Name = "lblDBSPUpdate";
			this.lblDBSPUpdate.Size = new System.Drawing.Size(142, 23);
			this.lblDBSPUpdate.TabIndex = 2;
			this.lblDBSPUpdate.Text = "Stored Procedure Update";
			// 
			// btnSPUpdate
			// 
			this.btnSPUpdate.Location = new System.Drawing.Point(160, 48);
			this.btnSPUpdate.Name = "btnSPUpdate";
			this.btnSPUpdate.TabIndex = 3;
			this.btnSPUpdate.Text = "Update";
			this.btnSPUpdate.Click += new System.EventHandler(this.btnSPUpdate_Click);
			// 
			// btnDBUpdate
			// 
			this.btnDBUpdate.Location = new System.Drawing.Point(160, 88);
			this.btnDBUpdate.Name = "btnDBUpdate";
			this.btnDBUpdate.TabIndex = 4;
			this.btnDBUpdate.Text = "DB Update";
			this.btnDBUpdate.Click += new System.EventHandler(this.btnDBUpdate_Click);
			// 
			// lblDBUpdate
			// 
			this.lblDBUpdate.Location = new System.Drawing.Point(11, 88);
			this.lblDBUpdate.Name = "lblDBUpdate";
			this.lblDBUpdate.TabIndex = 5;
			this.lblDBUpdate.Text = "Database Update";
			// 
			// DBAdmin
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(424, 317);
			this.Controls.Add(this.lblDBUpdate);
			this.Controls.Add(this.btnDBUpdate);
			this.Controls.Add(this.btnSPUpdate);
			this.Controls.Add(this.lblDBSPUpdate);
			this.Controls.Add(this.btnConvertBal);
			this.Controls.Add(this.lblConvertBal);
			this.Name = "DBAdmin";
			this.Text = "Database Administration";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closed += new System.EventHandler(this.DBAdmin_Closed);
			this.ResumeLayout(false);

		}

		private void DBAdmin_Closed(object sender, System.EventArgs e)
		{
			// Clearing the field lets the next Instance call build a new form instead of returning
			// this disposed one.
			instance = null;
		}

		private void btnConvertBal_Click(object sender, System.EventArgs e)
		{
			SqlConnection SQLCon = null;
			SqlCommand	  SQLCmd = null;

			OleDbConnection AccCon = null;
			OleDbCommand	AccCmd = null;

			OpenFileDialog opendlg = new OpenFileDialog();
			opendlg.Title = "Database Balance Convert";
			opendlg.DefaultExt="mdb";
			opendlg.Filter = "Microsoft Access Files (*.mdb)|*.mdb|All files (*.*)|*.*";
			opendlg.RestoreDirectory = true;

			DialogResult result = opendlg.ShowDialog();
			if(result == DialogResult.Cancel)
			{
				return;
			}

			//	try to open the file
			try
			{
				AccCon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source = " + opendlg.FileName + ";");
				// The Access file must hold a Customer table with these columns. Reader column 0
				// is the customer number and column 1 is the forwarded balance, matching the
				// parameters below.
				AccCmd = new OleDbCommand("SELECT [Cust_Number],[Cust_Balance_Forwarded] FROM Customer",AccCon);

				SQLCon = new SqlConnection(dataConfig["dsn"]);
				SQLCmd = new SqlCommand();
				SQLCmd.Connection = SQLCon;

				//Get the list of balances from the access database
				AccCmd.Connection.Open();
				OleDbDataReader AccRead = AccCmd.ExecuteReader();

				//Update the balances
				SQLCmd.Connection.Open();
				// One UPDATE runs per Access row on the same command, so parameters are cleared
				// each pass. A customer number with no matching customer_id updates nothing and
				// raises no error.
				while(AccRead.Read())
				{
					SQLCmd.CommandText = "UPDATE tbl_customer SET starting_balance=@balance WHERE customer_id=@customer";
					SQLCmd.Parameters.Clear();
					SQLCmd.Parameters.AddWithValue("@balance", AccRead[1]);
					SQLCmd.Parameters.AddWithValue("@customer", AccRead[0]);
					SQLCmd.ExecuteNonQuery();
				}//while

			}
			catch(Exception f1)
			{
				// Any error ends the loop, and rows already updated stay changed because no
				// transaction wraps them.
				MessageBox.Show(this,"There has been a fatal error, please contact your administrator.\n" + f1.Message,"Error",MessageBoxButtons.OK);
			}
			finally 
			{
				// If creating a connection throws, SQLCmd or AccCmd is still null here.
				if(SQLCmd != null)
					SQLCmd.Connection.Close();
				if(AccCmd != null)
					AccCmd.Connection.Close();
			}
		}

		private void btnSPUpdate_Click(object sender, System.EventArgs e)
		{
			SqlConnection SQLCon = null;
			SqlCommand	  SQLCmd = null;

			OpenFileDialog opendlg = new OpenFileDialog();
			opendlg.Title = "Database Stored Procedure Update";
			opendlg.DefaultExt="sql";
			opendlg.Filter = "SQL Files (*.sql)|*.sql|All files (*.*)|*.*";
			opendlg.RestoreDirectory = true;

			DialogResult result = opendlg.ShowDialog();
			if(result == DialogResult.Cancel)
			{
				return;
			}

			//	try to open the file
			try
			{
				// The whole file is read as ASCII text and sent to the server as one command.
				StreamReader sRead = new StreamReader(opendlg.FileName,Encoding.ASCII);
				SQLCon = new SqlConnection(dataConfig["dsn"]);
				SQLCmd = new SqlCommand();
				SQLCmd.Connection = SQLCon;

				SQLCmd.Connection.Open();
				SQLCmd.CommandText = sRead.ReadToEnd();
				sRead.Close();
				SQLCmd.ExecuteNonQuery();

			}
			catch(Exception f1)
			{
				MessageBox.Show(this,"There has been a fatal error, please contact your administrator.\n" + f1.Message,"Error",MessageBoxButtons.OK);
			}
			finally 
			{
				if(SQLCmd != null)
					SQLCmd.Connection.Close();
				// This sits in finally, so the completion message appears even after the error
				// message.
				MessageBox.Show(this,"Completed, click ok to continue.");
			}
		}

		private void btnDBUpdate_Click(object sender, System.EventArgs e)
		{

			// Keyed by file name, so scripts run in sorted name order. For example, 01_tables.sql
			// runs before 02_procs.sql. Two files with the same name would make Add throw.
			SortedList sProc = new SortedList();
			try
			{
				DirectoryInfo diSp = new DirectoryInfo(Application.StartupPath + "\\update\\");
				FileInfo[] fiSp = diSp.GetFiles("*.sql");
			
				foreach(FileInfo file in fiSp)
				{
					StreamReader sRead = new StreamReader(file.FullName,Encoding.ASCII);
					sProc.Add(file.Name,sRead.ReadToEnd());
					sRead.Close();
				}//foreach
			}
			catch(Exception f1)
			{
				MessageBox.Show(this,"There has been a fatal error, please contact your administrator.\n" + f1.Message,"Error",MessageBoxButtons.OK);
				// A failure while reading the folder stops the handler before any script is run.
				return;
			}

			{
				SqlConnection SQLCon = null;
				SqlCommand	  SQLCmd = null;
		
				// Each script gets its own connection. A failing script shows its error, and the
				// loop goes on to the next script.
				for(int i = 0; i < sProc.Count;i++)
				{
					try
					{
						SQLCon = new SqlConnection(dataConfig["dsn"]);
						SQLCmd = new SqlCommand();
						SQLCmd.Connection = SQLCon;

						SQLCmd.Connection.Open();
						SQLCmd.CommandText = (string)sProc.GetByIndex(i);
						SQLCmd.ExecuteNonQuery();
					}
					catch(Exception f1)
					{
						MessageBox.Show(this,"There has been a fatal error, please contact your administrator.\n" + f1.Message,"Error",MessageBoxButtons.OK);
					}
					finally
					{
						if(SQLCmd != null)
							SQLCmd.Connection.Close();
					}
				}

				// Each script's connection is closed in the loop. With no .sql files, SQLCmd stays
				// null and only the completion message is shown.
				if(SQLCmd != null)
				{
					SQLCmd.Connection.Close();
				}
				MessageBox.Show(this,"Completed, click ok to continue.");
			}
		}
	}
}
