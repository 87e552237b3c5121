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
	}
}
