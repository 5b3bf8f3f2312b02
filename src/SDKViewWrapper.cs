/*
 * Hosts a custom view, named by an assembly name and a type name, inside a Windows Forms control,
 * and forwards the host's setup, activation and context calls to that view. Depending on
 * UseSDKDomain, it either loads the type with TafAssembly and adds it as a child control, or
 * drives it through one SDKAppDomainWrapper shared by every instance, using window messages keyed
 * by this control's hash code. The first constructor creates the shared wrapper, and _refCount
 * tracks its users under _refCountObj. The wrapper is unloaded when the count falls to zero or
 * when it raises Stop. Install creates or announces the view, so the other calls reach it only
 * after Install has run.
 */
namespace DRAVEVIO.Robotics.Tps.SDK.Base
{
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.Remoting;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Collections;

	using DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime;
	using DRAVEVIO.Robotics.Dcl;
	using DRAVEVIO.Robotics.Taf.Base;
	using DRAVEVIO.Robotics.WinCore.TPAppFwk.Base;

    using DRAVEVIO.Robotics.Tps.Taf;
  
    
	public class SDKViewWrapper : System.Windows.Forms.Control, ITacSetup, ITacActivation, ITacContext 
	{
		/// <summary>
		/// Passes TafReflector category messages to the owning wrapper and keeps a list of the
		/// pending objects handed to it through IPendingEventHandlerObjects.
		/// </summary>
		private class TafReflectorSubscriber : DRAVEVIO.Robotics.WinCore.TPAppFwkRuntime.IPendingEventHandlerObjects
		{
			/// <summary>
			/// Add and remove both lock on this object, so they never change _pendingObjects at the
			/// same time.
			/// </summary>
			private object _lockPendingObjects = new object();
			/// <summary>
			/// The list is created on the first AddPendingObject; a RemovePendingObject before that
			/// finds null and does nothing.
			/// </summary>
			private ArrayList _pendingObjects = null;
			private SDKViewWrapper _sdkWrapper;

			public TafReflectorSubscriber( SDKViewWrapper sdkWrapper )
			{
				_sdkWrapper = sdkWrapper;
			}

			public void Subscribe()
			{
				// Subscribe and Unsubscribe name the same two categories, StatusBarForm and
				// TacView, which are the ones the wrapper's handler tests for.
				TafReflector.SubscribeCategory( this, new TafReflectorEventHandler(this.TafReflector_TafReflectorMessage), "StatusBarForm", "TacView" );
			}

			public void Unsubscribe()
			{			
				TafReflector.UnsubscribeCategory( this, new TafReflectorEventHandler(this.TafReflector_TafReflectorMessage), "StatusBarForm", "TacView" );
			}

			private void TafReflector_TafReflectorMessage(object sender, TafReflectionMessage message)
			{
				// The wrapper's private handler does the filtering on category and on whether the
				// view is activated.
				_sdkWrapper.TafReflector_TafReflectorMessage( sender, message );
			}

			void IPendingEventHandlerObjects.AddPendingObject(object obj)
			{
				lock(_lockPendingObjects)
				{
					if(_pendingObjects == null)
					{
						_pendingObjects = new ArrayList();
					}
					_pendingObjects.Add(obj);
				}
			}

			void IPendingEventHandlerObjects.RemovePendingObject(object obj)
			{
				lock(_lockPendingObjects)
				{
					if(_pendingObjects != null)
					{
						_pendingObjects.Remove(obj);
					}
				}
			}
		}

		private TafReflectorSubscriber _tafReflectorSubscriber;

