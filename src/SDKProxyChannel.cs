/*
 * Message-window side of the link to the hosted SDK program. WndProc learns the stub's window
 * handle from ChannelStart, stores the state string from ChannelStop, forwards dialog requests to
 * the owning SDKAppDomainWrapper and acknowledges those three kinds. SendMessage posts to the stub
 * and pumps the message loop until a matching ChannelAck arrives or the timer fires. A nested call
 * saves and restores any pending record. Close tells the stub to stop and disposes the window.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using DRAVEVIO.Robotics.Tps.ProxyStub;

namespace DRAVEVIO.Robotics.Tps.SDK.Base
{
	internal sealed class SDKProxyChannel: ChannelWrapper
	{
    [DllImport("AdaptBase.dll", CharSet=CharSet.Unicode)]
    internal static extern void AllocString(String str, ref IntPtr result);
    [DllImport("AdaptBase.dll")]
    internal static extern int FreeString(IntPtr bstr);

    /// <summary>
    /// Tracks the one outstanding SendMessage: which message is awaited, whether its ack arrived,
    /// and its result.
    /// </summary>
    private struct AckData
    {
      public bool Received;
      public IntPtr Result;
      public int SourceMsg;

      public AckData(int sourceMsg)
			{
        SourceMsg = sourceMsg;
        Result = IntPtr.Zero;
        Received = false;
			}
    }
    private IntPtr _stubChannelHandle;
    private AckData _ackData;
    private System.Windows.Forms.Timer _ackTimeOut;
    internal string _state;
    internal SDKAppDomainWrapper _domain;
    public SDKProxyChannel()
    {
      try
      {
        _stubChannelHandle = IntPtr.Zero;
        _ackData = new AckData();
        // Starts as received so the first SendMessage does not wait for an earlier call.
        _ackData.Received = true;

        _ackTimeOut = new System.Windows.Forms.Timer();
        _ackTimeOut.Tick += new EventHandler(AckTimeOut);
        // A Windows Forms timer ticks through the message loop, so it can fire while SendMessage
        // spins in Application.DoEvents.
        _ackTimeOut.Interval = 4000;
        _state = string.Empty;
      }
			catch(Exception e)
			{
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "SDKProxyChannel", e);
			}
    }

    private void AckTimeOut(object sender, EventArgs e)
    {
      _ackTimeOut.Enabled = false;
      // A timed-out send returns -1, the same value as sending with no stub handle.
      _ackData.Result = (IntPtr)(-1);
      _ackData.Received = true;
    }

    protected override IntPtr WndProc(Int32 msg, IntPtr wParam, IntPtr lParam)
    {
      try
      {
        bool sendAck = false;
        #region TpuProxyMessage switch
        switch (msg)
        {
          case (int)TpuProxyMessage.ChannelStart:
            // Only the first ChannelStart sets the handle; later ones are still acked, to that
            // first handle.
            if (_stubChannelHandle == IntPtr.Zero)
            {
              _stubChannelHandle = wParam;
            }
						sendAck = true;
            break;
          case (int)TpuProxyMessage.ChannelStop:
            if (wParam != IntPtr.Zero)
            {
              // The text is copied into managed memory before the native buffer is freed.
              _state = Marshal.PtrToStringUni(wParam);
              FreeString(wParam);
            }
            else
            {
              _state = string.Empty;
            }
						sendAck = true;
            break;
          case (int)TpuProxyMessage.ChannelShowModalDialog:
            // wParam is the control's hash code; lParam 1 means show, and any other value means
            // hide.
            _domain.ShowMessageBox((int)wParam, ((int)lParam) == 1);
						sendAck = true;
            break;
          case (int)TpuProxyMessage.ChannelAck:
            // An ack whose wParam names a different message is ignored, so a late ack after a
            // timeout cannot complete a newer send.
            if (_ackData.SourceMsg == (int)wParam)
            {
              _ackTimeOut.Enabled = false;
              _ackData.Result = lParam;
              _ackData.Received = true;
            }
            break;
          case (int)TpuProxyMessage.ChannelControllerStateChanged:
            break;
          default:
            break;
        }
        #endregion TpuProxyMessage switch
        if (sendAck)
        {
          ChannelWrapper.PostMessage(_stubChannelHandle, (int)TpuProxyMessage.ChannelAck, (IntPtr)msg, IntPtr.Zero);
        }
      }
			catch(Exception e)
			{
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "WndProc", e);
			}
      return IntPtr.Zero;
    }
    public void Close()
    {
      try
      {
        if (_stubChannelHandle != IntPtr.Zero)
        {
          ChannelWrapper.PostMessage(_stubChannelHandle, (int)TpuProxyMessage.ChannelStop, IntPtr.Zero, IntPtr.Zero);
          // Cleared so Ready turns false and later sends return -1 at once.
          _stubChannelHandle = IntPtr.Zero;
        }

        if (Hwnd != IntPtr.Zero)
        {
          Dispose();
        }
      }
			catch(Exception e)
			{
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "Close", e);
			}
    }

    public IntPtr SendMessage(int msg, IntPtr wParam, IntPtr lParam)
    {
      try
      {
        if (_stubChannelHandle == IntPtr.Zero)
        {
          return (IntPtr)(-1);
        }
        else
        {
          lock(this)
          {
            // A send made on this thread while another waits lets that one finish first, and gives
            // its record back afterwards, so each call returns its own result.
            while (!_ackData.Received)
            {
              Thread.Sleep(1);
              Application.DoEvents();
            }
            AckData pending = _ackData;
            _ackData = new AckData(msg);
            // Example: if no matching ack arrives within 4000 ms, AckTimeOut sets Result to -1 and
            // marks it received, ending the wait below.
            _ackTimeOut.Enabled = true;
            ChannelWrapper.PostMessage(_stubChannelHandle, msg, wParam, lParam);
            while (!_ackData.Received)
            {
              Thread.Sleep(1);
              Application.DoEvents();
            }
            IntPtr result = _ackData.Result;
            _ackData = pending;
            return result;
          }
        }
      }
      catch(Exception e)
      {
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "SendMessage", e);
      }
      return IntPtr.Zero;
    }

    public bool Ready
    {
      get { return _stubChannelHandle != IntPtr.Zero; }
    }
  }
}
