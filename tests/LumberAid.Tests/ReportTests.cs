/*
 * Prints each report menu item and checks the PDF it leaves in the output folder, read back with
 * the poppler tools pdftotext, pdfinfo and pdftoppm. The static fields hold the two customers and
 * statement dates that Setup creates once through the customer ledger window and every test
 * shares. Print snapshots the folder, clicks the item and polls until a new complete PDF appears.
 * Text and Row then match the printed lines as regular expressions.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LumberAid.Tests
{
	/// <summary>
	/// Each report menu item prints on the cups-pdf printer; the PDF it leaves in ~/PDF is read back
	/// with poppler's tools. Two customers and their entries are added once, through the windows.
	/// </summary>
	public class ReportTests
	{
		static readonly string Pdf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
		/// <summary>
		/// Customer numbers returned by Harness.AddCustomer; a stays 0 until Setup has run.
		/// </summary>
		static int a, b;
		static DateTime statement, previous;

		// Alder Homes: $1,000.00, 50 x $2.00 on the previous statement, then +$250.00 and -$300.00:
		// due $1,050.00. Bob Birch (no company, no balance): +$12.34 interest, -$2.34 discount: $10.00.
		static void Setup()
		{
			// Later tests reuse the entries added by the first test, so they are not added twice.
			if (a != 0)
				return;
			a = Harness.AddCustomer("Ann", "Alder", "Alder Homes", "$1,000.00");
			b = Harness.AddCustomer("Bob", "Birch", "", "");
			// The date follows from the customer number: a = 1234 gives 1234 / 10 % 10000 = 123
			// days after 01/31/2000, which is 06/02/2000, and previous is then 05/02/2000.
			statement = new DateTime(2000, 1, 31).AddDays(a / 10 % 10000);
			previous = statement.AddMonths(-1);
			Form main;
			Form form = Ledger(a, out main);
			// Fifty type 2 entries of $2.00 on the previous statement add $100.00, so that
			// statement closes at $1,100.00.
			for (int i = 1; i <= 50; i++)
				Add(form, previous, previous.AddDays(-40), "H" + i.ToString("00"), 2, "2.00", "");
			// $1,100.00 + $250.00 - $300.00 leaves the $1,050.00 due.
			Add(form, statement, statement.AddDays(-5), "A1", 1, "$250.00", "INV 7");
			Add(form, statement, statement.AddDays(-2), "A2", 3, "-300", "CHK 101");
			main.Close();
			form = Ledger(b, out main);
			Add(form, statement, statement.AddDays(-1), "B1", 5, "12.34", "");
			Add(form, statement, statement, "B2", 4, "-2.34", "");
			main.Close();
		}

		/// <summary>
		/// Opens the ledger window from a new main window, selects the customer and runs the load
		/// handler directly; the caller closes main.
		/// </summary>
		static Form Ledger(int customer, out Form main)
		{
			Form form = Harness.Open("mnuLedger", out main);
			Harness.Get<ComboBox>(form, "cboCustomerNumber").SelectedValue = customer;
			Harness.Call(form, "btnGetCustomer_Click");
			return form;
		}

		static void Date(Form form, string picker, DateTime date)
		{
			DateTimePicker p = Harness.Get<DateTimePicker>(form, picker);
			p.Value = date;
			// Checking the picker marks the date as chosen; the last test leaves it unset and
			// expects a prompt instead.
			p.Checked = true;
		}

		static void Add(Form form, DateTime stmt, DateTime date, string invoice, int type, string amount, string reference)
		{
			Date(form, "dtpStatementDate", stmt);
			Date(form, "dtpDate", date);
			Harness.Get<Control>(form, "txtInvoiceNumber").Text = invoice;
			Harness.Get<ComboBox>(form, "cboType").SelectedValue = type;
			Harness.Get<Control>(form, "txtAmount").Text = amount;
			Harness.Get<Control>(form, "txtReference").Text = reference;
			// Adding must show no message, so every entry is stored.
			Assert.Empty(Harness.Call(form, "btnAdd_Click"));
		}

		static string[] Printed()
		{
			// The folder may not exist before the first print, which counts as no files.
			return Directory.Exists(Pdf) ? Directory.GetFiles(Pdf, "*.pdf") : new string[0];
		}

		/// <summary>Clicks the menu item (no message may show) and waits, up to 30 s, for a new PDF
		/// in ~/PDF to be complete; returns its path.</summary>
		static string Print(Form form, string menuItem)
		{
			string[] before = Printed();
			Assert.Empty(Harness.Click(form, menuItem));
			string file = null;
			// Polls 300 times at 100 ms, looking only at files absent from the snapshot and taking
			// one once it ends in %%EOF, that is, once it has been fully written.
			for (int i = 0; i < 300 && file == null; i++)
			{
				Thread.Sleep(100);
				file = Printed().Except(before).FirstOrDefault(f => File.ReadAllText(f).TrimEnd().EndsWith("%%EOF"));
			}
			Assert.True(file != null, menuItem + " printed no PDF");
			return file;
		}

		static string Run(string tool, string args)
		{
			ProcessStartInfo start = new ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true };
			using (Process p = Process.Start(start))
			{
				MemoryStream output = new MemoryStream();
				p.StandardOutput.BaseStream.CopyTo(output);
				p.WaitForExit();
				// Code page 28591 is ISO-8859-1, which maps each byte to one char, so the binary
				// image from pdftoppm keeps its byte values.
				return System.Text.Encoding.GetEncoding(28591).GetString(output.ToArray());
			}
		}

		static string Text(string pdf)
		{
			// -layout keeps the columns on one line each, which Row relies on; "-" writes the text
			// to standard output.
			return Run("pdftotext", "-layout \"" + pdf + "\" -");
		}

		static int Pages(string pdf)
		{
			return int.Parse(Regex.Match(Run("pdfinfo", "\"" + pdf + "\""), @"Pages:\s+(\d+)").Groups[1].Value);
		}

		/// <summary>How far down the page (0 to 1) the lowest dark pixel of page 1 lies.</summary>
		static double InkDepth(string pdf)
		{
			// Renders only the first page to a grey PGM at 20 dpi on standard output.
			string pgm = Run("pdftoppm", "-gray -r 20 -singlefile \"" + pdf + "\"");
			// The limit of 4 parts yields magic, "width height", maxval and the raw pixels, which
			// may themselves contain newlines.
			string[] head = pgm.Split(new[] {'\n'}, 4);
			int width = int.Parse(head[1].Split(' ')[0]), height = int.Parse(head[1].Split(' ')[1]);
			// Index of the last pixel darker than 160, or -1 if there is none, which yields depth
			// 0; for example, index 3400 at width 170 is row 20, and with height 220 that gives
			// about 0.09.
			int last = head[3].Select((c, i) => c < 160 ? i : -1).Max();
			return (double)(last / width) / height;
		}

		/// <summary>A regular expression for a line starting with these cells, in order.</summary>
		static string Row(params object[] cells)
		{
			// Cells are escaped and joined by one or more spaces, and dates are written as
			// MM/dd/yyyy; (?m) lets ^ match at the start of any line of the text.
			return "(?m)^ *" + string.Join(" +", cells.Select(c => Regex.Escape(c is DateTime ? ((DateTime)c).ToString("MM/dd/yyyy") : c.ToString())));
		}

		// History prints every page; History (Last Page) one page, the image of the short last one.
		static void History(Form form)
		{
			string pdf = Print(form, "mnuHistory");
			// Alder's 52 entries fill two pages.
			Assert.Equal(2, Pages(pdf));
			string text = Text(pdf);
			Assert.Matches(Row("Name:", "Alder Homes"), text);
			Assert.Matches(Row("H01", previous, previous.AddDays(-40), "Non-Taxable", "$2.00", "$1,002.00"), text);
			Assert.Matches(Row("A2", statement, statement.AddDays(-2), "Payment", "CHK 101", "($300.00)", "$1,050.00"), text);

			pdf = Print(form, "mnuHistoryLastPage");
			Assert.Equal(1, Pages(pdf));
			// No extractable text means the last page was printed as an image; its ink must end in
			// the top quarter of the page.
			Assert.Equal("", Text(pdf).Trim());
			Assert.InRange(InkDepth(pdf), 0.05, 0.25);
		}

		[Fact]
		public void BalanceDueListsEveryCustomerWithStartingBalancePlusEntries()
		{
			Setup();
			Form main = new LumberAid.Core.cMainForm();
			main.Show();
			string text = Text(Print(main, "mnuBalanceDue"));
			main.Close();
			// Each customer's total is their starting balance plus all of their entries.
			Assert.Matches(Row(a, "Alder Homes", "$1,050.00"), text);
			Assert.Matches(Row(b, "Bob Birch", "$10.00"), text);
		}

		[Fact]
		public void CustomerWindowPrintsTheCustomerAndItsHistory()
		{
			Setup();
			Form main;
			Form form = Harness.Open("mnuCustomer", out main);
			Harness.Get<ComboBox>(form, "cboCustomerNumber").SelectedValue = a;
			Harness.Call(form, "btnGetCustomer_Click");
			string text = Text(Print(form, "mnuCustomerInformation"));
			Assert.Matches(Row("Customer Number:", a), text);
			Assert.Matches(Row("Company:", "Alder Homes"), text);
			Assert.Matches(Row("Last Name:", "Alder"), text);
			Assert.Matches(Row("Starting Balance:", "$1,000.00"), text);
			History(form);
			main.Close();
		}

		[Fact]
		public void LedgerWindowPrintsStatementHistoryAndMonthlyReports()
		{
			Setup();
			Form main;
			Form form = Ledger(a, out main);
			Date(form, "dtpStatementDate", statement);
			string text = Text(Print(form, "mnuStatement"));
			Assert.Matches(Row("Statement Date:", statement), text);
			// $1,000.00 plus the fifty $2.00 entries on the previous statement.
			Assert.Matches(Row("Previous Balance:", "$1,100.00"), text);
			Assert.Matches(Row("A1", statement.AddDays(-5), "Taxable", "INV 7", "$250.00", "$1,350.00"), text);
			Assert.Matches(Row("A2", statement.AddDays(-2), "Payment", "CHK 101", "($300.00)", "$1,050.00"), text);
			// The statement lists only entries on its own statement date.
			Assert.DoesNotMatch(Row("H01"), text);
			Assert.Matches(Row("$250.00", "$0.00", "$100.00", "$700.00", "$1,050.00"), text);

			History(form);

			text = Text(Print(form, "mnuMonthlyTotal"));
			// Month totals: Alder $250.00 - $300.00 = ($50.00), Bob $12.34 - $2.34 = $10.00.
			Assert.Matches(Row(a, "Alder Homes", "$250.00", "$0.00", "($300.00)", "$0.00", "$0.00", "($50.00)"), text);
			Assert.Matches(Row(b, "Bob Birch", "$0.00", "$0.00", "$0.00", "($2.34)", "$12.34", "$10.00"), text);

			text = Text(Print(form, "mnuMonthlyDetail"));
			Assert.Matches(Row(a, "Alder Homes", "A1", statement.AddDays(-5), "Taxable", "INV 7", "$250.00"), text);
			Assert.Matches(Row(a, "Alder Homes", "A2", statement.AddDays(-2), "Payment", "CHK 101", "($300.00)"), text);
			Assert.Matches(Row(b, "Bob Birch", "B1", statement.AddDays(-1), "Interest", "$12.34"), text);
			Assert.Matches(Row(b, "Bob Birch", "B2", statement, "Discount", "($2.34)"), text);
			// Entries from the previous statement are left out of the detail report.
			Assert.DoesNotMatch("H01", text);
			main.Close();
		}

		[Fact]
		public void StatementDateReportsWithoutADateAskForItAndPrintNothing()
		{
			Setup();
			Form main;
			Form form = Ledger(b, out main);
			// Snapshot taken before the prompts, so any PDF they queued would show up below.
			string[] before = Printed();
			Assert.Equal(new[] {"Please select a statment date before printing."}, Harness.Click(form, "mnuStatement"));
			Assert.Equal(new[] {"Please select a statement date before printing."}, Harness.Click(form, "mnuMonthlyTotal"));
			Assert.Equal(new[] {"Please select a statement date before printing."}, Harness.Click(form, "mnuMonthlyDetail"));
			// With the date the statement prints, and it is the only PDF since: none was queued before it.
			Date(form, "dtpStatementDate", statement);
			string pdf = Print(form, "mnuStatement");
			Assert.Equal(new[] {pdf}, Printed().Except(before));
			Assert.Matches(Row("Name:", "Bob Birch"), Text(pdf));
			main.Close();
		}
	}
}
