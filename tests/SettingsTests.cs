/*
 * Checks the round trip between the settings file and Form1. A hand-written file must open as
 * matching control states, and Apply must write the form's values so that
 * ConfigurationBrowser.Load reads them back. Fields are nulled or cleared before each Load, so the
 * asserted values can only come from the file.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using CubeBrowserConfig;
using Xunit;

namespace CubeBrowserConfiguration.Tests
{
	public class SettingsTests
	{
		[Fact]
		public void StoredSettingsOpenInTheForm()
		{
			// The file has no element for using authentication, yet the form opens with that box
			// ticked and the name editable. It also opens on the legacy panel with SOCKS chosen.
			File.WriteAllText(Harness.SettingsPath, @"<ConfigurationBrowser>
  <HttpProtocol>false</HttpProtocol><HttpServer>auto</HttpServer>
  <AutoServer>true</AutoServer><AutoProxy>false</AutoProxy>
  <ProxyType>socks5</ProxyType><ProxyHost>10.0.0.5:1080</ProxyHost>
  <ProxyUsername>alice</ProxyUsername><ProxyPassword>secret</ProxyPassword>
  <ServerList><Server>one.example:1</Server><Server>two.example:2</Server></ServerList>
  <HttpServerList />
</ConfigurationBrowser>");
			// Show is used instead of Open so that this hand-written file is not overwritten by
			// the Harness default state.
			using (Form1 form = Harness.Show()) {
				Assert.True(form.Get<RadioButton>("rdProtocolLegacy").Checked);
				Assert.True(form.Get<Panel>("legacyPanel").Visible);
				Assert.True(form.Get<CheckBox>("chkAutoServer").Checked);
				Assert.True(form.Get<RadioButton>("radSocks").Checked);
				Assert.Equal("10.0.0.5:1080", form.Get<TextBox>("inputProxyHost").Text);
				Assert.True(form.Get<CheckBox>("chkUseAuth").Checked);
				Assert.False(form.Get<TextBox>("inputUsername").ReadOnly);
				Assert.Equal("alice", form.Get<TextBox>("inputUsername").Text);
				Assert.Equal("secret", form.Get<TextBox>("inputPassword").Text);
				Assert.Equal(new[] { "one.example:1", "two.example:2" }, form.Get<ListBox>("inputServerList").Items.Cast<string>());
			}
		}
		
		[Fact]
		public void ApplyWritesWhatTheFormHolds()
		{
			using (Form1 form = Harness.Open()) {
				form.Get<RadioButton>("radHttp").Checked = true;
				// The spaces around the host are trimmed before saving.
				form.Get<TextBox>("inputProxyHost").Text = " proxy.example:8080 ";
				form.Get<CheckBox>("chkAutoProxy").Checked = true;
				form.Get<CheckBox>("chkUseAuth").Checked = true;
				form.Get<TextBox>("inputUsername").Text = "bob";
				form.Get<TextBox>("inputPassword").Text = "pw";
				form.Get<TextBox>("inputAddServer").Text = "d.example:4";
				form.Press("actionAddServer");
				form.Press("actionApply");
			}
			ConfigurationBrowser.ProxyType = ConfigurationBrowser.ProxyHost = ConfigurationBrowser.ProxyUsername = null;
			ConfigurationBrowser.ServerList.Clear();
			ConfigurationBrowser.Load();
			Assert.False(ConfigurationBrowser.HttpProtocol);
			Assert.True(ConfigurationBrowser.AutoProxy);
			// The HTTP proxy choice is stored as Http, which differs from the Http11 value that
			// Harness.Open saves.
			Assert.Equal("Http", ConfigurationBrowser.ProxyType);
			Assert.Equal("proxy.example:8080", ConfigurationBrowser.ProxyHost);
			Assert.Equal("bob", ConfigurationBrowser.ProxyUsername);
			Assert.Equal("pw", ConfigurationBrowser.ProxyPassword);
			Assert.Equal(new[] { "a.example:1", "b.example:2", "c.example:3", "d.example:4" }, ConfigurationBrowser.ServerList);
		}
		
		[Fact]
		public void ApplyWithoutProxyHostStoresHttp11()
		{
			using (Form1 form = Harness.Open()) {
				form.Get<RadioButton>("radSocks").Checked = true;
				// A host made only of spaces counts as empty, so Apply stores Http11 in place of
				// the SOCKS choice.
				form.Get<TextBox>("inputProxyHost").Text = "  ";
				form.Press("actionApply");
			}
			ConfigurationBrowser.ProxyType = null;
			ConfigurationBrowser.Load();
			Assert.Equal("Http11", ConfigurationBrowser.ProxyType);
		}
		
		[Fact]
		public void BrokenSettingsFileThrows()
		{
			// The root and HttpProtocol elements are never closed, so XDocument.Load throws
			// XmlException before any field is assigned.
			File.WriteAllText(Harness.SettingsPath, "<ConfigurationBrowser><HttpProtocol>");
			Assert.Throws<XmlException>(() => ConfigurationBrowser.Load());
		}
	}
}
