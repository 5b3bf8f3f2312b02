/*
 * Drives SDKViewWrapper through TestWrapper, with a view type loaded by file name and type name
 * from this test assembly. The tests expect Install to create the view as the wrapper's only
 * control at the origin and to hand it the site and init data. Activate, Deactivate, Uninstall and
 * InitNewContext should reach the view, Dispose should dispose it, and Install should answer false
 * on a wrong site or a missing file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DRAVEVIO.Robotics.Taf.Base;
using DRAVEVIO.Robotics.Tps.Taf;
using Xunit;

namespace DRAVEVIO.Robotics.Tps.SDK.Base.Tests
{
	/// <summary>
	/// Logs calls in order into Calls. Install and NewContext keep their arguments instead, so
	/// tests can check what was passed.
	/// </summary>
	public class TestView : Control, ITpsViewSetup, ITpsViewActivation, ITpsViewContext
	{
		public List<string> Calls = new List<string>();
		public object InstalledSite;
		public object InitData;
		public object Context;

		public TestView()
		{
			// Starts away from the origin, so the Point.Empty assertion can only pass if the
			// wrapper moves the view.
			Location = new Point(5, 5);
		}

		public bool Install(object sender, object data)
		{
			InstalledSite = sender;
			InitData = data;
			return true;
		}

		public void Uninstall() { Calls.Add("Uninstall"); }
		public void Activate() { Calls.Add("Activate"); }
		public void Deactivate() { Calls.Add("Deactivate"); }
		public void NewContext(object context) { Context = context; }
	}

	/// <summary>
	/// A view type that is not a Control. The count is static and shared by every instance, so the
	/// test compares it with the value read just before.
	/// </summary>
	public class DisposableView : IDisposable
	{
		public static int DisposeCount;
		public void Dispose() { DisposeCount++; }
	}

	public class TestWrapper : SDKViewWrapper
	{
		public TestWrapper(string assemblyFile, string typeName) : base(assemblyFile, typeName)
		{
		}
	}

	public class SDKViewWrapperTests
	{
		/// <summary>
		/// Only the file name of this test assembly is given, the same form the example host
		/// passes.
		/// </summary>
		static readonly string AssemblyFile = Path.GetFileName(typeof(TestView).Assembly.Location);

		/// <summary>
		/// Shared setup: asserts that Install succeeded and that exactly one child control exists,
		/// and returns that control as a TestView.
		/// </summary>
		static TestWrapper Installed(out TestView view)
		{
			TestWrapper wrapper = new TestWrapper(AssemblyFile, typeof(TestView).FullName);
			Assert.True(wrapper.Install(new TafSite(), "init"));
			view = Assert.IsType<TestView>(Assert.Single(wrapper.Controls));
			return wrapper;
		}

		[Fact]
		public void InstallCreatesTheViewAtTheOriginAndHandsItSiteAndData()
		{
			TafSite site = new TafSite();
			TestWrapper wrapper = new TestWrapper(AssemblyFile, typeof(TestView).FullName);
			Assert.True(wrapper.Install(site, "init"));
			TestView view = Assert.IsType<TestView>(Assert.Single(wrapper.Controls));
			Assert.Equal(Point.Empty, view.Location);
			Assert.Same(site, view.InstalledSite);
			Assert.Equal("init", view.InitData);
		}

		[Fact]
		public void ActivateAndDeactivateReachTheView()
		{
			TestView view;
			TestWrapper wrapper = Installed(out view);
			wrapper.Activate();
			wrapper.Deactivate();
			// Both names are expected in call order, and nothing else is logged.
			Assert.Equal(new[] { "Activate", "Deactivate" }, view.Calls);
		}

		[Fact]
		public void InitNewContextHandsTheContextToTheView()
		{
			TestView view;
			TestWrapper wrapper = Installed(out view);
			wrapper.InitNewContext("context");
			Assert.Equal("context", view.Context);
		}

		[Fact]
		public void UninstallReachesTheView()
		{
			TestView view;
			TestWrapper wrapper = Installed(out view);
			wrapper.Uninstall();
			// Only Uninstall is expected; the wrapper must not add a Deactivate call of its own.
			Assert.Equal(new[] { "Uninstall" }, view.Calls);
		}

		[Fact]
		public void DisposingTheWrapperDisposesTheView()
		{
			TestView view;
			Installed(out view).Dispose();
			Assert.True(view.IsDisposed);

			// Installs with null init data and expects exactly one Dispose call.
			int before = DisposableView.DisposeCount;
			TestWrapper wrapper = new TestWrapper(AssemblyFile, typeof(DisposableView).FullName);
			Assert.True(wrapper.Install(new TafSite(), null));
			wrapper.Dispose();
			Assert.Equal(before + 1, DisposableView.DisposeCount);
		}

		[Fact]
		public void InstallAnswersFalseAndHoldsNoViewWhenSiteOrAssemblyFileIsWrong()
		{
			TestWrapper noSite = new TestWrapper(AssemblyFile, typeof(TestView).FullName);
			// A plain object is not a TafSite. The wrapper must refuse it and add no control.
			Assert.False(noSite.Install(new object(), "init"));
			Assert.Empty(noSite.Controls);

			// No file of this name is shipped with the tests.
			TestWrapper noFile = new TestWrapper("Missing.dll", typeof(TestView).FullName);
			Assert.False(noFile.Install(new TafSite(), "init"));
			Assert.Empty(noFile.Controls);
		}
	}
}
