// Stand-in for the device's window-message channel (DRAVEVIO.Robotics.Tps.ProxyStub), which is not
// here: each channel holds a handle of its own, and PostMessage hands a message to the WndProc of
// the channel that holds the handle, at once, in the calling thread.
using System;
using System.Collections;

namespace DRAVEVIO.Robotics.Tps.ProxyStub
{
	public enum TpuProxyMessage
	{
		ChannelStart = 0x8001,
		ChannelStop,
		ChannelShowModalDialog,
		ChannelAck,
		ChannelControllerStateChanged
	}

	public enum PSMessages
	{
		TPS_WINDOW_ENABLED = 0x0401,
		TPS_WINDOW_UNINSTALL,
		TPS_WINDOW_SET_PARENT,
		TPS_WINDOW_SET_SIZE,
		TPS_WINDOW_SET_POSITION,
		TPS_WINDOW_INSTALL,
		TPS_WINDOW_ACTIVATION,
		TPS_WINDOW_STATUSBAR_ACTIVE
	}

	public class ChannelWrapper
	{
		private static Hashtable _channels = new Hashtable();
		private static long _lastHandle = 0;
		private IntPtr _hwnd;

		public ChannelWrapper()
		{
			lock( _channels )
			{
				_hwnd = new IntPtr( ++_lastHandle );
				_channels.Add( _hwnd, this );
			}
		}

		public IntPtr Hwnd
		{
			get { return _hwnd; }
		}

		protected virtual IntPtr WndProc(Int32 msg, IntPtr wParam, IntPtr lParam)
		{
			return IntPtr.Zero;
		}

		public static void PostMessage(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam)
		{
			ChannelWrapper channel;
			lock( _channels )
			{
				channel = (ChannelWrapper)_channels[hwnd];
			}
			if( channel != null )
			{
				channel.WndProc( msg, wParam, lParam );
			}
		}

		public void Dispose()
		{
			lock( _channels )
			{
				_channels.Remove( _hwnd );
				_hwnd = IntPtr.Zero;
			}
		}
	}
}
