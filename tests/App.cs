using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using mobileConnections;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	/// <summary>
	/// Opens the main window with what Program.Main hands it, the stand-in server on this machine serving as
	/// the proxy; the window closes after each test.
	/// </summary>
	public abstract class App : IDisposable
	{
		private static readonly WebProxy server = new WebProxy("127.0.0.1", Server.Start(0));
		protected MainForm form;

		protected App()
		{
			WebRequest.DefaultWebProxy = server;
			open();
		}

		// As Program.Main does, without its message loop and update check.
		protected void open()
		{
			Program.xml = new loadXML(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "language.xml"));
			Program.b = new DownloadConnection();
			Program.db = new DBConnection();
			Program.m = form = new MainForm();
			form.Show();
		}

		public void Dispose()
		{
			form.Close();
		}

		protected T find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		// A tap on a control that has no PerformClick.
		protected static void click(Control control)
		{
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		// Pumps the window's messages until done holds, for ten seconds at most.
		protected static bool waitFor(Func<bool> done)
		{
			for (int i = 0; i < 500 && !done(); i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return done();
		}

		// Runs act on the next window that opens over the main window, from inside its modal loop, then closes it;
		// disposing the timer stops the watch.
		protected static IDisposable onDialog(Action<Form> act)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms)
					if (dialog != Program.m && dialog.Visible)
					{
						timer.Stop();
						act(dialog);
						dialog.Close();
						return;
					}
			};
			timer.Start();
			return timer;
		}

		// As if the stand-in server were stopped: the proxy points at a port where nothing listens.
		protected static void withoutServer()
		{
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)closed.LocalEndpoint).Port);
			closed.Stop();
		}
	}
}
