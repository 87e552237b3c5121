/*
 * Tests the ledger window. Entries are added, updated and deleted through its handlers, and the
 * tests check the grid's running balances, the balance labels and the validation messages.
 * OpenLedger loads a customer by number before any entry. Enter fills the entry fields and presses
 * Add, returning the joined message-box texts, so an empty string means the entry went through.
 * Balances start from the starting balance given to AddCustomer, and reopening the window checks
 * what was stored.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Xunit;

namespace LumberAid.Tests
{
	public class LedgerTests
	{
		static Form OpenLedger(int number, out Form main)
		{
			Form form = Harness.Open("mnuLedger", out main);
			Harness.Get<ComboBox>(form, "cboCustomerNumber").SelectedValue = number;
			Harness.Call(form, "btnGetCustomer_Click");
			return form;
		}

		/// <summary>Fills the entry fields and presses Add (or Update, once a row is selected).</summary>
		public static string Enter(Form form, string invoice, int type, string amount, DateTime date)
		{
			DateTimePicker statement = Harness.Get<DateTimePicker>(form, "dtpStatementDate");
			// Sets a statement date and checks both pickers so neither reads as empty.
			statement.Value = new DateTime(2026, 11, 30);
			statement.Checked = true;
			DateTimePicker entered = Harness.Get<DateTimePicker>(form, "dtpDate");
			entered.Value = date;
			entered.Checked = true;
			// When the box is disabled, as while a selected row is being edited, its text is left
			// as it is.
			if (Harness.Get<Control>(form, "txtInvoiceNumber").Enabled)
				Harness.Get<Control>(form, "txtInvoiceNumber").Text = invoice;
			Harness.Get<ComboBox>(form, "cboType").SelectedValue = type;
			Harness.Get<Control>(form, "txtAmount").Text = amount;
			Harness.Get<Control>(form, "txtReference").Text = "PO " + invoice;
			// btnAdd_Click serves both Add and Update; joining the texts gives "" when no box
			// appears.
			return String.Join("", Harness.Call(form, "btnAdd_Click").ToArray());
		}

		[Fact]
		public void LedgerShowsRunningBalancesFromTheStartingBalance()
		{
			int number = Harness.AddCustomer("Gus", "Hill", "", "100");
			Form main;
			Form form = OpenLedger(number, out main);
			// Type 1 lands in Taxable and type 3 in Payment; the balance runs 100 + 50 = 150, then
			// 150 − 30 = 120.
			Assert.Equal("", Enter(form, "A1", 1, "50.00", new DateTime(2026, 11, 2)));
			Assert.Equal("", Enter(form, "A2", 3, "-30.00", new DateTime(2026, 11, 9)));
			main.Close();

			form = OpenLedger(number, out main);
			C1FlexGrid grid = Harness.Get<C1FlexGrid>(form, "fgLedger");
			// Three rows: the header row plus the two entries.
			Assert.Equal(3, grid.Rows.Count);
			Assert.Equal(50m, grid[1, "Taxable"]);
			Assert.Equal(150m, grid[1, "Balance"]);
			Assert.Equal(-30m, grid[2, "Payment"]);
			Assert.Equal(120m, grid[2, "Balance"]);
			Assert.Equal("PO A2", grid[2, "Reference"]);
			Assert.Equal("Balance Due: $120.00", Harness.Get<Label>(form, "lblBalanceDue").Text);
			Assert.Equal("Previous Balance: $120.00", Harness.Get<Label>(form, "lblPrevious").Text);
			main.Close();
		}

		[Fact]
		public void AddListsWhatIsMissingAndRefusesADuplicateInvoice()
		{
			int number = Harness.AddCustomer("Ida", "Jones", "", "0");
			Form main;
			Form form = OpenLedger(number, out main);
			// Add on empty fields lists each missing field in one box.
			string shown = Harness.Call(form, "btnAdd_Click")[0];
			Assert.Contains("Invoice date is required.\nInvoice number is required.\nInvoice type is required.\nInvoice amount is required.", shown);
			Assert.Contains("Statement date is required.", shown);
			Assert.Equal("", Enter(form, "B1", 2, "$12.00", new DateTime(2026, 11, 3)));
			// Re-entering invoice B1 is refused; an amount with $ was accepted above, but words
			// are not.
			Assert.Equal("Invoice cannot be added because it already exists.", Enter(form, "B1", 2, "$12.00", new DateTime(2026, 11, 3)));
			Assert.Contains("Invoice amount is not valid.", Enter(form, "B2", 2, "twelve", new DateTime(2026, 11, 3)));
			// Only B1 was added: the header row and one entry.
			Assert.Equal(2, Harness.Get<C1FlexGrid>(form, "fgLedger").Rows.Count);
			main.Close();
		}

		[Fact]
		public void UpdateAndDeleteRecomputeTheBalancesBelow()
		{
			int number = Harness.AddCustomer("Kim", "Lee", "", "10");
			Form main;
			Form form = OpenLedger(number, out main);
			Enter(form, "C1", 1, "5", new DateTime(2026, 11, 1));
			Enter(form, "C2", 1, "20", new DateTime(2026, 11, 2));
			Enter(form, "C3", 4, "-3", new DateTime(2026, 11, 3));
			C1FlexGrid grid = Harness.Get<C1FlexGrid>(form, "fgLedger");

			// Selecting a row fills the entry fields from it, with the amount shown as currency.
			grid.Select(1, 5);
			Assert.Equal("C1", Harness.Get<Control>(form, "txtInvoiceNumber").Text);
			Assert.Equal(1, Harness.Get<ComboBox>(form, "cboType").SelectedValue);
			Assert.Equal("$5.00", Harness.Get<Control>(form, "txtAmount").Text);
			// Changing C1 to type 2 moves 7 to NonTaxable and clears Taxable, and every balance
			// below is recomputed: 10 + 7 = 17, 17 + 20 = 37, 37 − 3 = 34.
			Assert.Equal("", Enter(form, "C1", 2, "7", new DateTime(2026, 11, 1)));
			Assert.Null(grid[1, "Taxable"]);
			Assert.Equal(7m, grid[1, "NonTaxable"]);
			Assert.Equal(new object[] {17m, 37m, 34m}, new[] {grid[1, "Balance"], grid[2, "Balance"], grid[3, "Balance"]});

			grid.Select(2, 5);
			// Deleting C2 (20) leaves C3 in row 2 with 17 − 3 = 14, which is also the balance due.
			Assert.StartsWith("Are you sure", Harness.Call(form, "btnDelete_Click", "Yes")[0]);
			Assert.Equal(3, grid.Rows.Count);
			Assert.Equal(14m, grid[2, "Balance"]);
			Assert.Equal("Balance Due: $14.00", Harness.Get<Label>(form, "lblBalanceDue").Text);
			main.Close();

			form = OpenLedger(number, out main);
			grid = Harness.Get<C1FlexGrid>(form, "fgLedger");
			// Reopened from the database, the entries are C1 then C3.
			Assert.Equal(new object[] {"C1", "C3"}, new[] {grid[1, "InvoiceId"], grid[2, "InvoiceId"]});
			Harness.Click(form, "mnuClose");
			Assert.True(form.IsDisposed);
			main.Close();
		}

		[Fact]
		public void OkWithoutACustomerGivesItsMessage()
		{
			Form main;
			Form form = Harness.Open("mnuLedger", out main);
			// Ok with no customer chosen shows this one message.
			Assert.Equal(new[] {"Please select a Customer Number or Customer Name."}, Harness.Call(form, "btnGetCustomer_Click"));
			main.Close();
		}
	}
}