		/// <summary>
		/// Stores the names that Install uses later. In the domain mode it also creates the
		/// subscriber and joins the shared domain, counting this instance.
		/// </summary>
		protected SDKViewWrapper( string cstmAssemblyName, string cstmTypeName )
		{
			try
			{
				InitializeComponent();
				_cstmAssemblyName = cstmAssemblyName;
				_cstmTypeName = cstmTypeName;
				if( UseSDKDomain )
				{
					_tafReflectorSubscriber = new TafReflectorSubscriber( this );

					lock( _refCountObj )
					{
						// The count goes up even when the domain fails to start, which keeps it
						// balanced with the decrement in Dispose.
						_refCount++;
                        
						if( _domainWrapper == null )
						{
							// Only the first instance, or the first one after an unload, creates
							// the shared wrapper; later instances reuse it.
							_domainWrapper = new SDKAppDomainWrapper( DomainType );
							
							// Waits for the domain to report Ready while pumping messages. A null
							// proxy channel means the start failed, so the loop records a message
							// in _state and stops.
							while( !_domainWrapper.Ready )
							{
								System.Threading.Thread.Sleep(0);

								//This DoEvents must be here so that
								//when the Sleep won't result on a Dead Lock.
								Application.DoEvents();

								if( _domainWrapper._proxyChannel == null )
								{
									_state = "Not possible to launch the SDK Domain";
									break;
								}
							}
						}

						//If there was an error launching the SDKDomain
						//release the domainWrapper.
						if( _domainWrapper._proxyChannel == null )
						{
							// With the wrapper null, later calls return early, and Install shows
							// the closed-domain label instead.
							_domainWrapper = null;
						}
						else
						{
							// Each instance that gets here subscribes. The first Stop handler to
							// run unloads the domain; the others find it null and only show their
							// label.
							_domainWrapper.Stop += new EventHandler( DomainWrapper_Stop );
						}
					}

					_activated = false;
					_parentView = null;
				}
			} 
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException(this, "SDKViewWrapper", e);
			}
		}

		/// <summary>
		/// With disposing false, Dispose skips the reference count, the form cleanup and the child
		/// cleanup. It only calls base.Dispose and sets the flag.
		/// </summary>
		~SDKViewWrapper()
		{
			//No need to assert Unmanaged Code access because this method
			//only calls managed code.
			Dispose(false);
		}

