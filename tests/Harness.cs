using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CubeBrowserConfig;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CubeBrowserConfiguration.Tests
{
	/// <summary>
	/// Opens the real Form1 as the program does. The server-list fetch goes to a proxy of the
	/// test's own on 127.0.0.1, which answers with the answer that the test gives, over TLS
	/// only, with a certificate that only this process trusts.
	/// </summary>
	static class Harness
	{
		const string OneServer = "Main;http://main.example/";
		static string answer;
		static readonly TcpListener proxy = new TcpListener(IPAddress.Loopback, 0);
		// Held until the form has drawn the stored list, so that the fetch's redraw can be told apart.
		static readonly AutoResetEvent release = new AutoResetEvent(false);
		static readonly ManualResetEvent served = new ManualResetEvent(false);
		static readonly X509Certificate2 certificate = MakeCertificate();
		
		static Harness()
		{
			ServicePointManager.ServerCertificateValidationCallback =
				(sender, cert, chain, errors) => cert.GetCertHashString() == certificate.GetCertHashString();
			proxy.Start();
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)proxy.LocalEndpoint).Port);
			new Thread(Serve) { IsBackground = true }.Start();
		}
		
		/// <summary>A new self-signed certificate for config.example, made by openssl.</summary>
		static X509Certificate2 MakeCertificate()
		{
			string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
			Openssl(dir, "req -x509 -newkey rsa:2048 -nodes -subj /CN=config.example -days 1 -keyout key.pem -out cert.pem");
			Openssl(dir, "pkcs12 -export -in cert.pem -inkey key.pem -passout pass: -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1 -out cert.pfx");
			var cert = new X509Certificate2(Path.Combine(dir, "cert.pfx"), "");
			Directory.Delete(dir, true);
			return cert;
		}
		
		static void Openssl(string dir, string arguments)
		{
			var start = new ProcessStartInfo("openssl", arguments) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true };
			using (Process openssl = Process.Start(start)) {
				openssl.StandardError.ReadToEnd();
				openssl.WaitForExit();
			}
		}
		
		static void Serve()
		{
			while (true) {
				using (TcpClient client = proxy.AcceptTcpClient()) {
					Stream stream = client.GetStream();
					string request = ReadHead(stream);
					release.WaitOne();
					// Only a tunnel to config.example's TLS port is answered; a plain http request is refused.
					if (!request.StartsWith("CONNECT config.example:443 ")) {
						Write(stream, "HTTP/1.1 403 Forbidden\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
						continue;
					}
					Write(stream, "HTTP/1.1 200 Connection established\r\n\r\n");
					var tls = new SslStream(stream);
					tls.AuthenticateAsServer(certificate);
					ReadHead(tls);
					Write(tls, "HTTP/1.1 200 OK\r\nContent-Length: " + Encoding.UTF8.GetByteCount(answer) + "\r\nConnection: close\r\n\r\n" + answer);
					served.Set();
				}
			}
		}
		
		static string ReadHead(Stream stream)
		{
			var head = new StringBuilder();
			while (!head.ToString().EndsWith("\r\n\r\n")) {
				head.Append((char)stream.ReadByte());
			}
			return head.ToString();
		}
		
		static void Write(Stream stream, string text)
		{
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			stream.Write(bytes, 0, bytes.Length);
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
		/// Shows a new window, and returns once the fetch thread's redraw has run. Either the
		/// stored list or the answer must hold a server, so that the redraw makes new radio
		/// buttons.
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
		
		/// <summary>
		/// Shows a new window and closes it before the fetch is answered, then answers it and
		/// gives the fetch thread time to reach the closed window.
		/// </summary>
		public static void CloseBeforeTheAnswer()
		{
			answer = OneServer;
			var form = new Form1();
			form.Show();
			form.Close();
			served.Reset();
			release.Set();
			served.WaitOne();
			Thread.Sleep(1000);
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
