/*
 * A single-window customer editor. When constructed, the form reads the database connection string
 * and loads the customer lookup lists. The user picks an existing customer by number or name, or
 * types a new number, and then edits the customer on bound General and Credit Card tabs, with
 * save, delete and report printing. All edits go through the typed dsCustomer dataset:
 * btnGetCustomer_Click fills or creates its one Customer row, and daCustomer.Update writes it back
 * through stored procedures. The CustomerNumber field is shared state, where -1 means no customer
 * is loaded, and the combo change handlers use it to decide whether to reset the edit area. The
 * two lookup combos keep each other in step, so their change handlers are detached and reattached
 * around every programmatic change to stop them reacting to each other.
 */
using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Configuration;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Collections.Specialized;
using C1.Win.C1Report;
using SimplyAmazing.CommandManagement;
using SimplyAmazing.Controls;

using LumberAid.Customer;

namespace LumberAid.Customer
{
	/// <summary>
	/// The main class all controls are on and does all the data proccessing.
	/// </summary>
	public class cCustomerForm : System.Windows.Forms.Form
	{
		#region Declarations

		/// <summary>
		/// Default instance of the object, will create another one if not open.
		/// </summary>
		private static cCustomerForm instance = null;

        /*
         * Form control variables
         * */
        private System.Windows.Forms.StatusBar sbrCustomer;
		private SimplyAmazing.Controls.AutoCompleteComboBox cboCustomerNumber;
		private SimplyAmazing.Controls.AutoCompleteComboBox cboCustomerName;
		private System.Windows.Forms.Label lblCustomerNumber;
		private System.Windows.Forms.Label lblCustomerName;
		private System.Windows.Forms.Button btnGetCustomer;
        private System.Windows.Forms.MainMenu CustomerMenu;
        private System.Windows.Forms.MenuItem mnuReports;
		private System.Windows.Forms.MenuItem mnuCustomerInformation;
		private System.Windows.Forms.MenuItem mnuHistory;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuClose;
		private System.Windows.Forms.MenuItem mnuLine1;
		private System.Windows.Forms.GroupBox grpCustomerLookup;
        /// <summary>
        /// Its connection string is assigned in the constructor from configuration; the designer
        /// commands and the lookup and report commands built in code all share this one connection.
        /// </summary>
        private System.Data.SqlClient.SqlConnection cnLumberAid;
        private System.Collections.Specialized.NameValueCollection dataConfig;
        /// <summary>
        /// Holds the NameLookup, NumberLookup and CCLookup tables; the first two feed the customer
        /// combos and are refilled after a save, while the third feeds the card type combo and is
        /// loaded once.
        /// </summary>
        private dsCustomerLookup dsLookup;
		private SimplyAmazing.CommandManagement.CommandManager cmdMgr;
        private System.Windows.Forms.TabControl tabCustomer;
        private System.Windows.Forms.TabPage pgGeneral;
        private System.Windows.Forms.TabPage pgCredit;
        private System.Windows.Forms.StatusBarPanel sbpInfo;
        private System.Windows.Forms.StatusBarPanel sbpAction;
        private System.Windows.Forms.Label lblFirstname;
        private System.Windows.Forms.TextBox txtFirstName;
        private System.Windows.Forms.Label lblMiddleInitial;
        private System.Windows.Forms.TextBox txtMiddleInitial;
        private System.Windows.Forms.Label lblLastName;
        private System.Windows.Forms.TextBox txtLastName;
        private System.Windows.Forms.Label lblCompanyName;
        private System.Windows.Forms.TextBox txtCompanyName;
        private System.Windows.Forms.Label lblPrefix;
        private System.Windows.Forms.TextBox txtPrefix;
        private System.Windows.Forms.Label lblStreet1;
        private System.Windows.Forms.TextBox txtStreet1;
        private System.Windows.Forms.Label lblStreet2;
        private System.Windows.Forms.TextBox txtStreet2;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.TextBox txtCity;
        private System.Windows.Forms.Label lblState;
        private System.Windows.Forms.TextBox txtState;
        private System.Windows.Forms.Label lblZipCode;
        private System.Windows.Forms.TextBox txtZipCode;
        private System.Windows.Forms.GroupBox grpPhoneNumber;
        private System.Windows.Forms.Label lblHome;
        private System.Windows.Forms.TextBox txtHome;
        private System.Windows.Forms.Label lblWork;
        private System.Windows.Forms.TextBox txtWork;
        private System.Windows.Forms.Label lblCell;
        private System.Windows.Forms.TextBox txtCell;
        private System.Windows.Forms.Label lblBeeper;
        private System.Windows.Forms.TextBox txtBeeper;
        private System.Windows.Forms.Label lblPartner;
        private System.Windows.Forms.TextBox txtPatner;
        private System.Windows.Forms.Label lblFax;
        private System.Windows.Forms.TextBox txtFax;
        private System.Windows.Forms.Label lblCCType;
        private System.Windows.Forms.ComboBox cboCCType;
        private System.Windows.Forms.Label lblCCNumber;
        private System.Windows.Forms.TextBox txtCCNumber;
        private System.Windows.Forms.Label lblCCStreet1;
        private System.Windows.Forms.TextBox txtCCStreet1;
        private System.Windows.Forms.Label lblCCStreet2;
        private System.Windows.Forms.TextBox txtCCStreet2;
        private System.Windows.Forms.Label lblCCCity;
        private System.Windows.Forms.TextBox txtCCCity;
        private System.Windows.Forms.Label lblCCState;
        private System.Windows.Forms.TextBox txtCCState;
        private System.Windows.Forms.Label lblCCZipCode;
        private System.Windows.Forms.TextBox txtCCZipCode;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblExpireDate;
        private System.Windows.Forms.Label lblBalance;
        private System.Windows.Forms.TextBox txtStartingBalance;
        /// <summary>
        /// Fill and Update go through the spCustomer stored procedures wired in
        /// InitializeComponent; Update chooses insert, update or delete for each row by its row
        /// state.
        /// </summary>
        private System.Data.SqlClient.SqlDataAdapter daCustomer;
        private System.Data.SqlClient.SqlCommand cmCustomerSelect;
        private System.Data.SqlClient.SqlCommand cmCustomerInsert;
        private System.Data.SqlClient.SqlCommand cmCustomerUpdate;
        private System.Data.SqlClient.SqlCommand cmCustomerDelete;
        /// <summary>
        /// Holds the customer being edited; every text box on the two tabs binds to its Customer
        /// table.
        /// </summary>
        private dsCustomer Customer;
        private SimplyAmazing.Controls.DBDateTimePicker dtpCCDate;
        private System.Windows.Forms.MenuItem mnuHistoryLastPage;
		private C1.Win.C1Report.C1Report c1Rpt;

		/// <summary>
		/// Container holding all controls.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// The current customer being modified.
		/// </summary>
		int CustomerNumber = -1;
		#endregion
		#region Initializations

