using System;
using System.Data;

namespace LumberAid.Customer
{
	/// <summary>
	/// Typed DataSet of the lookup lists: customer names and numbers (Display, Value) and the
	/// credit card types (cc_type, cc_value).
	/// </summary>
	public class dsCustomerLookup : DataSet
	{
		public dsCustomerLookup()
		{
			foreach (string name in new string[] {"NameLookup", "NumberLookup"})
			{
				DataTable table = Tables.Add(name);
				table.Columns.Add("Display", typeof(string));
				table.Columns.Add("Value", typeof(int));
			}
			DataTable cards = Tables.Add("CCLookup");
			cards.Columns.Add("cc_type", typeof(int));
			cards.Columns.Add("cc_value", typeof(string));
		}

		public DataTable NameLookup
		{
			get { return Tables["NameLookup"]; }
		}

		public DataTable NumberLookup
		{
			get { return Tables["NumberLookup"]; }
		}

		public DataTable CCLookup
		{
			get { return Tables["CCLookup"]; }
		}
	}
}
