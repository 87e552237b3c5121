using System;
using System.Data;

namespace LumberAid.Ledger
{
	/// <summary>
	/// Typed DataSet of the Ledger window: the ledger entry types (type_id, type_value).
	/// </summary>
	public class dsLedger : DataSet
	{
		public dsLedger()
		{
			DataTable types = Tables.Add("TypeLookup");
			types.Columns.Add("type_id", typeof(int));
			types.Columns.Add("type_value", typeof(string));
		}

		public DataTable TypeLookup
		{
			get { return Tables["TypeLookup"]; }
		}
	}
}
