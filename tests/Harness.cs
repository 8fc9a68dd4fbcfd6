using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CubeBrowserConfig;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CubeBrowserConfiguration.Tests
{
	/// <summary>
	/// Opens the real Form1 as the program does. The server-list fetch goes to a proxy of the
	/// test's own on 127.0.0.1, which answers with the answer that the test gives.
	/// </summary>
	static class Harness
	{
		const string OneServer = "Main;http://main.example/";
		static string answer;
		static readonly TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
		// Held until the form has drawn the stored list, so that the fetch's redraw can be told apart.
		static readonly AutoResetEvent release = new AutoResetEvent(false);
		
		static Harness()
		{
			proxy.Start();
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)proxy.LocalEndpoint).Port);
			new Thread(Serve) { IsBackground = true }.Start();
		}
		
		static void Serve()
		{
			while (true) {
				using (TcpClient client = proxy.AcceptTcpClient()) {
					NetworkStream stream = client.GetStream();
					var request = new StringBuilder();
					while (!request.ToString().EndsWith("\r\n\r\n")) {
						request.Append((char)stream.ReadByte());
					}
					release.WaitOne();
					byte[] body = Encoding.UTF8.GetBytes(answer);
					byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(head, 0, head.Length);
					stream.Write(body, 0, body.Length);
				}
			}
		}
		
		public static string SettingsPath {
			get { return Path.Combine(Application.StartupPath, "CubeBrowserConfig.xml"); }
		}
		
		/// <summary>Stores a known state (servers a, b, c), then opens the window on it.</summary>
		public static Form1 Open(bool legacy = true, string httpServer = "auto", string answer = OneServer,
		                         params ConfigurationBrowser.HttpServerDefinition[] stored)
		{
			ConfigurationBrowser.HttpProtocol = !legacy;
			ConfigurationBrowser.HttpServer = httpServer;
			ConfigurationBrowser.AutoServer = false;
			ConfigurationBrowser.AutoProxy = false;
			ConfigurationBrowser.ProxyType = "Http11";
			ConfigurationBrowser.ProxyHost = "";
			ConfigurationBrowser.ProxyUsername = "";
			ConfigurationBrowser.ProxyPassword = "";
			ConfigurationBrowser.ServerList = new List<string> { "a.example:1", "b.example:2", "c.example:3" };
			ConfigurationBrowser.HttpServerList = stored.ToList();
			ConfigurationBrowser.Save();
			return Show(answer);
		}
		
		/// <summary>
		/// Shows a new window, and returns once the fetch thread's redraw has run: closing the
		/// window earlier makes that thread throw. Either the stored list or the answer must
		/// hold a server, so that the redraw makes new radio buttons.
		/// </summary>
		public static Form1 Show(string answer = OneServer)
		{
			Harness.answer = answer;
			var form = new Form1();
			form.Show();
			Panel panel = form.Get<Panel>("httpPanel");
			var drawn = panel.Controls.Cast<Control>().ToList();
			release.Set();
			for (int i = 0; panel.Controls.Cast<Control>().All(drawn.Contains); i++) {
				if (i == 1000) {
					throw new TimeoutException("the server list was not fetched");
				}
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return form;
		}
		
		public static T Get<T>(this Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}
		
		public static void Press(this Form form, string name)
		{
			form.Get<Button>(name).PerformClick();
		}
		
		/// <summary>The fetched servers' radio buttons, top to bottom.</summary>
		public static List<RadioButton> Servers(this Form form)
		{
			return form.Get<Panel>("httpPanel").Controls.OfType<RadioButton>()
				.Where(r => r.Name != "serverAuto").OrderBy(r => r.Top).ToList();
		}
	}
}
