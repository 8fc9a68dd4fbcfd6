/*
 * Holds the browser's settings in static fields that the whole process shares, and moves them to
 * and from one XML file beside the executable. Save writes every field under a
 * ConfigurationBrowser root, and Load reads the same element names back into the same fields, so
 * the two must change together. Until Load finds the file, the fields keep their initial values.
 * Between calls, callers read and set the fields directly.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CubeBrowserConfig
{
	/// <summary>
	/// The browser's settings, kept in one XML file in the program's folder.
	/// </summary>
	public static class ConfigurationBrowser
	{
		/// <summary>
		/// A named server address whose two values are fixed once built. Save writes it as the Name
		/// and Url attributes of one HttpServer element.
		/// </summary>
		public class HttpServerDefinition
		{
			public HttpServerDefinition(string name, string url)
			{
				Name = name;
				Url = url;
			}
			
			public string Name { get; private set; }
			public string Url { get; private set; }
		}
		
		public static bool HttpProtocol = true;
		public static string HttpServer = "auto";
		public static bool AutoServer;
		public static bool AutoProxy;
		public static string ProxyType;
		public static string ProxyHost = "";
		public static string ProxyUsername = "";
		public static string ProxyPassword = "";
		public static List<string> ServerList = new List<string>();
		public static List<HttpServerDefinition> HttpServerList = new List<HttpServerDefinition>();
		
		/// <summary>
		/// Application.StartupPath ties the file to the executable's folder rather than to the
		/// current directory.
		/// </summary>
		static string FilePath {
			get { return Path.Combine(Application.StartupPath, "CubeBrowserConfig.xml"); }
		}
		
		/// <summary>
		/// Reads the settings file. A missing file leaves the values as they are; a file that
		/// can't be read throws.
		/// </summary>
		public static void Load()
		{
			if (!File.Exists(FilePath)) {
				return;
			}
			XElement root = XDocument.Load(FilePath).Root;
			// The bool casts throw when their element is missing, while the string casts give
			// null. A missing ServerList or HttpServerList element throws on the call that follows
			// Element.
			HttpProtocol = (bool)root.Element("HttpProtocol");
			HttpServer = (string)root.Element("HttpServer");
			AutoServer = (bool)root.Element("AutoServer");
			AutoProxy = (bool)root.Element("AutoProxy");
			ProxyType = (string)root.Element("ProxyType");
			ProxyHost = (string)root.Element("ProxyHost");
			ProxyUsername = (string)root.Element("ProxyUsername");
			ProxyPassword = (string)root.Element("ProxyPassword");
			// Both lists are replaced by new List objects, so a reference taken before Load keeps
			// the old entries.
			ServerList = root.Element("ServerList").Elements("Server").Select(e => e.Value).ToList();
			HttpServerList = root.Element("HttpServerList").Elements("HttpServer")
				.Select(e => new HttpServerDefinition((string)e.Attribute("Name"), (string)e.Attribute("Url"))).ToList();
		}
		
		public static void Save()
		{
			// A null string field is written as an empty element, so Load gives it back as an
			// empty string, not null.
			new XElement("ConfigurationBrowser",
				new XElement("HttpProtocol", HttpProtocol),
				new XElement("HttpServer", HttpServer),
				new XElement("AutoServer", AutoServer),
				new XElement("AutoProxy", AutoProxy),
				new XElement("ProxyType", ProxyType),
				new XElement("ProxyHost", ProxyHost),
				new XElement("ProxyUsername", ProxyUsername),
				new XElement("ProxyPassword", ProxyPassword),
				new XElement("ServerList", ServerList.Select(s => new XElement("Server", s))),
				new XElement("HttpServerList", HttpServerList.Select(s => new XElement("HttpServer",
					new XAttribute("Name", s.Name), new XAttribute("Url", s.Url))))
			).Save(FilePath);
		}
	}
}
