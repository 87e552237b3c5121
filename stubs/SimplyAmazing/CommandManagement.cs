// Stand-in for the SimplyAmazing.CommandManagement library, written from its callers in src/
// (cMainForm, cCustomerForm, cLedgerForm); only the members they use.
// A command runs its execute handler when one of its menu items is clicked or one of its
// toolbar buttons is clicked (through the button's ToolBar.ButtonClick). The forms enable and
// disable their menu items themselves, so nothing here touches the instances' Enabled.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SimplyAmazing.CommandManagement
{
	public class CommandManager
	{
		public readonly CommandCollection Commands = new CommandCollection();
	}

	public class CommandCollection
	{
		private Dictionary<string, Command> commands = new Dictionary<string, Command>();

		public void Add(Command command)
		{
			commands.Add(command.Name, command);
		}

		public Command this[string name]
		{
			get { return commands[name]; }
		}
	}

	public class Command
	{
		public delegate void ExecuteHandler(Command cmd);
		public delegate void UpdateHandler(Command cmd);

		public readonly string Name;
		public bool Enabled = true;
		public readonly CommandInstanceCollection CommandInstances;
		private ExecuteHandler execute;

		public Command(string name, ExecuteHandler execute, UpdateHandler update)
		{
			Name = name;
			this.execute = execute;
			CommandInstances = new CommandInstanceCollection(this);
		}

		internal void Execute()
		{
			if (execute != null)
				execute(this);
		}
	}

	public class CommandInstanceCollection
	{
		private static List<MenuItem> boundItems = new List<MenuItem>();
		private Command command;

		internal CommandInstanceCollection(Command command)
		{
			this.command = command;
		}

		/// <summary>
		/// Binds MenuItems and ToolBarButtons (already placed on their ToolBar) to the command.
		/// </summary>
		public void Add(params object[] instances)
		{
			foreach (object instance in instances)
			{
				MenuItem item = instance as MenuItem;
				ToolBarButton button = instance as ToolBarButton;
				if (item != null)
				{
					item.Click += delegate { command.Execute(); };
					MenuItem parent = item.Parent as MenuItem;
					if (parent != null && !boundItems.Exists(delegate(MenuItem other) { return other.Parent == parent; }))
						parent.Popup += new EventHandler(OnPopup);
					boundItems.Add(item);
				}
				else if (button != null)
				{
					button.Parent.ButtonClick += delegate(object sender, ToolBarButtonClickEventArgs e)
					{
						if (e.Button == button)
							command.Execute();
					};
				}
			}
		}

		/// <summary>
		/// Mono merges an MDI child's menu into its parent's as copies that keep the Enabled they had
		/// when merged, where .NET's copies share it. A copy carries the Popup handlers of the item it
		/// was made from, so when a merged menu opens, its items take the Enabled of the menu items
		/// of the main window and of its active child.
		/// </summary>
		private static void OnPopup(object sender, EventArgs e)
		{
			foreach (MenuItem copy in ((MenuItem)sender).MenuItems)
			{
				foreach (MenuItem item in boundItems)
				{
					Form owner = item.GetMainMenu() == null ? null : item.GetMainMenu().GetForm();
					if (item.Text == copy.Text && owner != null && !owner.IsDisposed
						&& (owner.MdiParent == null || owner.MdiParent.ActiveMdiChild == owner))
						copy.Enabled = item.Enabled;
				}
			}
		}
	}
}
