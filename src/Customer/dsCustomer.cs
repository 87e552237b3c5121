/*
 * Defines a typed DataSet with a single table, Customer, created once in the constructor and
 * exposed through the Customer property. The table's constructor adds its 27 columns in a fixed
 * order. Its GetRowType and NewRowFromBuilder overrides make each row it builds a CustomerRow,
 * which is why the row indexer and NewCustomerRow can cast their results.
 */
using System;
using System.Data;

namespace LumberAid.Customer
{
	/// <summary>
	/// Typed DataSet holding the one customer the Customer Information window edits. The Customer
	/// table has exactly the columns of daCustomer's table mapping.
	/// </summary>
	public class dsCustomer : DataSet
	{
		private CustomerDataTable tableCustomer;

		public dsCustomer()
		{
			tableCustomer = new CustomerDataTable();
			Tables.Add(tableCustomer);
		}

		public CustomerDataTable Customer
		{
			get { return tableCustomer; }
		}

		public class CustomerDataTable : DataTable
		{
			public CustomerDataTable() : base("Customer")
			{
				Columns.Add("customer_id", typeof(int));
				foreach (string name in new string[] {"company_name", "prefix", "first_name", "last_name", "middle_initial",
					"home_phone", "work_phone", "cell_phone", "beeper_phone", "partner_phone", "fax_phone",
					"street1", "street2", "city", "state", "zip_code"})
					Columns.Add(name, typeof(string));
				Columns.Add("cc_type", typeof(int));
				Columns.Add("cc_number", typeof(string));
				Columns.Add("cc_date", typeof(DateTime));
				foreach (string name in new string[] {"cc_street1", "cc_street2", "cc_city", "cc_state", "cc_zip_code"})
					Columns.Add(name, typeof(string));
				Columns.Add("starting_balance", typeof(decimal));
				Columns.Add("cc_value", typeof(string));
			}

			public CustomerRow this[int index]
			{
				get { return (CustomerRow)Rows[index]; }
			}

			public CustomerRow NewCustomerRow()
			{
				// NewRow only builds a detached row with the table's columns; the row joins the
				// table only once it is passed to Rows.Add.
				return (CustomerRow)NewRow();
			}

			protected override Type GetRowType()
			{
				return typeof(CustomerRow);
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new CustomerRow(builder);
			}
		}

		public class CustomerRow : DataRow
		{
			internal CustomerRow(DataRowBuilder builder) : base(builder)
			{
			}

			public int customer_id
			{
				// The cast throws InvalidCastException when the cell holds DBNull, which is what a
				// new row holds until customer_id is set.
				get { return (int)this["customer_id"]; }
				set { this["customer_id"] = value; }
			}
		}
	}
}
