/*
 * Checks the Customer Information window through its own handlers: finding customers by name or by
 * number, creating one when an unknown number is confirmed, editing and saving fields on both
 * tabs, validating input, and deleting. Results are verified by closing the window and opening a
 * new one, which loads its lookups and fields again from the database. A pass therefore shows the
 * data was stored and not only held in the form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace LumberAid.Tests
{
	public class CustomerTests
	{
		[Fact]
		public void AddedCustomerIsOfferedByBothLookupsAndLoadsByNameWithItsBalance()
		{
			int number = Harness.AddCustomer("Ann", "Baker", "", "$1,250.50");
			Form main;
			Form form = Harness.Open("mnuCustomer", out main);
			ComboBox byName = Harness.Get<ComboBox>(form, "cboCustomerName");
			// The number lookup must hold exactly one row for the new customer.
			Assert.Single(Harness.Get<DataSet>(form, "dsLookup").Tables["NumberLookup"].Select("Value = " + number));

			// Choosing by name and pressing Ok must also set the number lookup, keeping both
			// combos in step.
			byName.SelectedValue = number;
			Harness.Call(form, "btnGetCustomer_Click");
			Assert.Equal("Ann", Harness.Get<TextBox>(form, "txtFirstName").Text);
			// The balance entered as $1,250.50 comes back in the same currency format.
			Assert.Equal("$1,250.50", Harness.Get<TextBox>(form, "txtStartingBalance").Text);
			Assert.Equal(number, Harness.Get<ComboBox>(form, "cboCustomerNumber").SelectedValue);
			main.Close();
		}

		[Fact]
		public void LookupByNumberEditsAndSavesTheCustomer()
		{
			int number = Harness.AddCustomer("Carl", "Dunn", "Dunn Builders", "");
			Form main;
			Form form = Harness.Open("mnuCustomer", out main);
			Harness.LoadCustomer(form, number);
			Assert.Equal("Dunn Builders", Harness.Get<TextBox>(form, "txtCompanyName").Text);
			// A blank starting balance stays blank rather than showing zero.
			Assert.Equal("", Harness.Get<TextBox>(form, "txtStartingBalance").Text);

			Harness.Type(form, "txtCity", "Springfield");
			Harness.Type(form, "txtHome", "555-123-4567");
			// The card fields are on the second tab.
			Harness.Get<TabControl>(form, "tabCustomer").SelectedIndex = 1;
			Harness.Get<ComboBox>(form, "cboCCType").SelectedValue = 2;
			DateTimePicker expires = Harness.Get<DateTimePicker>(form, "dtpCCDate");
			expires.Value = new DateTime(2027, 5, 1);
			expires.Checked = true;
			// Their bindings are written explicitly, as Harness.Type does for text boxes, so the
			// values reach the bound row before saving.
			foreach (string field in new[] {"cboCCType", "dtpCCDate"})
				Harness.Get<Control>(form, field).DataBindings[0].WriteValue();
			Assert.Empty(Harness.Call(form, "btnSave_Click"));
			main.Close();

			form = Harness.Open("mnuCustomer", out main);
			Harness.LoadCustomer(form, number);
			Assert.Equal("Springfield", Harness.Get<TextBox>(form, "txtCity").Text);
			Assert.Equal("555-123-4567", Harness.Get<TextBox>(form, "txtHome").Text);
			Assert.Equal(2, Harness.Get<ComboBox>(form, "cboCCType").SelectedValue);
			// Only the date part is compared.
			Assert.Equal(new DateTime(2027, 5, 1), Harness.Get<DateTimePicker>(form, "dtpCCDate").Value.Date);
			main.Close();
		}

		[Fact]
		public void EveryBadPhoneIsNamedInOneMessageAndNothingIsSaved()
		{
			Form main;
			Form form = Harness.Open("mnuCustomer", out main);
			Harness.Get<Control>(form, "cboCustomerNumber").Text = Harness.NewNumber().ToString();
			// An unused number answered Yes starts a new, unsaved customer row.
			Harness.Call(form, "btnGetCustomer_Click", "Yes");
			Harness.Type(form, "txtHome", "5551234567");
			Harness.Type(form, "txtWork", "555-123-4567");
			Harness.Type(form, "txtFax", "555-1234");
			// The bare ten digits and the seven-digit fax fail, while the dashed ten-digit number
			// passes; both failures share the first message box.
			string shown = Harness.Call(form, "btnSave_Click")[0];
			Assert.Contains("Home Phone Number is invalid", shown);
			Assert.Contains("Fax Phone Number is invalid", shown);
			Assert.DoesNotContain("Work Phone", shown);
			// The row is still Added, so the failed save did not complete.
			Assert.Equal(DataRowState.Added, Harness.Get<DataSet>(form, "Customer").Tables["Customer"].Rows[0].RowState);
			main.Close();
		}

		[Fact]
		public void EmptyOrNonNumericNumberGivesItsMessageAndNoDeclinesTheNewCustomer()
		{
			Form main;
			Form form = Harness.Open("mnuCustomer", out main);
			Control number = Harness.Get<Control>(form, "cboCustomerNumber");
			// With no number, and then a non-numeric one, Ok shows a different message each time.
			Assert.StartsWith("Please enter in either a Customer Number", Harness.Call(form, "btnGetCustomer_Click")[0]);
			number.Text = "12x";
			Assert.StartsWith("Customer Number is invalid", Harness.Call(form, "btnGetCustomer_Click")[0]);
			number.Text = Harness.NewNumber().ToString();
			// Answering No to creating the unknown number leaves the detail tabs hidden.
			Assert.StartsWith("The customer number does not exist", Harness.Call(form, "btnGetCustomer_Click", "No")[0]);
			Assert.False(Harness.Get<Control>(form, "tabCustomer").Visible);
			main.Close();
		}

		[Fact]
		public void DeleteAfterYesRemovesTheCustomerFromTheLookupsAndCloseClosesTheWindow()
		{
			int number = Harness.AddCustomer("Eve", "Fox", "", "");
			Form main;
			Form form = Harness.Open("mnuCustomer", out main);
			Harness.LoadCustomer(form, number);
			Assert.Equal("Fox", Harness.Get<TextBox>(form, "txtLastName").Text);
			Assert.StartsWith("Are you sure", Harness.Call(form, "btnDelete_Click", "Yes")[0]);
			// The Close menu item must dispose the window.
			Harness.Click(form, "mnuClose");
			Assert.True(form.IsDisposed);

			form = Harness.Open("mnuCustomer", out main);
			// A new window's lookups list the number in neither table.
			Assert.Empty(Harness.Get<DataSet>(form, "dsLookup").Tables["NameLookup"].Select("Value = " + number));
			Assert.Empty(Harness.Get<DataSet>(form, "dsLookup").Tables["NumberLookup"].Select("Value = " + number));
			main.Close();
		}
	}
}
