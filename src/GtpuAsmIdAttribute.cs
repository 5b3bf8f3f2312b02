using System;
using System.Runtime.CompilerServices;
using System.Security.Permissions;

#region Required Debugging permission
// This permission is needed for VS.NET only. If tracepoints do not work,
// consult Dcl\Doc\NetDebug.htm.
[assembly: SecurityPermission(SecurityAction.RequestMinimum, Flags=SecurityPermissionFlag.UnmanagedCode)]
#endregion
namespace DRAVEVIO.Robotics.Tps.SDK.Base
{
	/// <summary>
	/// Contains the UID string used to identify this assembly.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class GtpuAsmIdAttribute : Attribute
	{
		/// <summary>
		/// Defaults to empty so UID is never null when constructed without a value.
		/// </summary>
		string _uid = string.Empty;

		/// <summary>
		/// Initializes a new instance of the GtpuAsmIdAttribute class with the specified UID string.
		/// </summary>
		/// <param name="uid">A string that identifies this assembly UID.
		/// </param>
		public GtpuAsmIdAttribute(string uid)
		{
			_uid = uid;
		}
		/// <summary>
		/// Returns the UID exactly as passed to the constructor, including null.
		/// </summary>
		public string UID
		{
			get
			{
				return _uid;
			}
		}
	};
}