		/// <summary>
		/// Singleton constructor method that makes the main form and sets up all initial data.
		/// </summary>
		private cCustomerForm()
		{
            //Readies all controls to be used, must be called.
			InitializeComponent();

			// Runs after InitializeComponent because it attaches the menu items created there to
			// commands; before that those fields are still null.
			InitializeCommandManager();

            //Reads the Lumberaid.exe.config file for the database connection string
            try
            {
                // Reads the settings/database section of the application configuration; a
                // malformed file throws here, while a missing section returns null and is handled
                // below.
                dataConfig = (NameValueCollection)ConfigurationSettings.GetConfig("settings/database");
            }
            catch (System.Exception inputException)
            {
                MessageBox.Show(this, "The LumberAid configuration file is corrupt or contains errors.  Please Contact your systems administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Throwing aborts construction; Instance catches it and returns null, so the
                // caller gets no form after the user has seen the message.
                throw new System.Exception("Stop Loading");
            }

            //Makes sure the config file exists and is readable.
            if (dataConfig == null)
            {
                MessageBox.Show(this, "The LumberAid configuration file is missing.  Please contact your systems administrator.", "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new System.Exception("Stop Loading");
            }

            // Must be set before any fill below, since the lookup commands and all designer
            // commands use this connection.
            cnLumberAid.ConnectionString = dataConfig["dsn"];

            //Load the lookup datasets and catch any errors
            dsLookup = new dsCustomerLookup();
            // One adapter serves all three lookups by swapping its command text between fills;
            // Fill opens the closed connection itself and closes it again afterwards.
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("spCustomerNameLookup", cnLumberAid));

            try
            {
                da.Fill(dsLookup.Tables["NameLookup"]);
                da.SelectCommand.CommandText = "spCustomerIdLookup";
                da.Fill(dsLookup.Tables["NumberLookup"]);
                da.SelectCommand.CommandText = "spCCLookup";
                da.Fill(dsLookup.Tables["CCLookup"]);
                da = null;
            }
            catch (System.Exception inputException)
            {
                MessageBox.Show(this, "Database Error retrieving customer lookup data.  Please contact your system administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new System.Exception("Stop Loading");
            }
            // The Text binding was created in InitializeComponent, so these handlers can only be
            // attached after it runs; they convert between the decimal starting_balance column and
            // currency text.
            txtStartingBalance.DataBindings["Text"].Format += new ConvertEventHandler(this.FormatMoney);
            txtStartingBalance.DataBindings["Text"].Parse += new ConvertEventHandler(this.ParseMoney);        
		}

        /// <summary>
        /// Converts text typed into the starting balance box back into the column value: an empty
        /// box becomes DBNull so the column is stored as null, and otherwise currency formatting is
        /// accepted, so "$1,250.00" parses to 1250.00.
        /// </summary>
        protected void ParseMoney(object sender, ConvertEventArgs e)
        {
            if ((string)e.Value == "")
            {
                e.Value = System.DBNull.Value;
                return;
            }

            // Uses the current culture's currency rules; text that is not a number makes
            // Decimal.Parse throw a FormatException.
            e.Value = Decimal.Parse((string)e.Value, System.Globalization.NumberStyles.Currency);
        }

        /// <summary>
        /// Inverse of ParseMoney for display: a null column shows as an empty box, and a value such
        /// as 1250.5 shows in the current culture's currency format, for example "$1,250.50" under
        /// US settings.
        /// </summary>
        protected void FormatMoney(object sender, ConvertEventArgs e)
        {
            if (e.Value == System.DBNull.Value)
            {
                e.Value = "";
                return;
            }

            e.Value = ((decimal)e.Value).ToString("C");

        }
		/// <summary>
		/// Lazily creates the instance of the window and returns it.  If it has been opened before then
		/// it will maximize the window.
		/// </summary>
		public static cCustomerForm Instance
		{
			get
			{
				// The first access, or the first access after the form was closed (see
				// cCustomerForm_Closed), builds a new form.
				if (instance == null)
				{
					try
					{
						instance = new cCustomerForm();
					}
					catch (Exception)
					{
						// Construction failed after showing its own error message, so callers must
						// be ready for a null result.
						instance = null;
					}
				}
				else
				{
					// Show window in case it is minimized.
					instance.WindowState = FormWindowState.Maximized;
				}

				// Repeated calls while the form is open return the same object rather than opening
				// a second window.
				return instance;
			}
        }

		/// <summary>
		/// Cleans up any open resources used by the object when it is being destroyed.
		/// </summary>
		/// <param name="disposing">Is this object being garbage collected.</param>
		protected override void Dispose( bool disposing )
		{
			//Make sure we still have a components object, otherwise dispose will fail.
			if( disposing && components != null )
			{
				components.Dispose();
			}
 
			//Call the base objects dispose functionality
			base.Dispose( disposing );
		}

		#endregion

        #region Designer Code and Command Manager

        /// <summary>
        /// Inits the main control on the form to be used everywhere else.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(cCustomerForm));
            this.sbrCustomer = new System.Windows.Forms.StatusBar();
            this.sbpInfo = new System.Windows.Forms.StatusBarPanel();
            this.sbpAction = new System.Windows.Forms.StatusBarPanel();
            this.cboCustomerNumber = new SimplyAmazing.Controls.AutoCompleteComboBox();
            this.cboCustomerName = new SimplyAmazing.Controls.AutoCompleteComboBox();
            this.lblCustomerNumber = new System.Windows.Forms.Label();
            this.lblCustomerName = new System.Windows.Forms.Label();
            this.btnGetCustomer = new System.Windows.Forms.Button();
            this.CustomerMenu = new System.Windows.Forms.MainMenu();
            this.mnuFile = new System.Windows.Forms.MenuItem();
            this.mnuLine1 = new System.Windows.Forms.MenuItem();
            this.mnuClose = new System.Windows.Forms.MenuItem();
            this.mnuReports = new System.Windows.Forms.MenuItem();
            this.mnuCustomerInformation = new System.Windows.Forms.MenuItem();
            this.mnuHistory = new System.Windows.Forms.MenuItem();
            this.grpCustomerLookup = new System.Windows.Forms.GroupBox();
            this.cnLumberAid = new System.Data.SqlClient.SqlConnection();
            this.tabCustomer = new System.Windows.Forms.TabControl();
            this.pgGeneral = new System.Windows.Forms.TabPage();
            this.txtStartingBalance = new System.Windows.Forms.TextBox();
            this.Customer = new LumberAid.Customer.dsCustomer();
            this.lblBalance = new System.Windows.Forms.Label();
            this.grpPhoneNumber = new System.Windows.Forms.GroupBox();
            this.txtFax = new System.Windows.Forms.TextBox();
            this.lblFax = new System.Windows.Forms.Label();
            this.txtPatner = new System.Windows.Forms.TextBox();
            this.lblPartner = new System.Windows.Forms.Label();
            this.txtBeeper = new System.Windows.Forms.TextBox();
            this.lblBeeper = new System.Windows.Forms.Label();
            this.txtCell = new System.Windows.Forms.TextBox();
            this.lblCell = new System.Windows.Forms.Label();
            this.txtWork = new System.Windows.Forms.TextBox();
            this.lblWork = new System.Windows.Forms.Label();
            this.txtHome = new System.Windows.Forms.TextBox();
            this.lblHome = new System.Windows.Forms.Label();
            this.txtZipCode = new System.Windows.Forms.TextBox();
            this.lblZipCode = new System.Windows.Forms.Label();
            this.txtState = new System.Windows.Forms.TextBox();
            this.lblState = new System.Windows.Forms.Label();
            this.txtCity = new System.Windows.Forms.TextBox();
            this.lblCity = new System.Windows.Forms.Label();
            this.txtStreet2 = new System.Windows.Forms.TextBox();
            this.lblStreet2 = new System.Windows.Forms.Label();
            this.txtStreet1 = new System.Windows.Forms.TextBox();
            this.lblStreet1 = new System.Windows.Forms.Label();
            this.txtPrefix = new System.Windows.Forms.TextBox();
            this.lblPrefix = new System.Windows.Forms.Label();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.txtLastName = new System.Windows.Forms.TextBox();
            this.lblLastName = new System.Windows.Forms.Label();
            this.txtMiddleInitial = new System.Windows.Forms.TextBox();
            this.lblMiddleInitial = new System.Windows.Forms.Label();
            this.txtFirstName = new System.Windows.Forms.TextBox();
            this.lblFirstname = new System.Windows.Forms.Label();
            this.pgCredit = new System.Windows.Forms.TabPage();
            this.dtpCCDate = new SimplyAmazing.Controls.DBDateTimePicker();
            this.lblExpireDate = new System.Windows.Forms.Label();
            this.txtCCZipCode = new System.Windows.Forms.TextBox();
            this.lblCCZipCode = new System.Windows.Forms.Label();
            this.txtCCState = new System.Windows.Forms.TextBox();
            this.lblCCState = new System.Windows.Forms.Label();
            this.txtCCCity = new System.Windows.Forms.TextBox();
            this.lblCCCity = new System.Windows.Forms.Label();
            this.txtCCStreet2 = new System.Windows.Forms.TextBox();
            this.lblCCStreet2 = new System.Windows.Forms.Label();
            this.txtCCStreet1 = new System.Windows.Forms.TextBox();
            this.lblCCStreet1 = new System.Windows.Forms.Label();
            this.txtCCNumber = new System.Windows.Forms.TextBox();
            this.lblCCNumber = new System.Windows.Forms.Label();
            this.cboCCType = new System.Windows.Forms.ComboBox();
            this.lblCCType = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.daCustomer = new System.Data.SqlClient.SqlDataAdapter();
            this.cmCustomerDelete = new System.Data.SqlClient.SqlCommand();
            this.cmCustomerInsert = new System.Data.SqlClient.SqlCommand();
            this.cmCustomerSelect = new System.Data.SqlClient.SqlCommand();
            this.cmCustomerUpdate = new System.Data.SqlClient.SqlCommand();
            this.c1Rpt = new C1.Win.C1Report.C1Report();
            this.mnuHistoryLastPage = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.sbpInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpAction)).BeginInit();
            this.grpCustomerLookup.SuspendLayout();
            this.tabCustomer.SuspendLayout();
            this.pgGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Customer)).BeginInit();
            this.grpPhoneNumber.SuspendLayout();
            this.pgCredit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Rpt)).BeginInit();
            this.SuspendLayout();
            // 
            // sbrCustomer
            // 
            this.sbrCustomer.Location = new System.Drawing.Point(0, 411);
            this.sbrCustomer.Name = "sbrCustomer";
            this.sbrCustomer.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sbpInfo,
            this.sbpAction});
            this.sbrCustomer.ShowPanels = true;
            this.sbrCustomer.Size = new System.Drawing.Size(656, 22);
            this.sbrCustomer.TabIndex = 0;
            // 
            // sbpInfo
            // 
            this.sbpInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.sbpInfo.MinWidth = 100;
            this.sbpInfo.Width = 540;
            // 
            // sbpAction
            // 
            this.sbpAction.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.sbpAction.MinWidth = 100;
            // 
            // cboCustomerNumber
            // 
            this.cboCustomerNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboCustomerNumber.ForceToList = false;
            this.cboCustomerNumber.LimitToList = true;
            this.cboCustomerNumber.Location = new System.Drawing.Point(8, 40);
            this.cboCustomerNumber.Name = "cboCustomerNumber";
            this.cboCustomerNumber.Size = new System.Drawing.Size(121, 21);
            this.cboCustomerNumber.TabIndex = 1;
            this.cboCustomerNumber.VisibleChanged += new System.EventHandler(this.cboCustomerNumber_VisibleChanged);
            // 
            // cboCustomerName
            // 
            this.cboCustomerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboCustomerName.ForceToList = true;
            this.cboCustomerName.LimitToList = true;
            this.cboCustomerName.Location = new System.Drawing.Point(136, 40);
            this.cboCustomerName.Name = "cboCustomerName";
            this.cboCustomerName.Size = new System.Drawing.Size(208, 21);
            this.cboCustomerName.TabIndex = 2;
            this.cboCustomerName.VisibleChanged += new System.EventHandler(this.cboCustomerName_VisibleChanged);
            // 
            // lblCustomerNumber
            // 
            this.lblCustomerNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomerNumber.Location = new System.Drawing.Point(8, 24);
            this.lblCustomerNumber.Name = "lblCustomerNumber";
            this.lblCustomerNumber.Size = new System.Drawing.Size(121, 16);
            this.lblCustomerNumber.TabIndex = 54;
            this.lblCustomerNumber.Text = "Customer Number";
            this.lblCustomerNumber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCustomerName
            // 
            this.lblCustomerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCustomerName.Location = new System.Drawing.Point(136, 24);
            this.lblCustomerName.Name = "lblCustomerName";
            this.lblCustomerName.Size = new System.Drawing.Size(200, 16);
            this.lblCustomerName.TabIndex = 4;
            this.lblCustomerName.Text = "Customer Name";
            this.lblCustomerName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnGetCustomer
            // 
            this.btnGetCustomer.BackColor = System.Drawing.SystemColors.Control;
            this.btnGetCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGetCustomer.Location = new System.Drawing.Point(352, 38);
            this.btnGetCustomer.Name = "btnGetCustomer";
            this.btnGetCustomer.TabIndex = 3;
            this.btnGetCustomer.Text = "&Ok";
            this.btnGetCustomer.Click += new System.EventHandler(this.btnGetCustomer_Click);
            // 
            // CustomerMenu
            // 
            this.CustomerMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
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
            this.mnuCustomerInformation,
            this.mnuHistory,
            this.mnuHistoryLastPage});
            this.mnuReports.MergeOrder = 3;
            this.mnuReports.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            this.mnuReports.Text = "&Reports";
            // 
            // mnuCustomerInformation
            // 
            this.mnuCustomerInformation.Enabled = false;
            this.mnuCustomerInformation.Index = 0;
            this.mnuCustomerInformation.Text = "&Customer Information";
            // 
            // mnuHistory
            // 
            this.mnuHistory.Enabled = false;
            this.mnuHistory.Index = 1;
            this.mnuHistory.Text = "&History";
            // 
            // grpCustomerLookup
            // 
            this.grpCustomerLookup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCustomerLookup.BackColor = System.Drawing.SystemColors.Control;
            this.grpCustomerLookup.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.cboCustomerNumber,
            this.btnGetCustomer,
            this.lblCustomerName,
            this.lblCustomerNumber,
            this.cboCustomerName});
            this.grpCustomerLookup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpCustomerLookup.Location = new System.Drawing.Point(0, 8);
            this.grpCustomerLookup.Name = "grpCustomerLookup";
            this.grpCustomerLookup.Size = new System.Drawing.Size(656, 72);
            this.grpCustomerLookup.TabIndex = 0;
            this.grpCustomerLookup.TabStop = false;
            this.grpCustomerLookup.Text = "Customer Lookup";
            // 
            // tabCustomer
            // 
            this.tabCustomer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCustomer.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.pgGeneral,
            this.pgCredit});
            this.tabCustomer.Location = new System.Drawing.Point(0, 88);
            this.tabCustomer.Name = "tabCustomer";
            this.tabCustomer.SelectedIndex = 0;
            this.tabCustomer.Size = new System.Drawing.Size(656, 280);
            this.tabCustomer.TabIndex = 4;
            this.tabCustomer.Visible = false;
            // 
            // pgGeneral
            // 
            this.pgGeneral.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.txtStartingBalance,
            this.lblBalance,
            this.grpPhoneNumber,
            this.txtZipCode,
            this.lblZipCode,
            this.txtState,
            this.lblState,
            this.txtCity,
            this.lblCity,
            this.txtStreet2,
            this.lblStreet2,
            this.txtStreet1,
            this.lblStreet1,
            this.txtPrefix,
            this.lblPrefix,
            this.txtCompanyName,
            this.lblCompanyName,
            this.txtLastName,
            this.lblLastName,
            this.txtMiddleInitial,
            this.lblMiddleInitial,
            this.txtFirstName,
            this.lblFirstname});
            this.pgGeneral.Location = new System.Drawing.Point(4, 22);
            this.pgGeneral.Name = "pgGeneral";
            this.pgGeneral.Size = new System.Drawing.Size(648, 254);
            this.pgGeneral.TabIndex = 0;
            this.pgGeneral.Text = "General Infomation";
            // 
            // txtStartingBalance
            // 
            this.txtStartingBalance.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.starting_balance"));
            this.txtStartingBalance.Location = new System.Drawing.Point(8, 224);
            this.txtStartingBalance.Name = "txtStartingBalance";
            this.txtStartingBalance.Size = new System.Drawing.Size(136, 20);
            this.txtStartingBalance.TabIndex = 27;
            this.txtStartingBalance.Text = "";
            // 
            // Customer
            // 
            this.Customer.DataSetName = "dsCustomer";
            this.Customer.Locale = new System.Globalization.CultureInfo("en-US");
            // 
            // lblBalance
            // 
            this.lblBalance.AutoSize = true;
            this.lblBalance.Location = new System.Drawing.Point(8, 208);
            this.lblBalance.Name = "lblBalance";
            this.lblBalance.Size = new System.Drawing.Size(87, 16);
            this.lblBalance.TabIndex = 26;
            this.lblBalance.Text = "Starting Balance";
            // 
            // grpPhoneNumber
            // 
            this.grpPhoneNumber.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.txtFax,
            this.lblFax,
            this.txtPatner,
            this.lblPartner,
            this.txtBeeper,
            this.lblBeeper,
            this.txtCell,
            this.lblCell,
            this.txtWork,
            this.lblWork,
            this.txtHome,
            this.lblHome});
            this.grpPhoneNumber.Location = new System.Drawing.Point(288, 56);
            this.grpPhoneNumber.Name = "grpPhoneNumber";
            this.grpPhoneNumber.Size = new System.Drawing.Size(336, 152);
            this.grpPhoneNumber.TabIndex = 25;
            this.grpPhoneNumber.TabStop = false;
            this.grpPhoneNumber.Text = "Phone Numbers";
            // 
            // txtFax
            // 
            this.txtFax.AutoSize = false;
            this.txtFax.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.fax_phone"));
            this.txtFax.Location = new System.Drawing.Point(176, 120);
            this.txtFax.MaxLength = 12;
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(136, 20);
            this.txtFax.TabIndex = 37;
            this.txtFax.Tag = "Fax Phone Number";
            this.txtFax.Text = "";
            // 
            // lblFax
            // 
            this.lblFax.AutoSize = true;
            this.lblFax.Location = new System.Drawing.Point(176, 104);
            this.lblFax.Name = "lblFax";
            this.lblFax.Size = new System.Drawing.Size(23, 16);
            this.lblFax.TabIndex = 36;
            this.lblFax.Text = "Fax";
            // 
            // txtPatner
            // 
            this.txtPatner.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.partner_phone"));
            this.txtPatner.Location = new System.Drawing.Point(176, 80);
            this.txtPatner.MaxLength = 12;
            this.txtPatner.Name = "txtPatner";
            this.txtPatner.Size = new System.Drawing.Size(136, 20);
            this.txtPatner.TabIndex = 33;
            this.txtPatner.Tag = "Partner Phone Number";
            this.txtPatner.Text = "";
            // 
            // lblPartner
            // 
            this.lblPartner.AutoSize = true;
            this.lblPartner.Location = new System.Drawing.Point(176, 64);
            this.lblPartner.Name = "lblPartner";
            this.lblPartner.Size = new System.Drawing.Size(41, 16);
            this.lblPartner.TabIndex = 32;
            this.lblPartner.Text = "Partner";
            // 
            // txtBeeper
            // 
            this.txtBeeper.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.beeper_phone"));
            this.txtBeeper.Location = new System.Drawing.Point(176, 40);
            this.txtBeeper.MaxLength = 12;
            this.txtBeeper.Name = "txtBeeper";
            this.txtBeeper.Size = new System.Drawing.Size(136, 20);
            this.txtBeeper.TabIndex = 29;
            this.txtBeeper.Tag = "Beeper Phone Number";
            this.txtBeeper.Text = "";
            // 
            // lblBeeper
            // 
            this.lblBeeper.AutoSize = true;
            this.lblBeeper.Location = new System.Drawing.Point(176, 24);
            this.lblBeeper.Name = "lblBeeper";
            this.lblBeeper.Size = new System.Drawing.Size(41, 16);
            this.lblBeeper.TabIndex = 28;
            this.lblBeeper.Text = "Beeper";
            // 
            // txtCell
            // 
            this.txtCell.AutoSize = false;
            this.txtCell.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.cell_phone"));
            this.txtCell.Location = new System.Drawing.Point(24, 120);
            this.txtCell.MaxLength = 12;
            this.txtCell.Name = "txtCell";
            this.txtCell.Size = new System.Drawing.Size(136, 20);
            this.txtCell.TabIndex = 35;
            this.txtCell.Tag = "Cell Phone Number";
            this.txtCell.Text = "";
            // 
            // lblCell
            // 
            this.lblCell.AutoSize = true;
            this.lblCell.Location = new System.Drawing.Point(24, 104);
            this.lblCell.Name = "lblCell";
            this.lblCell.Size = new System.Drawing.Size(24, 16);
            this.lblCell.TabIndex = 34;
            this.lblCell.Text = "Cell";
            // 
            // txtWork
            // 
            this.txtWork.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.work_phone"));
            this.txtWork.Location = new System.Drawing.Point(24, 80);
            this.txtWork.MaxLength = 12;
            this.txtWork.Name = "txtWork";
            this.txtWork.Size = new System.Drawing.Size(136, 20);
            this.txtWork.TabIndex = 31;
            this.txtWork.Tag = "Work Phone Number";
            this.txtWork.Text = "";
            // 
            // lblWork
            // 
            this.lblWork.AutoSize = true;
            this.lblWork.Location = new System.Drawing.Point(24, 64);
            this.lblWork.Name = "lblWork";
            this.lblWork.Size = new System.Drawing.Size(31, 16);
            this.lblWork.TabIndex = 30;
            this.lblWork.Text = "Work";
            // 
            // txtHome
            // 
            this.txtHome.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.home_phone"));
            this.txtHome.Location = new System.Drawing.Point(24, 40);
            this.txtHome.MaxLength = 12;
            this.txtHome.Name = "txtHome";
            this.txtHome.Size = new System.Drawing.Size(136, 20);
            this.txtHome.TabIndex = 27;
            this.txtHome.Tag = "Home Phone Number";
            this.txtHome.Text = "";
            // 
            // lblHome
            // 
            this.lblHome.AutoSize = true;
            this.lblHome.Location = new System.Drawing.Point(24, 24);
            this.lblHome.Name = "lblHome";
            this.lblHome.Size = new System.Drawing.Size(34, 16);
            this.lblHome.TabIndex = 26;
            this.lblHome.Text = "Home";
            // 
            // txtZipCode
            // 
            this.txtZipCode.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.zip_code"));
            this.txtZipCode.Location = new System.Drawing.Point(192, 184);
            this.txtZipCode.MaxLength = 5;
            this.txtZipCode.Name = "txtZipCode";
            this.txtZipCode.Size = new System.Drawing.Size(80, 20);
            this.txtZipCode.TabIndex = 24;
            this.txtZipCode.Text = "";
            // 
            // lblZipCode
            // 
            this.lblZipCode.AutoSize = true;
            this.lblZipCode.Location = new System.Drawing.Point(192, 168);
            this.lblZipCode.Name = "lblZipCode";
            this.lblZipCode.Size = new System.Drawing.Size(50, 16);
            this.lblZipCode.TabIndex = 23;
            this.lblZipCode.Text = "Zip Code";
            // 
            // txtState
            // 
            this.txtState.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.state"));
            this.txtState.Location = new System.Drawing.Point(152, 184);
            this.txtState.MaxLength = 2;
            this.txtState.Name = "txtState";
            this.txtState.Size = new System.Drawing.Size(32, 20);
            this.txtState.TabIndex = 22;
            this.txtState.Text = "";
            // 
            // lblState
            // 
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(152, 168);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(31, 16);
            this.lblState.TabIndex = 21;
            this.lblState.Text = "State";
            // 
            // txtCity
            // 
            this.txtCity.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.city"));
            this.txtCity.Location = new System.Drawing.Point(8, 184);
            this.txtCity.MaxLength = 255;
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(136, 20);
            this.txtCity.TabIndex = 20;
            this.txtCity.Text = "";
            // 
            // lblCity
            // 
            this.lblCity.AutoSize = true;
            this.lblCity.Location = new System.Drawing.Point(8, 168);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(24, 16);
            this.lblCity.TabIndex = 19;
            this.lblCity.Text = "City";
            // 
            // txtStreet2
            // 
            this.txtStreet2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.street2"));
            this.txtStreet2.Location = new System.Drawing.Point(8, 144);
            this.txtStreet2.MaxLength = 255;
            this.txtStreet2.Name = "txtStreet2";
            this.txtStreet2.Size = new System.Drawing.Size(264, 20);
            this.txtStreet2.TabIndex = 18;
            this.txtStreet2.Text = "";
            // 
            // lblStreet2
            // 
            this.lblStreet2.AutoSize = true;
            this.lblStreet2.Location = new System.Drawing.Point(8, 128);
            this.lblStreet2.Name = "lblStreet2";
            this.lblStreet2.Size = new System.Drawing.Size(44, 16);
            this.lblStreet2.TabIndex = 17;
            this.lblStreet2.Text = "Street 2";
            // 
            // txtStreet1
            // 
            this.txtStreet1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.street1"));
            this.txtStreet1.Location = new System.Drawing.Point(8, 104);
            this.txtStreet1.MaxLength = 255;
            this.txtStreet1.Name = "txtStreet1";
            this.txtStreet1.Size = new System.Drawing.Size(264, 20);
            this.txtStreet1.TabIndex = 16;
            this.txtStreet1.Text = "";
            // 
            // lblStreet1
            // 
            this.lblStreet1.AutoSize = true;
            this.lblStreet1.Location = new System.Drawing.Point(8, 88);
            this.lblStreet1.Name = "lblStreet1";
            this.lblStreet1.Size = new System.Drawing.Size(44, 16);
            this.lblStreet1.TabIndex = 15;
            this.lblStreet1.Text = "Street 1";
            // 
            // txtPrefix
            // 
            this.txtPrefix.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.prefix"));
            this.txtPrefix.Location = new System.Drawing.Point(8, 24);
            this.txtPrefix.MaxLength = 5;
            this.txtPrefix.Name = "txtPrefix";
            this.txtPrefix.Size = new System.Drawing.Size(48, 20);
            this.txtPrefix.TabIndex = 6;
            this.txtPrefix.Text = "";
            // 
            // lblPrefix
            // 
            this.lblPrefix.AutoSize = true;
            this.lblPrefix.Location = new System.Drawing.Point(8, 8);
            this.lblPrefix.Name = "lblPrefix";
            this.lblPrefix.Size = new System.Drawing.Size(33, 16);
            this.lblPrefix.TabIndex = 5;
            this.lblPrefix.Text = "Prefix";
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.company_name"));
            this.txtCompanyName.Location = new System.Drawing.Point(8, 64);
            this.txtCompanyName.MaxLength = 255;
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.Size = new System.Drawing.Size(264, 20);
            this.txtCompanyName.TabIndex = 14;
            this.txtCompanyName.Text = "";
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Location = new System.Drawing.Point(8, 48);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(86, 16);
            this.lblCompanyName.TabIndex = 13;
            this.lblCompanyName.Text = "Company Name";
            // 
            // txtLastName
            // 
            this.txtLastName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.last_name"));
            this.txtLastName.Location = new System.Drawing.Point(288, 24);
            this.txtLastName.MaxLength = 255;
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Size = new System.Drawing.Size(224, 20);
            this.txtLastName.TabIndex = 12;
            this.txtLastName.Text = "";
            // 
            // lblLastName
            // 
            this.lblLastName.AutoSize = true;
            this.lblLastName.Location = new System.Drawing.Point(288, 8);
            this.lblLastName.Name = "lblLastName";
            this.lblLastName.Size = new System.Drawing.Size(59, 16);
            this.lblLastName.TabIndex = 11;
            this.lblLastName.Text = "Last Name";
            // 
            // txtMiddleInitial
            // 
            this.txtMiddleInitial.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.middle_initial"));
            this.txtMiddleInitial.Location = new System.Drawing.Point(256, 24);
            this.txtMiddleInitial.MaxLength = 1;
            this.txtMiddleInitial.Name = "txtMiddleInitial";
            this.txtMiddleInitial.Size = new System.Drawing.Size(24, 20);
            this.txtMiddleInitial.TabIndex = 10;
            this.txtMiddleInitial.Text = "";
            // 
            // lblMiddleInitial
            // 
            this.lblMiddleInitial.AutoSize = true;
            this.lblMiddleInitial.Location = new System.Drawing.Point(256, 8);
            this.lblMiddleInitial.Name = "lblMiddleInitial";
            this.lblMiddleInitial.Size = new System.Drawing.Size(23, 16);
            this.lblMiddleInitial.TabIndex = 9;
            this.lblMiddleInitial.Text = "M.I.";
            // 
            // txtFirstName
            // 
            this.txtFirstName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.first_name"));
            this.txtFirstName.Location = new System.Drawing.Point(64, 24);
            this.txtFirstName.MaxLength = 255;
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Size = new System.Drawing.Size(184, 20);
            this.txtFirstName.TabIndex = 8;
            this.txtFirstName.Text = "";
            // 
            // lblFirstname
            // 
            this.lblFirstname.AutoSize = true;
            this.lblFirstname.Location = new System.Drawing.Point(64, 8);
            this.lblFirstname.Name = "lblFirstname";
            this.lblFirstname.Size = new System.Drawing.Size(59, 16);
            this.lblFirstname.TabIndex = 7;
            this.lblFirstname.Text = "First Name";
            // 
            // pgCredit
            // 
            this.pgCredit.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.dtpCCDate,
            this.lblExpireDate,
            this.txtCCZipCode,
            this.lblCCZipCode,
            this.txtCCState,
            this.lblCCState,
            this.txtCCCity,
            this.lblCCCity,
            this.txtCCStreet2,
            this.lblCCStreet2,
            this.txtCCStreet1,
            this.lblCCStreet1,
            this.txtCCNumber,
            this.lblCCNumber,
            this.cboCCType,
            this.lblCCType});
            this.pgCredit.Location = new System.Drawing.Point(4, 22);
            this.pgCredit.Name = "pgCredit";
            this.pgCredit.Size = new System.Drawing.Size(648, 254);
            this.pgCredit.TabIndex = 1;
            this.pgCredit.Text = "Credit Card";

            // 
            // dtpCCDate
            // 
            this.dtpCCDate.Checked = false;
            this.dtpCCDate.DataBindings.Add(new System.Windows.Forms.Binding("DBValue", this.Customer, "Customer.cc_date"));
            this.dtpCCDate.DBValue = ((object)(resources.GetObject("dtpCCDate.DBValue")));
            this.dtpCCDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpCCDate.Location = new System.Drawing.Point(464, 24);
            this.dtpCCDate.Name = "dtpCCDate";
            this.dtpCCDate.ShowCheckBox = true;
            this.dtpCCDate.Size = new System.Drawing.Size(128, 20);
            this.dtpCCDate.TabIndex = 43;
            // 
            // lblExpireDate
            // 
            this.lblExpireDate.AutoSize = true;
            this.lblExpireDate.Location = new System.Drawing.Point(464, 8);
            this.lblExpireDate.Name = "lblExpireDate";
            this.lblExpireDate.Size = new System.Drawing.Size(63, 16);
            this.lblExpireDate.TabIndex = 42;
            this.lblExpireDate.Text = "Expire Date";
            // 
            // txtCCZipCode
            // 
            this.txtCCZipCode.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.cc_zip_code"));
            this.txtCCZipCode.Location = new System.Drawing.Point(224, 144);
            this.txtCCZipCode.MaxLength = 5;
            this.txtCCZipCode.Name = "txtCCZipCode";
            this.txtCCZipCode.Size = new System.Drawing.Size(104, 20);
            this.txtCCZipCode.TabIndex = 53;
            this.txtCCZipCode.Text = "";
            // 
            // lblCCZipCode
            // 
            this.lblCCZipCode.AutoSize = true;
            this.lblCCZipCode.Location = new System.Drawing.Point(224, 128);
            this.lblCCZipCode.Name = "lblCCZipCode";
            this.lblCCZipCode.Size = new System.Drawing.Size(50, 16);
            this.lblCCZipCode.TabIndex = 52;
            this.lblCCZipCode.Text = "Zip Code";
            // 
            // txtCCState
            // 
            this.txtCCState.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.cc_state"));
            this.txtCCState.Location = new System.Drawing.Point(184, 144);
            this.txtCCState.MaxLength = 2;
            this.txtCCState.Name = "txtCCState";
            this.txtCCState.Size = new System.Drawing.Size(32, 20);
            this.txtCCState.TabIndex = 51;
            this.txtCCState.Text = "";
            // 
            // lblCCState
            // 
            this.lblCCState.AutoSize = true;
            this.lblCCState.Location = new System.Drawing.Point(184, 128);
            this.lblCCState.Name = "lblCCState";
            this.lblCCState.Size = new System.Drawing.Size(31, 16);
            this.lblCCState.TabIndex = 50;
            this.lblCCState.Text = "State";
            // 
            // txtCCCity
            // 
            this.txtCCCity.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.cc_city"));
            this.txtCCCity.Location = new System.Drawing.Point(8, 144);
            this.txtCCCity.MaxLength = 255;
            this.txtCCCity.Name = "txtCCCity";
            this.txtCCCity.Size = new System.Drawing.Size(168, 20);
            this.txtCCCity.TabIndex = 48;
            this.txtCCCity.Text = "";
            // 
            // lblCCCity
            // 
            this.lblCCCity.AutoSize = true;
            this.lblCCCity.Location = new System.Drawing.Point(8, 128);
            this.lblCCCity.Name = "lblCCCity";
            this.lblCCCity.Size = new System.Drawing.Size(24, 16);
            this.lblCCCity.TabIndex = 48;
            this.lblCCCity.Text = "City";
            // 
            // txtCCStreet2
            // 
            this.txtCCStreet2.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.cc_street2"));
            this.txtCCStreet2.Location = new System.Drawing.Point(8, 104);
            this.txtCCStreet2.MaxLength = 255;
            this.txtCCStreet2.Name = "txtCCStreet2";
            this.txtCCStreet2.Size = new System.Drawing.Size(320, 20);
            this.txtCCStreet2.TabIndex = 47;
            this.txtCCStreet2.Text = "";
            // 
            // lblCCStreet2
            // 
            this.lblCCStreet2.AutoSize = true;
            this.lblCCStreet2.Location = new System.Drawing.Point(8, 88);
            this.lblCCStreet2.Name = "lblCCStreet2";
            this.lblCCStreet2.Size = new System.Drawing.Size(44, 16);
            this.lblCCStreet2.TabIndex = 46;
            this.lblCCStreet2.Text = "Street 2";
            // 
            // txtCCStreet1
            // 
            this.txtCCStreet1.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.cc_street1"));
            this.txtCCStreet1.Location = new System.Drawing.Point(8, 64);
            this.txtCCStreet1.MaxLength = 255;
            this.txtCCStreet1.Name = "txtCCStreet1";
            this.txtCCStreet1.Size = new System.Drawing.Size(320, 20);
            this.txtCCStreet1.TabIndex = 45;
            this.txtCCStreet1.Text = "";
            // 
            // lblCCStreet1
            // 
            this.lblCCStreet1.AutoSize = true;
            this.lblCCStreet1.Location = new System.Drawing.Point(8, 48);
            this.lblCCStreet1.Name = "lblCCStreet1";
            this.lblCCStreet1.Size = new System.Drawing.Size(44, 16);
            this.lblCCStreet1.TabIndex = 44;
            this.lblCCStreet1.Text = "Street 1";
            // 
            // txtCCNumber
            // 
            this.txtCCNumber.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.Customer, "Customer.cc_number"));
            this.txtCCNumber.Location = new System.Drawing.Point(144, 24);
            this.txtCCNumber.MaxLength = 255;
            this.txtCCNumber.Name = "txtCCNumber";
            this.txtCCNumber.Size = new System.Drawing.Size(304, 20);
            this.txtCCNumber.TabIndex = 41;
            this.txtCCNumber.Text = "";
            // 
            // lblCCNumber
            // 
            this.lblCCNumber.AutoSize = true;
            this.lblCCNumber.Location = new System.Drawing.Point(144, 8);
            this.lblCCNumber.Name = "lblCCNumber";
            this.lblCCNumber.Size = new System.Drawing.Size(44, 16);
            this.lblCCNumber.TabIndex = 40;
            this.lblCCNumber.Text = "Number";
            // 
            // cboCCType
            // 
            this.cboCCType.DataBindings.Add(new System.Windows.Forms.Binding("SelectedValue", this.Customer, "Customer.cc_type"));
            this.cboCCType.Location = new System.Drawing.Point(8, 24);
            this.cboCCType.Name = "cboCCType";
            this.cboCCType.Size = new System.Drawing.Size(121, 21);
            this.cboCCType.TabIndex = 39;
            // 
            // lblCCType
            // 
            this.lblCCType.AutoSize = true;
            this.lblCCType.Location = new System.Drawing.Point(8, 8);
            this.lblCCType.Name = "lblCCType";
            this.lblCCType.Size = new System.Drawing.Size(29, 16);
            this.lblCCType.TabIndex = 38;
            this.lblCCType.Text = "Type";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(576, 376);
            this.btnSave.Name = "btnSave";
            this.btnSave.TabIndex = 53;
            this.btnSave.Text = "&Ok";
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.Location = new System.Drawing.Point(496, 376);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.TabIndex = 52;
            this.btnDelete.Text = "&Delete";
            this.btnDelete.Visible = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // daCustomer
            // 
            this.daCustomer.DeleteCommand = this.cmCustomerDelete;
            this.daCustomer.InsertCommand = this.cmCustomerInsert;
            this.daCustomer.MissingMappingAction = System.Data.MissingMappingAction.Error;
            this.daCustomer.MissingSchemaAction = System.Data.MissingSchemaAction.Error;
            this.daCustomer.SelectCommand = this.cmCustomerSelect;
            this.daCustomer.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "Customer", new System.Data.Common.DataColumnMapping[] {
                                                                                                                         new System.Data.Common.DataColumnMapping("customer_id", "customer_id"),
                                                                                                                         new System.Data.Common.DataColumnMapping("company_name", "company_name"),
                                                                                                                         new System.Data.Common.DataColumnMapping("prefix", "prefix"),
                                                                                                                         new System.Data.Common.DataColumnMapping("first_name", "first_name"),
                                                                                                                         new System.Data.Common.DataColumnMapping("last_name", "last_name"),
                                                                                                                         new System.Data.Common.DataColumnMapping("middle_initial", "middle_initial"),
                                                                                                                         new System.Data.Common.DataColumnMapping("home_phone", "home_phone"),
                                                                                                                         new System.Data.Common.DataColumnMapping("work_phone", "work_phone"),
                                                                                                                         new System.Data.Common.DataColumnMapping("cell_phone", "cell_phone"),
                                                                                                                         new System.Data.Common.DataColumnMapping("beeper_phone", "beeper_phone"),
                                                                                                                         new System.Data.Common.DataColumnMapping("partner_phone", "partner_phone"),
                                                                                                                         new System.Data.Common.DataColumnMapping("fax_phone", "fax_phone"),
                                                                                                                         new System.Data.Common.DataColumnMapping("street1", "street1"),
                                                                                                                         new System.Data.Common.DataColumnMapping("street2", "street2"),
                                                                                                                         new System.Data.Common.DataColumnMapping("city", "city"),
                                                                                                                         new System.Data.Common.DataColumnMapping("state", "state"),
                                                                                                                         new System.Data.Common.DataColumnMapping("zip_code", "zip_code"),
                                                                                                                         new System.Data.Common.DataColumnMapping("cc_type", "cc_type"),
                                                                                                                         new System.Data.Common.DataColumnMapping("cc_number", "cc_number"),
                                                                                                                         new System.Data.Common.DataColumnMapping("cc_date", "cc_date"),
                                                                                                                         new System.Data.Common.DataColumnMapping("cc_street1", "cc_street1"),
                                                                                                                         new System.Data.Common.DataColumnMapping("cc_street2", "cc_street2"),
                                                                                                                         new System.Data.Common.DataColumnMapping("cc_city", "cc_city"),
                                                                                                                         new System.Data.Common.DataColumnMapping("cc_state", "cc_state"),
                                                                                                                         new System.Data.Common.DataColumnMapping("cc_zip_code", "cc_zip_code"),
                                                                                                                         new System.Data.Common.DataColumnMapping("starting_balance", "starting_balance"),
                                                                                                                         new System.Data.Common.DataColumnMapping("cc_value", "cc_value")})});
            this.daCustomer.UpdateCommand = this.cmCustomerUpdate;
            // 
            // cmCustomerDelete
            // 
            this.cmCustomerDelete.CommandText = "[spCustomerDelete]";
            this.cmCustomerDelete.CommandType = System.Data.CommandType.StoredProcedure;
            this.cmCustomerDelete.Connection = this.cnLumberAid;
            this.cmCustomerDelete.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
            this.cmCustomerDelete.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Customer_Id", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "customer_id", System.Data.DataRowVersion.Original, null));
            // 
            // cmCustomerInsert
            // 
            this.cmCustomerInsert.CommandText = "[spCustomerInsert]";
            this.cmCustomerInsert.CommandType = System.Data.CommandType.StoredProcedure;
            this.cmCustomerInsert.Connection = this.cnLumberAid;
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Customer_id", System.Data.SqlDbType.Int, 4, "customer_id"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Company_Name", System.Data.SqlDbType.VarChar, 255, "company_name"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Prefix", System.Data.SqlDbType.VarChar, 5, "prefix"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@First_Name", System.Data.SqlDbType.VarChar, 255, "first_name"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Last_Name", System.Data.SqlDbType.VarChar, 255, "last_name"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Middle_Initial", System.Data.SqlDbType.VarChar, 1, "middle_initial"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Home_Phone", System.Data.SqlDbType.VarChar, 12, "home_phone"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Work_Phone", System.Data.SqlDbType.VarChar, 12, "work_phone"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Cell_Phone", System.Data.SqlDbType.VarChar, 12, "cell_phone"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Beeper_Phone", System.Data.SqlDbType.VarChar, 12, "beeper_phone"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Partner_Phone", System.Data.SqlDbType.VarChar, 12, "partner_phone"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Fax_Phone", System.Data.SqlDbType.VarChar, 12, "fax_phone"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_Number", System.Data.SqlDbType.VarChar, 255, "cc_number"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_date", System.Data.SqlDbType.DateTime, 8, "cc_date"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Starting_Balance", System.Data.SqlDbType.Money, 4, "starting_balance"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Street1", System.Data.SqlDbType.VarChar, 255, "street1"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Street2", System.Data.SqlDbType.VarChar, 255, "street2"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@City", System.Data.SqlDbType.VarChar, 255, "city"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@State", System.Data.SqlDbType.VarChar, 2, "state"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Zip_Code", System.Data.SqlDbType.VarChar, 5, "zip_code"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_Street1", System.Data.SqlDbType.VarChar, 255, "cc_street1"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_Street2", System.Data.SqlDbType.VarChar, 255, "cc_street2"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_City", System.Data.SqlDbType.VarChar, 255, "cc_city"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_State", System.Data.SqlDbType.VarChar, 2, "cc_state"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_Zip_Code", System.Data.SqlDbType.VarChar, 5, "cc_zip_code"));
            this.cmCustomerInsert.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_Type", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "cc_type", System.Data.DataRowVersion.Current, ""));
            // 
            // cmCustomerSelect
            // 
            this.cmCustomerSelect.CommandText = "[spCustomerSelect]";
            this.cmCustomerSelect.CommandType = System.Data.CommandType.StoredProcedure;
            this.cmCustomerSelect.Connection = this.cnLumberAid;
            this.cmCustomerSelect.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
            this.cmCustomerSelect.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Customer_Id", System.Data.SqlDbType.Int, 4));
            // 
            // cmCustomerUpdate
            // 
            this.cmCustomerUpdate.CommandText = "[spCustomerUpdate]";
            this.cmCustomerUpdate.CommandType = System.Data.CommandType.StoredProcedure;
            this.cmCustomerUpdate.Connection = this.cnLumberAid;
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Customer_id", System.Data.SqlDbType.Int, 4, "customer_id"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Company_Name", System.Data.SqlDbType.VarChar, 255, "company_name"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Prefix", System.Data.SqlDbType.VarChar, 5, "prefix"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@First_Name", System.Data.SqlDbType.VarChar, 255, "first_name"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Last_Name", System.Data.SqlDbType.VarChar, 255, "last_name"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Middle_Initial", System.Data.SqlDbType.VarChar, 1, "middle_initial"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Home_Phone", System.Data.SqlDbType.VarChar, 12, "home_phone"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Work_Phone", System.Data.SqlDbType.VarChar, 12, "work_phone"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Cell_Phone", System.Data.SqlDbType.VarChar, 12, "cell_phone"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Beeper_Phone", System.Data.SqlDbType.VarChar, 12, "beeper_phone"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Partner_Phone", System.Data.SqlDbType.VarChar, 12, "partner_phone"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Fax_Phone", System.Data.SqlDbType.VarChar, 12, "fax_phone"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_Number", System.Data.SqlDbType.VarChar, 255, "cc_number"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_date", System.Data.SqlDbType.DateTime, 8, "cc_date"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Starting_Balance", System.Data.SqlDbType.Money, 4, "starting_balance"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Street1", System.Data.SqlDbType.VarChar, 255, "street1"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Street2", System.Data.SqlDbType.VarChar, 255, "street2"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@City", System.Data.SqlDbType.VarChar, 255, "city"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@State", System.Data.SqlDbType.VarChar, 2, "state"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@Zip_Code", System.Data.SqlDbType.VarChar, 5, "zip_code"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_Street1", System.Data.SqlDbType.VarChar, 255, "cc_street1"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_Street2", System.Data.SqlDbType.VarChar, 255, "cc_street2"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_City", System.Data.SqlDbType.VarChar, 255, "cc_city"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_State", System.Data.SqlDbType.VarChar, 2, "cc_state"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_Zip_Code", System.Data.SqlDbType.VarChar, 5, "cc_zip_code"));
            this.cmCustomerUpdate.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cc_Type", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "cc_type", System.Data.DataRowVersion.Current, ""));
            // 
            // c1Rpt
            // 
            this.c1Rpt.ReportName = "";
            // 
            // mnuHistoryLastPage
            // 
            this.mnuHistoryLastPage.Enabled = false;
            this.mnuHistoryLastPage.Index = 2;
            this.mnuHistoryLastPage.Text = "History (Last Page)";
            // 
            // cCustomerForm
            // 
            this.AcceptButton = this.btnGetCustomer;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(656, 433);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.tabCustomer);
            this.Controls.Add(this.grpCustomerLookup);
            this.Controls.Add(this.sbrCustomer);
            this.Controls.Add(this.btnSave);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.CustomerMenu;
            this.Name = "cCustomerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Customer Information";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.cCustomerForm_Load);
            this.Closed += new System.EventHandler(this.cCustomerForm_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.sbpInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpAction)).EndInit();
            this.grpCustomerLookup.ResumeLayout(false);
            this.tabCustomer.ResumeLayout(false);
            this.pgGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Customer)).EndInit();
            this.grpPhoneNumber.ResumeLayout(false);
            this.pgCredit.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1Rpt)).EndInit();
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Sets up all the tie-ins with the CommandManagemnt object for handling events.
		/// </summary>
		private void InitializeCommandManager()
		{
			// Each command name ties a handler to a menu item; the same names are used to look the
			// commands up when attaching instances below, so renaming one means renaming both.
			cmdMgr = new SimplyAmazing.CommandManagement.CommandManager();

			cmdMgr.Commands.Add(new SimplyAmazing.CommandManagement.Command(
				"FileClose",
				new SimplyAmazing.CommandManagement.Command.ExecuteHandler(this.OnClose),
				null));

			cmdMgr.Commands.Add(new SimplyAmazing.CommandManagement.Command(
				"ReportCustomer",
				new SimplyAmazing.CommandManagement.Command.ExecuteHandler(this.OnCustomer),
				null));

			cmdMgr.Commands.Add(new SimplyAmazing.CommandManagement.Command(
				"ReportHistory",
				new SimplyAmazing.CommandManagement.Command.ExecuteHandler(this.OnHistory),
				null));
            cmdMgr.Commands.Add(new SimplyAmazing.CommandManagement.Command(
                "ReportHistoryLastPage",
                new SimplyAmazing.CommandManagement.Command.ExecuteHandler(this.OnHistoryLastPage),
                null));
			// Registering the menu items as command instances is what routes their clicks to the
			// handlers below.
			cmdMgr.Commands["FileClose"].CommandInstances.Add(mnuClose);
			cmdMgr.Commands["ReportCustomer"].CommandInstances.Add(mnuCustomerInformation);
			cmdMgr.Commands["ReportHistory"].CommandInstances.Add(mnuHistory);
            cmdMgr.Commands["ReportHistoryLastPage"].CommandInstances.Add(mnuHistoryLastPage);
		}

		/// <summary>
		/// Form close command that accepts a Command as its only parameter and closes this window.
		/// Command object included for tie ins to the CommandManagment program.
		/// </summary>
		/// <param name="cmd">Command that calls this method.</param>
		private void OnClose(SimplyAmazing.CommandManagement.Command cmd)
		{ 
			// Closing raises Closed, which clears the singleton so Instance builds a fresh form
			// next time.
			this.Close();
		}

        /// <summary>
        /// Prints customer information report.
        /// </summary>
        /// <param name="cmd">Command that calls this method.</param>
        private void OnCustomer(SimplyAmazing.CommandManagement.Command cmd)
        {
            try
            {
                // The layout is reloaded on every print, so each call starts from the rptCustomer
                // definition in this file.
                c1Rpt.Load(".\\Reports\\rptCustomer.xml", "rptCustomer");
                // The report reads the Customer table directly, so it prints whatever the loaded
                // row holds, including edits made to the row but not yet saved.
                c1Rpt.DataSource.Recordset = Customer.Tables["Customer"];
                PrintDocument doc = c1Rpt.Document;
                // Forces printing from the printer's first listed paper source; a printer that
                // reports no sources makes this index throw, and the catch below reports it.
                doc.DefaultPageSettings.PaperSource = doc.PrinterSettings.PaperSources[0];
                doc.Print();
            }
            catch (System.Exception inputException)
            {
                MessageBox.Show(this, "Error printing customer data.  Please contact your system administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any printing error closes the whole form, discarding unsaved edits.
                this.Close();
            }
        }

        /// <summary>
        /// Prints customer information history report.
        /// </summary>
        /// <param name="cmd">Command that calls this method.</param>
        private void OnHistory(SimplyAmazing.CommandManagement.Command cmd)
        {

            // The history query runs through its own command and adapter for CustomerNumber,
            // separate from daCustomer.
            DataSet data = new DataSet();
            SqlCommand da_cmd = new SqlCommand("sprpHistory", cnLumberAid);
            da_cmd.CommandType = System.Data.CommandType.StoredProcedure;
            da_cmd.Parameters.Add("@Customer_Id", System.Data.SqlDbType.Int);
            // CustomerNumber holds a loaded customer here because enableCustomerFields is the only
            // place that enables the report menu items.
            da_cmd.Parameters["@Customer_Id"].Value = CustomerNumber;

            SqlDataAdapter da = new SqlDataAdapter(da_cmd);
            da.SelectCommand = da_cmd;
            // The history procedure returns two result sets; these mappings rename the adapter's
            // default names Table and Table1 to Customer and Ledger so the report code can find
            // them.
            da.TableMappings.Add("Table", "Customer");
            da.TableMappings.Add("Table1", "Ledger");

            try
            {
                da.Fill(data);
            }
            catch (System.Exception inputException)
            {
                MessageBox.Show(this, "Error retrieving history data.  Please contact your system administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
    
            try
            {
                c1Rpt.Load(".\\Reports\\rptHistory.xml", "rptCustomerHdr");
                c1Rpt.DataSource.Recordset = data.Tables["Customer"];
                // The header report uses the customer row, while the ledger rows go to the
                // subreport held in field fldLedgerSub.
                c1Rpt.Fields["fldLedgerSub"].Subreport.DataSource.Recordset = data.Tables["Ledger"];
                PrintDocument doc = c1Rpt.Document;
                doc.Print();
            }
            catch (System.Exception inputException)
            {
                MessageBox.Show(this, "Error printing history.  Please contact your system administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        /// <summary>
        /// Prints the last page of the customer information history report.
        /// </summary>
        /// <param name="cmd">Command that calls this method.</param>
        private void OnHistoryLastPage(SimplyAmazing.CommandManagement.Command cmd)
        {

            // Retrieves the same data in the same way as OnHistory; only the printing step
            // differs.
            DataSet data = new DataSet();
            SqlCommand da_cmd = new SqlCommand("sprpHistory", cnLumberAid);
            da_cmd.CommandType = System.Data.CommandType.StoredProcedure;
            da_cmd.Parameters.Add("@Customer_Id", System.Data.SqlDbType.Int);
            da_cmd.Parameters["@Customer_Id"].Value = CustomerNumber;

            // create a data adapter with the command
            SqlDataAdapter da = new SqlDataAdapter(da_cmd);
            da.SelectCommand = da_cmd;
            da.TableMappings.Add("Table", "Customer");
            da.TableMappings.Add("Table1", "Ledger");

            try
            {
                da.Fill(data);
            }
            catch (System.Exception inputException)
            {
                MessageBox.Show(this, "Error retrieving history data.  Please contact your system administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            try
            {
                c1Rpt.Load(".\\Reports\\rptHistory.xml", "rptCustomerHdr");
                c1Rpt.DataSource.Recordset = data.Tables["Customer"];
                c1Rpt.Fields["fldLedgerSub"].Subreport.DataSource.Recordset = data.Tables["Ledger"];
                // Render lays out every page into PageImages in memory, so the last page is known
                // before anything is sent to the printer.
                c1Rpt.Render();
                // A plain PrintDocument is used instead of the report's own document so that
                // OnPrint controls exactly which page is printed.
                PrintDocument doc = new PrintDocument();
                doc.PrintPage += new PrintPageEventHandler(OnPrint);
                doc.Print();
            }
            catch (System.Exception inputException)
            {
                MessageBox.Show(this, "Error printing history.  Please contact your system administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }

        /// <summary>
        /// Page handler for OnHistoryLastPage. It draws the final rendered page image at the
        /// top-left corner; with 5 rendered pages the index is 5 - 1 = 4, which is the fifth page.
        /// </summary>
        private void OnPrint(object sender, PrintPageEventArgs ev)
        {
            ev.Graphics.DrawImage(c1Rpt.PageImages[c1Rpt.PageImages.Count - 1], new PointF(0, 0));
            // Stops after one page, so the print job holds only that last page.
            ev.HasMorePages = false;
        }
        #endregion

        #region Event Handlers


		/// <summary>
		/// Loads data upon form load.  Adds combobox items and sets status info
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="e"></param>
        private void cCustomerForm_Load(object sender, System.EventArgs e)
        {
           
            // Display is the text shown in each combo, and Value is the customer id that
            // SelectedValue returns to btnGetCustomer_Click.
            cboCustomerNumber.DataSource = dsLookup.NumberLookup;
            cboCustomerNumber.DisplayMember = "Display";
            cboCustomerNumber.ValueMember = "Value";

            cboCustomerName.DataSource = dsLookup.NameLookup;
            cboCustomerName.DisplayMember = "Display";
            cboCustomerName.ValueMember = "Value";

            // ValueMember must be cc_type because cboCCType's SelectedValue is bound to
            // Customer.cc_type, so the stored value is that id, while cc_value is the text shown.
            cboCCType.DataSource = dsLookup.CCLookup;
            cboCCType.DisplayMember = "cc_value";
            cboCCType.ValueMember = "cc_type";

            sbpInfo.Text = "Select the customer you want to edit or enter a new customer number.";
        }

        /// <summary>
        /// Resets instance to null so it may be opened again.
        /// </summary>
        /// <param name="sender">Event firing object.</param>
        /// <param name="e">Arguements for event firing object.</param>
        private void cCustomerForm_Closed(object sender, System.EventArgs e)
        {
			// Lets the next Instance call construct a new form instead of returning this closed
			// one.
			instance = null;
        }

        /// <summary>
        /// Returns the form to lookup mode: hides the tabs and buttons, clears both combos,
        /// disables the reports and resets CustomerNumber.
        /// </summary>
        private void disableCustomerFields()
        {
            // Set first so that the combo change events raised by the clearing lines below see -1
            // and do not call back into this method.
            CustomerNumber = -1;
            btnGetCustomer.Enabled = true;
            this.AcceptButton = btnGetCustomer;
            tabCustomer.Visible = false;
            btnSave.Visible = false;
            btnDelete.Visible = false;
            sbpInfo.Text = "Select the customer you want to edit or enter a new customer number.";
            sbpAction.Text = "";
            // Clearing both the selection and the text leaves neither combo holding a value, so
            // the next lookup starts fresh.
            cboCustomerNumber.SelectedItem = null;
            cboCustomerName.SelectedItem = null;
            cboCustomerNumber.Text = null;
            cboCustomerName.Text = null;
            cboCustomerNumber.Focus();

            disableReports();
        }


        /// <summary>
        /// Counterpart of disableCustomerFields, called once a customer row has been loaded or
        /// created.
        /// </summary>
        private void enableCustomerFields()
        {
            btnGetCustomer.Enabled = false;
            // Enter now triggers Save instead of the lookup button.
            this.AcceptButton = btnSave;
            tabCustomer.Visible = true;
            btnSave.Visible = true;
            btnDelete.Visible = true;
            sbpInfo.Text = "Save to keep changes, Delete to permanently remove or Change either Customer Lookup fields to change customer.";

            enableReports();
        }

        /// <summary>
        /// Any change in the number combo while a customer is loaded drops back to lookup mode; it
        /// then clears the name combo so only one lookup field holds a choice.
        /// </summary>
        private void cboCustomerNumber_Changed(object sender, EventArgs e)
        {
            if (CustomerNumber != -1)
            {
                disableCustomerFields();
            }

            // The name combo's own handler is detached while the combo is cleared; otherwise
            // clearing it would run cboCustomerName_Changed, which would clear this combo in turn.
            cboCustomerName.TextChanged -= new EventHandler(cboCustomerName_Changed);
            cboCustomerName.SelectedValueChanged -= new EventHandler(cboCustomerName_Changed);
            cboCustomerName.SelectedItem = null;
            cboCustomerName.Text = null;
            cboCustomerName.TextChanged += new EventHandler(cboCustomerName_Changed);
            cboCustomerName.SelectedValueChanged += new EventHandler(cboCustomerName_Changed);
        }

        /// <summary>
        /// Mirror of cboCustomerNumber_Changed with the roles of the two combos swapped.
        /// </summary>
        private void cboCustomerName_Changed(object sender, EventArgs e)
        {
            if (CustomerNumber != -1)
            {
                disableCustomerFields();
            }
            cboCustomerNumber.TextChanged -= new EventHandler(cboCustomerNumber_Changed);
            cboCustomerNumber.SelectedValueChanged -= new EventHandler(cboCustomerNumber_Changed);
            cboCustomerNumber.SelectedItem = null;
            cboCustomerNumber.Text = null;
            cboCustomerNumber.TextChanged += new EventHandler(cboCustomerNumber_Changed);
            cboCustomerNumber.SelectedValueChanged += new EventHandler(cboCustomerNumber_Changed);
        }

        /// <summary>
        /// The change handlers are attached when the combo's visibility changes as the form is
        /// shown, after Load has bound the data sources. The selection changes caused by that
        /// binding therefore run no handler.
        /// </summary>
        private void cboCustomerNumber_VisibleChanged(object sender, EventArgs e)
        {
            cboCustomerNumber.SelectedItem = null;
            cboCustomerNumber.TextChanged += new EventHandler(cboCustomerNumber_Changed);
            cboCustomerNumber.SelectedValueChanged += new EventHandler(cboCustomerNumber_Changed);
            
        }

        private void cboCustomerName_VisibleChanged(object sender, EventArgs e)
        {
            cboCustomerName.SelectedItem = null;
            cboCustomerName.TextChanged += new EventHandler(cboCustomerName_Changed);
            cboCustomerName.SelectedValueChanged += new EventHandler(cboCustomerName_Changed);
        }

        /// <summary>
        /// The report menu items are enabled only while a customer is loaded.
        /// </summary>
        private void disableReports()
        {
            mnuCustomerInformation.Enabled = false;
            mnuHistory.Enabled = false;
            mnuHistoryLastPage.Enabled = false;
        }

        private void enableReports()
        {
            mnuCustomerInformation.Enabled = true;
            mnuHistory.Enabled = true;
            mnuHistoryLastPage.Enabled = true;
        }

        /// <summary>
        /// Chooses the customer to edit: a selected name wins, then a selected number, and
        /// otherwise the typed number is parsed and offered as a new customer. cust stays -1 on the
        /// two existing-customer paths and holds the new id on the third, and that value selects
        /// the branch at the end.
        /// </summary>
        private void btnGetCustomer_Click(object sender, System.EventArgs e)
        {
            int cust = -1;
            if (cboCustomerName.SelectedItem != null && cboCustomerNumber.Text != null)
            {
                CustomerNumber = (int)cboCustomerName.SelectedValue;
                sbpAction.Text = "Edit Existing";
                cboCustomerNumber.TextChanged -= new EventHandler(cboCustomerNumber_Changed);
                cboCustomerNumber.SelectedValueChanged -= new EventHandler(cboCustomerNumber_Changed);
                // Shows the number matching the chosen name; the handlers are detached around it
                // so that the sync neither resets the form nor clears the name.
                cboCustomerNumber.SelectedValue = cboCustomerName.SelectedValue;
                cboCustomerNumber.TextChanged += new EventHandler(cboCustomerNumber_Changed);
                cboCustomerNumber.SelectedValueChanged += new EventHandler(cboCustomerNumber_Changed);
                
            }
            else if (cboCustomerNumber.SelectedItem != null)
            {
                CustomerNumber = (int)cboCustomerNumber.SelectedValue;
                sbpAction.Text = "Edit Existing";
                cboCustomerName.TextChanged -= new EventHandler(cboCustomerName_Changed);
                cboCustomerName.SelectedValueChanged -= new EventHandler(cboCustomerName_Changed);
                // Same sync in the other direction: shows the name for the chosen number without
                // running the name combo's handlers.
                cboCustomerName.SelectedValue = cboCustomerNumber.SelectedValue;
                cboCustomerName.TextChanged += new EventHandler(cboCustomerName_Changed);
                cboCustomerName.SelectedValueChanged += new EventHandler(cboCustomerName_Changed);
            }
            else
            {
                // Neither combo has a list selection, so the typed number text is all that is left
                // to use.
                if (cboCustomerNumber.Text.Trim().Length == 0)
                {
                    MessageBox.Show(this, "Please enter in either a Customer Number or Select a Custmer Name.", "Select Customer Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    cboCustomerNumber.Focus();
                    return;
                }

                try
                {
                    // "1050" gives 1050; text such as "10a", or a value beyond the int range,
                    // throws and is reported as invalid.
                    cust = int.Parse(cboCustomerNumber.Text.Trim());
                }
                catch (System.Exception)
                {
                    MessageBox.Show(this, "Customer Number is invalid, please fix to continue.", "Select Customer Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    cboCustomerNumber.Focus();
                    return;
                }

                if (cust != -1)
                {
                    DialogResult dr;

                    // Declining clears the typed number and stays in lookup mode; accepting
                    // records the number and marks the action as an add.
                    dr = MessageBox.Show(this, "The customer number does not exist, do you want to add a new customer?", "Add New Customer", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dr == DialogResult.No)
                    {
                        cboCustomerNumber.Text = null;
                        cboCustomerNumber.Focus();
                        return;
                    }
                    CustomerNumber = cust;
                    sbpAction.Text = "Add New";
                }
            }

            // New customer: a fresh row holding only the typed id is added, so its state is Added
            // and a later save runs the insert procedure. For example, a typed 1050 gives a row
            // with customer_id 1050 and every other column empty.
            if (cust != -1)
            {
                this.Customer.Customer.Clear();
                dsCustomer.CustomerRow r = this.Customer.Customer.NewCustomerRow();
                r.customer_id = CustomerNumber;
                this.Customer.Customer.Rows.Add(r);
            }
            else
            {
                // Existing customer: the select procedure runs for CustomerNumber, and its row
                // replaces the cleared table in the Unchanged state, so later edits make the save
                // run the update procedure.
                daCustomer.SelectCommand.Parameters["@Customer_Id"].Value = CustomerNumber;

                this.Customer.Customer.Clear();
                try
                {
                    // The adapter raises an error for any returned column missing from its
                    // mappings or from the dataset schema, so the select procedure's columns must
                    // match dsCustomer.
                    daCustomer.Fill(this.Customer);
                }
                catch (System.Exception inputException)
                {
                    MessageBox.Show(this, "Database Error retrieving customer data.  Please contact your system administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }
            }

            enableCustomerFields();
        }

        /// <summary>
        /// Asks first, with No as the default button, then deletes the customer in the database,
        /// then removes it from both lookup lists, then returns to lookup mode.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            DialogResult dr;

            dr = MessageBox.Show(this, "Are you sure you want to delete the current customer?", "Delete Customer", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dr == DialogResult.Yes)
            {
                // Marks the loaded row as deleted; Update then runs the delete procedure with the
                // row's original customer_id.
                Customer.Customer[0].Delete();
                try
                {
                    daCustomer.Update(Customer);
                }
                catch (System.Exception inputException)
                {
                    MessageBox.Show(this, "Database Error deleting customer data.  Please contact your system administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Close();
                    return;
                }

                // Removes the deleted customer from both combo sources; the filter is built from
                // the id, for example "value = 1050".
                foreach (DataRow row in dsLookup.NameLookup.Select("value = " + CustomerNumber.ToString()))
                    row.Delete();
                foreach (DataRow row in dsLookup.NumberLookup.Select("value = " + CustomerNumber.ToString()))
                    row.Delete();

                disableCustomerFields();
            }
        }

        /// <summary>
        /// Validates the phone numbers, writes the row through the adapter, then reloads the name
        /// and number lookups so that a newly added customer appears in the combos.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            String messages = "";
            // Ends the row's pending edit so that its current version holds the edited values
            // before validation and Update.
            this.Customer.Customer.Rows[0].EndEdit();

            try
            {
                validatePhoneNumbers();
            }
            catch (Exception ex)
            {
                // Validation errors are collected into one message, and nothing is saved while any
                // exist.
                messages += ex.Message;
            }

            if (messages.Length > 0)
            {
                MessageBox.Show(this, "Please fix the following errors: \n" + messages, "Input Errors", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // Runs the insert procedure for a new row or the update procedure for a changed
                // one, based on the row's state.
                daCustomer.Update(this.Customer);
            }
            catch (System.Exception inputException)
            {
                MessageBox.Show(this, "Database Error saving customer data.  Please contact your system administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // Only the two customer lookups are reloaded; a save does not change the card type
            // list.
            SqlDataAdapter da = new SqlDataAdapter(new SqlCommand("spCustomerNameLookup", cnLumberAid));
            // All four change handlers stay detached while the lookups are cleared and refilled.
            // Clearing a bound source changes the combos' selection, which would otherwise reset
            // the form or clear the other combo.
            cboCustomerNumber.TextChanged -= new EventHandler(cboCustomerNumber_Changed);
            cboCustomerNumber.SelectedValueChanged -= new EventHandler(cboCustomerNumber_Changed);
            cboCustomerName.TextChanged -= new EventHandler(cboCustomerName_Changed);
            cboCustomerName.SelectedValueChanged -= new EventHandler(cboCustomerName_Changed);

            try
            {
                dsLookup.Tables["NameLookup"].Clear();
                dsLookup.Tables["NumberLookup"].Clear();
                da.Fill(dsLookup.Tables["NameLookup"]);
                da.SelectCommand.CommandText = "spCustomerIdLookup";
                da.Fill(dsLookup.Tables["NumberLookup"]);
                da = null;
            }
            catch (System.Exception inputException)
            {
                MessageBox.Show(this, "Database Error retrieving customer lookup data.  Please contact your system administrator.\n" + inputException.Message, "Critical Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }

            // Reselects the saved customer by number while the handlers are still detached, so the
            // edit tabs stay open.
            cboCustomerNumber.SelectedValue = CustomerNumber;
            cboCustomerName.SelectedValue = -1;
            cboCustomerNumber.TextChanged += new EventHandler(cboCustomerNumber_Changed);
            cboCustomerNumber.SelectedValueChanged += new EventHandler(cboCustomerNumber_Changed);
            cboCustomerName.TextChanged += new EventHandler(cboCustomerName_Changed);
            cboCustomerName.SelectedValueChanged += new EventHandler(cboCustomerName_Changed);
            sbpAction.Text = "Customer Saved";
        }

        /// <summary>
        /// Checks each box in grpPhoneNumber. Only the six phone text boxes carry a Tag, so the
        /// labels are skipped. Each box is trimmed in place, and an empty box is allowed, while any
        /// other text must match ###-###-####: 123-456-7890 passes and 1234567890 fails. All
        /// failures go into one exception message that names each box by its Tag.
        /// </summary>
        private void validatePhoneNumbers()
        {
            string errMsg = "";
            Regex re = new Regex(@"^[0-9]{3}-[0-9]{3}-[0-9]{4}$");

            foreach (System.Windows.Forms.Control ctrl in this.grpPhoneNumber.Controls)
            {
                if (ctrl.Tag != null)
                {
                    ((TextBox)ctrl).Text = ((TextBox)ctrl).Text.Trim();
                    // The pattern is exactly 12 characters long, which matches the MaxLength of 12
                    // on every phone box.
                    if (((TextBox)ctrl).Text.Length > 0 && !re.IsMatch(((TextBox)ctrl).Text))
                        errMsg += ctrl.Tag + " is invalid, please enter in as ###-###-####.\n";
                }
            }

            // The caller, btnSave_Click, catches this and shows the message instead of saving.
            if (errMsg.Length > 0)
                throw new Exception(errMsg);
        }
        #endregion

    }
}
