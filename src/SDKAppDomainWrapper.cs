/*
 * Runs the SDK executable on a background thread and links to it through an SDKProxyChannel. In
 * Container mode it calls SDKContainer.MainEx by reflection in the current domain; in AppDomain
 * mode it runs the executable inside one shared AppDomain. Either way it passes the channel's
 * window handle, the controller URL and the client ID as strings. Views register by hash code so
 * that dialog requests from the channel can reach them. When the hosted program returns, the
 * thread raises Stop and then calls Unload.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Collections;
using System.Security.Policy;

namespace DRAVEVIO.Robotics.Tps.SDK.Base
{
	internal sealed class SDKAppDomainWrapper
	{
    /// <summary>
    /// Static, so only the first AppDomain-type wrapper creates it and every later one reuses it;
    /// Container-type wrappers leave it untouched.
    /// </summary>
    private static AppDomain _appDomain = null;
    internal SDKProxyChannel _proxyChannel;
    /// <summary>
    /// Registered controls keyed by their GetHashCode value; that value is the control ID the stub
    /// sends back in ShowModalDialog requests.
    /// </summary>
    private Hashtable _views;
    public event EventHandler Stop;
    private class DataAux
    {
      internal int ControlID;
      internal bool Show;
    }
    private DomainType _type;

    public SDKAppDomainWrapper(DomainType type)
		{
      try
      {
        _type = type;
        if (type == DomainType.AppDomain && _appDomain == null)
        {
          _appDomain = AppDomain.CreateDomain("SDKDomain" + this.GetHashCode().ToString(), null);
        }

        _views = new Hashtable();
        // The channel keeps a back reference so its WndProc can forward dialog requests here.
        _proxyChannel = new SDKProxyChannel();
        _proxyChannel._domain = this;

        // The hosted program runs on its own thread because both launch paths block until it
        // returns.
        Thread thread = new Thread(new ThreadStart(ThreadProc));
        thread.Start();
      }
			catch(Exception e)
			{
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "SDKAppDomainWrapper", e);
			}
    }

    private DomainType DomainType
    {
      get { return _type; }
    }

    private void ThreadProc()
    {
      try
      {
        // The channel's window handle goes over as a decimal string, so the hosted program can
        // post back to it.
        string [] handleAndUrl = new string[] {_proxyChannel.Hwnd.ToInt64().ToString(),
          DRAVEVIO.Robotics.Dcl.DclBase.ControllerUrl,
          DRAVEVIO.Robotics.Dcl.DclBase.ClientID.ToString()};

        string assembly = "DRAVEVIO.Robotics.Tps.SDK.exe";


        if (DomainType == DomainType.Container)
        {
          string type = "DRAVEVIO.Robotics.Tps.SDK.SDKContainer";
          string method = "MainEx";
          System.Reflection.Assembly a = System.Reflection.Assembly.LoadFrom(assembly);
          if (a != null)
          { 
            DRAVEVIO.Robotics.Dcl.NetTrace.Write("[SDKAppDomainWrapper] Assembly: {0}\n", a.ToString());
            Type t = a.GetType(type);
            if (t != null)
            {
              DRAVEVIO.Robotics.Dcl.NetTrace.Write("[SDKAppDomainWrapper] Type    : {0}\n", t.ToString());
              System.Reflection.MethodInfo mi = t.GetMethod(method);
              if (mi != null)
              {
                DRAVEVIO.Robotics.Dcl.NetTrace.Write("[SDKAppDomainWrapper] Method  : {0}\n", mi.ToString());

                // The array's three strings become MainEx's three arguments; the static method is
                // invoked with no target.
                mi.Invoke(null, handleAndUrl);
              }
              else
              {
                DRAVEVIO.Robotics.Dcl.NetTrace.Write("[SDKAppDomainWrapper] Failed to get method: {0} of type {1} of assembly {2}\n", method, type, assembly);
              }
            }
            else
            {
              DRAVEVIO.Robotics.Dcl.NetTrace.Write("[SDKAppDomainWrapper] Failed to get type: {0} of assembly {1}\n", type, assembly);
            }
          }
          else
          {
            DRAVEVIO.Robotics.Dcl.NetTrace.Write("[SDKAppDomainWrapper] Failed to load assembly: {0}\n", assembly);
          }
        }
        else
        {
          // Runs the executable's entry point in the shared domain with the same three strings as
          // its command-line arguments.
          _appDomain.ExecuteAssembly(assembly, (Evidence)null, handleAndUrl);
        }
      }
      catch(Exception e)
      {
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.HandleException(this, "ThreadProc", e);
      }

      // Reached once the hosted program has returned or its failure was handled, so Stop marks its
      // end; Unload follows, after which Ready reports false.
      if (Stop != null)
      {
        Thread.Sleep(100);
        Stop(this, EventArgs.Empty);
      }

      Unload();
    }

    private void ShowMessageBox_Later(Object state)
    {
      try
      {
        DataAux data = (DataAux)state;
				((SDKViewWrapper)_views[data.ControlID]).ShowMessageBox(data.Show);
      }
			catch(Exception e)
			{
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "ShowMessageBox_Later", e);
			}
    }

    internal void ShowMessageBox(int controlID, bool show)
    {
      try
      {
        if (_views.ContainsKey(controlID))
        {
          DataAux data = new DataAux();
          data.ControlID = controlID;
          data.Show = show;
          // Queued so the call returns at once and WndProc can post its ack without waiting on the
          // view.
          ThreadPool.QueueUserWorkItem(new WaitCallback(ShowMessageBox_Later), data);
        }
      }
			catch(Exception e)
			{
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "ShowMessageBox", e);
			}
    }

    internal void RegisterItem(Control item)
		{
      try
      {
        // Hashtable.Add throws on a key already present, so registering the same control twice
        // ends in the catch block.
        _views.Add(item.GetHashCode(), item);
      }
			catch(Exception e)
			{
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "RegisterItem", e);
			}
    }

    internal void UnregisterItem(Control item)
		{
      try
      {
        // Removing an absent key does nothing.
        _views.Remove(item.GetHashCode());
      }
			catch(Exception e)
			{
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "UnregisterItem", e);
			}
    }

    public IntPtr SendMessage(int msg, IntPtr wParam, IntPtr lParam)
		{
      try
      {
        return _proxyChannel.SendMessage(msg, wParam, lParam);
      }
      catch(Exception e)
			{
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "SendMessage", e);
			}
      return IntPtr.Zero;
    }

    public void Unload()
    {
      try
      {
        if (_proxyChannel != null)
        {
          _proxyChannel.Close();
          // Nulled so Ready reports false and a second Unload skips Close.
          _proxyChannel = null;
        }
        _views.Clear();
      }
			catch(Exception e)
			{
        DRAVEVIO.Robotics.Dcl.ExceptionHelp.GenerateException(this, "Unload", e);
			}
    }

    public bool Ready
    {
      get { return _proxyChannel != null && _proxyChannel.Ready; }
    }
  }
}
