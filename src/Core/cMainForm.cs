/*
 * Main MDI window of the application. The constructor builds the menus, toolbar and image list,
 * then ties each menu item and toolbar button to a shared handler through a CommandManager, then
 * reads the "settings/database" configuration section into dataConfig. Handlers open child forms
 * inside this window, tile or cascade them, and show the About dialog. Others run SQL Server work
 * with connection strings from dataConfig: the balance-due report uses "dsn", while backup and
 * restore use "backupdsn". If the configuration cannot be read, the constructor throws and the
 * window is never created.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing.Printing;
using System.Data;
using System.Data.SqlClient;
using SimplyAmazing.CommandManagement;
using System.Windows.Forms;
using C1.Win.C1Report;

namespace LumberAid.Core
{
	/// <summary>
	/// Summary description for cMainForm.
	/// </summary>
	public class cMainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu MainMenu;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuWindow;
		private System.Windows.Forms.MenuItem mnuData;
		private System.Windows.Forms.MenuItem mnuCustomer;
		private System.Windows.Forms.MenuItem mnuLedger;
		private System.Windows.Forms.MenuItem mnuLine1;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem mnuBackup;
		private System.Windows.Forms.MenuItem mnuRestore;
		private System.Windows.Forms.MenuItem mnuLine2;
		private System.Windows.Forms.ToolBar tlbMain;
		private System.Windows.Forms.ToolBarButton btnCustomer;
		private System.Windows.Forms.ToolBarButton btnLedger;
		private System.Windows.Forms.ImageList ilMain;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem mnuHorizontal;
		private System.Windows.Forms.MenuItem mnuVertical;
		private System.Windows.Forms.MenuItem mnuCascade;
		private System.Windows.Forms.ToolBarButton btnLine2;
		private System.Windows.Forms.ToolBarButton btnBackup;
		private System.Windows.Forms.ToolBarButton btnRestore;
		private System.Windows.Forms.ToolBarButton btnAdministration;
		private System.Windows.Forms.ToolBarButton btnLine3;
		private System.Windows.Forms.ToolBarButton btnCascade;
		private System.Windows.Forms.ToolBarButton btnHorizontal;
		private System.Windows.Forms.ToolBarButton btnVertical;
		private System.Windows.Forms.MenuItem mnuAdministration;
		/// <summary>
		/// Maps command names to handlers and to the menu items and buttons that trigger them;
		/// filled by InitializeCommandManager.
		/// </summary>
		private SimplyAmazing.CommandManagement.CommandManager cmdMgr;
		/// <summary>
		/// Database settings read once in the constructor; never null after a successful
		/// construction, and every database handler indexes into it.
		/// </summary>
		private System.Collections.Specialized.NameValueCollection dataConfig;
		private System.Windows.Forms.MenuItem mnuReports;
		private System.Windows.Forms.MenuItem mnuBalanceDue;
		/// <summary>
		/// Reporting component reused by OnBalanceDue, which loads a new definition into it on each
		/// call.
		/// </summary>
		private C1.Win.C1Report.C1Report c1Rpt;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuAbout;

		/// <summary>
		/// InitializeComponent must run before InitializeCommandManager, because the command
		/// bindings take the menu items and buttons that InitializeComponent creates; in the other
		/// order they would still be null.
		/// </summary>
		public cMainForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			// Initialize our command manager and bind command handlers.  The CommandManager class
			// makes it easy create multiple command bindings (i.e. menu, toolbar, etc)
			// backed by a single command handler.
			InitializeCommandManager();

			// 
			// Read Database Configuration Data from configuration file
			//
			try
			{
				// A failed cast to NameValueCollection also lands in the catch below, because the
				// cast is inside the try.
				dataConfig = (NameValueCollection) ConfigurationSettings.GetConfig ("settings/database");
			}
			catch (Exception e)
			{
				MessageBox.Show(this, "The LumberAid configuration file is corrupt or contains errors.  Please Contact your systems administrator.\n" + 
					e.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Throwing from the constructor stops the form from being created at all; the
				// caller gets a plain exception with the message "Stop Loading".
				throw new Exception ("Stop Loading");
			}

			// A missing section makes GetConfig return null rather than throw, so that case is
			// checked here separately.
			if (dataConfig == null)
			{
				MessageBox.Show(this, "The LumberAid configuration file is missing.  Please contact your systems administrator.\n", 
					"Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				throw new Exception ("Stop Loading"); 
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Forms Designer generated code
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(cMainForm));
			this.MainMenu = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuCustomer = new System.Windows.Forms.MenuItem();
			this.mnuLedger = new System.Windows.Forms.MenuItem();
			this.mnuLine1 = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.mnuData = new System.Windows.Forms.MenuItem();
			this.mnuBackup = new System.Windows.Forms.MenuItem();
			this.mnuRestore = new System.Windows.Forms.MenuItem();
			this.mnuLine2 = new System.Windows.Forms.MenuItem();
			this.mnuAdministration = new System.Windows.Forms.MenuItem();
			this.mnuWindow = new System.Windows.Forms.MenuItem();
			this.mnuCascade = new System.Windows.Forms.MenuItem();
			this.mnuHorizontal = new System.Windows.Forms.MenuItem();
			this.mnuVertical = new System.Windows.Forms.MenuItem();
			this.mnuReports = new System.Windows.Forms.MenuItem();
			this.mnuBalanceDue = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.tlbMain = new System.Windows.Forms.ToolBar();
			this.btnCustomer = new System.Windows.Forms.ToolBarButton();
			this.btnLedger = new System.Windows.Forms.ToolBarButton();
			this.btnLine2 = new System.Windows.Forms.ToolBarButton();
			this.btnBackup = new System.Windows.Forms.ToolBarButton();
			this.btnRestore = new System.Windows.Forms.ToolBarButton();
			this.btnAdministration = new System.Windows.Forms.ToolBarButton();
			this.btnLine3 = new System.Windows.Forms.ToolBarButton();
			this.btnCascade = new System.Windows.Forms.ToolBarButton();
			this.btnHorizontal = new System.Windows.Forms.ToolBarButton();
			this.btnVertical = new System.Windows.Forms.ToolBarButton();
			this.ilMain = new System.Windows.Forms.ImageList(this.components);
			this.c1Rpt = new C1.Win.C1Report.C1Report();
			((System.ComponentModel.ISupportInitialize)(this.c1Rpt)).BeginInit();
			this.SuspendLayout();
			// 
			// MainMenu
			// 
			this.MainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuFile,
																					 this.mnuData,
																					 this.mnuWindow,
																					 this.mnuReports,
																					 this.mnuHelp});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuCustomer,
																					this.mnuLedger,
																					this.mnuLine1,
																					this.mnuExit});
			this.mnuFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.mnuFile.Text = "&File";
			// 
			// mnuCustomer
			// 
			this.mnuCustomer.Index = 0;
			this.mnuCustomer.Text = "&Customer";
			// 
			// mnuLedger
			// 
			this.mnuLedger.Index = 1;
			this.mnuLedger.Text = "&Ledger";
			// 
			// mnuLine1
			// 
			this.mnuLine1.Index = 2;
			this.mnuLine1.Text = "-";
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 3;
			this.mnuExit.Text = "&Exit";
			// 
			// mnuData
			// 
			this.mnuData.Index = 1;
			this.mnuData.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuBackup,
																					this.mnuRestore,
																					this.mnuLine2,
																					this.mnuAdministration});
			this.mnuData.Text = "&Data";
			// 
			// mnuBackup
			// 
			this.mnuBackup.Index = 0;
			this.mnuBackup.Text = "&Backup";
			// 
			// mnuRestore
			// 
			this.mnuRestore.Index = 1;
			this.mnuRestore.Text = "&Restore";
			// 
			// mnuLine2
			// 
			this.mnuLine2.Index = 2;
			this.mnuLine2.Text = "-";
			// 
			// mnuAdministration
			// 
			this.mnuAdministration.Index = 3;
			this.mnuAdministration.Text = "&Administration";
			// 
			// mnuWindow
			// 
			this.mnuWindow.Index = 2;
			this.mnuWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuCascade,
																					  this.mnuHorizontal,
																					  this.mnuVertical});
			this.mnuWindow.Text = "&Window";
			// 
			// mnuCascade
			// 
			this.mnuCascade.Index = 0;
			this.mnuCascade.Text = "&Cascade";
			// 
			// mnuHorizontal
			// 
			this.mnuHorizontal.Index = 1;
			this.mnuHorizontal.Text = "Tile &Horizontal";
			// 
			// mnuVertical
			// 
			this.mnuVertical.Index = 2;
			this.mnuVertical.Text = "Tile &Vertical";
			// 
			// mnuReports
			// 
			this.mnuReports.Index = 3;
			this.mnuReports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuBalanceDue});
			this.mnuReports.MergeOrder = 3;
			this.mnuReports.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.mnuReports.Text = "&Reports";
			// 
			// mnuBalanceDue
			// 
			this.mnuBalanceDue.Index = 0;
			this.mnuBalanceDue.Text = "&Balance Due";
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 4;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuAbout});
			this.mnuHelp.MergeOrder = 4;
			this.mnuHelp.Text = "&Help";
			// 
			// mnuAbout
			// 
			this.mnuAbout.Index = 0;
			this.mnuAbout.Text = "&About LumberAid";
			// 
			// tlbMain
			// 
			this.tlbMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.btnCustomer,
																					   this.btnLedger,
																					   this.btnLine2,
																					   this.btnBackup,
																					   this.btnRestore,
																					   this.btnAdministration,
																					   this.btnLine3,
																					   this.btnCascade,
																					   this.btnHorizontal,
																					   this.btnVertical});
			this.tlbMain.ButtonSize = new System.Drawing.Size(16, 16);
			this.tlbMain.DropDownArrows = true;
			this.tlbMain.ImageList = this.ilMain;
			this.tlbMain.Location = new System.Drawing.Point(0, 0);
			this.tlbMain.Name = "tlbMain";
			this.tlbMain.ShowToolTips = true;
			this.tlbMain.Size = new System.Drawing.Size(600, 28);
			this.tlbMain.TabIndex = 1;
			// 
			// btnCustomer
			// 
			this.btnCustomer.ImageIndex = 1;
			this.btnCustomer.Text = "Customer";
			this.btnCustomer.ToolTipText = "Customer Information";
			// 
			// btnLedger
			// 
			this.btnLedger.ImageIndex = 2;
			this.btnLedger.Text = "Ledger";
			this.btnLedger.ToolTipText = "Customer Ledger";
			// 
			// btnLine2
			// 
			this.btnLine2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnBackup
			// 
			this.btnBackup.ImageIndex = 10;
			this.btnBackup.Text = "Backup";
			this.btnBackup.ToolTipText = "Database Backup";
			// 
			// btnRestore
			// 
			this.btnRestore.ImageIndex = 11;
			this.btnRestore.Text = "Restore";
			this.btnRestore.ToolTipText = "Database Restore from Backup";
			// 
			// btnAdministration
			// 
			this.btnAdministration.ImageIndex = 12;
			this.btnAdministration.Text = "Administration";
			this.btnAdministration.ToolTipText = "Database Administration";
			// 
			// btnLine3
			// 
			this.btnLine3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// btnCascade
			// 
			this.btnCascade.ImageIndex = 3;
			this.btnCascade.Text = "Cascade";
			this.btnCascade.ToolTipText = "Cascade Windows";
			// 
			// btnHorizontal
			// 
			this.btnHorizontal.ImageIndex = 4;
			this.btnHorizontal.Text = "Tile Horizontal";
			this.btnHorizontal.ToolTipText = "Tile Windows Horizontally";
			// 
			// btnVertical
			// 
			this.btnVertical.ImageIndex = 5;
			this.btnVertical.Text = "Tile Vertical";
			this.btnVertical.ToolTipText = "Tile Windows Vertically";
			// 
			// ilMain
			// 
			this.ilMain.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ilMain.ImageSize = new System.Drawing.Size(16, 16);
			this.ilMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilMain.ImageStream")));
			this.ilMain.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// c1Rpt
			// 
			this.c1Rpt.ReportName = "";
			// 
			// cMainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(600, 453);
			this.Controls.Add(this.tlbMain);
			this.IsMdiContainer = true;
			this.Menu = this.MainMenu;
			this.Name = "cMainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LumberAid";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			((System.ComponentModel.ISupportInitialize)(this.c1Rpt)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region CommandManager Initialization
		/// <summary>
		/// Each command is registered under a string key and later looked up by the same key to
		/// attach its triggers. The third argument is null for all of them, so no update handler is
		/// bound here.
		/// </summary>
		private void InitializeCommandManager()
		{
			cmdMgr = new CommandManager();

			// Create our commands.
			cmdMgr.Commands.Add(new Command("FileExit", new Command.ExecuteHandler(OnExit), null));
			cmdMgr.Commands.Add(new Command("FileCustomer", new Command.ExecuteHandler(OnCustomer), null)); 
			cmdMgr.Commands.Add(new Command("FileLedger", new Command.ExecuteHandler(OnLedger), null)); 
			cmdMgr.Commands.Add(new Command("DataBackup", new Command.ExecuteHandler(OnBackup), null)); 
			cmdMgr.Commands.Add(new Command("DataRestore", new Command.ExecuteHandler(OnRestore), null)); 
			cmdMgr.Commands.Add(new Command("DataAdministration", new Command.ExecuteHandler(OnAdministration), null)); 
			cmdMgr.Commands.Add(new Command("HelpAbout", new Command.ExecuteHandler(OnAbout), null)); 
			cmdMgr.Commands.Add(new Command("WindowCascade", new Command.ExecuteHandler(OnCascade), null));
			cmdMgr.Commands.Add(new Command("WindowHorizontal", new Command.ExecuteHandler(OnHorizontal), null));
			cmdMgr.Commands.Add(new Command("WindowVertical", new Command.ExecuteHandler(OnVertical), null));
			cmdMgr.Commands.Add(new Command("ReportBalanceDue", new Command.ExecuteHandler(OnBalanceDue), null)); 
			
			// Add our instances (i.e. menus, toolbar buttons, etc) to the commands...
			cmdMgr.Commands["FileExit"].CommandInstances.Add(mnuExit);       
			// Binding both a menu item and a toolbar button to one command makes either control
			// run the same handler; FileExit, ReportBalanceDue and HelpAbout get a menu item only.
			cmdMgr.Commands["FileCustomer"].CommandInstances.Add(mnuCustomer, btnCustomer);        
			cmdMgr.Commands["FileLedger"].CommandInstances.Add(mnuLedger, btnLedger);        
			cmdMgr.Commands["DataRestore"].CommandInstances.Add(mnuRestore, btnRestore);        
			cmdMgr.Commands["DataBackup"].CommandInstances.Add(mnuBackup, btnBackup);        
			cmdMgr.Commands["DataAdministration"].CommandInstances.Add(mnuAdministration, btnAdministration);        
			cmdMgr.Commands["WindowCascade"].CommandInstances.Add(mnuCascade, btnCascade);       
			cmdMgr.Commands["WindowHorizontal"].CommandInstances.Add(mnuHorizontal, btnHorizontal);       
			cmdMgr.Commands["WindowVertical"].CommandInstances.Add(mnuVertical, btnVertical);       
			cmdMgr.Commands["ReportBalanceDue"].CommandInstances.Add(mnuBalanceDue);        
			cmdMgr.Commands["HelpAbout"].CommandInstances.Add(mnuAbout);
		}
		#endregion

		#region Command Handlers
		/// <summary>
		/// Fills a DataSet from the stored procedure sprpBalanceDue, then loads a report
		/// definition, feeds it that data and prints it.
		/// </summary>
		private void OnBalanceDue(Command cmd)
		{
			//
			// Retrieve the balance due data from the database
			//
			DataSet balanceDueData = new DataSet();
			SqlConnection myConnection = new SqlConnection(dataConfig["dsn"]);
			SqlCommand myCommand = new SqlCommand("sprpBalanceDue", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
			SqlDataAdapter myAdapter = new SqlDataAdapter(myCommand);
			myAdapter.SelectCommand = myCommand;
			myAdapter.TableMappings.Add("Table", "BalanceDue");

			try
			{
				// Fill opens and closes the connection itself, so the connection is never opened
				// explicitly.
				myAdapter.Fill(balanceDueData);
			}
			catch (Exception e)
			{
				MessageBox.Show(this, "Error retrieving balance due data.  Please contact your system administrator.\n" + e.Message, 
					"Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// A failed query closes this main window, and the return stops the report from
				// being printed without data.
				Close();
				return;
			}

			//
			// Load the Balance Due Report and feed it the recordset  
			//
			try
			{
				// The report definition is loaded by a relative path, so it resolves against the
				// process's current directory.
				c1Rpt.Load (@".\Reports\rptBalanceDue.xml", "rptBalanceDue");
				c1Rpt.DataSource.Recordset = balanceDueData.Tables["BalanceDue"];
				PrintDocument pDoc = c1Rpt.Document;
				// Selects the printer's first paper source; a printer that lists no sources makes
				// this indexer throw, which the catch below reports.
				pDoc.DefaultPageSettings.PaperSource = pDoc.PrinterSettings.PaperSources[0];
				// Sends the report straight to the default printer, with no print dialog or
				// preview.
				pDoc.Print();
			}
			catch (Exception e)
			{
				MessageBox.Show(this, "Error printing balance due report.  Please contact your system administrator.\n" + e.Message, 
					"Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// As with a query failure, a printing failure also closes this main window.
				Close();
			}
		}

		/// <summary>
		/// Instance may be null, in which case nothing is shown; otherwise the form is made a child
		/// of this window and shown.
		/// </summary>
		private void OnCustomer(Command cmd)
		{
			LumberAid.Customer.cCustomerForm cCustomerFormWindow = LumberAid.Customer.cCustomerForm.Instance;
			if (cCustomerFormWindow != null)
			{
				cCustomerFormWindow.MdiParent = this;
				cCustomerFormWindow.Show();
			}
		}

		private void OnExit(Command cmd)
		{
			// Cause our application to shutdown.
			this.Close();
		}

		private void OnLedger(Command cmd)
		{
			LumberAid.Ledger.cLedgerForm cLedgerFormWindow = LumberAid.Ledger.cLedgerForm.Instance;
			if (cLedgerFormWindow != null)
			{
				cLedgerFormWindow.MdiParent = this;
				cLedgerFormWindow.Show();
			}
		}

		/// <summary>
		/// Asks for a target file, then runs BACKUP DATABASE on the "backupdsn" connection. Only
		/// Cancel aborts; any other dialog result goes ahead.
		/// </summary>
		private void OnBackup(Command cmd)
		{
			//
			//  Create a dialog to get the filename to back database up to
			//
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			SqlConnection myConnection = null;
			SqlCommand myCommand = null;

			saveFileDialog.Title = "Database Backup";
			// CreatePrompt asks the user before a new file name is accepted.
			saveFileDialog.CreatePrompt = true;
			saveFileDialog.DefaultExt = "bak" ;
			saveFileDialog.Filter = "Backup Files (*.bak)|*.bak|All files (*.*)|*.*"  ;
			saveFileDialog.RestoreDirectory = true;
			DialogResult result = saveFileDialog.ShowDialog() ;
			if (result == DialogResult.Cancel)
			{
				return;
			}
				
			//
			//  Using the master database rather than the LumberAid since that is the database being backed up.
			//  If we are using the LumberAid database, then the user will always be using the database and 
			//  the backup utility wants exclusive use of the database
			//
			try
			{
				myConnection = new SqlConnection(dataConfig["backupdsn"]);
				myCommand = new SqlCommand("BACKUP DATABASE LumberAid TO DISK = @diskPath");
				// The path is passed as a parameter instead of being pasted into the SQL text.
				// BACKUP TO DISK resolves the path on the SQL Server machine, not on this client.
				myCommand.Parameters.Add("@diskPath", SqlDbType.NVarChar, 4000).Value = saveFileDialog.FileName;
				myCommand.Connection = myConnection;
				myConnection.Open();
				myCommand.ExecuteNonQuery();

			}
			catch (Exception e)
			{
				MessageBox.Show(this, "Error backing up database.  Please Contact your systems administrator.\n" + 
					e.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// The connection is still null here when the SqlConnection constructor itself
				// threw, for example on a bad connection string.
				if (myConnection != null)
					myConnection.Close();
				myCommand = null;
				myConnection = null;
			}
		}

		/// <summary>
		/// Same pattern as OnBackup, but RESTORE replaces the LumberAid database with the contents
		/// of the chosen file.
		/// </summary>
		private void OnRestore(Command cmd)
		{
			//
			//  Create a dialog to get the filename to restore from
			//
			OpenFileDialog openFileDialog = new OpenFileDialog();
			SqlConnection myConnection = null;
			SqlCommand myCommand = null;

			openFileDialog.Title = "Database Restore" ;
			openFileDialog.DefaultExt = "bak" ;
			openFileDialog.Filter = "Backup Files (*.bak)|*.bak|All files (*.*)|*.*"  ;
			openFileDialog.RestoreDirectory = true;
			DialogResult result = openFileDialog.ShowDialog() ;
			if (result == DialogResult.Cancel)
			{
				return;
			}

			//
			//  Using the master database rather than the LumberAid since that is the database being backed up.
			//  If we are using the LumberAid database, then the user will always be using the database and 
			//  the backup utility wants exclusive use of the database
			//
			try
			{
				myConnection = new SqlConnection(dataConfig["backupdsn"]);
				myCommand = new SqlCommand("RESTORE DATABASE LumberAid FROM DISK = @diskPath");
				myCommand.Parameters.Add("@diskPath", SqlDbType.NVarChar, 4000).Value = openFileDialog.FileName;
				myCommand.Connection = myConnection;
				myConnection.Open();
				myCommand.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				MessageBox.Show(this, "Error restoring backup.  Please Contact your systems administrator.\n" + 
					e.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (myConnection != null)
					myConnection.Close();
				myCommand = null;
				myConnection = null;
			}
		}

		private void OnAdministration(Command cmd)
		{
			// Same pattern as OnCustomer: a null Instance means nothing is shown.
			LumberAid.DBAdmin.DBAdmin p_cDBAdmin = LumberAid.DBAdmin.DBAdmin.Instance;
			if (p_cDBAdmin != null)
			{
				p_cDBAdmin.MdiParent = this;
				p_cDBAdmin.Show();
			}
		}

		private void OnAbout(Command cmd)
		{
			// Display our about dialog.
			cAboutForm p_cAboutForm = new cAboutForm();
			// Opens the dialog modally with this window as owner, so its CenterParent start
			// position centers it over this window.
			p_cAboutForm.ShowDialog(this);
		}

		private void OnCascade(Command cmd)
		{
			// LayoutMdi arranges only the child forms currently open in this window.
			this.LayoutMdi(MdiLayout.Cascade);
		}

		private void OnHorizontal(Command cmd)
		{
			this.LayoutMdi(MdiLayout.TileHorizontal);
		}

		private void OnVertical(Command cmd)
		{
			this.LayoutMdi(MdiLayout.TileVertical);
		}
		#endregion

		#region CommandManager Update Handlers
		private void UpdateCutCommand(Command cmd)
		{
		}

		private void UpdateCopyCommand(Command cmd)
		{
		}

		/// <summary>
		/// Enables the command only when the clipboard currently holds data in text format.
		/// </summary>
		private void UpdatePasteCommand(Command cmd)
		{
			IDataObject cbObject = Clipboard.GetDataObject();

			if (cbObject.GetDataPresent(DataFormats.Text)) 
				cmd.Enabled = true;
			else
				cmd.Enabled = false;
		}

		private void UpdateDeleteCommand(Command cmd)
		{
		}
		#endregion
	}
}
