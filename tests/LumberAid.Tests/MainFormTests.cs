/*
 * Drives the main window through Harness and checks what its menu items and toolbar buttons do:
 * the about entry, the three arrangements of two MDI child forms, and opening the administration
 * window before exit disposes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LumberAid.Core;
using Xunit;

namespace LumberAid.Tests
{
	public class MainFormTests
	{
		[Fact]
		public void HelpAboutOpensTheAboutDialog()
		{
			using (cMainForm main = new cMainForm())
			{
				main.Show();
				// Harness.Click must report exactly one string, "About LumberAid", for this item.
				Assert.Equal(new[] {"About LumberAid"}, Harness.Click(main, "mnuAbout"));
			}
		}

		[Fact]
		public void WindowMenuAndToolbarArrangeTheOpenWindows()
		{
			using (cMainForm main = new cMainForm())
			{
				// The window state is set before Show, so the children are arranged inside a
				// window of normal size.
				main.WindowState = FormWindowState.Normal;
				main.Show();
				Form first = new Form();
				Form second = new Form();
				first.MdiParent = main;
				second.MdiParent = main;
				first.Show();
				second.Show();

				// Vertical tiling puts the two children side by side: same Top, different Left.
				Harness.Click(main, "mnuVertical");
				Assert.Equal(first.Top, second.Top);
				Assert.NotEqual(first.Left, second.Left);

				// Horizontal tiling stacks them instead: same Left, different Top.
				Harness.Press(main, "btnHorizontal");
				Assert.Equal(first.Left, second.Left);
				Assert.NotEqual(first.Top, second.Top);

				// Cascading offsets each child in both directions.
				Harness.Click(main, "mnuCascade");
				Assert.True(first.Left != second.Left && first.Top != second.Top);
			}
		}

		[Fact]
		public void AdministrationOpensTheDatabaseWindowAndExitCloses()
		{
			// No using block here, because the exit item is expected to dispose the form, as
			// checked below.
			cMainForm main = new cMainForm();
			main.Show();
			Harness.Press(main, "btnAdministration");
			Assert.Equal("Database Administration", main.MdiChildren[0].Text);
			Harness.Click(main, "mnuExit");
			Assert.True(main.IsDisposed);
		}
	}
}
