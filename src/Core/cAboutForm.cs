using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LumberAid.Core
{
	/// <summary>
	/// Summary description for cAboutForm.
	/// </summary>
	public class cAboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOk;
		private System.ComponentModel.Container components = null;

		public cAboutForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components stays null unless the designer adds container-managed parts.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(360, 216);
			this.btnOk.Name = "btnOk";
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "&Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// cAboutForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(448, 245);
			this.ControlBox = false;
			this.Controls.Add(this.btnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "cAboutForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About LumberAid";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The dialog has no control box, so this button, or Enter through AcceptButton, is the
		/// only way to dismiss it.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
