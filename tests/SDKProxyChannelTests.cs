/*
 * Builds a proxy channel and a stub channel that acknowledges each message, then checks what
 * happens when a second SendMessage starts while the first is still waiting for its
 * acknowledgement. The test expects each call to return the value from its own acknowledgement,
 * not from the other's.
 */
using System;
using DRAVEVIO.Robotics.Tps.ProxyStub;
using Xunit;

namespace DRAVEVIO.Robotics.Tps.SDK.Base.Tests
{
	// Stub side of the channel: acknowledges each message with the message ID plus one, then runs
	// OnMessage once.
	public class AckingStub : ChannelWrapper
	{
		/// <summary>
		/// Handle of the proxy channel that acknowledgements are posted to; the test sets it after
		/// creating both channels.
		/// </summary>
		public IntPtr Proxy;
		public Action OnMessage;

		/// <summary>
		/// Every message except an acknowledgement is answered with ChannelAck, carrying the
		/// message ID as wParam and ID + 1 as lParam. Acknowledgements are ignored so they are
		/// never answered.
		/// </summary>
		protected override IntPtr WndProc(Int32 msg, IntPtr wParam, IntPtr lParam)
		{
			if( msg != (int)TpuProxyMessage.ChannelAck )
			{
				// PostMessage runs the proxy's WndProc at once in this thread, so the
				// acknowledgement arrives before OnMessage starts the nested send.
				PostMessage( Proxy, (int)TpuProxyMessage.ChannelAck, (IntPtr)msg, (IntPtr)( msg + 1 ) );
				// OnMessage is cleared before it runs. The nested send comes back into this
				// WndProc, and without this it would start yet another send.
				Action onMessage = OnMessage;
				OnMessage = null;
				if( onMessage != null )
				{
					onMessage();
				}
			}
			return IntPtr.Zero;
		}
	}

	public class SDKProxyChannelTests
	{
		[Fact]
		public void ASendMadeWhileAnotherWaitsLeavesEachCallItsOwnResult()
		{
			SDKProxyChannel channel = new SDKProxyChannel();
			AckingStub stub = new AckingStub();
			stub.Proxy = channel.Hwnd;
			// ChannelStart passes the stub's handle as wParam, which gives the proxy the channel
			// it sends to.
			ChannelWrapper.PostMessage( channel.Hwnd, (int)TpuProxyMessage.ChannelStart, stub.Hwnd, IntPtr.Zero );

			IntPtr inner = IntPtr.Zero;
			stub.OnMessage = () => inner = channel.SendMessage( (int)PSMessages.TPS_WINDOW_ACTIVATION, IntPtr.Zero, IntPtr.Zero );
			// Trace: INSTALL is acknowledged with INSTALL + 1, then OnMessage sends ACTIVATION,
			// which gets ACTIVATION + 1 and returns first. Only then does the outer call return.
			IntPtr outer = channel.SendMessage( (int)PSMessages.TPS_WINDOW_INSTALL, IntPtr.Zero, IntPtr.Zero );

			Assert.Equal( (IntPtr)( (int)PSMessages.TPS_WINDOW_INSTALL + 1 ), outer );
			Assert.Equal( (IntPtr)( (int)PSMessages.TPS_WINDOW_ACTIVATION + 1 ), inner );
		}
	}
}
