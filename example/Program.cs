// Does the host's part for SDKViewWrapper: a form standing for the host's view frame creates the
// wrapper, installs and activates the view, and hands the buttons' calls on to it.
using System;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Taf.Base;
using DRAVEVIO.Robotics.Tps.SDK.Base;
using DRAVEVIO.Robotics.Tps.Taf;

namespace DRAVEVIO.Robotics.Tps.SDK.Example
{
	/// <summary>
	/// A custom view that shows what it was handed.
	/// </summary>
	[GtpuAsmId("5A1E7C3B-EXAMPLE-VIEW")]
	public class ExampleView : Control, ITpsViewSetup, ITpsViewActivation, ITpsViewContext
	{
		/// <summary>
		/// The label fills the view and shows the three values ShowState writes.
		/// </summary>
		private Label _label = new Label();
		/// <summary>
		/// _initData and _context stay null until Install and NewContext set them; _active starts
		/// false.
		/// </summary>
		private object _initData;
		private object _context;
		private bool _active;

		public ExampleView()
		{
			Dock = DockStyle.Fill;
			_label.Dock = DockStyle.Fill;
			Controls.Add(_label);
			// Called here so the label already shows the empty state before Install runs.
			ShowState();
		}

		/// <summary>
		/// The sender (the site) is not kept; the data is shown, and true tells the caller the
		/// install succeeded.
		/// </summary>
		public bool Install(object sender, object data)
		{
			_initData = data;
			ShowState();
			return true;
		}

		/// <summary>
		/// Nothing to release here, since the label is a child control.
		/// </summary>
		public void Uninstall()
		{
		}

		public void Activate()
		{
			_active = true;
			ShowState();
		}

		public void Deactivate()
		{
			_active = false;
			ShowState();
		}

		public void NewContext(object context)
		{
			_context = context;
			ShowState();
		}

		private void ShowState()
		{
			// String.Format writes null as an empty text. Before Install this gives "Init data: ",
			// "Context: " and "Active: False" on three lines.
			_label.Text = String.Format("Init data: {0}\nContext: {1}\nActive: {2}", _initData, _context, _active);
		}
	}

	/// <summary>
	/// Adds nothing; the base gets the assembly file and type name of the view to create.
	/// </summary>
	public class ExampleViewWrapper : SDKViewWrapper
	{
		public ExampleViewWrapper(string assemblyFile, string typeName) : base(assemblyFile, typeName)
		{
		}
	}

	public class HostForm : Form
	{
		private ExampleViewWrapper _wrapper;
		private object _initData;

		public HostForm(string assemblyFile, string typeName, object initData)
		{
			Text = "View frame";
			ClientSize = new System.Drawing.Size(640, 430);
			_initData = initData;
			// The wrapper gets its assembly file and type name here, but the view is not installed
			// until OnLoad.
			_wrapper = new ExampleViewWrapper(assemblyFile, typeName);
			_wrapper.Dock = DockStyle.Fill;

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 40;
			Button deactivate = new Button();
			deactivate.Text = "Deactivate";
			deactivate.Click += delegate { Console.WriteLine("Deactivate"); _wrapper.Deactivate(); };
			Button activate = new Button();
			activate.Text = "Activate";
			activate.Click += delegate { Console.WriteLine("Activate"); _wrapper.Activate(); };
			TextBox context = new TextBox();
			context.Width = 200;
			Button newContext = new Button();
			newContext.Text = "New context";
			newContext.Width = 100;
			// The text box is read at click time, so each click sends whatever it holds then as
			// the context.
			newContext.Click += delegate { Console.WriteLine("InitNewContext: " + context.Text); _wrapper.InitNewContext(context.Text); };
			buttons.Controls.AddRange(new Control[] { deactivate, activate, context, newContext });

			// WinForms docks in reverse z-order and Add places each control at the back. So the
			// buttons panel, added last, takes the bottom 40 pixels first, and the wrapper fills
			// what remains.
			Controls.Add(_wrapper);
			Controls.Add(buttons);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Reads ExampleView's id even when the command line names another type.
			GtpuAsmIdAttribute id = (GtpuAsmIdAttribute)Attribute.GetCustomAttribute(typeof(ExampleView), typeof(GtpuAsmIdAttribute));
			Console.WriteLine("UID: " + id.UID);
			// Activate runs next whatever Install returned; the result is only printed.
			Console.WriteLine("Install: " + _wrapper.Install(new TafSite(), _initData));
			Console.WriteLine("Activate");
			_wrapper.Activate();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The wrapper is deactivated, uninstalled and disposed before base.OnFormClosing
			// raises the FormClosing event.
			Console.WriteLine("Deactivate");
			_wrapper.Deactivate();
			Console.WriteLine("Uninstall");
			_wrapper.Uninstall();
			Console.WriteLine("Dispose");
			_wrapper.Dispose();
			base.OnFormClosing(e);
		}

		/// <summary>
		/// Arguments: [assembly-file type-name [init-data]]; with none, the example's own view.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Keeps only the file name. For example, "Views.dll My.View" on the command line
			// replaces both defaults.
			string assemblyFile = Path.GetFileName(typeof(ExampleView).Assembly.Location);
			string typeName = typeof(ExampleView).FullName;
			string initData = "default init data";
			// With exactly one argument, it is ignored and the example's own view is used.
			if (args.Length >= 2)
			{
				assemblyFile = args[0];
				typeName = args[1];
			}
			if (args.Length >= 3)
			{
				// A third argument replaces the default init data, which the view then shows after
				// Install.
				initData = args[2];
			}
			Application.Run(new HostForm(assemblyFile, typeName, initData));
		}
	}
}
