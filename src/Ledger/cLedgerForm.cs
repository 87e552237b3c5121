/*
 * Shows one customer's account ledger, lets the user add, edit and delete its entries, and prints
 * customer and monthly reports. The constructor reads the "settings/database" configuration
 * section, points the shared connection at its "dsn" value and fills the customer lookup tables.
 * Choosing a customer in either combo and pressing Ok loads the ledger through spLedgerSelect into
 * fgLedger with a running balance, then shows the entry panel and enables the report menu. Add,
 * update and delete call stored procedures over the same cnLumberAid connection and then recompute
 * the grid's balances from the changed row down. CustomerNumber (-1 when no customer is loaded)
 * and startingBalance are the state these handlers share.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Specialized;
using LumberAid.Customer;

namespace LumberAid.Ledger
{
	public class cLedgerForm : System.Windows.Forms.Form
	{
		#region "Form Level Objects"

		private System.Windows.Forms.StatusBar sbrLedger;
		private System.Windows.Forms.StatusBarPanel sbpInfo;
		private System.Windows.Forms.StatusBarPanel sbpAction;
		private System.Windows.Forms.GroupBox grpCustomerLookup;
		private SimplyAmazing.Controls.AutoCompleteComboBox cboCustomerNumber;
		private System.Windows.Forms.Button btnGetCustomer;
		private System.Windows.Forms.Label lblCustomerName;
		private System.Windows.Forms.Label lblCustomerNumber;
		private System.Windows.Forms.MainMenu LedgerMenu;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuClose;
		private System.Windows.Forms.MenuItem mnuReports;
		private System.Windows.Forms.MenuItem mnuStatement;
		private System.Windows.Forms.MenuItem mnuHistory;
		private SimplyAmazing.CommandManagement.CommandManager cmdMgr;
		private dsCustomerLookup dsLookup;
		private SimplyAmazing.Controls.AutoCompleteComboBox cboCustomerName;
		private System.Windows.Forms.MenuItem mnuLine1;
		private System.Data.SqlClient.SqlConnection cnLumberAid;
		private System.Windows.Forms.Label lblStatementDate;
		private System.Windows.Forms.GroupBox grpStatement;
		private System.Windows.Forms.Label lblDate;
		private SimplyAmazing.Controls.DBDateTimePicker dtpDate;
		private System.Windows.Forms.Label lblAmount;
		private System.Windows.Forms.TextBox txtAmount;
		private System.Windows.Forms.Label lblType;
		private System.Windows.Forms.ComboBox cboType;
		private System.Windows.Forms.Label lblInvoiceNumber;
		private System.Windows.Forms.TextBox txtInvoiceNumber;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Label lblReference;
		private System.Windows.Forms.TextBox txtReference;
		private System.Data.SqlClient.SqlDataAdapter daLedger;
		private System.Data.SqlClient.SqlCommand cmLedgerSelect;
		private System.Data.SqlClient.SqlCommand cmLedgerInsert;
		private System.Data.SqlClient.SqlCommand cmLedgerUpdate;
		private System.Data.SqlClient.SqlCommand cmLedgerDelete;
		private dsLedger Ledger;
		private System.Data.SqlClient.SqlCommand cmTypeLookup;
		private System.Data.SqlClient.SqlDataAdapter daTypeLookup;
		private SimplyAmazing.Controls.DBDateTimePicker dtpStatementDate;
		private System.Collections.Specialized.NameValueCollection dataConfig;
		private System.Windows.Forms.Button btnDelete;
		/// <summary>
		/// Holds the one open ledger form. Instance creates it on demand, and cLedgerForm_Closed
		/// clears it so the next access builds a new form.
		/// </summary>
		private static cLedgerForm instance = null;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblBalanceDue;
		private C1.Win.C1FlexGrid.C1FlexGrid fgLedger;
		private C1.Win.C1Report.C1Report c1Rpt;
		private int CustomerNumber = -1;
		private System.Windows.Forms.MenuItem mnuHistoryLastPage;

		/// <summary>
		/// Returns the single form, creating it on first use. If one already exists, it is
		/// maximized and returned instead of building another.
		/// </summary>
		public static cLedgerForm Instance
		{
			get
			{
				if (instance == null)
				{
					// The constructor shows its own message box and then throws when configuration
					// or lookup data fails. Catching here makes Instance return null in that case,
					// so callers must check for null before showing the form.
					try
					{
						instance = new cLedgerForm();
					}
					catch(System.Exception)
					{
						instance = null;
					}
				}
				else
				{
					instance.WindowState = System.Windows.Forms.FormWindowState.Maximized;
				}

				return instance;
			}
		}
		private System.Windows.Forms.MenuItem mnuMonthlyTotal;
		private System.Windows.Forms.Label lblPrevious;
		private System.Windows.Forms.MenuItem mnuMonthlyDetail;
		#endregion
		/// <summary>
		/// Holds the opening balance read from spLedgerSelect's first result set. When grid
		/// balances are recomputed after an add, update or delete, the first data row starts from
		/// this value.
		/// </summary>
		private decimal startingBalance ;

		#region Constructor

		public cLedgerForm()
		{
			// InitializeCommandManager binds commands to menu items that InitializeComponent
			// creates, so the designer setup must run first.
			InitializeComponent();
			InitializeCommandManager();

			try
			{
				// The section is read as a NameValueCollection. A corrupt section throws, and a
				// missing section returns null; both cases are handled below.
				dataConfig = (NameValueCollection)ConfigurationSettings.GetConfig("settings/database");
			}
			catch(Exception exRun)
			{
				MessageBox.Show(this,"The LumberAid configuration file is corrupt or contains errors.  Please Contact your systems administrator.\n" + exRun.Message, "Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				// Throwing stops construction, and the Instance getter turns this into a null
				// result.
				throw new System.Exception("Stop Loading");
			}

			if(dataConfig == null) 
			{
				MessageBox.Show(this,"The LumberAid configuration file is missing.  Please contact your systems administrator.","Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				throw new System.Exception("Stop Loading");
			}

			cnLumberAid.ConnectionString = dataConfig["dsn"];

			dsLookup = new dsCustomerLookup();
			// One adapter is reused for three lookups by swapping its CommandText between fills.
			// Because the connection is closed, each Fill opens and closes it itself.
			System.Data.SqlClient.SqlDataAdapter daLookup = new System.Data.SqlClient.SqlDataAdapter(new System.Data.SqlClient.SqlCommand("spCustomerNameLookup",cnLumberAid));
			try
			{
				daLookup.Fill(dsLookup.Tables["NameLookup"]);
				daLookup.SelectCommand.CommandText = "spCustomerIdLookup";
				daLookup.Fill(dsLookup.Tables["NumberLookup"]);
				daLookup.SelectCommand.CommandText = "spCCLookup";
				daLookup.Fill(dsLookup.Tables["CCLookup"]);
				daLookup = null;
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Database Error retrieving customer lookup data.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				
				throw new System.Exception("Stop Loading");
			}
			
		}

		#endregion

		#region Command Manager

		/// <summary>
		/// Registers each report or close action under a string name and then attaches the matching
		/// menu item to that name. Clicking the menu item runs the handler, so a command name must
		/// match in both the registration and the binding.
		/// </summary>
		private void InitializeCommandManager()
		{
			cmdMgr = new SimplyAmazing.CommandManagement.CommandManager();
			cmdMgr.Commands.Add(new SimplyAmazing.CommandManagement.Command("FileClose",new SimplyAmazing.CommandManagement.Command.ExecuteHandler(OnClose),null));
			cmdMgr.Commands.Add(new SimplyAmazing.CommandManagement.Command("ReportStatement",new SimplyAmazing.CommandManagement.Command.ExecuteHandler(OnStatement),null));
			cmdMgr.Commands.Add(new SimplyAmazing.CommandManagement.Command("ReportHistory",new SimplyAmazing.CommandManagement.Command.ExecuteHandler(OnHistory),null));
			cmdMgr.Commands.Add(new SimplyAmazing.CommandManagement.Command("ReportHistoryLastPage",new SimplyAmazing.CommandManagement.Command.ExecuteHandler(OnHistoryLastPage),null));
			cmdMgr.Commands.Add(new SimplyAmazing.CommandManagement.Command("ReportMonthlyTotal",new SimplyAmazing.CommandManagement.Command.ExecuteHandler(OnMonthlyTotal),null));
			cmdMgr.Commands.Add(new SimplyAmazing.CommandManagement.Command("ReportMonthlyDetail",new SimplyAmazing.CommandManagement.Command.ExecuteHandler(OnMonthlyDetail),null));
			cmdMgr.Commands["ReportStatement"].CommandInstances.Add(mnuStatement);
			cmdMgr.Commands["ReportHistory"].CommandInstances.Add(mnuHistory);
			cmdMgr.Commands["ReportHistoryLastPage"].CommandInstances.Add(mnuHistoryLastPage);
			cmdMgr.Commands["FileClose"].CommandInstances.Add(mnuClose);		
			cmdMgr.Commands["ReportMonthlyTotal"].CommandInstances.Add(mnuMonthlyTotal);
			cmdMgr.Commands["ReportMonthlyDetail"].CommandInstances.Add(mnuMonthlyDetail);
		}

		/// <summary>
		/// Prints the monthly detail report for every row the procedure returns for the chosen
		/// statement date; no customer is passed. The statement date checkbox must be ticked first,
		/// otherwise the method returns after a prompt.
		/// </summary>
		private void OnMonthlyDetail(SimplyAmazing.CommandManagement.Command cmd)
		{
			System.Data.DataSet Ledger = new System.Data.DataSet();
			System.Data.SqlClient.SqlCommand cmMonthlyDetail = new System.Data.SqlClient.SqlCommand("sprpMonthlyDetail",cnLumberAid);

			if(dtpStatementDate.Checked == false)
			{
				MessageBox.Show(this,"Please select a statement date before printing.","Statement Date Missing",MessageBoxButtons.OK);
				return;
			}

			cmMonthlyDetail.CommandType = CommandType.StoredProcedure;
			cmMonthlyDetail.Parameters.Add("@Statement_Date",System.Data.SqlDbType.SmallDateTime);
			cmMonthlyDetail.Parameters["@Statement_Date"].Value = dtpStatementDate.Value;
            System.Data.SqlClient.SqlDataAdapter daMonthlyDetail = new System.Data.SqlClient.SqlDataAdapter(cmMonthlyDetail);
			daMonthlyDetail.SelectCommand = cmMonthlyDetail;
			// Fill names the first result set "Table", and this mapping renames it so the report
			// can be bound to Tables["Ledger"].
			daMonthlyDetail.TableMappings.Add("Table","Ledger");
		
			try
			{
				daMonthlyDetail.Fill(Ledger);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Error retrieving Monthly Total data.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				// A data error closes the whole ledger form, not just this report.
				Close();
				return;
			}
			
			try
			{
				c1Rpt.Load(".\\Reports\\rptMonthlyDetail.xml","Monthly Total Report");
				c1Rpt.DataSource.Recordset = Ledger.Tables["Ledger"];
				System.Drawing.Printing.PrintDocument document = c1Rpt.Document;
                // Sends the job to the first paper source the printer reports. If that list is
                // empty, the index throws and the catch below handles it.
                document.DefaultPageSettings.PaperSource = document.PrinterSettings.PaperSources[0];
				document.Print();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Error printing statement.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}		
		}

		/// <summary>
		/// Works like OnMonthlyDetail but runs sprpMonthlyTotal and prints the monthly total
		/// layout.
		/// </summary>
		private void OnMonthlyTotal(SimplyAmazing.CommandManagement.Command cmd)
		{
			System.Data.DataSet Ledger = new System.Data.DataSet();
			System.Data.SqlClient.SqlCommand cmMonthlyTotal = new System.Data.SqlClient.SqlCommand("sprpMonthlyTotal",cnLumberAid);

			if(dtpStatementDate.Checked == false)
			{
				MessageBox.Show(this,"Please select a statement date before printing.","Statement Date Missing",MessageBoxButtons.OK);
				return;
			}

			cmMonthlyTotal.CommandType = CommandType.StoredProcedure;
			cmMonthlyTotal.Parameters.Add("@Statement_Date",System.Data.SqlDbType.SmallDateTime);
			cmMonthlyTotal.Parameters["@Statement_Date"].Value = dtpStatementDate.Value;
            System.Data.SqlClient.SqlDataAdapter daMonthlyTotal = new System.Data.SqlClient.SqlDataAdapter(cmMonthlyTotal);
			daMonthlyTotal.SelectCommand = cmMonthlyTotal;
			daMonthlyTotal.TableMappings.Add("Table","Ledger");
		
			try
			{
				daMonthlyTotal.Fill(Ledger);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Error retrieving Monthly Total data.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return;
			}
			
			try
			{
				c1Rpt.Load(".\\Reports\\rptMonthlyTotal.xml","rptMonthlyTotal");
				c1Rpt.DataSource.Recordset = Ledger.Tables["Ledger"];
				System.Drawing.Printing.PrintDocument document = c1Rpt.Document;
                document.DefaultPageSettings.PaperSource = document.PrinterSettings.PaperSources[0];
				document.Print();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Error printing statement.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}		
		}

		/// <summary>
		/// Prints the current customer's statement as of the ticked statement date. The procedure
		/// returns three result sets: the main report is bound to the customer header, and two
		/// subreport fields receive the ledger and aged account tables.
		/// </summary>
		private void OnStatement(SimplyAmazing.CommandManagement.Command cmd)
		{
			System.Data.DataSet Ledger = new System.Data.DataSet();
			System.Data.SqlClient.SqlCommand cmStatement = new System.Data.SqlClient.SqlCommand("sprpStatement",cnLumberAid);

			if(dtpStatementDate.Checked == false)
			{
				MessageBox.Show(this,"Please select a statment date before printing.","Statement Date Missing",MessageBoxButtons.OK);
				return;
			}

			cmStatement.CommandType = CommandType.StoredProcedure;
			cmStatement.Parameters.Add("@Customer_Id",System.Data.SqlDbType.Int);
			cmStatement.Parameters.Add("@Statement_Date",System.Data.SqlDbType.SmallDateTime);
			cmStatement.Parameters["@Customer_Id"].Value = CustomerNumber;
			cmStatement.Parameters["@Statement_Date"].Value = dtpStatementDate.Value;
			System.Data.SqlClient.SqlDataAdapter daStatement = new System.Data.SqlClient.SqlDataAdapter(cmStatement);
			daStatement.SelectCommand = cmStatement;
			// Fill names the result sets Table, Table1 and Table2 in the order returned, so these
			// mappings depend on that order.
			daStatement.TableMappings.Add("Table","Customer");
			daStatement.TableMappings.Add("Table1","Ledger");
			daStatement.TableMappings.Add("Table2","AgedAccount");
		
			try
			{
				daStatement.Fill(Ledger);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Error retrieving Statement data.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return;
			}
			
			try
			{
				c1Rpt.Load(".\\Reports\\rptStatement.xml","rptCustomerHdr");
				c1Rpt.DataSource.Recordset = Ledger.Tables["Customer"];
				c1Rpt.Fields["fldLedgerSub"].Subreport.DataSource.Recordset = Ledger.Tables["Ledger"];
				c1Rpt.Fields["fldAgedSub"].Subreport.DataSource.Recordset = Ledger.Tables["AgedAccount"];
				System.Drawing.Printing.PrintDocument document = c1Rpt.Document;
                document.DefaultPageSettings.PaperSource = document.PrinterSettings.PaperSources[0];
                document.Print();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Error printing statement.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
		}

		/// <summary>
		/// Prints the current customer's full history. Unlike the statement, it needs no statement
		/// date, and the procedure's two result sets feed the header report and its ledger
		/// subreport.
		/// </summary>
		private void OnHistory(SimplyAmazing.CommandManagement.Command cmd)
		{
			System.Data.DataSet Ledger = new System.Data.DataSet();
			System.Data.SqlClient.SqlCommand cmHistory = new System.Data.SqlClient.SqlCommand("sprpHistory",cnLumberAid);

			cmHistory.CommandType = CommandType.StoredProcedure;
			cmHistory.Parameters.Add("@Customer_Id",System.Data.SqlDbType.Int);
			cmHistory.Parameters["@Customer_Id"].Value = CustomerNumber;
			System.Data.SqlClient.SqlDataAdapter daHistory = new System.Data.SqlClient.SqlDataAdapter(cmHistory);
			daHistory.SelectCommand = cmHistory;
			daHistory.TableMappings.Add("Table","Customer");
			daHistory.TableMappings.Add("Table1","Ledger");
		
			try
			{
				daHistory.Fill(Ledger);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Error retrieving history data.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return;
			}
			
			try
			{
				c1Rpt.Load(".\\Reports\\rptHistory.xml","rptCustomerHdr");
				c1Rpt.DataSource.Recordset = Ledger.Tables["Customer"];
				c1Rpt.Fields["fldLedgerSub"].Subreport.DataSource.Recordset = Ledger.Tables["Ledger"];
                System.Drawing.Printing.PrintDocument document = c1Rpt.Document;
                document.DefaultPageSettings.PaperSource = document.PrinterSettings.PaperSources[0];
                document.Print();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Error printing history.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
		}

		private void OnClose(SimplyAmazing.CommandManagement.Command cmd)
		{
			Close();
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// When the user changes the customer number, any loaded customer is unloaded and the name
		/// combo is cleared. The name combo's handlers are detached while it is cleared, because
		/// otherwise clearing it would fire cboCustomerName_Changed, which would clear this combo
		/// in turn.
		/// </summary>
		private void cboCustomerNumber_Changed(object sender, System.EventArgs e)
		{
			if(CustomerNumber != -1)
				disableLedgerFields();

			cboCustomerName.TextChanged -= new System.EventHandler(this.cboCustomerName_Changed);
			cboCustomerName.SelectedValueChanged -= new System.EventHandler(this.cboCustomerName_Changed);
			cboCustomerName.SelectedItem = null;
			cboCustomerName.Text = null;
			cboCustomerName.TextChanged += new System.EventHandler(this.cboCustomerName_Changed);
			cboCustomerName.SelectedValueChanged += new System.EventHandler(this.cboCustomerName_Changed);
		}

		/// <summary>
		/// Mirror of cboCustomerNumber_Changed: a change in the name combo unloads any loaded
		/// customer and clears the number combo, with its handlers detached meanwhile.
		/// </summary>
		private void cboCustomerName_Changed(object sender, System.EventArgs e)
		{
			if(CustomerNumber != -1)
				disableLedgerFields();

			cboCustomerNumber.TextChanged -= new System.EventHandler(this.cboCustomerNumber_Changed);
			cboCustomerNumber.SelectedValueChanged -= new System.EventHandler(this.cboCustomerNumber_Changed);
			cboCustomerNumber.SelectedItem = null;
			cboCustomerNumber.Text = null;
			cboCustomerNumber.TextChanged +=	new System.EventHandler(this.cboCustomerNumber_Changed);
			cboCustomerNumber.SelectedValueChanged += new System.EventHandler(this.cboCustomerNumber_Changed);
		}

		/// <summary>
		/// The Changed handlers are attached here rather than in InitializeComponent. The selection
		/// left after cLedgerForm_Load binds the combo is cleared first, so that clearing does not
		/// run the handler.
		/// </summary>
		private void cboCustomerNumber_VisibleChanged(object sender, System.EventArgs e)
		{
			cboCustomerNumber.SelectedItem = null;
			cboCustomerNumber.TextChanged +=	new System.EventHandler(this.cboCustomerNumber_Changed);
			cboCustomerNumber.SelectedValueChanged += new System.EventHandler(this.cboCustomerNumber_Changed);
		}

		private void cboCustomerName_VisibleChanged(object sender, System.EventArgs e)
		{
			cboCustomerName.SelectedItem = null;
			cboCustomerName.TextChanged +=	new System.EventHandler(this.cboCustomerName_Changed);
			cboCustomerName.SelectedValueChanged += new System.EventHandler(this.cboCustomerName_Changed);
		}

		#endregion

		#region "Windows Designer Code"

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

		/// <summary>
		/// Builds the controls. The entry panel grpStatement starts hidden and every report menu
		/// item starts disabled until a customer is loaded. The grid's named columns (InvoiceId,
		/// Type, Amount, Balance and the per-type columns) are the keys the ledger code indexes by.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(cLedgerForm));
			this.sbrLedger = new System.Windows.Forms.StatusBar();
			this.sbpInfo = new System.Windows.Forms.StatusBarPanel();
			this.sbpAction = new System.Windows.Forms.StatusBarPanel();
			this.grpCustomerLookup = new System.Windows.Forms.GroupBox();
			this.cboCustomerNumber = new SimplyAmazing.Controls.AutoCompleteComboBox();
			this.btnGetCustomer = new System.Windows.Forms.Button();
			this.lblCustomerName = new System.Windows.Forms.Label();
			this.lblCustomerNumber = new System.Windows.Forms.Label();
			this.cboCustomerName = new SimplyAmazing.Controls.AutoCompleteComboBox();
			this.LedgerMenu = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuLine1 = new System.Windows.Forms.MenuItem();
			this.mnuClose = new System.Windows.Forms.MenuItem();
			this.mnuReports = new System.Windows.Forms.MenuItem();
			this.mnuStatement = new System.Windows.Forms.MenuItem();
			this.mnuHistory = new System.Windows.Forms.MenuItem();
			this.mnuHistoryLastPage = new System.Windows.Forms.MenuItem();
			this.mnuMonthlyTotal = new System.Windows.Forms.MenuItem();
			this.mnuMonthlyDetail = new System.Windows.Forms.MenuItem();
			this.cnLumberAid = new System.Data.SqlClient.SqlConnection();
			this.lblStatementDate = new System.Windows.Forms.Label();
			this.dtpStatementDate = new SimplyAmazing.Controls.DBDateTimePicker();
			this.Ledger = new LumberAid.Ledger.dsLedger();
			this.grpStatement = new System.Windows.Forms.GroupBox();
			this.lblPrevious = new System.Windows.Forms.Label();
			this.lblBalanceDue = new System.Windows.Forms.Label();
			this.fgLedger = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.txtReference = new System.Windows.Forms.TextBox();
			this.lblReference = new System.Windows.Forms.Label();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.txtInvoiceNumber = new System.Windows.Forms.TextBox();
			this.lblInvoiceNumber = new System.Windows.Forms.Label();
			this.cboType = new System.Windows.Forms.ComboBox();
			this.lblType = new System.Windows.Forms.Label();
			this.txtAmount = new System.Windows.Forms.TextBox();
			this.lblAmount = new System.Windows.Forms.Label();
			this.dtpDate = new SimplyAmazing.Controls.DBDateTimePicker();
			this.lblDate = new System.Windows.Forms.Label();
			this.daLedger = new System.Data.SqlClient.SqlDataAdapter();
			this.cmLedgerDelete = new System.Data.SqlClient.SqlCommand();
			this.cmLedgerInsert = new System.Data.SqlClient.SqlCommand();
			this.cmLedgerSelect = new System.Data.SqlClient.SqlCommand();
			this.cmLedgerUpdate = new System.Data.SqlClient.SqlCommand();
			this.cmTypeLookup = new System.Data.SqlClient.SqlCommand();
			this.daTypeLookup = new System.Data.SqlClient.SqlDataAdapter();
			this.c1Rpt = new C1.Win.C1Report.C1Report();
			((System.ComponentModel.ISupportInitialize)(this.sbpInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpAction)).BeginInit();
			this.grpCustomerLookup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.Ledger)).BeginInit();
			this.grpStatement.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.fgLedger)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.c1Rpt)).BeginInit();
			this.SuspendLayout();
			// 
			// sbrLedger
			// 
			this.sbrLedger.Location = new System.Drawing.Point(0, 431);
			this.sbrLedger.Name = "sbrLedger";
			this.sbrLedger.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						 this.sbpInfo,
																						 this.sbpAction});
			this.sbrLedger.ShowPanels = true;
			this.sbrLedger.Size = new System.Drawing.Size(760, 22);
			this.sbrLedger.TabIndex = 1;
			// 
			// sbpInfo
			// 
			this.sbpInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.sbpInfo.MinWidth = 100;
			this.sbpInfo.Width = 644;
			// 
			// sbpAction
			// 
			this.sbpAction.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.sbpAction.MinWidth = 100;
			// 
			// grpCustomerLookup
			// 
			this.grpCustomerLookup.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.grpCustomerLookup.BackColor = System.Drawing.SystemColors.Control;
			this.grpCustomerLookup.Controls.Add(this.cboCustomerNumber);
			this.grpCustomerLookup.Controls.Add(this.btnGetCustomer);
			this.grpCustomerLookup.Controls.Add(this.lblCustomerName);
			this.grpCustomerLookup.Controls.Add(this.lblCustomerNumber);
			this.grpCustomerLookup.Controls.Add(this.cboCustomerName);
			this.grpCustomerLookup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.grpCustomerLookup.Location = new System.Drawing.Point(0, 8);
			this.grpCustomerLookup.Name = "grpCustomerLookup";
			this.grpCustomerLookup.Size = new System.Drawing.Size(760, 72);
			this.grpCustomerLookup.TabIndex = 2;
			this.grpCustomerLookup.TabStop = false;
			this.grpCustomerLookup.Text = "Ledger Lookup";
			// 
			// cboCustomerNumber
			// 
			this.cboCustomerNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboCustomerNumber.ForceToList = true;
			this.cboCustomerNumber.LimitToList = true;
			this.cboCustomerNumber.Location = new System.Drawing.Point(8, 40);
			this.cboCustomerNumber.Name = "cboCustomerNumber";
			this.cboCustomerNumber.Size = new System.Drawing.Size(121, 21);
			this.cboCustomerNumber.TabIndex = 2;
			this.cboCustomerNumber.VisibleChanged += new System.EventHandler(this.cboCustomerNumber_VisibleChanged);
			// 
			// btnGetCustomer
			// 
			this.btnGetCustomer.BackColor = System.Drawing.SystemColors.Control;
			this.btnGetCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnGetCustomer.Location = new System.Drawing.Point(352, 38);
			this.btnGetCustomer.Name = "btnGetCustomer";
			this.btnGetCustomer.TabIndex = 5;
			this.btnGetCustomer.Text = "&Ok";
			this.btnGetCustomer.Click += new System.EventHandler(this.btnGetCustomer_Click);
			// 
			// lblCustomerName
			// 
			this.lblCustomerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCustomerName.Location = new System.Drawing.Point(136, 24);
			this.lblCustomerName.Name = "lblCustomerName";
			this.lblCustomerName.Size = new System.Drawing.Size(200, 16);
			this.lblCustomerName.TabIndex = 3;
			this.lblCustomerName.Text = "Customer Name";
			this.lblCustomerName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblCustomerNumber
			// 
			this.lblCustomerNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCustomerNumber.Location = new System.Drawing.Point(8, 24);
			this.lblCustomerNumber.Name = "lblCustomerNumber";
			this.lblCustomerNumber.Size = new System.Drawing.Size(121, 16);
			this.lblCustomerNumber.TabIndex = 1;
			this.lblCustomerNumber.Text = "Customer Number";
			this.lblCustomerNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cboCustomerName
			// 
			this.cboCustomerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cboCustomerName.ForceToList = true;
			this.cboCustomerName.LimitToList = true;
			this.cboCustomerName.Location = new System.Drawing.Point(136, 40);
			this.cboCustomerName.Name = "cboCustomerName";
			this.cboCustomerName.Size = new System.Drawing.Size(208, 21);
			this.cboCustomerName.TabIndex = 4;
			this.cboCustomerName.VisibleChanged += new System.EventHandler(this.cboCustomerName_VisibleChanged);
			// 
			// LedgerMenu
			// 
			this.LedgerMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuFile,
																					   this.mnuReports});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuLine1,
																					this.mnuClose});
			this.mnuFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.mnuFile.Text = "&File";
			// 
			// mnuLine1
			// 
			this.mnuLine1.Index = 0;
			this.mnuLine1.Text = "-";
			// 
			// mnuClose
			// 
			this.mnuClose.Index = 1;
			this.mnuClose.Text = "&Close";
			// 
			// mnuReports
			// 
			this.mnuReports.Index = 1;
			this.mnuReports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuStatement,
																					   this.mnuHistory,
																					   this.mnuHistoryLastPage,
																					   this.mnuMonthlyTotal,
																					   this.mnuMonthlyDetail});
			this.mnuReports.MergeOrder = 3;
			this.mnuReports.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			this.mnuReports.Text = "&Reports";
			// 
			// mnuStatement
			// 
			this.mnuStatement.Enabled = false;
			this.mnuStatement.Index = 0;
			this.mnuStatement.Text = "&Statement";
			// 
			// mnuHistory
			// 
			this.mnuHistory.Enabled = false;
			this.mnuHistory.Index = 1;
			this.mnuHistory.Text = "&History";
			// 
			// mnuHistoryLastPage
			// 
			this.mnuHistoryLastPage.Enabled = false;
			this.mnuHistoryLastPage.Index = 2;
			this.mnuHistoryLastPage.Text = "History (Last Page)";
			// 
			// mnuMonthlyTotal
			// 
			this.mnuMonthlyTotal.Enabled = false;
			this.mnuMonthlyTotal.Index = 3;
			this.mnuMonthlyTotal.Text = "&Monthy Total";
			// 
			// mnuMonthlyDetail
			// 
			this.mnuMonthlyDetail.Enabled = false;
			this.mnuMonthlyDetail.Index = 4;
			this.mnuMonthlyDetail.Text = "Monthly Detail";
			// 
			// lblStatementDate
			// 
			this.lblStatementDate.AutoSize = true;
			this.lblStatementDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblStatementDate.Location = new System.Drawing.Point(8, 16);
			this.lblStatementDate.Name = "lblStatementDate";
			this.lblStatementDate.Size = new System.Drawing.Size(107, 18);
			this.lblStatementDate.TabIndex = 6;
			this.lblStatementDate.Text = "Statement Date:";
			// 
			// dtpStatementDate
			// 
			this.dtpStatementDate.Checked = false;
			this.dtpStatementDate.DBValue = resources.GetObject("dtpStatementDate.DBValue");
			this.dtpStatementDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dtpStatementDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpStatementDate.Location = new System.Drawing.Point(120, 12);
			this.dtpStatementDate.Name = "dtpStatementDate";
			this.dtpStatementDate.ShowCheckBox = true;
			this.dtpStatementDate.Size = new System.Drawing.Size(112, 22);
			this.dtpStatementDate.TabIndex = 7;
			this.dtpStatementDate.TabStop = false;
			// 
			// Ledger
			// 
			this.Ledger.DataSetName = "dsLedger";
			this.Ledger.Locale = new System.Globalization.CultureInfo("en-US");
			// 
			// grpStatement
			// 
			this.grpStatement.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.grpStatement.Controls.Add(this.lblPrevious);
			this.grpStatement.Controls.Add(this.lblBalanceDue);
			this.grpStatement.Controls.Add(this.fgLedger);
			this.grpStatement.Controls.Add(this.txtReference);
			this.grpStatement.Controls.Add(this.lblReference);
			this.grpStatement.Controls.Add(this.btnDelete);
			this.grpStatement.Controls.Add(this.btnAdd);
			this.grpStatement.Controls.Add(this.txtInvoiceNumber);
			this.grpStatement.Controls.Add(this.lblInvoiceNumber);
			this.grpStatement.Controls.Add(this.cboType);
			this.grpStatement.Controls.Add(this.lblType);
			this.grpStatement.Controls.Add(this.txtAmount);
			this.grpStatement.Controls.Add(this.lblAmount);
			this.grpStatement.Controls.Add(this.dtpDate);
			this.grpStatement.Controls.Add(this.lblDate);
			this.grpStatement.Controls.Add(this.lblStatementDate);
			this.grpStatement.Controls.Add(this.dtpStatementDate);
			this.grpStatement.Location = new System.Drawing.Point(0, 80);
			this.grpStatement.Name = "grpStatement";
			this.grpStatement.Size = new System.Drawing.Size(760, 344);
			this.grpStatement.TabIndex = 5;
			this.grpStatement.TabStop = false;
			this.grpStatement.Visible = false;
			// 
			// lblPrevious
			// 
			this.lblPrevious.AutoSize = true;
			this.lblPrevious.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPrevious.Location = new System.Drawing.Point(248, 16);
			this.lblPrevious.Name = "lblPrevious";
			this.lblPrevious.Size = new System.Drawing.Size(117, 18);
			this.lblPrevious.TabIndex = 22;
			this.lblPrevious.Text = "Previous Balance:";
			// 
			// lblBalanceDue
			// 
			this.lblBalanceDue.AutoSize = true;
			this.lblBalanceDue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblBalanceDue.Location = new System.Drawing.Point(488, 16);
			this.lblBalanceDue.Name = "lblBalanceDue";
			this.lblBalanceDue.Size = new System.Drawing.Size(92, 18);
			this.lblBalanceDue.TabIndex = 21;
			this.lblBalanceDue.Text = "Balance Due: ";
			// 
			// fgLedger
			// 
			this.fgLedger.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
			this.fgLedger.AllowEditing = false;
			this.fgLedger.AllowMerging = C1.Win.C1FlexGrid.AllowMergingEnum.Nodes;
			this.fgLedger.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
			this.fgLedger.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.fgLedger.BackColor = System.Drawing.SystemColors.Window;
			this.fgLedger.ColumnInfo = "15,1,0,0,0,85,Columns:0{Width:0;AllowSorting:False;AllowDragging:False;AllowResizing:False;AllowMerging:True;AllowEditing:False;DataType:System.String;TextAlign:LeftCenter;}\t1{AllowSorting:False;Name:\"Amount\";Caption:\"Amount\";Visible:False;AllowDragging:False;AllowResizing:False;AllowEditing:False;DataType:System.Decimal;Format:\"C\";}\t2{Width:73;AllowSorting:False;Name:\"CustomerId\";Caption:\"Customer #\";Visible:False;AllowDragging:False;AllowResizing:False;AllowEditing:False;DataType:System.Int32;TextAlign:RightCenter;}\t3{AllowSorting:False;Name:\"Type\";Caption:\"Type\";Visible:False;AllowDragging:False;AllowResizing:False;AllowEditing:False;DataType:System.Int32;TextAlign:RightCenter;}\t4{Width:6;AllowSorting:False;AllowDragging:False;AllowResizing:False;AllowEditing:False;}\t5{Width:89;AllowSorting:False;Name:\"StatementDate\";Caption:\"Statement Date\";AllowEditing:False;DataType:System.DateTime;Format:\"d\";TextAlign:LeftCenter;}\t6{Width:71;AllowSorting:False;Name:\"LedgerDate\";Caption:\"Date\";AllowEditing:False;DataType:System.DateTime;Format:\"d\";TextAlign:LeftCenter;}\t7{Width:64;AllowSorting:False;Name:\"InvoiceId\";Caption:\"Invoice #\";AllowEditing:False;DataType:System.String;TextAlign:RightCenter;}\t8{Width:59;AllowSorting:False;Name:\"Reference\";Caption:\"Reference\";AllowEditing:False;DataType:System.String;TextAlign:LeftCenter;}\t9{Width:72;AllowSorting:False;Name:\"Taxable\";Caption:\"Taxable\";AllowEditing:False;DataType:System.Decimal;Format:\"C\";}\t10{Width:72;AllowSorting:False;Name:\"NonTaxable\";Caption:\"Non-Taxable\";AllowEditing:False;DataType:System.Decimal;Format:\"C\";TextAlign:LeftCenter;}\t11{Width:52;AllowSorting:False;Name:\"Interest\";Caption:\"Interest\";AllowEditing:False;DataType:System.Decimal;Format:\"C\";}\t12{Width:65;AllowSorting:False;Name:\"Payment\";Caption:\"Payment\";AllowEditing:False;DataType:System.Decimal;Format:\"C\";}\t13{Width:60;AllowSorting:False;Name:\"Discount\";Caption:\"Discount\";AllowEditing:False;Format:\"C\";}\t14{AllowSorting:False;Name:\"Balance\";Caption:\"Balance\";AllowEditing:False;Format:\"C\";TextAlign:RightCenter;TextAlignFixed:RightCenter;}\t";
			this.fgLedger.ExtendLastCol = true;
			this.fgLedger.ForeColor = System.Drawing.SystemColors.ControlText;
			this.fgLedger.Location = new System.Drawing.Point(8, 88);
			this.fgLedger.Name = "fgLedger";
			this.fgLedger.Rows.Count = 1;
			this.fgLedger.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.Row;
			this.fgLedger.ShowSort = false;
			this.fgLedger.Size = new System.Drawing.Size(744, 248);
			this.fgLedger.Styles = new C1.Win.C1FlexGrid.CellStyleCollection("Normal{ForeColor:ControlText;Border:Double,1,Control,Both;}\tFixed{BackColor:Control;Border:Flat,1,ControlDark,Both;}\tHighlight{BackColor:Highlight;ForeColor:HighlightText;}\tFocus{BackColor:Highlight;ForeColor:HighlightText;}\tSearch{BackColor:Highlight;ForeColor:HighlightText;}\tFrozen{BackColor:Beige;}\tEmptyArea{BackColor:AppWorkspace;Border:Flat,1,ControlDarkDark,Both;}\tGrandTotal{BackColor:Black;ForeColor:White;}\tSubtotal0{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal1{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal2{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal3{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal4{BackColor:ControlDarkDark;ForeColor:White;}\tSubtotal5{BackColor:ControlDarkDark;ForeColor:White;}\t");
			this.fgLedger.TabIndex = 20;
			this.fgLedger.Tree.Column = 1;
			this.fgLedger.Tree.LineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
			this.fgLedger.Tree.Style = C1.Win.C1FlexGrid.TreeStyleFlags.Lines;
			// 
			// txtReference
			// 
			this.txtReference.Location = new System.Drawing.Point(451, 56);
			this.txtReference.MaxLength = 10;
			this.txtReference.Name = "txtReference";
			this.txtReference.Size = new System.Drawing.Size(80, 20);
			this.txtReference.TabIndex = 17;
			this.txtReference.Text = "";
			// 
			// lblReference
			// 
			this.lblReference.AutoSize = true;
			this.lblReference.Location = new System.Drawing.Point(451, 40);
			this.lblReference.Name = "lblReference";
			this.lblReference.Size = new System.Drawing.Size(56, 16);
			this.lblReference.TabIndex = 16;
			this.lblReference.Text = "Reference";
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(640, 48);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.TabIndex = 19;
			this.btnDelete.Text = "&Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(552, 48);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.TabIndex = 18;
			this.btnAdd.Text = "&Add";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// txtInvoiceNumber
			// 
			this.txtInvoiceNumber.Location = new System.Drawing.Point(120, 56);
			this.txtInvoiceNumber.MaxLength = 12;
			this.txtInvoiceNumber.Name = "txtInvoiceNumber";
			this.txtInvoiceNumber.TabIndex = 11;
			this.txtInvoiceNumber.Text = "";
			// 
			// lblInvoiceNumber
			// 
			this.lblInvoiceNumber.AutoSize = true;
			this.lblInvoiceNumber.Location = new System.Drawing.Point(120, 40);
			this.lblInvoiceNumber.Name = "lblInvoiceNumber";
			this.lblInvoiceNumber.Size = new System.Drawing.Size(83, 16);
			this.lblInvoiceNumber.TabIndex = 10;
			this.lblInvoiceNumber.Text = "Invoice Number";
			// 
			// cboType
			// 
			this.cboType.DataSource = this.Ledger.TypeLookup;
			this.cboType.DisplayMember = "type_value";
			this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboType.Location = new System.Drawing.Point(231, 56);
			this.cboType.Name = "cboType";
			this.cboType.Size = new System.Drawing.Size(89, 21);
			this.cboType.TabIndex = 13;
			this.cboType.ValueMember = "type_id";
			// 
			// lblType
			// 
			this.lblType.AutoSize = true;
			this.lblType.Location = new System.Drawing.Point(231, 40);
			this.lblType.Name = "lblType";
			this.lblType.Size = new System.Drawing.Size(29, 16);
			this.lblType.TabIndex = 12;
			this.lblType.Text = "Type";
			// 
			// txtAmount
			// 
			this.txtAmount.Location = new System.Drawing.Point(328, 56);
			this.txtAmount.MaxLength = 10;
			this.txtAmount.Name = "txtAmount";
			this.txtAmount.Size = new System.Drawing.Size(112, 20);
			this.txtAmount.TabIndex = 15;
			this.txtAmount.Text = "";
			// 
			// lblAmount
			// 
			this.lblAmount.AutoSize = true;
			this.lblAmount.Location = new System.Drawing.Point(328, 40);
			this.lblAmount.Name = "lblAmount";
			this.lblAmount.Size = new System.Drawing.Size(43, 16);
			this.lblAmount.TabIndex = 14;
			this.lblAmount.Text = "Amount";
			// 
			// dtpDate
			// 
			this.dtpDate.Checked = false;
			this.dtpDate.DBValue = resources.GetObject("dtpDate.DBValue");
			this.dtpDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpDate.Location = new System.Drawing.Point(8, 56);
			this.dtpDate.Name = "dtpDate";
			this.dtpDate.ShowCheckBox = true;
			this.dtpDate.Size = new System.Drawing.Size(104, 20);
			this.dtpDate.TabIndex = 9;
			// 
			// lblDate
			// 
			this.lblDate.AutoSize = true;
			this.lblDate.Location = new System.Drawing.Point(8, 40);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(28, 16);
			this.lblDate.TabIndex = 8;
			this.lblDate.Text = "Date";
			// 
			// daLedger
			// 
			this.daLedger.DeleteCommand = this.cmLedgerDelete;
			this.daLedger.InsertCommand = this.cmLedgerInsert;
			this.daLedger.SelectCommand = this.cmLedgerSelect;
			this.daLedger.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																							   new System.Data.Common.DataTableMapping("Table", "spLedgerSelect", new System.Data.Common.DataColumnMapping[] {
																																												   new System.Data.Common.DataColumnMapping("ledger_id", "ledger_id"),
																																												   new System.Data.Common.DataColumnMapping("customer_id", "customer_id"),
																																												   new System.Data.Common.DataColumnMapping("statement_date", "statement_date"),
																																												   new System.Data.Common.DataColumnMapping("ledger_date", "ledger_date"),
																																												   new System.Data.Common.DataColumnMapping("amount", "amount"),
																																												   new System.Data.Common.DataColumnMapping("type_id", "type_id"),
																																												   new System.Data.Common.DataColumnMapping("reference", "reference")})});
			this.daLedger.UpdateCommand = this.cmLedgerUpdate;
			// 
			// cmLedgerDelete
			// 
			this.cmLedgerDelete.CommandText = "[spLedgerDelete]";
			this.cmLedgerDelete.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmLedgerDelete.Connection = this.cnLumberAid;
			this.cmLedgerDelete.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmLedgerDelete.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Customer_Id", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "customer_id", System.Data.DataRowVersion.Original, null));
			this.cmLedgerDelete.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Ledger_Id", System.Data.SqlDbType.VarChar, 12, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "ledger_id", System.Data.DataRowVersion.Original, null));
			// 
			// cmLedgerInsert
			// 
			this.cmLedgerInsert.CommandText = "[spLedgerInsert]";
			this.cmLedgerInsert.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmLedgerInsert.Connection = this.cnLumberAid;
			this.cmLedgerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmLedgerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Customer_Id", System.Data.SqlDbType.Int, 4, "customer_id"));
			this.cmLedgerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Ledger_Id", System.Data.SqlDbType.VarChar, 12, "ledger_id"));
			this.cmLedgerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Statement_Date", System.Data.SqlDbType.DateTime, 8, "statement_date"));
			this.cmLedgerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Ledger_Date", System.Data.SqlDbType.DateTime, 8, "ledger_date"));
			this.cmLedgerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Amount", System.Data.SqlDbType.Money, 4, "amount"));
			this.cmLedgerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Type_Id", System.Data.SqlDbType.Int, 4, "type_id"));
			this.cmLedgerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Reference", System.Data.SqlDbType.VarChar, 10, "reference"));
			// 
			// cmLedgerSelect
			// 
			this.cmLedgerSelect.CommandText = "[spLedgerSelect]";
			this.cmLedgerSelect.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmLedgerSelect.Connection = this.cnLumberAid;
			this.cmLedgerSelect.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmLedgerSelect.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Customer_Id", System.Data.SqlDbType.Int, 4));
			// 
			// cmLedgerUpdate
			// 
			this.cmLedgerUpdate.CommandText = "[spLedgerUpdate]";
			this.cmLedgerUpdate.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmLedgerUpdate.Connection = this.cnLumberAid;
			this.cmLedgerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
			this.cmLedgerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Customer_Id", System.Data.SqlDbType.Int, 4, "customer_id"));
			this.cmLedgerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Ledger_Id", System.Data.SqlDbType.VarChar, 12, "ledger_id"));
			this.cmLedgerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Statement_Date", System.Data.SqlDbType.DateTime, 8, "statement_date"));
			this.cmLedgerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Ledger_Date", System.Data.SqlDbType.DateTime, 8, "ledger_date"));
			this.cmLedgerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Amount", System.Data.SqlDbType.Money, 4, "amount"));
			this.cmLedgerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Type_Id", System.Data.SqlDbType.Int, 4, "type_id"));
			this.cmLedgerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Reference", System.Data.SqlDbType.VarChar, 10, "reference"));
			// 
			// cmTypeLookup
			// 
			this.cmTypeLookup.CommandText = "[spLedgerTypeLookup]";
			this.cmTypeLookup.CommandType = System.Data.CommandType.StoredProcedure;
			this.cmTypeLookup.Connection = this.cnLumberAid;
			// 
			// daTypeLookup
			// 
			this.daTypeLookup.SelectCommand = this.cmTypeLookup;
			this.daTypeLookup.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																								   new System.Data.Common.DataTableMapping("Table", "LedgerType", new System.Data.Common.DataColumnMapping[] {
																																																 new System.Data.Common.DataColumnMapping("type_id", "type_id"),
																																																 new System.Data.Common.DataColumnMapping("type_value", "type_value")})});
			// 
			// c1Rpt
			// 
			this.c1Rpt.ReportName = "";
			// 
			// cLedgerForm
			// 
			this.AcceptButton = this.btnGetCustomer;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(760, 453);
			this.Controls.Add(this.grpStatement);
			this.Controls.Add(this.grpCustomerLookup);
			this.Controls.Add(this.sbrLedger);
			this.Menu = this.LedgerMenu;
			this.Name = "cLedgerForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Ledger";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.cLedgerForm_Load);
			this.Closed += new System.EventHandler(this.cLedgerForm_Closed);
			((System.ComponentModel.ISupportInitialize)(this.sbpInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sbpAction)).EndInit();
			this.grpCustomerLookup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.Ledger)).EndInit();
			this.grpStatement.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.fgLedger)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.c1Rpt)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Clearing the static reference lets Instance build a fresh form after this one closes.
		/// </summary>
		private void cLedgerForm_Closed(object sender, System.EventArgs e)
		{
			instance = null;
		}

		/// <summary>
		/// Binds both customer combos to their lookup tables, showing Display and using Value as
		/// the customer id. It then fills TypeLookup, which cboType is already bound to for its
		/// type_value/type_id list.
		/// </summary>
		private void cLedgerForm_Load(object sender, System.EventArgs e)
		{
			cboCustomerNumber.DataSource = dsLookup.NumberLookup;
			cboCustomerNumber.DisplayMember = "Display";
			cboCustomerNumber.ValueMember = "Value";
			cboCustomerName.DataSource = dsLookup.NameLookup;
			cboCustomerName.DisplayMember = "Display";
			cboCustomerName.ValueMember = "Value";
			daTypeLookup.Fill(Ledger.TypeLookup);
		
			sbpInfo.Text = "Select the customer you want to pull the ledger for.";
		}

		/// <summary>
		/// If both combos have a selection, the name combo wins. The other combo is then set to the
		/// same customer with its handlers detached, so this sync does not trigger the clearing
		/// handler. The SelectedValue casts require the lookup Value column to hold ints.
		/// </summary>
		private void btnGetCustomer_Click(object sender, System.EventArgs e)
		{
			if (cboCustomerName.SelectedItem == null && cboCustomerNumber.SelectedItem == null)
			{
				MessageBox.Show(this,"Please select a Customer Number or Customer Name.", "Select Customer Error",MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if(cboCustomerName.SelectedItem != null)
			{
				CustomerNumber = (int)cboCustomerName.SelectedValue;
				cboCustomerNumber.TextChanged -= new System.EventHandler(this.cboCustomerNumber_Changed);
				cboCustomerNumber.SelectedValueChanged -= new System.EventHandler(this.cboCustomerNumber_Changed);
				cboCustomerNumber.SelectedValue = cboCustomerName.SelectedValue;
				cboCustomerNumber.TextChanged +=	new System.EventHandler(this.cboCustomerNumber_Changed);
				cboCustomerNumber.SelectedValueChanged += new System.EventHandler(this.cboCustomerNumber_Changed);
			}
			else
			{
				cboCustomerName.TextChanged -= new System.EventHandler(this.cboCustomerName_Changed);
				cboCustomerName.SelectedValueChanged -= new System.EventHandler(this.cboCustomerName_Changed);
				CustomerNumber = (int)cboCustomerNumber.SelectedValue;
				cboCustomerName.SelectedValue = cboCustomerNumber.SelectedValue;
				cboCustomerName.TextChanged +=	new System.EventHandler(this.cboCustomerName_Changed);
				cboCustomerName.SelectedValueChanged += new System.EventHandler(this.cboCustomerName_Changed);
			}

			// If loading fails, InitializeFlexGrid has already closed the form, so the method
			// stops without enabling any fields.
			if(!InitializeFlexGrid())
				return;
			clearLedgerFields();
			enableLedgerFields();
			sbpAction.Text = "Customer #: " + CustomerNumber;
		}

		/// <summary>
		/// Opens the shared connection and runs spLedgerSelect for CustomerNumber. The first result
		/// set gives the opening balance, and each row of the second set adds one grid row. Reader
		/// columns are used by position: 0 is the invoice, 2 the statement date, 3 the ledger date,
		/// 4 the amount, 5 the type and 6 the reference. Returns false after closing the form if
		/// the query cannot start.
		/// </summary>
		private bool InitializeFlexGrid()
		{
			System.Data.SqlClient.SqlDataReader dr  = null;
			decimal dBalance = 0;

			try{
				cmLedgerSelect.Connection.Open();
				cmLedgerSelect.Parameters["@Customer_Id"].Value = CustomerNumber;
				dr = cmLedgerSelect.ExecuteReader();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Database Error retrieving ledger data.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return false;
			}
			// Result set 1 is expected to hold one row whose first column is the opening balance;
			// if it is empty, the opening balance is zero.
			startingBalance = 0;
			if(dr.Read())
			{
				startingBalance = (decimal)dr[0];
			}
			// Moves to the ledger rows, whether or not a balance row was found.
			dr.NextResult();
			
			// The running balance starts from the opening balance. For example, 100.00 followed by
			// a type 1 row of 50.00 gives 150.00, and a next row of -30.00 gives 120.00; the
			// amount is added as stored, whatever its type.
			dBalance = startingBalance;
			// Keeping only the header row discards rows left over from a previous customer.
			fgLedger.Rows.Count = 1;
			while(dr.Read())
			{
				fgLedger.Rows.Add();
				int nRow = fgLedger.Rows.Count - 1;
				fgLedger[nRow,"InvoiceId"] = dr[0].ToString().Trim();
				fgLedger[nRow,"CustomerId"] = CustomerNumber;
				fgLedger[nRow,"StatementDate"] = ((DateTime)dr[2]).Date;
				fgLedger[nRow,"Type"] = (int)dr[5];
				fgLedger[nRow,"LedgerDate"] = ((DateTime)dr[3]).Date;
				fgLedger[nRow,"Reference"] = dr[6].ToString();
				fgLedger[nRow,"Amount"] = (decimal)dr[4];
				// Type ids 1 to 5 choose which display column shows the amount. Any other id
				// leaves all five blank and, here, does not change the running balance.
				switch((Int32)dr[5])
				{
					case 1:
						fgLedger[nRow,"Taxable"] = (decimal)dr[4];
						dBalance += (decimal)dr[4];
						break;
					case 2:
						fgLedger[nRow,"NonTaxable"] = (decimal)dr[4];
						dBalance += (decimal)dr[4];
						break;
					case 3:
						fgLedger[nRow,"Payment"] = (decimal)dr[4];
						dBalance += (decimal)dr[4];
						break;
					case 4:
						fgLedger[nRow,"Discount"] = (decimal)dr[4];
						dBalance += (decimal)dr[4];
						break;
					case 5:
						fgLedger[nRow,"Interest"] = (decimal)dr[4];
						dBalance += (decimal)dr[4];
						break;
				}
				fgLedger[nRow,"Balance"] = dBalance;
			}
			// Both balance labels turn red when the final balance is negative.
			if(dBalance >= 0)
			{
				lblBalanceDue.ForeColor = Color.Black;
				lblPrevious.ForeColor = Color.Black;
			}
			else
			{
				lblBalanceDue.ForeColor = Color.Red;
				lblPrevious.ForeColor = Color.Red;
			}
			lblBalanceDue.Text = "Balance Due: " + dBalance.ToString("C");
			lblPrevious.Text = "Previous Balance: " + dBalance.ToString("C");
			cmLedgerSelect.Connection.Close();
			fgLedger.Cols["StatementDate"].Style.BackColor = System.Drawing.Color.LightSteelBlue;
			return true;
		}

		/// <summary>
		/// The button's caption doubles as the mode. "&amp;Add" inserts a new entry, and
		/// "&amp;Update", set when a grid row is selected, updates the entry keyed by customer and
		/// invoice number. The invoice box is disabled in update mode, so that key cannot change.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			string sFormMsg = validateLedger();
			if(sFormMsg.Length > 0)
			{
				MessageBox.Show("Please fix the folling errors:\n" + sFormMsg,"Ledger Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			try
			{
				if(btnAdd.Text == "&Add")
				{
					cmLedgerInsert.Parameters["@Customer_Id"].Value = CustomerNumber;
					cmLedgerInsert.Parameters["@Ledger_Id"].Value = txtInvoiceNumber.Text.Trim();
					cmLedgerInsert.Parameters["@Statement_Date"].Value = dtpStatementDate.Value;
					cmLedgerInsert.Parameters["@Ledger_Date"].Value = dtpDate.Value;
					// Currency style is needed because a selected row's amount is written back to
					// the box in "C" format. That format includes the currency symbol and group
					// separators, which a plain parse would reject.
					cmLedgerInsert.Parameters["@Amount"].Value = Decimal.Parse(txtAmount.Text.Trim(),System.Globalization.NumberStyles.Currency);
					cmLedgerInsert.Parameters["@Type_Id"].Value = cboType.SelectedValue;
					cmLedgerInsert.Parameters["@Reference"].Value = txtReference.Text;
					cmLedgerInsert.Connection.Open();
					cmLedgerInsert.ExecuteNonQuery();
					cmLedgerInsert.Connection.Close();
					// The grid is changed only after the database call succeeds, so a failed save
					// leaves the grid untouched.
					updateFlexGrid(1);
				}
				else
				{
					cmLedgerUpdate.Parameters["@Customer_Id"].Value = CustomerNumber;
					cmLedgerUpdate.Parameters["@Ledger_Id"].Value = txtInvoiceNumber.Text.Trim();
					cmLedgerUpdate.Parameters["@Statement_Date"].Value = dtpStatementDate.Value;
					cmLedgerUpdate.Parameters["@Ledger_Date"].Value = dtpDate.Value;
					cmLedgerUpdate.Parameters["@Amount"].Value = Decimal.Parse(txtAmount.Text.Trim(),System.Globalization.NumberStyles.Currency);
					cmLedgerUpdate.Parameters["@Type_Id"].Value = cboType.SelectedValue;
					cmLedgerUpdate.Parameters["@Reference"].Value = txtReference.Text;
					cmLedgerUpdate.Connection.Open();
					cmLedgerUpdate.ExecuteNonQuery();
					cmLedgerUpdate.Connection.Close();
					updateFlexGrid(2);
				}
				
				clearLedgerFields();
				dtpDate.Focus();
			}
			catch(Exception exc)
			{
				// Every ledger command shares cnLumberAid, so closing it through the insert
				// command also closes it after a failed update.
				cmLedgerInsert.Connection.Close();
				// SQL Server error 2627 is a unique key violation, meaning the invoice number
				// already exists. For that case the message is shown and the form stays open; any
				// other error closes the form.
				if(exc.GetType().Name == "SqlException" && ((System.Data.SqlClient.SqlException)exc).Number == 2627)
				{
					MessageBox.Show(this,"Invoice cannot be added because it already exists.","Critical Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				else
				{
					MessageBox.Show(this,"Database Error saving ledger data.  Please contact your system administrator.\n" + exc.Message,"Critical Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					Close();
				}
			}
		}

		/// <summary>
		/// Mode 1 appends a row and mode 2 overwrites the selected row (fgLedger.Row). Either way
		/// the values are re-read from the entry fields just saved. Balances are then recomputed
		/// from that row to the end, so the new amount carries into every later row.
		/// </summary>
		private void updateFlexGrid(int mode)
		{
			int nRow = -1;

			string sInvoice = txtInvoiceNumber.Text.Trim();
			System.DateTime dtDate = dtpStatementDate.Value;
			Int32 nType = (Int32)cboType.SelectedValue;
			System.DateTime dtLedgerDate = dtpDate.Value.Date;
			string sReference = txtReference.Text;
			decimal dAmount = Decimal.Parse(txtAmount.Text,System.Globalization.NumberStyles.Currency);			
			
			if(mode == 1)
			{
				// AfterSelChange is detached while the row is added, so adding a row does not load
				// a row into the entry fields.
				fgLedger.AfterSelChange -= new C1.Win.C1FlexGrid.RangeEventHandler(this.fgLedger_AfterSelChange);
				fgLedger.Rows.Add();
				fgLedger.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.fgLedger_AfterSelChange);
				nRow = fgLedger.Rows.Count - 1;
			}	
			else
				nRow = fgLedger.Row;

			fgLedger[nRow,"InvoiceId"] = sInvoice;
			fgLedger[nRow,"CustomerId"] = CustomerNumber;
			fgLedger[nRow,"StatementDate"] = dtDate;
			fgLedger[nRow,"Type"] = nType;
			fgLedger[nRow,"LedgerDate"] = dtLedgerDate;
			fgLedger[nRow,"Reference"] = sReference;
			fgLedger[nRow,"Amount"] = dAmount;
			// All five type columns are blanked first, so changing an entry's type leaves the
			// amount only in its new column.
			fgLedger[nRow,"Taxable"] = null;
			fgLedger[nRow,"NonTaxable"] = null;
			fgLedger[nRow,"Payment"] = null;
			fgLedger[nRow,"Discount"] = null;
			fgLedger[nRow,"Interest"] = null;
		
			switch(nType)
			{
				case 1:
					fgLedger[nRow,"Taxable"] = dAmount;
					break;
				case 2:
					fgLedger[nRow,"NonTaxable"] = dAmount;
					break;
				case 3:
					fgLedger[nRow,"Payment"] = dAmount;
					break;
				case 4:
					fgLedger[nRow,"Discount"] = dAmount;
					break;
				case 5:
					fgLedger[nRow,"Interest"] = dAmount;
					break;
			}

			// Row 1 starts from startingBalance and each later row adds its amount to the previous
			// balance. For example, with a start of 100 and rows of 50 and -30, changing row 1 to
			// 70 gives 170 and then 140.
			do
			{
				if(nRow > 1)
					fgLedger[nRow,"Balance"] = (decimal)fgLedger[nRow-1,"Balance"] + (decimal)fgLedger[nRow,"Amount"];
				else
					fgLedger[nRow,"Balance"] = (decimal)fgLedger[nRow,"Amount"]+startingBalance;

				nRow++;
			}
			while(nRow < fgLedger.Rows.Count);			
			
			if((decimal)fgLedger[fgLedger.Rows.Count - 1, "Balance"] >= 0)
				lblBalanceDue.ForeColor = Color.Black;
			else
				lblBalanceDue.ForeColor = Color.Red;

			lblBalanceDue.Text = "Balance Due: " + ((decimal)fgLedger[fgLedger.Rows.Count - 1, "Balance"]).ToString("C");
			// Scrolls so the last row is visible.
			fgLedger.TopRow = fgLedger.Rows.Count - 1;
		}

		/// <summary>
		/// Returns the entry panel to add mode. The statement date is not reset, so consecutive
		/// entries reuse it.
		/// </summary>
		private void clearLedgerFields()
		{
			dtpDate.Checked = true;
			dtpDate.Checked = false;
			btnAdd.Text = "&Add";
			btnDelete.Enabled = false;
			txtInvoiceNumber.Clear();
			txtAmount.Clear();
			txtReference.Clear();
			txtInvoiceNumber.Enabled = true;
			// Moving the selection to the header row (row 0) makes fgLedger_AfterSelChange skip
			// loading, since it acts only on rows above 0.
			fgLedger.Select(0,0);
			cboType.SelectedIndex = -1;
			sbpInfo.Text = "Add a new invoice by clicking on the add button or edit an invoice by selecting it first.";
		}

		/// <summary>
		/// Collects every problem as one newline-separated message, and an empty string means the
		/// input is valid. The amount is parsed with the same style btnAdd_Click and updateFlexGrid
		/// use, so any amount that passes here will parse there.
		/// </summary>
		private string validateLedger()
		{
			string sMessage = "";

			if(dtpStatementDate.Checked == false)
			{
				sMessage += "Statement date is required.\n";
			}

			if(dtpDate.Checked == false)
			{
				sMessage += "Invoice date is required.\n";
			}

			if(txtInvoiceNumber.Text.Trim().Length == 0)
			{
				sMessage += "Invoice number is required.\n";
			}
			else
			{
				try
				{

					string number = txtInvoiceNumber.Text.Trim();
				}
				catch(Exception)
				{
					sMessage += "Invoice number is not valid.\n";
				}
			}

			if(cboType.SelectedItem == null)
			{
				sMessage += "Invoice type is required.\n";
			}

			if(txtAmount.Text.Trim().Length == 0)
			{
				sMessage += "Invoice amount is required.\n";
			}
			else
			{
				try
				{
					decimal number = Decimal.Parse(txtAmount.Text.Trim(),System.Globalization.NumberStyles.Currency);
				}
				catch(Exception)
				{
					sMessage += "Invoice amount is not valid.\n";
				}
			}

			return sMessage;
		}

		/// <summary>
		/// Acts only when the selected row actually changes and is a data row. It copies that row
		/// into the entry fields, locks the invoice number and switches the Add button to Update.
		/// </summary>
		private void fgLedger_AfterSelChange(object sender, C1.Win.C1FlexGrid.RangeEventArgs e)
		{
			if(e.OldRange.r1 != e.NewRange.r1 && e.NewRange.r1 > 0)
			{
				dtpStatementDate.Value = (System.DateTime)fgLedger[e.NewRange.r1,"StatementDate"];
				dtpStatementDate.Checked = true;

				dtpDate.Value = (System.DateTime)fgLedger[e.NewRange.r1,"LedgerDate"];
				dtpDate.Checked = true;
					
				txtInvoiceNumber.Text = fgLedger[e.NewRange.r1,"InvoiceId"].ToString();
				cboType.SelectedValue = (int)fgLedger[e.NewRange.r1,"Type"];
				txtAmount.Text = ((decimal)fgLedger[e.NewRange.r1,"Amount"]).ToString("C");
				txtReference.Text = (string)fgLedger[e.NewRange.r1,"Reference"];
				txtInvoiceNumber.Enabled = false;
				btnAdd.Text = "&Update";
				btnDelete.Enabled = true;
				sbpInfo.Text = "Click on update to update the row or Click on delete to remove row.";
			}
		}

		/// <summary>
		/// Asks for confirmation with No as the default, deletes the selected entry in the
		/// database, then removes its grid row and recomputes the balances below it.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.DialogResult ans = MessageBox.Show(this,"Are you sure you want to delete the current invoice?","Are you sure?",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
			
			if(ans == DialogResult.No)
				return;

			// The row index is taken before removal, so after RemoveItem the row that followed the
			// deleted one sits at nRow and the loop starts there. If the last row was deleted,
			// nRow equals Rows.Count and no balance is recomputed.
			int nRow = fgLedger.Row;

			try
			{
			cmLedgerDelete.Parameters["@Customer_Id"].Value = CustomerNumber;
			cmLedgerDelete.Parameters["@Ledger_Id"].Value = txtInvoiceNumber.Text.Trim();
				cmLedgerDelete.Connection.Open();
				cmLedgerDelete.ExecuteNonQuery();
			}
			catch(Exception exc)
			{
				MessageBox.Show(this,"Database Error deleting ledger data.  Please contact your system administrator.\n" + exc.Message,"Critical Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				Close();
				return;
			}
			finally
			{
				cmLedgerDelete.Connection.Close();
			}
			
			fgLedger.RemoveItem(fgLedger.Row);

			for(;nRow < fgLedger.Rows.Count;nRow++)
			{
				if(nRow > 1)
					fgLedger[nRow,"Balance"] = (decimal)fgLedger[nRow-1,"Balance"] + (decimal)fgLedger[nRow,"Amount"];					
				else
					fgLedger[nRow,"Balance"] = (decimal)fgLedger[nRow,"Amount"]+startingBalance;
			}

			// When only the header row remains, no balance cell exists to read, so the label is
			// set to $0.00 directly.
			if(fgLedger.Rows.Count > 1)
			{
				if((decimal)fgLedger[fgLedger.Rows.Count - 1, "Balance"] >= 0)
					lblBalanceDue.ForeColor = Color.Black;
				else
					lblBalanceDue.ForeColor = Color.Red;

				lblBalanceDue.Text = "Balance Due: " + ((decimal)fgLedger[fgLedger.Rows.Count - 1, "Balance"]).ToString("C");
			}
			else
			{
				lblBalanceDue.ForeColor = System.Drawing.Color.Black;
				lblBalanceDue.Text = "Balance Due: $0.00";
			}

			clearLedgerFields();
		}

		/// <summary>
		/// Unloads the current customer: hides the entry panel, disables reports and detaches the
		/// grid selection handler. CustomerNumber is reset first, so the combo change events raised
		/// by the clearing below re-enter the Changed handlers without calling this method again.
		/// </summary>
		private void disableLedgerFields()
		{
			CustomerNumber = -1;
			btnGetCustomer.Enabled = true;
			AcceptButton = btnGetCustomer;
			sbpInfo.Text = "Select the customer you want to pull the ledger for.";
			sbpAction.Text = "";
			btnDelete.Enabled = false;
			cboCustomerNumber.SelectedItem = null;
			cboCustomerName.SelectedItem = null;
			cboCustomerNumber.Text = null;
			cboCustomerName.Text = null;
			Text = "Ledger";
			grpStatement.Visible = false;
			cboCustomerNumber.Focus();
			fgLedger.AfterSelChange -= new C1.Win.C1FlexGrid.RangeEventHandler(this.fgLedger_AfterSelChange);
			disableReports();
		}

		/// <summary>
		/// Shows the entry panel for the loaded customer and appends its number and lookup name to
		/// the window title. The selection is reset before AfterSelChange is attached, so the reset
		/// does not load a row into the fields. Ok is disabled while a customer is loaded, which
		/// pairs each attach here with the detach in disableLedgerFields.
		/// </summary>
		private void enableLedgerFields()
		{
			btnGetCustomer.Enabled = false;
			AcceptButton = btnAdd;
			btnAdd.Text = "&Add";
			btnDelete.Enabled = false;
			grpStatement.Visible = true;
			dtpStatementDate.Focus();
			// Finds the customer's display name by matching the integer id against the Value
			// column.
			DataRow[] tempRow = dsLookup.NameLookup.Select("Value=" + CustomerNumber);
			if(tempRow.Length > 0)
				Text += " - " + CustomerNumber + " - " + tempRow[0]["Display"];
			sbpInfo.Text = "Add a new invoice by clicking on the add button or edit an invoice by selecting it first.";
			cboType.SelectedIndex = -1;
			fgLedger.Select(-1,-1);
			fgLedger.AfterSelChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.fgLedger_AfterSelChange);
			enableReports();
			fgLedger.TopRow = fgLedger.Rows.Count - 1;
		}

		/// <summary>
		/// Together with enableReports, keeps all five report menu items in step with whether a
		/// customer is loaded.
		/// </summary>
		private void disableReports()
		{
			mnuStatement.Enabled = false;
			mnuHistory.Enabled = false;
			mnuHistoryLastPage.Enabled = false;
			mnuMonthlyTotal.Enabled = false;
			mnuMonthlyDetail.Enabled = false;
		}

		private void enableReports()
		{
			mnuStatement.Enabled = true;
			mnuHistory.Enabled = true;
			mnuHistoryLastPage.Enabled = true;
			mnuMonthlyTotal.Enabled = true;
			mnuMonthlyDetail.Enabled = true;
		}

		/// <summary>
		/// Loads the same history data as OnHistory but prints only its final page. Render produces
		/// every page as an image in c1Rpt.PageImages, and a separate PrintDocument then draws just
		/// the last one through OnPrint.
		/// </summary>
		private void OnHistoryLastPage(SimplyAmazing.CommandManagement.Command cmd)
		{
			System.Data.DataSet Ledger = new System.Data.DataSet();
			System.Data.SqlClient.SqlCommand cmHistory = new System.Data.SqlClient.SqlCommand("sprpHistory",cnLumberAid);

			cmHistory.CommandType = CommandType.StoredProcedure;
			cmHistory.Parameters.Add("@Customer_Id",System.Data.SqlDbType.Int);
			cmHistory.Parameters["@Customer_Id"].Value = CustomerNumber;
			System.Data.SqlClient.SqlDataAdapter daHistory = new System.Data.SqlClient.SqlDataAdapter(cmHistory);
			daHistory.SelectCommand = cmHistory;
			daHistory.TableMappings.Add("Table","Customer");
			daHistory.TableMappings.Add("Table1","Ledger");
		
			try
			{
				daHistory.Fill(Ledger);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Error retrieving history data.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
				return;
			}
			
			try
			{
				c1Rpt.Load(".\\Reports\\rptHistory.xml","rptCustomerHdr");
				c1Rpt.DataSource.Recordset = Ledger.Tables["Customer"];
				c1Rpt.Fields["fldLedgerSub"].Subreport.DataSource.Recordset = Ledger.Tables["Ledger"];
				c1Rpt.Render();
				System.Drawing.Printing.PrintDocument myDocument = new System.Drawing.Printing.PrintDocument (); 
				myDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(OnPrint);
				myDocument.Print(); 
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,"Error printing history.  Please contact your system administrator.\n" + ex.Message,"Critical Error",MessageBoxButtons.OK, MessageBoxIcon.Error);
				Close();
			}
		}
		/// <summary>
		/// Draws the last rendered page at the page's top-left corner and reports no further pages,
		/// so exactly one page prints.
		/// </summary>
		private void OnPrint(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			ev.Graphics.DrawImage(c1Rpt.PageImages[c1Rpt.PageImages.Count - 1], new PointF(0, 0)); 
			ev.HasMorePages = false;
		}

	}
}
