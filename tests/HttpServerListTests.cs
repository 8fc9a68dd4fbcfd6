/*
 * Checks the HTTP server choices that Form1 fetches and draws in httpPanel, against answers the
 * Harness proxy returns.
 */
using System.Linq;
using System.Windows.Forms;
using CubeBrowserConfig;
using Xunit;

namespace CubeBrowserConfiguration.Tests
{
	public class HttpServerListTests
	{
		[Fact]
		public void PickedFetchedServerIsSavedByApply()
		{
			// The answer holds comma-separated Name;Url pairs. The saved value asserted below
			// shows that %c% in a URL stands for a comma and %sc% for a semicolon.
			using (Form1 form = Harness.Open(legacy: false, answer: "Main;http://main.example/,Backup;http://b.example/x%c%y%sc%z")) {
				Assert.Equal(new[] { "Main", "Backup" }, form.Servers().Select(r => r.Text));
				form.Servers()[1].Checked = true;
				form.Press("actionApply");
			}
			// Clearing the field first proves that the value comes from the file Apply wrote, not
			// from memory.
			ConfigurationBrowser.HttpServer = null;
			ConfigurationBrowser.Load();
			Assert.Equal("http://b.example/x,y;z", ConfigurationBrowser.HttpServer);
		}
		
		[Fact]
		public void StoredServerOpensCheckedOnlyWhenFetched()
		{
			using (Form1 form = Harness.Open(legacy: false, httpServer: "http://main.example/")) {
				Assert.True(form.Servers()[0].Checked);
				Assert.False(form.Get<RadioButton>("serverAuto").Checked);
			}
			// A stored server that the fetch did not return leaves Auto checked instead.
			using (Form1 form = Harness.Open(legacy: false, httpServer: "http://gone.example/")) {
				Assert.False(form.Servers()[0].Checked);
				Assert.True(form.Get<RadioButton>("serverAuto").Checked);
			}
		}
		
		[Fact]
		public void ClosingBeforeTheListArrivesKeepsTheProgramRunning()
		{
			// An exception on the fetch thread would end this whole process.
			Harness.CloseBeforeTheAnswer();
			using (Form1 form = Harness.Open(legacy: false)) {
				Assert.Equal(new[] { "Main" }, form.Servers().Select(r => r.Text));
			}
		}
		
		[Fact]
		public void BrokenAnswerKeepsTheStoredList()
		{
			var old = new ConfigurationBrowser.HttpServerDefinition("Old", "http://old.example/");
			// The last entry has no URL, so the whole answer is dropped. Both the drawn buttons
			// and the stored list stay as they were.
			using (Form1 form = Harness.Open(legacy: false, answer: "New;http://new.example/,Broken", stored: old)) {
				Assert.Equal(new[] { "Old" }, form.Servers().Select(r => r.Text));
			}
			Assert.Equal(new[] { old.Url }, ConfigurationBrowser.HttpServerList.Select(s => s.Url));
		}
	}
}
