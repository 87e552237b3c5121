// Stand-in for the SimplyAmazing.Controls library, written from its callers in src/
// (cCustomerForm, cLedgerForm); only the members they use.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimplyAmazing.Controls
{
	/// <summary>
	/// ComboBox that completes typed text from its items (LimitToList) and, with ForceToList,
	/// drops text that matches no item when the focus leaves it.
	/// </summary>
	public class AutoCompleteComboBox : ComboBox
	{
		public bool ForceToList;
		public bool LimitToList;
		private bool shown;

		/// <summary>
		/// Mono raises VisibleChanged twice when a form is shown (from SetVisibleCore and again from
		/// the window's show message), and the forms add their change handlers on each one; only a
		/// real change is passed on, as Windows does.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			if (Visible == shown)
				return;
			shown = Visible;
			base.OnVisibleChanged(e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (!LimitToList || e.Handled || char.IsControl(e.KeyChar))
				return;
			string typed = Text.Substring(0, SelectionStart) + e.KeyChar;
			int i = FindString(typed);
			if (i < 0)
				return;
			e.Handled = true;
			if (SelectedIndex != i)
				SelectedIndex = i;
			Text = GetItemText(Items[i]);
			SelectionStart = typed.Length;
			SelectionLength = Text.Length - typed.Length;
		}

		protected override void OnLeave(EventArgs e)
		{
			if (ForceToList)
			{
				int i = FindStringExact(Text);
				if (i < 0)
				{
					SelectedIndex = -1;
					Text = "";
				}
				else if (SelectedIndex != i)
					SelectedIndex = i;
			}
			base.OnLeave(e);
		}
	}

	/// <summary>
	/// DateTimePicker whose bindable DBValue is DBNull while unchecked and the date when checked.
	/// </summary>
	public class DBDateTimePicker : DateTimePicker
	{
		public event EventHandler DBValueChanged;

		[Bindable(true)]
		public object DBValue
		{
			get { return Checked ? (object)Value : DBNull.Value; }
			set
			{
				if (value is DateTime)
				{
					Value = (DateTime)value;
					Checked = true;
				}
				else
					Checked = false;
			}
		}

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			if (DBValueChanged != null)
				DBValueChanged(this, e);
		}
	}
}
