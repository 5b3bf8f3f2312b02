// Stand-in for the teach-pendant application framework (TAF), the host, which is not here: the
// interfaces and calls that src/ uses, and a site as the host hands to Install. Reflector
// subscriptions and the close button have nothing behind them here.
using System;
using System.IO;
using System.Reflection;

namespace DRAVEVIO.Robotics.WinCore.TPAppFwk.Base
{
	public interface ITacSetup
	{
		bool Install(object tafSite, object initData);
		void Uninstall();
	}

	public interface ITacActivation
	{
		void Activate();
		void Deactivate();
	}

	public interface ITacContext
	{
		void InitNewContext(object context);
	}
}

namespace DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime
{
	public interface IPendingEventHandlerObjects
	{
		void AddPendingObject(object obj);
		void RemovePendingObject(object obj);
	}

	public class TafReflectionMessage
	{
		public string Category;
		public string Message;
		public object Data;
	}

	public delegate void TafReflectorEventHandler(object sender, TafReflectionMessage message);

	public static class TafReflector
	{
		public static void SubscribeCategory(IPendingEventHandlerObjects subscriber, TafReflectorEventHandler handler, params string[] categories)
		{
		}

		public static void UnsubscribeCategory(IPendingEventHandlerObjects subscriber, TafReflectorEventHandler handler, params string[] categories)
		{
		}

		public static void ActivateTafCloseButton()
		{
		}

		public static void DecactivateTafCloseButton()
		{
		}
	}
}

namespace DRAVEVIO.Robotics.Taf.Base
{
	public interface ITafSite
	{
	}

	public interface ITafTPDialogSite
	{
		bool SystemDialogOpen { get; }
	}

	/// <summary>
	/// The site that the host hands to a view's Install.
	/// </summary>
	public class TafSite : ITafSite, ITafTPDialogSite
	{
		public bool SystemDialogOpen
		{
			get { return false; }
		}
	}

	public static class TafConsole
	{
		public static void WriteLine(string text)
		{
			Console.WriteLine(text);
		}
	}

	public static class TafAssembly
	{
		/// <summary>
		/// Loads the assembly file of that name from the application's folder; a full path stays as
		/// it is.
		/// </summary>
		public static Assembly Load(string assemblyFile)
		{
			return Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, assemblyFile));
		}
	}
}
