/*
 * Drives Form1's legacy server list, protocol switch and proxy controls through its buttons, then
 * checks the lists, visibility and sizes they leave. Each test starts from the state Harness.Open
 * saves, with servers a, b and c.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CubeBrowserConfig;
using Xunit;

namespace CubeBrowserConfiguration.Tests
{
	public class LegacyPanelTests
	{
		[Fact]
		public void ServerListEditing()
		{
			using (Form1 form = Harness.Open()) {
				ListBox list = form.Get<ListBox>("inputServerList");
				form.Get<TextBox>("inputAddServer").Text = "d.example:4";
				form.Press("actionAddServer");
				Assert.Equal("", form.Get<TextBox>("inputAddServer").Text);
				// Moving b down from index 1 leaves it selected at index 2, so the selection
				// follows the item: a, b, c, d becomes a, c, b, d.
				list.SelectedIndex = 1;
				form.Press("actionMoveDown");
				Assert.Equal(2, list.SelectedIndex);
				// Moving the first item up and the last item down change nothing, so the list
				// stays a, c, b, d.
				list.SelectedIndex = 0;
				form.Press("actionMoveUp");
				list.ClearSelected();
				list.SelectedIndex = 3;
				form.Press("actionMoveDown");
				Assert.Equal(new[] { "a.example:1", "c.example:3", "b.example:2", "d.example:4" }, list.Items.Cast<string>());
				form.Press("actionApply");
				Assert.Equal(list.Items.Cast<string>(), ConfigurationBrowser.ServerList);
				
				// Removing indices 0 and 2 of a, c, b, d takes a and b, which leaves c and d.
				list.ClearSelected();
				list.SetSelected(0, true);
				list.SetSelected(2, true);
				form.Press("actionRemoveSelected");
				Assert.Equal(new[] { "c.example:3", "d.example:4" }, list.Items.Cast<string>());
				form.Press("actionClearAll");
				Assert.Empty(list.Items);
			}
		}
		
		[Fact]
		public void ResetReadsServerlistDefault()
		{
			using (Form1 form = Harness.Open()) {
				form.Press("actionReset");
				// Reset fills the list from the lines of Serverlist.default beside the executable,
				// in file order.
				string[] defaults = File.ReadAllLines(Path.Combine(Application.StartupPath, "Serverlist.default"));
				Assert.NotEmpty(defaults);
				Assert.Equal(defaults, form.Get<ListBox>("inputServerList").Items.Cast<string>());
			}
		}
		
		[Fact]
		public void ProtocolSwitchShowsItsPanelAndIsStored()
		{
			using (Form1 form = Harness.Open(legacy: false)) {
				Panel legacy = form.Get<Panel>("legacyPanel"), http = form.Get<Panel>("httpPanel");
				form.Get<RadioButton>("rdProtocolLegacy").Checked = true;
				Assert.True(legacy.Visible);
				Assert.False(http.Visible);
				// The window height is 166 plus the height of whichever protocol panel is visible.
				Assert.Equal(166 + legacy.Height, form.Height);
				// Apply runs while legacy is chosen. The switch back to HTTP after it is never
				// applied, so the next window opens on legacy.
				form.Press("actionApply");
				form.Get<RadioButton>("rdProtocolHttp").Checked = true;
				Assert.True(http.Visible);
				Assert.False(legacy.Visible);
				Assert.Equal(166 + http.Height, form.Height);
			}
			using (Form1 form = Harness.Show()) {
				Assert.True(form.Get<RadioButton>("rdProtocolLegacy").Checked);
				Assert.True(form.Get<Panel>("legacyPanel").Visible);
			}
		}
		
		[Fact]
		public void ProxyRules()
		{
			using (Form1 form = Harness.Open()) {
				form.Get<RadioButton>("radHttp").Checked = true;
				Assert.False(form.Get<GroupBox>("proxyAuthGroup").Visible);
				// The authentication group is hidden for the HTTP proxy choice and shown for
				// SOCKS.
				form.Get<RadioButton>("radSocks").Checked = true;
				Assert.True(form.Get<GroupBox>("proxyAuthGroup").Visible);
				
				CheckBox useAuth = form.Get<CheckBox>("chkUseAuth");
				TextBox user = form.Get<TextBox>("inputUsername"), password = form.Get<TextBox>("inputPassword");
				useAuth.Checked = true;
				Assert.False(user.ReadOnly);
				user.Text = "carol";
				password.Text = "pw";
				// Unticking authentication makes the name box read-only and empties both boxes.
				useAuth.Checked = false;
				Assert.True(user.ReadOnly);
				Assert.Equal("", user.Text);
				Assert.Equal("", password.Text);
			}
		}
	}
}
