/*
 * Runs the main form's message loop and shows the message of any exception that escapes it.
 */
using System;
using System.Windows.Forms;

namespace LumberAid.Startup{
    
    public class cLumberAid{
		[STAThread]
		public static void Main(string[] args)
		{
			try
			{
				System.Windows.Forms.Application.Run(new LumberAid.Core.cMainForm());
			}
			catch (Exception exc)
			{				
				// Once this box closes, Main returns and the application exits.
				MessageBox.Show(exc.Message);
			}
		}
	}
}
