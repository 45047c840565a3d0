/*
 * Runs a tray-resident main form that uploads one local file to an FTP server and records the
 * resulting HTTP link. Settings live in static fields that LoadAll fills from data.fu and SaveAll
 * writes back, and static hotkey handlers reach the form through ptr. The upload button or the
 * Ctrl+Alt+S hotkey starts Upload on a worker thread, which does all network work with FtpClient
 * and touches controls only through Invoke. Upload picks a server, tries the others when space
 * runs short, sends the file, and then stores, copies and shows the link. The clipboard is
 * accessed through direct User32 and Shell32 calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using BytesRoad.Net.Ftp;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading;
using System.Media;

namespace FTPUploader
{
	public class MainWindow : System.Windows.Forms.Form	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox filePath;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem programToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem opcjeToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem zamknijToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem bazaSerwerówToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pomocToolStripMenuItem;
		private System.Windows.Forms.Button chooseFile;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button upload;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox lastLink;
		private System.Windows.Forms.OpenFileDialog openFile;		
		private System.Windows.Forms.ToolStripMenuItem bazaLinkówToolStripMenuItem1;
		private System.Windows.Forms.NotifyIcon tray;
		private System.Windows.Forms.ContextMenuStrip trayContext;
		private System.Windows.Forms.ToolStripMenuItem pokażToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem opcjeToolStripMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem bazaSerwerówToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem bazaLinkówToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem pomocToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem zamknijToolStripMenuItem2;
		/// <summary>
		/// The form instance, set in the constructor, through which the static handlers reach its
		/// controls.
		/// </summary>
		public static MainWindow ptr;
		/// <summary>
		/// These lists and settings are replaced wholesale by LoadAll and written out by SaveAll.
		/// </summary>
		public static List<Server> serverList;
		public static List<LinkClass> linkList;
		public static string password;
		public static bool useHotkeys;
		public static CHotKeyManager HKeys;
		/// <summary>
		/// Hold the values returned when the two hotkeys are registered.
		/// </summary>
		public static int id1;
		public static int id2;

		/// <summary>
		/// Serializes the settings to XML in memory and writes the transformed bytes to data.fu, a
		/// path relative to the working directory.
		/// </summary>
		public static void SaveAll(){
			SerializationClass serialization = new SerializationClass();
			serialization.pass = password;
			serialization.serverList = serverList;
			serialization.hotkeys = useHotkeys;
			serialization.linkList = linkList;
			XmlSerializer formatter = new XmlSerializer(typeof(SerializationClass));
			MemoryStream stream = new MemoryStream();
			formatter.Serialize(stream, serialization);
			FileStream plik = null;
			// The file is truncated first because File.OpenWrite keeps the existing length, so a
			// shorter save would otherwise leave old bytes after the new ones.
			if(File.Exists("data.fu")){
				plik = File.Open("data.fu", FileMode.Truncate, FileAccess.Write);
				plik.Close();
			}
			plik = File.OpenWrite("data.fu");
			Byte[] streamInBytes = stream.ToArray();
			// Replaces every byte b with 255 - b, so '<' (0x3C) becomes 0xC3. LoadAll applies the
			// same step to restore the bytes, since 255 - (255 - b) = b.
			for(UInt32 i = 0; i < streamInBytes.Length; ++i){
				streamInBytes[i] = (byte)(255 - streamInBytes[i]);
			}
			plik.Write(streamInBytes, 0, streamInBytes.Length);
			plik.Close();
			stream.Close();
		}
		
		/// <summary>
		/// Does nothing when data.fu is absent, which leaves the constructor's defaults in place.
		/// Otherwise it reads the whole file, undoes the byte inversion and deserializes,
		/// overwriting every setting including both lists.
		/// </summary>
		public static void LoadAll(){
			if(File.Exists("data.fu")){
				SerializationClass serialization = new SerializationClass();
				XmlSerializer formatter = new XmlSerializer(typeof(SerializationClass));
				FileStream plik = File.OpenRead("data.fu");
				MemoryStream stream = new MemoryStream();
				byte[] streamInBytes = new Byte[plik.Length];
				plik.Read(streamInBytes,0,(int)plik.Length);
				plik.Close();
				for(UInt32 i = 0; i < streamInBytes.Length; ++i){
					streamInBytes[i] = (byte)(255 - streamInBytes[i]);
				}
				stream.Write(streamInBytes, 0, streamInBytes.Length);
				stream.Position = 0;
				serialization = (SerializationClass)formatter.Deserialize(stream);
				password = serialization.pass;
				serverList = serialization.serverList;
				useHotkeys = serialization.hotkeys;
				linkList = serialization.linkList;
			}
		}
		
		/// <summary>
		/// Defaults are set before LoadAll so that a missing file still leaves empty lists and
		/// hotkeys on. The hotkeys are registered after LoadAll because useHotkeys may come from
		/// the file: Ctrl+Alt+S goes to UploadByHotkey and Ctrl+Alt+L to GetLinkByHotkey. The form
		/// then starts hidden and minimized, with tray item 0 carrying its hidden-state label.
		/// </summary>
		public MainWindow()	{
			password = "";
			useHotkeys = true;
			HKeys = new CHotKeyManager();
			id1 = 0;
			ptr = this;
			serverList = new List<Server>();
			linkList = new List<LinkClass>();
			LoadAll();
			if(useHotkeys){
				id1 = HKeys.RegisterHotKey(Keys.S,CHotKeyManager.KeyModifiers.Alt | CHotKeyManager.KeyModifiers.Control,new EventHandler(UploadByHotkey));
				id2 = HKeys.RegisterHotKey(Keys.L,CHotKeyManager.KeyModifiers.Alt | CHotKeyManager.KeyModifiers.Control,new EventHandler(GetLinkByHotkey));
			}
			InitializeComponent();
			Hide();
			WindowState = FormWindowState.Minimized;
			trayContext.Items[0].Text = "Pokaż";
		}

		protected override void Dispose(bool disposing)	{
			if (disposing)	{
				if (components != null)	{
					components.Dispose();
				}
				// Mono's NotifyIcon does not join the container it is given, so it is disposed here.
				tray.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls and wires their handlers. The tray icon and its menu
		/// join components, and item 0 of trayContext is the show/hide entry that the visibility
		/// handlers relabel.
		/// </summary>
		private void InitializeComponent()	{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
			this.filePath = new System.Windows.Forms.TextBox();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.programToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.opcjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.zamknijToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bazaSerwerówToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bazaLinkówToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.pomocToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.chooseFile = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.upload = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.lastLink = new System.Windows.Forms.TextBox();
			this.openFile = new System.Windows.Forms.OpenFileDialog();
			this.tray = new System.Windows.Forms.NotifyIcon(this.components);
			this.trayContext = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.pokażToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.opcjeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.bazaSerwerówToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.bazaLinkówToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.pomocToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.zamknijToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.trayContext.SuspendLayout();
			this.SuspendLayout();
			// 
			// filePath
			// 
			this.filePath.AllowDrop = true;
			this.filePath.Location = new System.Drawing.Point(12, 40);
			this.filePath.Name = "filePath";
			this.filePath.Size = new System.Drawing.Size(310, 20);
			this.filePath.TabIndex = 0;
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.programToolStripMenuItem,
				this.bazaSerwerówToolStripMenuItem,
				this.bazaLinkówToolStripMenuItem1,
				this.pomocToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(334, 24);
			this.menuStrip1.TabIndex = 1;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// programToolStripMenuItem
			// 
			this.programToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.opcjeToolStripMenuItem,
				this.toolStripSeparator1,
				this.zamknijToolStripMenuItem});
			this.programToolStripMenuItem.Name = "programToolStripMenuItem";
			this.programToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
			this.programToolStripMenuItem.Text = "Program";
			// 
			// opcjeToolStripMenuItem
			// 
			this.opcjeToolStripMenuItem.Name = "opcjeToolStripMenuItem";
			this.opcjeToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.opcjeToolStripMenuItem.Text = "Opcje...";
			this.opcjeToolStripMenuItem.Click += new System.EventHandler(this.opcjeToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(114, 6);
			// 
			// zamknijToolStripMenuItem
			// 
			this.zamknijToolStripMenuItem.Name = "zamknijToolStripMenuItem";
			this.zamknijToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
			this.zamknijToolStripMenuItem.Text = "Zamknij";
			this.zamknijToolStripMenuItem.Click += new System.EventHandler(this.zamknijToolStripMenuItem_Click);
			// 
			// bazaSerwerówToolStripMenuItem
			// 
			this.bazaSerwerówToolStripMenuItem.Name = "bazaSerwerówToolStripMenuItem";
			this.bazaSerwerówToolStripMenuItem.Size = new System.Drawing.Size(96, 20);
			this.bazaSerwerówToolStripMenuItem.Text = "Baza serwerów";
			this.bazaSerwerówToolStripMenuItem.Click += new System.EventHandler(this.bazaSerwerówToolStripMenuItem_Click);
			// 
			// bazaLinkówToolStripMenuItem1
			// 
			this.bazaLinkówToolStripMenuItem1.Name = "bazaLinkówToolStripMenuItem1";
			this.bazaLinkówToolStripMenuItem1.Size = new System.Drawing.Size(81, 20);
			this.bazaLinkówToolStripMenuItem1.Text = "Baza linków";
			this.bazaLinkówToolStripMenuItem1.Click += new System.EventHandler(this.bazaLinkówToolStripMenuItem1_Click);
			// 
			// pomocToolStripMenuItem
			// 
			this.pomocToolStripMenuItem.Name = "pomocToolStripMenuItem";
			this.pomocToolStripMenuItem.Size = new System.Drawing.Size(86, 20);
			this.pomocToolStripMenuItem.Text = "O programie";
			this.pomocToolStripMenuItem.Click += new System.EventHandler(this.PomocToolStripMenuItemClick);
			// 
			// chooseFile
			// 
			this.chooseFile.Location = new System.Drawing.Point(12, 66);
			this.chooseFile.Name = "chooseFile";
			this.chooseFile.Size = new System.Drawing.Size(150, 20);
			this.chooseFile.TabIndex = 2;
			this.chooseFile.Text = "Wybierz plik";
			this.chooseFile.UseVisualStyleBackColor = true;
			this.chooseFile.Click += new System.EventHandler(this.chooseFile_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 13);
			this.label1.TabIndex = 3;
			this.label1.Text = "Ścieżka do pliku:";
			// 
			// upload
			// 
			this.upload.Location = new System.Drawing.Point(172, 66);
			this.upload.Name = "upload";
			this.upload.Size = new System.Drawing.Size(150, 20);
			this.upload.TabIndex = 4;
			this.upload.Text = "Wyślij";
			this.upload.UseVisualStyleBackColor = true;
			this.upload.Click += new System.EventHandler(this.upload_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 89);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 13);
			this.label2.TabIndex = 5;
			this.label2.Text = "Ostatni link:";
			// 
			// lastLink
			// 
			this.lastLink.Location = new System.Drawing.Point(12, 105);
			this.lastLink.Name = "lastLink";
			this.lastLink.ReadOnly = true;
			this.lastLink.Size = new System.Drawing.Size(310, 20);
			this.lastLink.TabIndex = 6;
			this.lastLink.Click += new System.EventHandler(this.lastLink_Click);
			// 
			// openFile
			// 
			this.openFile.FileName = "openFileDialog1";
			// 
			// tray
			// 
			this.tray.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.tray.ContextMenuStrip = this.trayContext;
			this.tray.Icon = ((System.Drawing.Icon)(resources.GetObject("tray.Icon")));
			this.tray.Text = "FTPUploader";
			this.tray.Visible = true;
			this.tray.DoubleClick += new System.EventHandler(this.Tray_DoubleClick);
			// 
			// trayContext
			// 
			this.trayContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.pokażToolStripMenuItem,
				this.toolStripSeparator2,
				this.opcjeToolStripMenuItem1,
				this.toolStripSeparator3,
				this.bazaSerwerówToolStripMenuItem1,
				this.bazaLinkówToolStripMenuItem,
				this.toolStripSeparator4,
				this.pomocToolStripMenuItem1,
				this.zamknijToolStripMenuItem2});
			this.trayContext.Name = "trayContext";
			this.trayContext.Size = new System.Drawing.Size(152, 154);
			// 
			// pokażToolStripMenuItem
			// 
			this.pokażToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
			this.pokażToolStripMenuItem.Name = "pokażToolStripMenuItem";
			this.pokażToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.pokażToolStripMenuItem.Text = "Pokaż";
			this.pokażToolStripMenuItem.Click += new System.EventHandler(this.PokażToolStripMenuItemClick);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(148, 6);
			// 
			// opcjeToolStripMenuItem1
			// 
			this.opcjeToolStripMenuItem1.Name = "opcjeToolStripMenuItem1";
			this.opcjeToolStripMenuItem1.Size = new System.Drawing.Size(151, 22);
			this.opcjeToolStripMenuItem1.Text = "Opcje";
			this.opcjeToolStripMenuItem1.Click += new System.EventHandler(this.OpcjeToolStripMenuItem1Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(148, 6);
			// 
			// bazaSerwerówToolStripMenuItem1
			// 
			this.bazaSerwerówToolStripMenuItem1.Name = "bazaSerwerówToolStripMenuItem1";
			this.bazaSerwerówToolStripMenuItem1.Size = new System.Drawing.Size(151, 22);
			this.bazaSerwerówToolStripMenuItem1.Text = "Baza serwerów";
			this.bazaSerwerówToolStripMenuItem1.Click += new System.EventHandler(this.BazaSerwerówToolStripMenuItem1Click);
			// 
			// bazaLinkówToolStripMenuItem
			// 
			this.bazaLinkówToolStripMenuItem.Name = "bazaLinkówToolStripMenuItem";
			this.bazaLinkówToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
			this.bazaLinkówToolStripMenuItem.Text = "Baza linków";
			this.bazaLinkówToolStripMenuItem.Click += new System.EventHandler(this.BazaLinkówToolStripMenuItemClick);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(148, 6);
			// 
			// pomocToolStripMenuItem1
			// 
			this.pomocToolStripMenuItem1.Name = "pomocToolStripMenuItem1";
			this.pomocToolStripMenuItem1.Size = new System.Drawing.Size(151, 22);
			this.pomocToolStripMenuItem1.Text = "Pomoc";
			this.pomocToolStripMenuItem1.Click += new System.EventHandler(this.PomocToolStripMenuItemClick);
			// 
			// zamknijToolStripMenuItem2
			// 
			this.zamknijToolStripMenuItem2.Name = "zamknijToolStripMenuItem2";
			this.zamknijToolStripMenuItem2.Size = new System.Drawing.Size(151, 22);
			this.zamknijToolStripMenuItem2.Text = "Zamknij";
			this.zamknijToolStripMenuItem2.Click += new System.EventHandler(this.ZamknijToolStripMenuItem2Click);
			// 
			// MainWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(334, 136);
			this.Controls.Add(this.lastLink);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chooseFile);
			this.Controls.Add(this.filePath);
			this.Controls.Add(this.menuStrip1);
			this.Controls.Add(this.upload);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "MainWindow";
			this.ShowInTaskbar = false;
			this.Text = "FTPUploader";
			this.SizeChanged += new System.EventHandler(this.MainWindow_SizeChanged);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.trayContext.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		/// <summary>
		/// Copies the link currently shown in the form to the clipboard and plays a sound as
		/// confirmation.
		/// </summary>
		public static void GetLinkByHotkey(object sender, EventArgs e){
			ClipboardSetText(ptr.lastLink.Text);
			SystemSounds.Exclamation.Play();
		}

		private void zamknijToolStripMenuItem_Click(object sender, EventArgs e)	{
			Close();
		}

		private void chooseFile_Click(object sender, EventArgs e)	{
			// Clears the name so the dialog opens with an empty name field; filePath changes only
			// when the user confirms.
			openFile.FileName = "";
			if(openFile.ShowDialog() == DialogResult.OK)	{
				filePath.Text = openFile.FileName;
			}
		}

		private void bazaSerwerówToolStripMenuItem_Click(object sender, EventArgs e)	{
			ServersBase serversBase = new ServersBase();
			serversBase.ShowDialog();
		}

		/// <summary>
		/// Refuses an empty path; otherwise it runs Upload on a new thread so the form keeps
		/// responding during the transfer.
		/// </summary>
		private void upload_Click(object sender, EventArgs e)	{
			if(filePath.Text == "")
			{
				MessageBox.Show("Podaj ścieżkę do pliku");
				return;
			}
			Thread uploadWatek = new Thread(new ThreadStart(Upload));
			uploadWatek.Start();
		}
		
		/// <summary>
		/// Acts only when the clipboard holds a file list of exactly one entry; no file list
		/// (null), an empty list or several files are ignored. The path is written into filePath
		/// because Upload reads it from there.
		/// </summary>
		public static void UploadByHotkey(Object sender, EventArgs e){
			string[] dropedFiles = ClipboardGetFileDropList();
			if(dropedFiles != null && dropedFiles.Length < 2 && dropedFiles.Length > 0)
			{
				ptr.filePath.Text = dropedFiles[0];
				Thread uploadWatek = new Thread(new ThreadStart(ptr.Upload));
				SystemSounds.Asterisk.Play();
				uploadWatek.Start();
			}
		}
		/// <summary>
		/// Runs on a worker thread. It picks a random server, connects on port 21 and checks
		/// whether the file fits. If the file does not fit, it tries every server in turn from
		/// index 0 and keeps the first with room, so server always names the one actually used when
		/// the link is built.
		/// </summary>
		private void Upload(){
			if(serverList.Count < 1){
				Invoke((MethodInvoker)delegate{ MessageBox.Show("Brak serwerów w bazie"); });
				return;
			}
			Random rand = new Random();
			// Random.Next(n) returns a value from 0 to n - 1, which is a valid index because the
			// list is non-empty at this point.
			Int32 server = rand.Next(serverList.Count);
			string path = null;
			// The form's controls and the tray belong to the UI thread, so they are used through Invoke.
			Invoke((MethodInvoker)delegate{
				upload.Enabled = false;
				chooseFile.Enabled = false;
				filePath.Enabled = false;
				// The path is copied inside Invoke because filePath may only be read on the UI
				// thread; the worker uses this copy afterwards.
				path = filePath.Text;
				tray.Text = "Wysyłanie...";
				tray.ShowBalloonTip(2,"FTPUplaoder", "Wysyłanie",ToolTipIcon.Info);
			});
			FtpClient ftpClient = new FtpClient();
			FileStream stream = null;
			try	{
				ftpClient.PassiveMode = true;
				ftpClient.Connect(-1, serverList[server].serverAdress, 21);
				ftpClient.Login(-1, serverList[server].login, serverList[server].password);
				stream = File.OpenRead(path);
				// Int64.MaxValue lets any file length pass the check when dontCheckCap skips the
				// measurement.
				long capicity = Int64.MaxValue;
				long sizeUsed;
				if(!serverList[server].dontCheckCap)
				{
					sizeUsed = ServersBase.CalcUsedSpace("/", ftpClient);
					// capicity is in megabytes: with a value of 10 and 3,000,000 bytes already
					// used, 10 * 1048576 - 3,000,000 = 7,485,760 bytes remain.
					capicity = (long)(serverList[server].capicity * 1048576) - sizeUsed;
				}
				if(stream.Length > capicity)
				{
					Boolean ok = false;
					// Each attempt drops the current connection and logs in afresh, and the loop
					// includes the server already tried.
					for(Int32 i = 0; i < serverList.Count; ++i){
						capicity = Int64.MaxValue;
						ftpClient.Dispose();
						ftpClient = new FtpClient();
						ftpClient.PassiveMode = true;
						ftpClient.Connect(-1, serverList[i].serverAdress, 21);
						ftpClient.Login(-1, serverList[i].login, serverList[i].password);
						if(!serverList[i].dontCheckCap)
						{
							sizeUsed = ServersBase.CalcUsedSpace("/", ftpClient);
							capicity = (long)(serverList[i].capicity * 1048576) - sizeUsed;
						}
						if(stream.Length <= capicity)
						{
							ok = true;
							server = i;
							break;
						}
					}
					// The return below skips the block after finally, so the controls are
					// re-enabled here as well.
					if(!ok)
					{
						Invoke((MethodInvoker)delegate{
							MessageBox.Show("Brak miejsca na serwerach");
							chooseFile.Enabled = true;
							upload.Enabled = true;
							filePath.Enabled = true;
						});
						return;
					}
				}
				// The whole file is read into memory because PutFile takes a byte array.
				Byte[] data = new Byte[stream.Length];
				stream.Read(data, 0, (int)stream.Length);
				stream.Close();
				// The remote name is the file's own name, with spaces replaced by underscores. For
				// example, /home/a/my file.txt becomes my_file.txt.
				string name = Path.GetFileName(path);
				char[] chars = name.ToCharArray();
				for(int i=0; i < chars.Length; i++) {
					if(chars[i] == ' ') chars[i] = '_';
				}
				name = new string(chars);
				// The name carries no directory, so the file is stored in the directory the login
				// starts in.
				ftpClient.PutFile(-1, name , data);
				Invoke((MethodInvoker)delegate{
					// The link uses serverName, not serverAdress, together with the
					// percent-encoded name. The list keeps the 20 newest links by dropping index
					// 0, the oldest, and each success is saved at once.
					lastLink.Text = "http://" + serverList[server].serverName + "/" + StringToURL(name);
					LinkClass l =new LinkClass();
					l.link = lastLink.Text;
					l.date = DateTime.Now.ToString();
					linkList.Add(l);
					if(linkList.Count > 20)
					{
						linkList.RemoveAt(0);
					}
					SaveAll();
					ClipboardSetText(lastLink.Text);
					SystemSounds.Exclamation.Play();
					tray.ShowBalloonTip(2,"FTPUplaoder", "Plik został wysłany",ToolTipIcon.Info);
				});
			}
			catch(Exception ex){
				// Any failure, from connecting to uploading, is shown as a message. The finally
				// block still closes the file and the connection, and the block after it
				// re-enables the controls.
				Invoke((MethodInvoker)delegate{ MessageBox.Show(ex.Message); });
			}
			finally{
				if(stream != null)
					stream.Close();
				ftpClient.Dispose();
			}
			Invoke((MethodInvoker)delegate{
				tray.Text = "FTPUploader";
				chooseFile.Enabled = true;
				upload.Enabled = true;
				filePath.Enabled = true;
			});
		}
	 
		/// <summary>
		/// Returns text unchanged when every character is in the allowed set. Otherwise each other
		/// character becomes % followed by the hex of its single windows-1250 byte, and the spans
		/// between matches are copied as they are: "a+b.txt" becomes "a%2Bb.txt".
		/// </summary>
		private static string StringToURL(string text)
		{
			MatchCollection matches = Regex.Matches(text, @"[^a-zA-Z0-9-_.!~*'()]");
			if (matches.Count == 0)
				return text;
			Encoding enc = Encoding.GetEncoding("windows-1250");
			byte[] pole = new byte[1];
			string result = "";
			int n = 0;
			foreach (Match m in matches)
			{
				result += text.Substring(n, m.Index-n);
				enc.GetBytes(text, m.Index, 1, pole, 0);
				result += '%' + pole[0].ToString("X2");
				n = m.Index + 1;
			}
			result += text.Substring(n);
			return result;
		}

		private void lastLink_Click(object sender, EventArgs e)
		{
			ClipboardSetText(lastLink.Text);
			SystemSounds.Exclamation.Play();
		}
		
		[DllImport("User32.dll")]
		public static extern bool OpenClipboard(IntPtr hWndNewOwner);

		[DllImport("User32.dll")]
		public static extern bool EmptyClipboard();

		[DllImport("User32.dll")]
		public static extern bool CloseClipboard();

		[DllImport("User32.dll")]
		public static extern IntPtr SetClipboardData(	ClipboardFormats uFormat,	IntPtr hMem	);
		
		[DllImport("User32.dll")]
		public static extern IntPtr GetClipboardData(	ClipboardFormats uFormat	);
		
		[DllImport("User32.dll")]
		public static extern bool IsClipboardFormatAvailable(	ClipboardFormats	format	);
		
		public enum ClipboardFormats : int {
			CF_TEXT = 1, 
			CF_BITMAP = 2, 
			CF_METAFILEPICT = 3, 
			CF_SYLK = 4, 
			CF_DIF = 5, 
			CF_TIFF = 6, 
			CF_OEMTEXT = 7, 
			CF_DIB = 8, 
			CF_PALETTE = 9, 
			CF_PENDATA = 10, 
			CF_RIFF = 11, 
			CF_WAVE = 12, 
			CF_UNICODETEXT = 13, 
			CF_ENHMETAFILE = 14, 
			CF_HDROP = 15, 
			CF_LOCALE = 16, 
			CF_DIBV5 = 17, 
			CF_MAX = 18, 
			CF_OWNERDISPLAY = 128, 
			CF_DSPTEXT = 129, 
			CF_DSPBITMAP = 130, 
			CF_DSPMETAFILEPICT = 131, 
			CF_DSPENHMETAFILE = 142, 
			CF_PRIVATEFIRST = 512, 
			CF_PRIVATELAST = 767, 
			CF_GDIOBJFIRST = 768, 
			CF_GDIOBJLAST = 1023, 
		}
		/// <summary>
		/// Does nothing when the clipboard cannot be opened. Otherwise it replaces the contents
		/// with the text as UTF-16, copied into global memory by StringToHGlobalUni; IntPtr.Zero
		/// ties the clipboard to no window.
		/// </summary>
		public static void ClipboardSetText(string text){
			if(OpenClipboard(System.IntPtr.Zero)){
				EmptyClipboard();
				SetClipboardData(ClipboardFormats.CF_UNICODETEXT, Marshal.StringToHGlobalUni(text));
				CloseClipboard();
			}
		}		

		private void opcjeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Options options = new Options();
			options.ShowDialog();
		}

		[DllImport("Shell32.dll")]
		public static extern UInt32 DragQueryFile(IntPtr hDrop, UInt32 iFile, StringBuilder lpszFile, UInt32 cch);
		
		/// <summary>
		/// Returns null when the clipboard cannot be opened or holds no file list, and closes the
		/// clipboard on both paths.
		/// </summary>
		public static string[] ClipboardGetFileDropList(){
			if(OpenClipboard(System.IntPtr.Zero)){
				if(IsClipboardFormatAvailable(ClipboardFormats.CF_HDROP)){
					IntPtr hDrop = GetClipboardData(ClipboardFormats.CF_HDROP);
					// Passing 0xFFFFFFFF as the index makes DragQueryFile return the number of
					// files instead of copying a name.
					UInt32 fileCount = DragQueryFile(hDrop, 0xFFFFFFFF, null, 0);
					string[] files = new string[fileCount];
					for(UInt32 i = 0; i < fileCount; ++i){
						// Each name is read into a buffer of 255 characters.
						StringBuilder fileName = new StringBuilder(255);
						DragQueryFile(hDrop, i, fileName, (uint)fileName.Capacity);
						files[i] = fileName.ToString();
					}
					CloseClipboard();
					return files;
				}
				CloseClipboard();
			}
			return null;
		}

		private void bazaLinkówToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			LinkBase bazaLinków = new LinkBase();
			bazaLinków.ShowDialog();
		}

		/// <summary>
		/// Minimizing hides the form so it lives only in the tray, and item 0 gets the label used
		/// while hidden.
		/// </summary>
		void MainWindow_SizeChanged(object sender, EventArgs e)
		{
			if(WindowState == FormWindowState.Minimized)
			{
				Hide();
				trayContext.Items[0].Text = "Pokaż";
			}
		}

		/// <summary>
		/// Toggles visibility by testing WindowState: a minimized form is shown and restored, and
		/// any other state is minimized and hidden. Item 0 is relabelled to match, and
		/// PokażToolStripMenuItemClick repeats the same logic.
		/// </summary>
		void Tray_DoubleClick(object sender, EventArgs e)
		{
			if(WindowState == FormWindowState.Minimized)
			{
				Show();
				WindowState = FormWindowState.Normal;
				trayContext.Items[0].Text = "Ukryj";
			}
			else
			{
				WindowState = FormWindowState.Minimized;
				Hide();
				trayContext.Items[0].Text = "Pokaż";
			}
		}

		void PokażToolStripMenuItemClick(object sender, EventArgs e)
		{
			if(WindowState == FormWindowState.Minimized)
			{
				Show();
				WindowState = FormWindowState.Normal;
				trayContext.Items[0].Text = "Ukryj";
			}
			else
			{
				WindowState = FormWindowState.Minimized;
				Hide();
				trayContext.Items[0].Text = "Pokaż";
			}
		}

		/// <summary>
		/// The tray menu handlers forward to the matching menu bar handlers with null arguments,
		/// which those handlers do not read.
		/// </summary>
		void OpcjeToolStripMenuItem1Click(object sender, EventArgs e)
		{
			opcjeToolStripMenuItem_Click(null,null);
		}

		void ZamknijToolStripMenuItem2Click(object sender, EventArgs e)
		{
			Close();
		}

		void BazaSerwerówToolStripMenuItem1Click(object sender, EventArgs e)
		{
			bazaSerwerówToolStripMenuItem_Click(null,null);
		}

		void BazaLinkówToolStripMenuItemClick(object sender, EventArgs e)
		{
			bazaLinkówToolStripMenuItem1_Click(null,null);
		}

		/// <summary>
		/// Shared by the menu bar and tray help entries; it shows the help form modally.
		/// </summary>
		void PomocToolStripMenuItemClick(object sender, EventArgs e)
		{
			HelpForm help = new HelpForm();
			help.ShowDialog();
		}
	}
}
