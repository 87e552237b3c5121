using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LumberAid.Tests
{
	/// <summary>
	/// Drives the forms as a user would: calls their own handlers and answers the message boxes
	/// and file dialogs they open, from a timer, in the order given.
	/// </summary>
	public static class Harness
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		static Harness()
		{
			// The forms open .\Reports\… and StartupPath\update\ relative to the program's folder.
			Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
		}

		public static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, Any).GetValue(target);
		}

		static int nextNumber = (int)(DateTime.Now.Ticks / 10000000 % 1000000) * 10;

		/// <summary>A customer number no earlier run has used.</summary>
		public static int NewNumber()
		{
			return ++nextNumber;
		}

		/// <summary>Types into a field and leaves it, so its data binding takes the text.</summary>
		public static void Type(object form, string field, string text)
		{
			Control c = Get<Control>(form, field);
			c.Text = text;
			foreach (Binding b in c.DataBindings)
				b.WriteValue();
		}

		/// <summary>Opens the main window and, through its menu, one of its child windows.</summary>
		public static Form Open(string menuItem, out Form main)
		{
			main = new LumberAid.Core.cMainForm();
			main.Show();
			Click(main, menuItem);
			return main.MdiChildren[0];
		}

		/// <summary>Adds a customer through the Customer Information window, as a user does; with a
		/// number that is already taken, that customer is saved with these values instead.</summary>
		public static int AddCustomer(string first, string last, string company, string balance, int number = 0)
		{
			Form main;
			Form form = Open("mnuCustomer", out main);
			if (number == 0)
				number = NewNumber();
			Get<Control>(form, "cboCustomerNumber").Text = number.ToString();
			Call(form, "btnGetCustomer_Click", "Yes");
			Type(form, "txtFirstName", first);
			Type(form, "txtLastName", last);
			Type(form, "txtCompanyName", company);
			Type(form, "txtStartingBalance", balance);
			Call(form, "btnSave_Click");
			main.Close();
			return number;
		}

		/// <summary>Picks the customer in the Customer window's number lookup and presses Ok.</summary>
		public static void LoadCustomer(Form form, int number)
		{
			ComboBox lookup = Get<ComboBox>(form, "cboCustomerNumber");
			lookup.SelectedValue = number;
			Xunit.Assert.Equal(number, lookup.SelectedValue);
			Xunit.Assert.Empty(Call(form, "btnGetCustomer_Click"));
		}

		/// <summary>Runs a private handler; each answer closes the next dialog it opens: "Yes",
		/// "No", "OK" for a message box, a path for a file dialog, "Cancel" for either. The texts of
		/// the message boxes are returned.</summary>
		public static List<string> Call(object target, string method, params string[] answers)
		{
			MethodInfo m = target.GetType().GetMethod(method, Any);
			object[] args = m.GetParameters().Length == 1 ? new object[] {null} : new object[] {target, EventArgs.Empty};
			return Run(delegate { m.Invoke(target, args); }, answers);
		}

		/// <summary>Clicks a menu item of the form, as the user does.</summary>
		public static List<string> Click(object form, string menuItem, params string[] answers)
		{
			MenuItem item = Get<MenuItem>(form, menuItem);
			return Run(delegate { item.PerformClick(); }, answers);
		}

		/// <summary>Clicks a toolbar button: its ToolBar raises ButtonClick.</summary>
		public static List<string> Press(object form, string button, params string[] answers)
		{
			ToolBarButton b = Get<ToolBarButton>(form, button);
			MethodInfo m = typeof(ToolBar).GetMethod("OnButtonClick", Any);
			return Run(delegate { m.Invoke(b.Parent, new object[] {new ToolBarButtonClickEventArgs(b)}); }, answers);
		}

		/// <summary>Runs the action; the open modal windows are answered in turn. A message box's
		/// text, or another window's title, is returned for each.</summary>
		public static List<string> Run(Action action, params string[] answers)
		{
			List<string> shown = new List<string>();
			Queue<string> queue = new Queue<string>(answers);
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate { Answer(queue, shown); };
			timer.Start();
			try
			{
				action();
				Application.DoEvents();
			}
			finally
			{
				timer.Stop();
			}
			return shown;
		}

		static void Answer(Queue<string> queue, List<string> shown)
		{
			foreach (Form form in Application.OpenForms)
			{
				if (!form.Visible || !form.Modal)
					continue;
				string answer = queue.Count > 0 ? queue.Dequeue() : "OK";
				FieldInfo text = form.GetType().GetField("msgbox_text", Any);
				if (text != null)
				{
					shown.Add((string)text.GetValue(form));
					form.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), answer);
				}
				else if (answer == "Cancel")
					form.DialogResult = DialogResult.Cancel;
				else if (form.GetType().Name.EndsWith("DialogForm"))
				{
					// The dialog's own question (create, overwrite, file missing) opens above it.
					Form top = Application.OpenForms[Application.OpenForms.Count - 1];
					if (top == form)
						Pick(form, answer);
					else
					{
						shown.Add(Get<string>(top, "msgbox_text"));
						top.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), answer);
					}
				}
				else
				{
					shown.Add(form.Text);
					form.Close();
				}
				return;
			}
		}

		/// <summary>Types the path into the file dialog's name box and presses Open or Save, after
		/// this tick, so that the timer (not re-entered while busy) can answer the dialog's questions.</summary>
		static void Pick(Control dialog, string path)
		{
			foreach (Control c in All(dialog))
				if (c is ComboBox && c.Name == "" && c.Parent == dialog && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
					c.Text = path;
			foreach (Control c in All(dialog))
				if (c is Button && (c.Text.Replace("&", "") == "Open" || c.Text.Replace("&", "") == "Save"))
					dialog.BeginInvoke((MethodInvoker)((Button)c).PerformClick);
		}

		static IEnumerable<Control> All(Control parent)
		{
			foreach (Control c in parent.Controls)
			{
				yield return c;
				foreach (Control d in All(c))
					yield return d;
			}
		}
	}
}
