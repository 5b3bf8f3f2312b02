// Stand-in for the controller library (DRAVEVIO.Robotics.Dcl), which is not here: a small working
// replacement of the members that src/ calls. Exceptions and traces go to the console.
using System;

namespace DRAVEVIO.Robotics.Dcl
{
	public static class ExceptionHelp
	{
		public static void GenerateException(object sender, string method, Exception e)
		{
			Console.Error.WriteLine("[{0}.{1}] {2}", sender == null ? "null" : sender.GetType().FullName, method, e);
		}

		public static void HandleException(object sender, string method, Exception e)
		{
			GenerateException(sender, method, e);
		}
	}

	public static class NetTrace
	{
		public static void Write(string format, params object[] args)
		{
			Console.Write(format, args);
		}

		public static void DebugWrite(string format, params object[] args)
		{
			Write(format, args);
		}
	}

	public static class DclBase
	{
		public static string ControllerUrl = string.Empty;
		public static int ClientID;
	}
}
