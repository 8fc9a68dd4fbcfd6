/*
 * Shows a settings window for the browser: it loads values from the static ConfigurationBrowser
 * members, lets the user edit them, and writes them back when Apply is clicked. OnLoad fills the
 * controls and draws the HTTP server choices from the stored list. It then starts a background
 * thread that downloads a newer list into ConfigurationBrowser.HttpServerList and redraws the
 * choices on the UI thread through Invoke. Two panels, HTTP and legacy, share one spot, and only
 * one is shown at a time; the form's height follows whichever is visible. After a save, a restart
 * notice appears and a timer hides it again.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using CubeBrowserConfig;
using System.Net;
using System.Threading;

namespace CubeBrowserConfiguration
{
	public class Form1 : System.Windows.Forms.Form
	{
		public Form1()
		{
			InitializeComponent();
			// The timer is built here rather than by the designer; its Tick handler hides the
			// notice and stops the timer, so it fires once per Apply.
			timer = new System.Windows.Forms.Timer();
			timer.Tick += new EventHandler(timer_Tick);
		}
		
		private void timer_Tick(object sender, EventArgs e)
		{
			lblRestartMessage.Visible = false;
			timer.Stop();
		}
		
		System.Windows.Forms.Timer timer = null;
		
		private string configPath = "";
		
		/// <summary>
		/// Lets refreshHttpServerListUI pass itself to Invoke when it is called from the download
		/// thread.
		/// </summary>
		private delegate void EmptyVoidDelegate();
		
		
		private void refreshHttpServerList() {
			try {
				WebClient wc = new WebClient();
				string downloadString = wc.DownloadString("https://config.example/cubebrowserapi/serverlist");
				// The whole answer is parsed before the list is replaced, so a failure, such as an
				// entry without ';', leaves the stored list as it was.
				var servers = new List<ConfigurationBrowser.HttpServerDefinition>();
				foreach (string serverDef in downloadString.Split(',')) {
					string[] serverSplit = serverDef.Split(';');
					string serverName = serverSplit[0];
					string serverUrl = serverSplit[1].Replace("%c%", ",").Replace("%sc%", ";");
					servers.Add(new ConfigurationBrowser.HttpServerDefinition(serverName, serverUrl));
				}
				ConfigurationBrowser.HttpServerList = servers;
			} catch {
				/* in case server is inaccessible, we will not update the list */
			}
			
			// Runs even after a failed download, so the choices are redrawn from whatever list is
			// stored.
			refreshHttpServerListUI();
		}
		
		/// <summary>
		/// When called off the UI thread, it re-enters itself through Invoke and returns. On the UI
		/// thread it removes every control in httpPanel except serverAuto, including the designer's
		/// two sample buttons, then adds one radio button per server.
		/// </summary>
		private void refreshHttpServerListUI() {
			if (this.InvokeRequired) {
				try {
					this.Invoke(new EmptyVoidDelegate(refreshHttpServerListUI));
				} catch (InvalidOperationException) when (!this.IsHandleCreated) {
					/* the window was closed before the fetch ended, so there is nothing to draw */
				}
				return;
			}
			
			List<Control> toRemove = new List<Control>();
			// Controls are collected first because removing them while enumerating Controls would
			// change the collection being walked.
			foreach (Control ctrl in httpPanel.Controls) {
				if (ctrl != serverAuto) {
					toRemove.Add(ctrl);
				}
			}
			foreach (Control ctrl in toRemove) {
				httpPanel.Controls.Remove(ctrl);
			}
			
			int serverNumber = 1;
			bool anyChecked = false;
			foreach (ConfigurationBrowser.HttpServerDefinition server in ConfigurationBrowser.HttpServerList) {
				RadioButton rdBtn = new RadioButton();
				rdBtn.Text = server.Name;
				httpPanel.Controls.Add(rdBtn);
				// A server whose URL equals the stored HttpServer starts out checked; if none
				// matches, serverAuto is checked below.
				if (server.Url == ConfigurationBrowser.HttpServer) {
					rdBtn.Checked = true;
					anyChecked = true;
				}
				
				// Buttons are spaced 22 pixels apart below serverAuto; with serverAuto at Top 14,
				// the third server lands at 14 + 3 * 22 = 80.
				rdBtn.Top = serverAuto.Top + serverNumber * 22;
				rdBtn.Left = serverAuto.Left;
				rdBtn.Width = 400;
				
				// Each foreach pass has its own server variable, so each handler writes its own
				// URL as soon as its button is checked, before Apply.
				rdBtn.CheckedChanged += delegate(Object sender, EventArgs args) {
					if ((sender as RadioButton).Checked) {
						ConfigurationBrowser.HttpServer = server.Url;
					}
				};
				
				serverNumber++;
			}
			
			// With n servers, serverNumber ends at n + 1, so two servers give a height of 30 + 3 *
			// 22 = 96.
			httpPanel.Height = 30 + serverNumber * 22;
			updateSize();
			
			if (!anyChecked) {
				serverAuto.Checked = true;
			}
			
			
		}
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			try {
				// A load failure is written to config-log.txt in the working directory and shown,
				// and then the form closes.
				ConfigurationBrowser.Load();
			} catch (Exception ex) {
				try {
					File.WriteAllText("config-log.txt", ex.ToString());
				} catch { //Swallow
				}
				MessageBox.Show(ex.ToString());
				Close();
				return;
			}
			
			if (!ConfigurationBrowser.HttpProtocol) {
				rdProtocolLegacy.Checked = true;
			} else {
				// rdProtocolHttp is checked by default, so nothing raises CheckedChanged; the
				// handler is called directly to show the HTTP panel and size the form.
				rdProtocolHttp_CheckedChanged(null, null);
			}
			chkAutoServer.Checked = ConfigurationBrowser.AutoServer;
			chkAutoProxy.Checked = ConfigurationBrowser.AutoProxy;
			
			// The match ignores case, and any unknown value selects Http v1.1; a null leaves the
			// designer default, which is also Http v1.1.
			if (ConfigurationBrowser.ProxyType != null) {
				switch (ConfigurationBrowser.ProxyType.ToLower()) {
					case "http":
						radHttp.Checked = true;
						break;
					case "socks5":
						radSocks.Checked = true;
						break;
					default:
						radHttp11.Checked = true;
						break;
				}
			}
			
			inputProxyHost.Text = ConfigurationBrowser.ProxyHost;
			inputUsername.Text = ConfigurationBrowser.ProxyUsername;
			inputPassword.Text = ConfigurationBrowser.ProxyPassword;
			
			// The handler is attached before Checked is set, so a stored username unlocks both
			// text boxes; otherwise they stay read-only as the designer made them.
			chkUseAuth.CheckedChanged += new EventHandler(chkUseAuth_CheckedChanged);
			if (inputUsername.Text != "") {
				chkUseAuth.Checked = true;
			}

			foreach (string s in ConfigurationBrowser.ServerList) {
				inputServerList.Items.Add(s);
			}
			
			// Drawing from the stored list first keeps the form usable while the download runs.
			refreshHttpServerListUI();
			
			// Must follow the first draw, since the thread's redraw replaces those buttons.
			new Thread(refreshHttpServerList) { Name = "RefreshList" }.Start();
		}

		private void chkUseAuth_CheckedChanged(object sender, EventArgs e)
		{
			inputUsername.ReadOnly = !chkUseAuth.Checked;
			inputPassword.ReadOnly = !chkUseAuth.Checked;
			// Unchecking clears both fields, so Apply then saves empty credentials.
			if (!chkUseAuth.Checked) {
				inputUsername.Text = "";
				inputPassword.Text = "";
			}
		}
		
		private void actionApply_Click(object sender, System.EventArgs e)
		{
			try {
				ConfigurationBrowser.HttpProtocol = rdProtocolHttp.Checked;
				// The URL of a listed server was already written by its radio handler; only the
				// automatic choice is stored here.
				if (serverAuto.Checked) {
					ConfigurationBrowser.HttpServer = "auto";
				}
				ConfigurationBrowser.AutoServer = chkAutoServer.Checked;
				ConfigurationBrowser.AutoProxy = chkAutoProxy.Checked;
				
				// The saved list is replaced by the ListBox items in their shown order.
				ConfigurationBrowser.ServerList.Clear();
				foreach (string o in inputServerList.Items) {
					ConfigurationBrowser.ServerList.Add(o);
				}
				
				if (radHttp.Checked) {
					ConfigurationBrowser.ProxyType = "Http";
				} else if (radHttp11.Checked) {
					ConfigurationBrowser.ProxyType = "Http11";
				} else {
					ConfigurationBrowser.ProxyType = "Socks5";
				}
				
				ConfigurationBrowser.ProxyUsername = inputUsername.Text;
				ConfigurationBrowser.ProxyPassword = inputPassword.Text;
				ConfigurationBrowser.ProxyHost = inputProxyHost.Text.Trim();
				
				// With no proxy host, the type falls back to Http11 whatever radio button is
				// chosen.
				if (ConfigurationBrowser.ProxyHost == "") {
					ConfigurationBrowser.ProxyType = "Http11";
				}
				
				ConfigurationBrowser.Save();
				lblRestartMessage.Visible = true;
				// The restart notice stays for 6000 ms.
				timer.Interval = 6000;
				timer.Start();
			} catch (Exception ex) {
				MessageBox.Show("Failed to save configuration.");
				try {
					File.WriteAllText("config-log.txt", ex.ToString());
				} catch { //Swallow
				}
			}
		}

		private void actionRemoveSelected_Click(object sender, System.EventArgs e)
		{
			var count = inputServerList.SelectedItems.Count;
			if (count > 0) {
				object[] itemArr = new object[count];
				// The selection is copied first, because removing items changes SelectedItems
				// while it is being read.
				inputServerList.SelectedItems.CopyTo(itemArr, 0);
				foreach (object selObj in itemArr) {
					inputServerList.Items.Remove(selObj);
				}
			}
		}
		
		private void actionClearAll_Click(object sender, System.EventArgs e)
		{
			inputServerList.Items.Clear();
		}
		
		private void actionAddServer_Click(object sender, System.EventArgs e)
		{
			// The text is added as typed, with no trimming and no check for blanks or duplicates.
			inputServerList.Items.Add(inputAddServer.Text);
			inputAddServer.Text = "";
		}
		
		private void actionMoveDown_Click(object sender, System.EventArgs e)
		{
			// In a multi-selection, SelectedIndex is the lowest selected index, so only that item
			// moves; re-selecting it afterwards keeps repeated clicks moving the same item.
			if (inputServerList.SelectedIndex >= 0) {
				var index = inputServerList.SelectedIndex;
				var newIndex = index + 1;
				if (newIndex < inputServerList.Items.Count) {
					object selectedObject = inputServerList.Items[index];
					inputServerList.Items.RemoveAt(index);
					inputServerList.Items.Insert(newIndex, selectedObject);
					inputServerList.SelectedIndex = newIndex;
				}
			}
		}
		
		private void actionMoveUp_Click(object sender, System.EventArgs e)
		{
			if (inputServerList.SelectedIndex >= 0) {
				var index = inputServerList.SelectedIndex;
				var newIndex = index - 1;
				if (newIndex >= 0) {
					object selectedObject = inputServerList.Items[index];
					inputServerList.Items.RemoveAt(index);
					inputServerList.Items.Insert(newIndex, selectedObject);
					inputServerList.SelectedIndex = newIndex;
				}
			}
		}
		
		private void actionReset_Click(object sender, System.EventArgs e)
		{
			inputServerList.Items.Clear();
			// Reads Serverlist.default from the program folder, one server per line. The list is
			// cleared first, so if reading fails the list is left empty.
			foreach (string server in File.ReadAllLines(Application.StartupPath + "//Serverlist.default")) {
				inputServerList.Items.Add(server);
			}
		}
		
		private void radHttp_CheckedChanged(object sender, EventArgs e)
		{
			// Authentication fields are hidden only for Http v1.0.
			proxyAuthGroup.Visible = !radHttp.Checked;
		}
		
		/// <summary>
		/// The height is 166 pixels plus the visible panel; the legacy panel's 534 gives 700.
		/// </summary>
		void updateSize() {
			if (rdProtocolHttp.Checked) {
				this.Height = 166 + httpPanel.Height;
			} else {
				this.Height = 166 + legacyPanel.Height;
			}
		}
		
		void rdProtocolHttp_CheckedChanged(object sender, EventArgs e)
		{
			legacyPanel.Hide();
			httpPanel.Show();
			updateSize();
		}
		
		void rdProtocolLegacy_CheckedChanged(object sender, EventArgs e)
		{
			legacyPanel.Show();
			httpPanel.Hide();
			updateSize();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is disposed only when it is not null.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.actionMoveUp = new System.Windows.Forms.Button();
			this.actionMoveDown = new System.Windows.Forms.Button();
			this.actionReset = new System.Windows.Forms.Button();
			this.actionClearAll = new System.Windows.Forms.Button();
			this.actionRemoveSelected = new System.Windows.Forms.Button();
			this.inputAddServer = new System.Windows.Forms.TextBox();
			this.actionAddServer = new System.Windows.Forms.Button();
			this.inputServerList = new System.Windows.Forms.ListBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.radHttp11 = new System.Windows.Forms.RadioButton();
			this.radSocks = new System.Windows.Forms.RadioButton();
			this.radHttp = new System.Windows.Forms.RadioButton();
			this.label2 = new System.Windows.Forms.Label();
			this.infoMainServer = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.inputProxyHost = new System.Windows.Forms.TextBox();
			this.actionApply = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.proxyAuthGroup = new System.Windows.Forms.GroupBox();
			this.chkUseAuth = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.inputPassword = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.inputUsername = new System.Windows.Forms.TextBox();
			this.lblRestartMessage = new System.Windows.Forms.Label();
			this.chkAutoServer = new System.Windows.Forms.CheckBox();
			this.chkAutoProxy = new System.Windows.Forms.CheckBox();
			this.legacyPanel = new System.Windows.Forms.Panel();
			this.rdProtocolHttp = new System.Windows.Forms.RadioButton();
			this.rdProtocolLegacy = new System.Windows.Forms.RadioButton();
			this.httpPanel = new System.Windows.Forms.Panel();
			this.server02 = new System.Windows.Forms.RadioButton();
			this.server01 = new System.Windows.Forms.RadioButton();
			this.serverAuto = new System.Windows.Forms.RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.proxyAuthGroup.SuspendLayout();
			this.legacyPanel.SuspendLayout();
			this.httpPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.groupBox1.Controls.Add(this.actionMoveUp);
			this.groupBox1.Controls.Add(this.actionMoveDown);
			this.groupBox1.Controls.Add(this.actionReset);
			this.groupBox1.Controls.Add(this.actionClearAll);
			this.groupBox1.Controls.Add(this.actionRemoveSelected);
			this.groupBox1.Controls.Add(this.inputAddServer);
			this.groupBox1.Controls.Add(this.actionAddServer);
			this.groupBox1.Controls.Add(this.inputServerList);
			this.groupBox1.Location = new System.Drawing.Point(9, 31);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(236, 490);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Server list";
			// 
			// actionMoveUp
			// 
			this.actionMoveUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.actionMoveUp.Location = new System.Drawing.Point(112, 391);
			this.actionMoveUp.Name = "actionMoveUp";
			this.actionMoveUp.Size = new System.Drawing.Size(110, 27);
			this.actionMoveUp.TabIndex = 10;
			this.actionMoveUp.Text = "Move up";
			this.actionMoveUp.UseVisualStyleBackColor = true;
			this.actionMoveUp.Click += new System.EventHandler(this.actionMoveUp_Click);
			// 
			// actionMoveDown
			// 
			this.actionMoveDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.actionMoveDown.Location = new System.Drawing.Point(0, 391);
			this.actionMoveDown.Name = "actionMoveDown";
			this.actionMoveDown.Size = new System.Drawing.Size(110, 27);
			this.actionMoveDown.TabIndex = 9;
			this.actionMoveDown.Text = "Move down";
			this.actionMoveDown.UseVisualStyleBackColor = true;
			this.actionMoveDown.Click += new System.EventHandler(this.actionMoveDown_Click);
			// 
			// actionReset
			// 
			this.actionReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.actionReset.Location = new System.Drawing.Point(0, 457);
			this.actionReset.Name = "actionReset";
			this.actionReset.Size = new System.Drawing.Size(222, 27);
			this.actionReset.TabIndex = 10;
			this.actionReset.Text = "Reset list";
			this.actionReset.UseVisualStyleBackColor = true;
			this.actionReset.Click += new System.EventHandler(this.actionReset_Click);
			// 
			// actionClearAll
			// 
			this.actionClearAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.actionClearAll.Location = new System.Drawing.Point(112, 424);
			this.actionClearAll.Name = "actionClearAll";
			this.actionClearAll.Size = new System.Drawing.Size(110, 27);
			this.actionClearAll.TabIndex = 8;
			this.actionClearAll.Text = "Clear all";
			this.actionClearAll.UseVisualStyleBackColor = true;
			this.actionClearAll.Click += new System.EventHandler(this.actionClearAll_Click);
			// 
			// actionRemoveSelected
			// 
			this.actionRemoveSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.actionRemoveSelected.Location = new System.Drawing.Point(0, 424);
			this.actionRemoveSelected.Name = "actionRemoveSelected";
			this.actionRemoveSelected.Size = new System.Drawing.Size(110, 27);
			this.actionRemoveSelected.TabIndex = 7;
			this.actionRemoveSelected.Text = "Remove selected";
			this.actionRemoveSelected.UseVisualStyleBackColor = true;
			this.actionRemoveSelected.Click += new System.EventHandler(this.actionRemoveSelected_Click);
			// 
			// inputAddServer
			// 
			this.inputAddServer.Location = new System.Drawing.Point(6, 23);
			this.inputAddServer.Name = "inputAddServer";
			this.inputAddServer.Size = new System.Drawing.Size(148, 20);
			this.inputAddServer.TabIndex = 6;
			// 
			// actionAddServer
			// 
			this.actionAddServer.Location = new System.Drawing.Point(160, 19);
			this.actionAddServer.Name = "actionAddServer";
			this.actionAddServer.Size = new System.Drawing.Size(68, 27);
			this.actionAddServer.TabIndex = 1;
			this.actionAddServer.Text = "Add";
			this.actionAddServer.UseVisualStyleBackColor = true;
			this.actionAddServer.Click += new System.EventHandler(this.actionAddServer_Click);
			// 
			// inputServerList
			// 
			this.inputServerList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left)));
			this.inputServerList.FormattingEnabled = true;
			this.inputServerList.Location = new System.Drawing.Point(6, 52);
			this.inputServerList.Name = "inputServerList";
			this.inputServerList.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.inputServerList.Size = new System.Drawing.Size(222, 316);
			this.inputServerList.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.radHttp11);
			this.groupBox2.Controls.Add(this.radSocks);
			this.groupBox2.Controls.Add(this.radHttp);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.infoMainServer);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.inputProxyHost);
			this.groupBox2.Location = new System.Drawing.Point(249, 31);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(242, 192);
			this.groupBox2.TabIndex = 2;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "SOCKS 5 Proxy";
			// 
			// radHttp11
			// 
			this.radHttp11.AutoSize = true;
			this.radHttp11.Checked = true;
			this.radHttp11.Location = new System.Drawing.Point(9, 23);
			this.radHttp11.Name = "radHttp11";
			this.radHttp11.Size = new System.Drawing.Size(69, 17);
			this.radHttp11.TabIndex = 8;
			this.radHttp11.TabStop = true;
			this.radHttp11.Text = "Http v1.1";
			this.radHttp11.UseVisualStyleBackColor = true;
			// 
			// radSocks
			// 
			this.radSocks.AutoSize = true;
			this.radSocks.Location = new System.Drawing.Point(9, 69);
			this.radSocks.Name = "radSocks";
			this.radSocks.Size = new System.Drawing.Size(61, 17);
			this.radSocks.TabIndex = 7;
			this.radSocks.Text = "Socks5";
			this.radSocks.UseVisualStyleBackColor = true;
			// 
			// radHttp
			// 
			this.radHttp.AutoSize = true;
			this.radHttp.Location = new System.Drawing.Point(9, 46);
			this.radHttp.Name = "radHttp";
			this.radHttp.Size = new System.Drawing.Size(69, 17);
			this.radHttp.TabIndex = 6;
			this.radHttp.Text = "Http v1.0";
			this.radHttp.UseVisualStyleBackColor = true;
			this.radHttp.CheckedChanged += new System.EventHandler(this.radHttp_CheckedChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 139);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(105, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Using Jallalin server:";
			// 
			// infoMainServer
			// 
			this.infoMainServer.Location = new System.Drawing.Point(5, 158);
			this.infoMainServer.Name = "infoMainServer";
			this.infoMainServer.ReadOnly = true;
			this.infoMainServer.Size = new System.Drawing.Size(229, 20);
			this.infoMainServer.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 97);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(219, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Proxy server ip:port (leave blank for no proxy)";
			// 
			// inputProxyHost
			// 
			this.inputProxyHost.Location = new System.Drawing.Point(6, 116);
			this.inputProxyHost.Name = "inputProxyHost";
			this.inputProxyHost.Size = new System.Drawing.Size(228, 20);
			this.inputProxyHost.TabIndex = 2;
			// 
			// actionApply
			// 
			this.actionApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.actionApply.Location = new System.Drawing.Point(411, 607);
			this.actionApply.Name = "actionApply";
			this.actionApply.Size = new System.Drawing.Size(121, 27);
			this.actionApply.TabIndex = 9;
			this.actionApply.Text = "Apply settings";
			this.actionApply.UseVisualStyleBackColor = true;
			this.actionApply.Click += new System.EventHandler(this.actionApply_Click);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(249, 384);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(242, 141);
			this.label3.TabIndex = 6;
			this.label3.Text = resources.GetString("label3.Text");
			// 
			// proxyAuthGroup
			// 
			this.proxyAuthGroup.Controls.Add(this.chkUseAuth);
			this.proxyAuthGroup.Controls.Add(this.label4);
			this.proxyAuthGroup.Controls.Add(this.inputPassword);
			this.proxyAuthGroup.Controls.Add(this.label5);
			this.proxyAuthGroup.Controls.Add(this.inputUsername);
			this.proxyAuthGroup.Location = new System.Drawing.Point(249, 229);
			this.proxyAuthGroup.Name = "proxyAuthGroup";
			this.proxyAuthGroup.Size = new System.Drawing.Size(242, 140);
			this.proxyAuthGroup.TabIndex = 11;
			this.proxyAuthGroup.TabStop = false;
			this.proxyAuthGroup.Text = "Proxy Authentication";
			// 
			// chkUseAuth
			// 
			this.chkUseAuth.AutoSize = true;
			this.chkUseAuth.Location = new System.Drawing.Point(6, 27);
			this.chkUseAuth.Name = "chkUseAuth";
			this.chkUseAuth.Size = new System.Drawing.Size(179, 17);
			this.chkUseAuth.TabIndex = 10;
			this.chkUseAuth.Text = "Proxy server uses authentication";
			this.chkUseAuth.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(5, 93);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(53, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "Password";
			// 
			// inputPassword
			// 
			this.inputPassword.Location = new System.Drawing.Point(5, 112);
			this.inputPassword.Name = "inputPassword";
			this.inputPassword.ReadOnly = true;
			this.inputPassword.Size = new System.Drawing.Size(229, 20);
			this.inputPassword.TabIndex = 8;
			this.inputPassword.UseSystemPasswordChar = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 51);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(55, 13);
			this.label5.TabIndex = 7;
			this.label5.Text = "Username";
			// 
			// inputUsername
			// 
			this.inputUsername.Location = new System.Drawing.Point(6, 70);
			this.inputUsername.Name = "inputUsername";
			this.inputUsername.ReadOnly = true;
			this.inputUsername.Size = new System.Drawing.Size(228, 20);
			this.inputUsername.TabIndex = 6;
			// 
			// lblRestartMessage
			// 
			this.lblRestartMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblRestartMessage.BackColor = System.Drawing.Color.FromArgb(255, 255, 170);
			this.lblRestartMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblRestartMessage.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
			this.lblRestartMessage.Location = new System.Drawing.Point(12, 607);
			this.lblRestartMessage.Name = "lblRestartMessage";
			this.lblRestartMessage.Size = new System.Drawing.Size(392, 27);
			this.lblRestartMessage.TabIndex = 12;
			this.lblRestartMessage.Text = "New settings applied. Restart Cube Browser";
			this.lblRestartMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblRestartMessage.Visible = false;
			// 
			// chkAutoServer
			// 
			this.chkAutoServer.AutoSize = true;
			this.chkAutoServer.Location = new System.Drawing.Point(9, 8);
			this.chkAutoServer.Name = "chkAutoServer";
			this.chkAutoServer.Size = new System.Drawing.Size(161, 17);
			this.chkAutoServer.TabIndex = 13;
			this.chkAutoServer.Text = "Automatically get best server";
			this.chkAutoServer.UseVisualStyleBackColor = true;
			// 
			// chkAutoProxy
			// 
			this.chkAutoProxy.AutoSize = true;
			this.chkAutoProxy.Location = new System.Drawing.Point(249, 8);
			this.chkAutoProxy.Name = "chkAutoProxy";
			this.chkAutoProxy.Size = new System.Drawing.Size(189, 17);
			this.chkAutoProxy.TabIndex = 14;
			this.chkAutoProxy.Text = "Detect proxy settings automatically";
			this.chkAutoProxy.UseVisualStyleBackColor = true;
			// 
			// legacyPanel
			// 
			this.legacyPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.legacyPanel.Controls.Add(this.chkAutoServer);
			this.legacyPanel.Controls.Add(this.chkAutoProxy);
			this.legacyPanel.Controls.Add(this.groupBox1);
			this.legacyPanel.Controls.Add(this.groupBox2);
			this.legacyPanel.Controls.Add(this.label3);
			this.legacyPanel.Controls.Add(this.proxyAuthGroup);
			this.legacyPanel.Location = new System.Drawing.Point(23, 62);
			this.legacyPanel.Name = "legacyPanel";
			this.legacyPanel.Size = new System.Drawing.Size(500, 534);
			this.legacyPanel.TabIndex = 16;
			this.legacyPanel.Visible = false;
			// 
			// rdProtocolHttp
			// 
			this.rdProtocolHttp.AutoSize = true;
			this.rdProtocolHttp.Checked = true;
			this.rdProtocolHttp.Location = new System.Drawing.Point(23, 12);
			this.rdProtocolHttp.Name = "rdProtocolHttp";
			this.rdProtocolHttp.Size = new System.Drawing.Size(86, 17);
			this.rdProtocolHttp.TabIndex = 17;
			this.rdProtocolHttp.TabStop = true;
			this.rdProtocolHttp.Text = "Http protocol";
			this.rdProtocolHttp.UseVisualStyleBackColor = true;
			this.rdProtocolHttp.CheckedChanged += new System.EventHandler(this.rdProtocolHttp_CheckedChanged);
			// 
			// rdProtocolLegacy
			// 
			this.rdProtocolLegacy.AutoSize = true;
			this.rdProtocolLegacy.Location = new System.Drawing.Point(23, 35);
			this.rdProtocolLegacy.Name = "rdProtocolLegacy";
			this.rdProtocolLegacy.Size = new System.Drawing.Size(101, 17);
			this.rdProtocolLegacy.TabIndex = 18;
			this.rdProtocolLegacy.Text = "Legacy protocol";
			this.rdProtocolLegacy.UseVisualStyleBackColor = true;
			this.rdProtocolLegacy.CheckedChanged += new System.EventHandler(this.rdProtocolLegacy_CheckedChanged);
			// 
			// httpPanel
			// 
			this.httpPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.httpPanel.Controls.Add(this.serverAuto);
			this.httpPanel.Controls.Add(this.server02);
			this.httpPanel.Controls.Add(this.server01);
			this.httpPanel.Location = new System.Drawing.Point(23, 62);
			this.httpPanel.Name = "httpPanel";
			this.httpPanel.Size = new System.Drawing.Size(500, 95);
			this.httpPanel.TabIndex = 19;
			// 
			// server02
			// 
			this.server02.AutoSize = true;
			this.server02.Location = new System.Drawing.Point(9, 60);
			this.server02.Name = "server02";
			this.server02.Size = new System.Drawing.Size(156, 17);
			this.server02.TabIndex = 1;
			this.server02.Text = "Back-up server (reserver02)";
			this.server02.UseVisualStyleBackColor = true;
			// 
			// server01
			// 
			this.server01.AutoSize = true;
			this.server01.Location = new System.Drawing.Point(9, 37);
			this.server01.Name = "server01";
			this.server01.Size = new System.Drawing.Size(167, 17);
			this.server01.TabIndex = 0;
			this.server01.Text = "Production server (reserver01)";
			this.server01.UseVisualStyleBackColor = true;
			// 
			// serverAuto
			// 
			this.serverAuto.AutoSize = true;
			this.serverAuto.Checked = true;
			this.serverAuto.Location = new System.Drawing.Point(9, 14);
			this.serverAuto.Name = "serverAuto";
			this.serverAuto.Size = new System.Drawing.Size(227, 17);
			this.serverAuto.TabIndex = 2;
			this.serverAuto.Text = "Auto select (based on geographic location)";
			this.serverAuto.UseVisualStyleBackColor = true;
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(537, 646);
			this.Controls.Add(this.httpPanel);
			this.Controls.Add(this.rdProtocolLegacy);
			this.Controls.Add(this.rdProtocolHttp);
			this.Controls.Add(this.lblRestartMessage);
			this.Controls.Add(this.actionApply);
			this.Controls.Add(this.legacyPanel);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.Text = "Cube Browser configuration";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.proxyAuthGroup.ResumeLayout(false);
			this.proxyAuthGroup.PerformLayout();
			this.legacyPanel.ResumeLayout(false);
			this.legacyPanel.PerformLayout();
			this.httpPanel.ResumeLayout(false);
			this.httpPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// These two designer buttons only show until the first refresh removes them.
		/// </summary>
		private System.Windows.Forms.RadioButton server02;
		private System.Windows.Forms.RadioButton server01;
		/// <summary>
		/// The only control kept in httpPanel across refreshes; its Top is where the server buttons
		/// are placed from.
		/// </summary>
		private System.Windows.Forms.RadioButton serverAuto;
		private System.Windows.Forms.Panel httpPanel;
		private System.Windows.Forms.Panel legacyPanel;
		private System.Windows.Forms.RadioButton rdProtocolLegacy;
		private System.Windows.Forms.RadioButton rdProtocolHttp;
		private System.Windows.Forms.CheckBox chkAutoProxy;
		private System.Windows.Forms.CheckBox chkAutoServer;
		private System.Windows.Forms.Label lblRestartMessage;
		private System.Windows.Forms.GroupBox proxyAuthGroup;
		private System.Windows.Forms.CheckBox chkUseAuth;
		private System.Windows.Forms.TextBox inputPassword;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox inputUsername;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.RadioButton radSocks;
		private System.Windows.Forms.RadioButton radHttp;
		private System.Windows.Forms.RadioButton radHttp11;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button actionReset;
		private System.Windows.Forms.Button actionMoveDown;
		private System.Windows.Forms.Button actionMoveUp;
		private System.Windows.Forms.Button actionApply;
		private System.Windows.Forms.Button actionAddServer;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox infoMainServer;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListBox inputServerList;
		private System.Windows.Forms.TextBox inputAddServer;
		private System.Windows.Forms.Button actionRemoveSelected;
		private System.Windows.Forms.Button actionClearAll;
		private System.Windows.Forms.TextBox inputProxyHost;
		private System.ComponentModel.IContainer components;
	}
}