		/// <summary>
		/// m_IsDisposed makes a repeated call do nothing.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			try
			{
				if( UseSDKDomain )
				{
					if( !m_IsDisposed )
					{
						if( disposing )
						{
							if( Environment.OSVersion.Platform != PlatformID.WinCE )
							{
								// Undoes what Install did to the top-level form: it restores the
								// control box and border, and removes the Move handler through
								// reflection.
								Form frm = (Form)TopLevelControl;
								if(frm != null)
								{
									frm.ControlBox = true;
									frm.FormBorderStyle = FormBorderStyle.FixedDialog;				   
									System.Reflection.EventInfo ei = frm.GetType().GetEvent("Move");
									if( ei != null)
									{
										ei.RemoveEventHandler( frm, new EventHandler(this.ParentMoved) );
									}
								}
							}

							if( _domainWrapper != null )
							{
								_domainWrapper.Stop -= new EventHandler( DomainWrapper_Stop );
							}

							// Releases this instance's share of the static wrapper. At zero the
							// domain is unloaded and _hwndParent is reset, so the next Install
							// sends SET_PARENT again.
							lock( _refCountObj )
							{
								_refCount--;

								if( _refCount <= 0 )
								{
									if( _domainWrapper != null )
									{
										_domainWrapper.Unload();
										_domainWrapper = null;
										_hwndParent = 0;
									}

									_tafReflectorSubscriber.Unsubscribe();
								}
							}

							//To Hide the Message Box that tells the user that the Domain ended.
							ShowMessageBox(false);
						}
						base.Dispose( disposing );
						m_IsDisposed = true;
					}
				}
				else
				{
					if( !m_IsDisposed )
					{
						if( disposing )
						{
							// In the direct mode the hosted object is disposed too: as a Control
							// when it is one, otherwise through IDisposable.
							if(_cstmCtrl is Control)
							{
								((Control)_cstmCtrl).Dispose();
							}
							else
							{
								IDisposable dispObj = _cstmCtrl as IDisposable;
								if(dispObj != null)
								{
									dispObj.Dispose();
								}
							}
						}
						base.Dispose( disposing );
						m_IsDisposed = true;
					}
				}
			} 
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException(this, "Dispose", e);
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			try
			{
				base.OnEnabledChanged( e );
				if( UseSDKDomain )
				{
					lock( _refCountObj )
					{
						// A wparam of 1 means enabled and 0 means disabled.
						IntPtr wparam = IntPtr.Zero;

						if( Enabled )
						{
							wparam = (IntPtr)1;
						}
						
						// Nothing is sent while the domain is absent or not yet Ready.
						if( (_domainWrapper != null) && (_domainWrapper.Ready) )
						{							
							// GetHashCode serves as this view's id in the per-view messages:
							// install, activation, enable, status bar and uninstall.
							_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_ENABLED, ( IntPtr )GetHashCode(), wparam );
						}
					}
				}
			} 
			catch( Exception e1 ) 
			{
				ExceptionHelp.GenerateException(this, "OnEnabledChanged", e1);
			}
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Size = new System.Drawing.Size(640, 390);
			this.BackColor = Color.White;
		}
		
		/// <summary>
		/// In the domain mode, tells the domain to uninstall this view's window and then
		/// unregisters it. In the direct mode, calls Uninstall on the hosted object if it
		/// implements ITpsViewSetup.
		/// </summary>
		public void Uninstall()
		{
			try
			{
				if( UseSDKDomain )
				{
					lock( _refCountObj )
					{
						if( _domainWrapper == null )
						{							
							TafConsole.WriteLine( "Uninstall: Domain not valid any more" );
							return;
						}
					}

					_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_UNINSTALL, ( IntPtr )GetHashCode(), IntPtr.Zero );

					//Need to unregister from SDK here because LINCORE might 
					//unregister before the destructor (finalizer) gets called. If we then 
					//unregister late, we are a null pointer and get an exception from the 
					//com object 
					_domainWrapper.UnregisterItem( this );
				}
				else
				{
					ITpsViewSetup taiSetup = _cstmCtrl as ITpsViewSetup;
					if( taiSetup != null )
					{
						taiSetup.Uninstall();
					}
				}
			} 
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException(this, "Uninstall", e);
			}
		}

		/// <summary>
		/// Native helpers that return window handles as uint; Install uses them to choose the
		/// parent window once per shared domain.
		/// </summary>
		[DllImport("AdaptBase.dll", CallingConvention=CallingConvention.Winapi)]
		static extern uint AdaptGetActiveWindow();

		[DllImport("AdaptBase.dll", CallingConvention=CallingConvention.Winapi)]
		static extern uint AdaptGetFocus();

		/// <summary>
		/// Returns false when the domain is gone or when any step throws, and true otherwise.
		/// </summary>
		public bool Install(object tafSite, object initData)
		{
			try
			{
				// If tafSite is not an ITafSite, this cast throws, and the catch below returns
				// false.
				_iTafSite = (ITafSite)tafSite;

				if( UseSDKDomain )
				{
					bool modalLocation = false;
					lock( _refCountObj )
					{
						if( _domainWrapper == null )
						{
							DomainWrapper_Stop_UIThread( null, EventArgs.Empty );
							return false;
						}

						Form frm = (Form)TopLevelControl;
						// No top-level form is treated as a modal location. It skips focus, size
						// and Move tracking, and it is passed to the domain in the install string.
						modalLocation = (frm == null);

						// The parent is chosen once per shared domain: focusing the form makes it
						// the active window, and that window's handle is sent as the parent of the
						// domain's window.
						if( _hwndParent == 0 )
						{
							if (!modalLocation)
							{
								//changes the active window
								frm.Focus();
							}

							_hwndParent = SDKViewWrapper.AdaptGetActiveWindow();

							NetTrace.DebugWrite("AdaptGetActiveWindow : 0x{0:x}\n", _hwndParent);

							uint curFocus = SDKViewWrapper.AdaptGetFocus();
							NetTrace.DebugWrite("AdaptGetFocus : 0x{0:x}\n", curFocus);

							// A mismatch between the active window and the focus window is only
							// traced; the active window is still used.
							if( _hwndParent != curFocus )
							{		
								NetTrace.Write("[SDKViewWrapper] PARENTS DIFFER - 0x{0:x} 0x{1:x}\n", _hwndParent, curFocus );
							}

							_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_SET_PARENT, ( IntPtr )_hwndParent, IntPtr.Zero );			
						}

						if (!modalLocation)
						{
							//This has to be sent before SetSize because the AppWindow needs to know about its parent
			 				_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_SET_SIZE, (IntPtr)Parent.Width, (IntPtr)Parent.Height );
						}

						if( Environment.OSVersion.Platform != PlatformID.WinCE && !modalLocation )
						{
							frm = (Form)TopLevelControl;
							frm.ControlBox = true;
							//This fixes the bug of the Eurobox stretching
							frm.FormBorderStyle = FormBorderStyle.FixedDialog;
							System.Reflection.EventInfo ei = frm.GetType().GetEvent("Move");
							if( ei != null)
							{
								ei.AddEventHandler( frm, new EventHandler(this.ParentMoved) );
							}
						}
						
						// The position is sent in screen coordinates, and ParentMoved sends it
						// again whenever the form moves.
						Rectangle rc = RectangleToScreen(this.Bounds );
						_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_SET_POSITION, ( IntPtr )rc.X, ( IntPtr )rc.Y );
						_tafReflectorSubscriber.Subscribe();
					}

					IntPtr pointer = IntPtr.Zero;
					// Packs the view description as assembly#type#modal with a terminating null.
					// For example, names A and B with no top-level form give A#B#True. The
					// allocated pointer is sent with the install message.
					SDKProxyChannel.AllocString( _cstmAssemblyName + "#" + _cstmTypeName + "#" + modalLocation + "\0", ref pointer );
					_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_INSTALL, ( IntPtr )GetHashCode(), pointer );

					//The teb is not able to talk to SDK without a valid co api so it needs to be 
					// registered with SDK for some time now
					_domainWrapper.RegisterItem(this);
				}
				else
				{
					// Direct mode: the type is created in this process. A Control result is placed
					// at 0,0 as a child, and ITpsViewSetup.Install receives the same site and
					// data. If CreateInstance returns null, neither step runs.
					Assembly asm = TafAssembly.Load(_cstmAssemblyName);					
					_cstmCtrl = asm.CreateInstance( _cstmTypeName );

					if(_cstmCtrl is Control)
					{
						((Control)_cstmCtrl).Location = new Point( 0, 0 );
						this.Controls.Add((Control)_cstmCtrl);
					}

					ITpsViewSetup taiSetup = _cstmCtrl as ITpsViewSetup;
					if( taiSetup != null )
					{
						taiSetup.Install(tafSite, initData);
					}
				}
			} 
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException(this, "Install", e);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Sends activation with wparam 0 and clears _activated, which stops the reflector handler
		/// from acting on status bar and TacView messages.
		/// </summary>
		public void Deactivate()
		{
			try
			{
				if( UseSDKDomain )
				{
					lock( _refCountObj )
					{
						if( _domainWrapper == null )
						{
							return;
						}
					}

					_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_ACTIVATION, ( IntPtr )GetHashCode(), IntPtr.Zero );
					_activated = false;
				}
				else
				{
					ITpsViewActivation taiActivation = _cstmCtrl as ITpsViewActivation;
					if( taiActivation != null )
					{
						taiActivation.Deactivate();
					}
				}
			} 
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException(this, "Deactivate", e);
			}
		}

		/// <summary>
		/// Counterpart of Deactivate, with wparam 1; setting _activated lets reflector messages
		/// through.
		/// </summary>
		public void Activate()
		{

			try
			{
				if( UseSDKDomain )
				{
					lock( _refCountObj )
					{
						if( _domainWrapper == null )
						{
							return;
						}
					}

					_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_ACTIVATION, ( IntPtr )GetHashCode(), ( IntPtr )1 );
					_activated = true;
				}
				else
				{
					ITpsViewActivation taiActivation = _cstmCtrl as ITpsViewActivation;
					if( taiActivation != null )
					{
						taiActivation.Activate();
					}
				}
			} 
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException(this, "Activate", e);
			}
		}

		/// <summary>
		/// Only a hosted object that implements ITpsViewContext receives the new context. In the
		/// domain mode _cstmCtrl is never assigned, so nothing happens.
		/// </summary>
		public void InitNewContext(object context)
		{
			try
			{
				ITpsViewContext taiInitNewContext = _cstmCtrl as ITpsViewContext;
				if( taiInitNewContext != null )
				{
					taiInitNewContext.NewContext(context);
				}
			} 
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException(this, "InitNewContext", e);
			}
		}


		/// <summary>
		/// With true, disables the framework close button on this control's thread, then walks up
		/// the parents to find the ancestor whose parent's type text ends in TafPanel. With false,
		/// forgets that ancestor and enables the button again.
		/// </summary>
		internal void ShowMessageBox( bool show )
		{
			try
			{
				if( show )
				{
					Invoke( new EventHandler(this.DeactivateCloseButton_UI  ) );
					Control c = this;
					bool found = false;
					while( !found && c.Parent != null )
					{
						string[] array = c.Parent.ToString().Split('.');
						if (array.Length == 0)
							break;
						if( array[ array.Length - 1 ] == "TafPanel" )
						{
							found = true;
							// _parentView is the control directly under the TafPanel; the
							// reflector handler compares TacView activations against it.
							_parentView = c;
						}
						else
							c = c.Parent;
					}
				}
				else
				{
					if( _parentView != null )
					{
						_parentView = null;
					}
					Invoke( new EventHandler(this.ActivateCloseButton_UI) );
				}
			}
			catch( Exception e )
			{
				ExceptionHelp.GenerateException(this, "ShowMessageBox", e);
			}
		}

		#region Methods private

		/// <summary>
		/// Handles Stop from the shared wrapper: copies the channel's state text for the label,
		/// unloads the domain and resets the shared parent handle.
		/// </summary>
		private void DomainWrapper_Stop( object sender, EventArgs e )
		{
			try
			{
				lock( _refCountObj )
				{
					if( _domainWrapper != null )
					{
						_state = _domainWrapper._proxyChannel._state;
						_domainWrapper.Unload();
						_domainWrapper = null;
						_hwndParent = 0;
					}
				}

				// Invoke runs the label creation on the thread that owns this control's handle.
				Invoke( new EventHandler(this.DomainWrapper_Stop_UIThread) );
			} 
			catch( Exception e1 ) 
			{
				ExceptionHelp.GenerateException(this,"DomainWrapper_Stop", e1);
			}
		}

		/// <summary>
		/// Adds a 400x300 label at 100,100 that reports the closed domain and _state. Install also
		/// calls this directly when no domain exists.
		/// </summary>
		private void DomainWrapper_Stop_UIThread( object sender, EventArgs e )
		{
			try
			{
				lock( _refCountObj )
				{
					Label lb = new Label();
					lb.Location = new System.Drawing.Point(100, 100);
					lb.Size = new System.Drawing.Size(400, 300);
					lb.Text = System.String.Format("This AppDomain has been closed.\n\n {0}\n\n Close it and open it again", _state );
					Controls.Add( lb );
				}
			} 
			catch( Exception e1 ) 
			{
				ExceptionHelp.GenerateException(this,"DomainWrapper_Stop_UIThread", e1);
			}
		}

		/// <summary>
		/// Install attaches this to the form's Move event; it keeps the domain's window lined up on
		/// screen with this control.
		/// </summary>
		private void ParentMoved( object sender, EventArgs e )
		{
			try
			{
				if( (_domainWrapper != null) && (_domainWrapper.Ready) )
				{					
					Rectangle rc = RectangleToScreen(this.Bounds );
					_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_SET_POSITION, ( IntPtr )rc.X, ( IntPtr )rc.Y );
				}
			} 
			catch( Exception e1 ) 
			{
				ExceptionHelp.GenerateException(this, "ParentMoved", e1);
			}
		}
		#endregion
		  
		#region Event Handlers
		/// <summary>
		/// Acts only while the view is activated and the domain exists. StatusBarForm SHOW sends
		/// status-bar-active 0. Any other StatusBarForm message sends 1 unless the site reports an
		/// open system dialog. A TacView Activate for _parentView disables the close button again.
		/// </summary>
		private void TafReflector_TafReflectorMessage(object sender, TafReflectionMessage message)
		{
			try
			{
				if( (_domainWrapper != null) && _activated )
				{
					if( message.Category == "StatusBarForm" )
					{
						if( message.Message == "SHOW" )
						{
							_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_STATUSBAR_ACTIVE, ( IntPtr )GetHashCode(), IntPtr.Zero );
						}
						else
						{
							// _iTafSite must also implement ITafTPDialogSite; otherwise this cast
							// throws and the catch below handles it.
							bool systemDialogOpen = ((ITafTPDialogSite)_iTafSite).SystemDialogOpen;
							if( !systemDialogOpen )
							{
								_domainWrapper.SendMessage( (int)ProxyStub.PSMessages.TPS_WINDOW_STATUSBAR_ACTIVE, ( IntPtr )GetHashCode(), ( IntPtr )1 );
							}
						}
					}
					else if( message.Category == "TacView" )
					{
						if( message.Message == "Activate" )
						{						
							if( message.Data.Equals( _parentView ) )
							{
								TafReflector.DecactivateTafCloseButton();
							}
						}
					}
				}
			} 
			catch( Exception e ) 
			{
				ExceptionHelp.GenerateException(this, "TafReflector_TafReflectorMessage", e);
			}
		}

		private void ActivateCloseButton_UI( object sender, EventArgs e )
		{
			try
			{
				TafReflector.ActivateTafCloseButton();
			} 
			catch( Exception e1 ) 
			{
				ExceptionHelp.GenerateException(this, "ActivateCloseButton_UI", e1);
			}

		}

		private void DeactivateCloseButton_UI( object sender, EventArgs e )
		{
			try
			{
				TafReflector.DecactivateTafCloseButton();
			} 
			catch( Exception e1 ) 
			{
				ExceptionHelp.GenerateException(this, "DeactivateCloseButton_UI", e1);
			}

		}
		#endregion //Event Handlers

		#region Private Properties
		/// <summary>
		/// Passed to SDKAppDomainWrapper when the shared domain is created.
		/// </summary>
		private DomainType DomainType
		{
			get{ return DomainType.Container; }
		}

		/// <summary>
		/// Selects between the domain path and the direct path in the constructor, Dispose,
		/// OnEnabledChanged, Install, Activate, Deactivate and Uninstall.
		/// </summary>
		private bool UseSDKDomain
		{
			get{
				return ((Environment.OSVersion.Platform == PlatformID.WinCE) &&
						false );
			}
		}

		#endregion

		private string _cstmAssemblyName;
		private string _cstmTypeName;

		/// <summary>
		/// These fields are static, so one domain wrapper, state text, reference count and parent
		/// handle are shared by every SDKViewWrapper.
		/// </summary>
		private static SDKAppDomainWrapper _domainWrapper;
		private static string _state = string.Empty;
		private static int _refCount = 0;
		/// <summary>
		/// Boxing _refCount gives one fixed object to lock on; later changes to _refCount don't
		/// replace it.
		/// </summary>
		private static object _refCountObj = _refCount;
		/// <summary>
		/// Zero means no parent window has been sent to the current domain yet.
		/// </summary>
		private static uint _hwndParent = 0;
		private bool m_IsDisposed = false;
		protected bool IsDisposed
		{
			get{ return m_IsDisposed; }
		}

		/// <summary>
		/// Activate and Deactivate set this in the domain mode, and it decides whether the
		/// reflector handler acts.
		/// </summary>
		private bool _activated;

		private Control _parentView;

		/// <summary>
		/// The hosted object in the direct mode, which Install creates from the stored names.
		/// </summary>
		private object _cstmCtrl;

		//Variable used so that the view wrapper can communicate with the
		//tapplication site. Used when has to show the systemdialogs on the view.
		private ITafSite _iTafSite;

	}//class SDKViewWrapper


	/// <summary>
	/// The kind of domain handed to SDKAppDomainWrapper; the DomainType property returns Container.
	/// </summary>
	enum DomainType
	{
		Container = 0,
		AppDomain = 1
	};
}//namespace DRAVEVIO.Robotics.Tps.SDK.Base
