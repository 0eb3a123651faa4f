/*
 * Shows the app's main bar: a borderless window with no taskbar entry, docked at the top-right
 * corner of the monitor stored in the user settings, with its colour and always-on-top flag also
 * taken from those settings. The static constructor fills the VersionRocket app list once, so the
 * versions button can fetch and show it. Load registers the global hotkeys, and WndProc handles
 * their messages. The key button grows the window to reveal a panel whose buttons copy a key or a
 * release code to the clipboard. Closing the form releases the hotkeys and disposes the tray icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RocketHelp.Controllers;
using RocketHelp.Properties;
using RocketHelp.Shared;

namespace RocketHelp
{
	public class RocketHelp2 : Form
	{
		/// <summary>
		/// Windows message id for a registered hotkey; WndProc compares each incoming message
		/// against it.
		/// </summary>
		private const int WM_HOTKEY = 0x0312;
		private IContainer components;
		private Label pnLateral;
		private Button btnFechar;
		private Button btnVersoes;
		private Button btnLiberarUnidade;
		private Panel pnLiberarUnidade;
		private Label lblChave;
		private TextBox txtChave;
		private Label lblData;
		private TextBox txtData;
		private Button btnGerarChave;
		private Button btnLiberar;
		private ToolTip ttRocket;
		/// <summary>
		/// Holds this window's settings; WndProc changes fixe through it and saves it.
		/// </summary>
		private readonly Settings Config = new Settings();
		/// <summary>
		/// Every hotkey registered in Load is kept here so FormClosed can unregister it.
		/// </summary>
		private readonly List<GlobalHotkey> hotkeys = new List<GlobalHotkey>();

		/// <summary>
		/// Runs once, before the first RocketHelp2 is built, so the list exists before
		/// Versoes_Click calls GetVersions. Each file name is appended straight to urlVersoes,
		/// which relies on its trailing '/'.
		/// </summary>
		static RocketHelp2()
		{
			// Os apps móveis leem linhas de um mesmo texto, assim como Service e ServiceMail.
			string url = new Settings().urlVersoes;
			VersionRocket.AddApp(1, "Service", url + "service.txt", App.AppType.Service);
			VersionRocket.AddApp(2, "OS Mobile Android", url + "mobile.txt", App.AppType.OSMobileAndroid);
			VersionRocket.AddApp(3, "OS Mobile iOS", url + "mobile.txt", App.AppType.OSMobileIOS);
			VersionRocket.AddApp(4, "OS Supervisor Android", url + "mobile.txt", App.AppType.OSSupervisorAndroid);
			VersionRocket.AddApp(5, "OS Supervisor iOS", url + "mobile.txt", App.AppType.OSSupervisorIOS);
			VersionRocket.AddApp(6, "Prospect Mobile Android", url + "mobile.txt", App.AppType.ProspectMobileAndroid);
			VersionRocket.AddApp(7, "Prospect Mobile iOS", url + "mobile.txt", App.AppType.ProspectMobileIOS);
			VersionRocket.AddApp(8, "AllManager Android", url + "mobile.txt", App.AppType.AllManagerAndroid);
			VersionRocket.AddApp(9, "AllManager iOS", url + "mobile.txt", App.AppType.AllManagerIOS);
			VersionRocket.AddApp(10, "IntegraService", url + "integraservice.txt", App.AppType.IntegraService);
			VersionRocket.AddApp(11, "IntegraService Web", url + "integraserviceweb.txt", App.AppType.IntegraServiceWeb);
			VersionRocket.AddApp(12, "NFS-e", url + "nfse.txt", App.AppType.Nfse);
			VersionRocket.AddApp(13, "Portal do Cliente", url + "portalservice.txt", App.AppType.PortalService);
			VersionRocket.AddApp(14, "ServiceMail", url + "service.txt", App.AppType.ServiceMailService);
			VersionRocket.AddApp(15, "GR Desktop", url + "grdesktop.txt", App.AppType.GRDesktop);
			VersionRocket.AddApp(16, "MessageHub", url + "messagehub.txt", App.AppType.MessageHub);
			VersionRocket.AddApp(17, "BI Cliente", url + "bicliente.txt", App.AppType.BICliente);
			VersionRocket.AddApp(18, "PI Back", url + "piback.txt", App.AppType.PIBack);
			VersionRocket.AddApp(19, "PI Front", url + "pifront.txt", App.AppType.PIFront);
		}

		public RocketHelp2()
		{
			// Must run first, because the next lines use pnLateral. Size is set before Realocation
			// because the position is computed from Size.Width.
			InitializeComponent();
			// The tray icon shown here is disposed in RocketHelp2_FormClosed.
			Controller.Notificacao.notify.Visible = true;
			pnLateral.BackColor = Config.color;
			base.TopMost = Config.fixe;
			base.Size = Controller.GetSize();
			Realocation();
		}

		/// <summary>
		/// Example: with monitor = 2 and only one screen, 2 &gt; 0 resets the index to 0; a
		/// 200-wide bar on a 1920-wide screen then sits at x = 1720, y = Top.
		/// </summary>
		private void Realocation()
		{
			int monitor = Config.monitor;
			if (monitor > Screen.AllScreens.Length - 1)
			{
				monitor = 0;
			}
			Rectangle tela = Screen.AllScreens[monitor].Bounds;
			base.Location = new Point(tela.Right - base.Size.Width, tela.Top);
		}

		/// <summary>
		/// A throw inside the loop skips the remaining keys, but the keys already registered stay
		/// in hotkeys and are released on close. The update check has its own try, so it runs even
		/// if hotkey registration fails.
		/// </summary>
		private void RocketHelp2_Load(object sender, EventArgs e)
		{
			try
			{
				foreach (Keys tecla in new[] { Keys.C, Keys.X, Keys.F, Keys.L })
				{
					GlobalHotkey hotkey = new GlobalHotkey(Constants.CTRL | Constants.SHIFT, tecla, this);
					hotkey.Register();
					hotkeys.Add(hotkey);
				}
			}
			catch (Exception ex)
			{
				Controller.Notificacao.Warning("Não foi possível registrar as teclas de atalho: " + ex.Message, 5);
			}
			try
			{
				AtualizacaoHandler.Atualizar();
			}
			catch (Exception ex)
			{
				Controller.Notificacao.Warning("Não foi possível buscar a atualização do RocketHelp: " + ex.Message, 5);
			}
		}

		/// <summary>
		/// Each hotkey action is chosen by matching LParam against a Constants value. A failing
		/// action only shows a 5-second warning. base.WndProc still receives every message,
		/// including hotkeys.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_HOTKEY)
			{
				try
				{
					if (m.LParam == Constants.WM_HOTKEY_COPY_PASSWORD)
					{
						Clipboard.SetText(Functions.GetPassword());
						Controller.Notificacao.Write("A senha do dia foi copiada para área de transferência", 3);
					}
					else if (m.LParam == Constants.WM_HOTKEY_CLOSE_SERVICE)
					{
						Functions.ProcessKill("Service");
						Controller.Notificacao.Write("O Service foi fechado", 3);
					}
					else if (m.LParam == Constants.WM_HOTKEY_FIXED)
					{
						// The setting is saved before TopMost is applied, so the stored flag and
						// the window agree.
						Config.fixe = !Config.fixe;
						Config.Save();
						base.TopMost = Config.fixe;
						Controller.Notificacao.Write(Config.fixe ? "RocketHelp fixado sobre as outras janelas" : "RocketHelp não está mais fixado", 3);
					}
					else if (m.LParam == Constants.WM_HOTKEY_LEGENDS)
					{
						// Shows one legend per line, as "Valor - Descricao".
						Alert.InformationOK(string.Join("\n", Legends.GetLegends("Tipos de OS").Select(l => l.Valor + " - " + l.Descricao)));
					}
				}
				catch (Exception ex)
				{
					Controller.Notificacao.Warning(ex.Message, 5);
				}
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// IsOpen stops a second list from opening while one is shown. Versions are fetched before
		/// the form opens, and the form is placed from the bar's location.
		/// </summary>
		private void Versoes_Click(object sender, EventArgs e)
		{
			if (VersionRocket.IsOpen)
			{
				return;
			}
			VersionRocket.GetVersions();
			VersionRocket.IsOpen = true;
			FrmVersions frmVersions = Controller.GetFrmVersions(base.Location);
			frmVersions.FormClosed += Versoes_FormClosed;
			frmVersions.Show();
		}

		private void Versoes_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Retry é o pedido de atualizar a lista: busca de novo e reabre.
			if (((Form)sender).DialogResult == DialogResult.Retry)
			{
				// Versoes_Click checks IsOpen again, so the list reopens only if IsOpen is already
				// false when this event fires.
				Versoes_Click(sender, e);
			}
		}

		/// <summary>
		/// Each click flips Expand, and GetSize returns the matching size: the tests expect 200×180
		/// when open and 200×34 when closed.
		/// </summary>
		private void LiberarUnidade_Click(object sender, EventArgs e)
		{
			Controller.btnSelected = (Button)sender;
			Controller.Expand = !Controller.Expand;
			base.Size = Controller.GetSize();
		}

		private void GerarChave_Click(object sender, EventArgs e)
		{
			try
			{
				// If generation throws, the clipboard is left unchanged and a warning is shown
				// instead.
				CopiarCodigo(new LiberaService().GeraChave(txtChave.Text));
			}
			catch (Exception ex)
			{
				Controller.Notificacao.Warning(ex.Message, 5);
			}
		}

		private void Liberar_Click(object sender, EventArgs e)
		{
			try
			{
				CopiarCodigo(new LiberaService().GeradorLiberacaoService(txtChave.Text, txtData.Text));
			}
			catch (Exception ex)
			{
				Controller.Notificacao.Warning(ex.Message, 5);
			}
		}

		private void CopiarCodigo(string codigo)
		{
			Clipboard.SetText(codigo);
			// The code is also shown in the notification, so it can be read without pasting.
			Controller.Notificacao.Write(codigo + "\n\nO código foi copiado para área de transferência", 5);
		}

		private void Fechar_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void RocketHelp2_FormClosed(object sender, FormClosedEventArgs e)
		{
			foreach (GlobalHotkey hotkey in hotkeys)
			{
				hotkey.Unregister();
			}
			// Sem o Dispose o ícone fica na bandeja e o processo não termina bem.
			Controller.Notificacao.notify.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The client area is 200×34, which shows only the strip. pnLiberarUnidade starts at y =
		/// 34, so it appears only when the form is taller. AutoScaleMode.None keeps these pixel
		/// sizes fixed. The constructor replaces the lateral colour with Config.color.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			pnLateral = new Label();
			btnFechar = new Button();
			btnVersoes = new Button();
			btnLiberarUnidade = new Button();
			pnLiberarUnidade = new Panel();
			lblChave = new Label();
			txtChave = new TextBox();
			lblData = new Label();
			txtData = new TextBox();
			btnGerarChave = new Button();
			btnLiberar = new Button();
			pnLiberarUnidade.SuspendLayout();
			ttRocket = new ToolTip(components);
			SuspendLayout();
			// 
			// pnLateral
			// 
			pnLateral.BackColor = Color.FromArgb(81, 51, 115);
			pnLateral.Dock = DockStyle.Left;
			pnLateral.Location = new Point(0, 0);
			pnLateral.Name = "pnLateral";
			pnLateral.Size = new Size(4, 34);
			pnLateral.TabIndex = 0;
			// 
			// btnFechar
			// 
			btnFechar.Cursor = Cursors.Hand;
			btnFechar.FlatAppearance.BorderSize = 0;
			btnFechar.FlatAppearance.MouseDownBackColor = Color.Transparent;
			btnFechar.FlatAppearance.MouseOverBackColor = Color.FromArgb(71, 71, 71);
			btnFechar.FlatStyle = FlatStyle.Flat;
			btnFechar.Image = Resources.power;
			btnFechar.Location = new Point(170, 3);
			btnFechar.Name = "btnFechar";
			btnFechar.Size = new Size(28, 28);
			btnFechar.TabIndex = 1;
			ttRocket.SetToolTip(btnFechar, "Fechar o RocketHelp");
			btnFechar.UseVisualStyleBackColor = true;
			btnFechar.Click += Fechar_Click;
			// 
			// btnVersoes
			// 
			btnVersoes.Cursor = Cursors.Hand;
			btnVersoes.FlatAppearance.BorderSize = 0;
			btnVersoes.FlatAppearance.MouseDownBackColor = Color.Transparent;
			btnVersoes.FlatAppearance.MouseOverBackColor = Color.FromArgb(71, 71, 71);
			btnVersoes.FlatStyle = FlatStyle.Flat;
			btnVersoes.Image = Resources.rocket_24x24;
			btnVersoes.Location = new Point(8, 3);
			btnVersoes.Name = "btnVersoes";
			btnVersoes.Size = new Size(28, 28);
			btnVersoes.TabIndex = 2;
			ttRocket.SetToolTip(btnVersoes, "Lista de atualizações dos sistemas");
			btnVersoes.UseVisualStyleBackColor = true;
			btnVersoes.Click += Versoes_Click;
			// 
			// btnLiberarUnidade
			// 
			btnLiberarUnidade.Cursor = Cursors.Hand;
			btnLiberarUnidade.FlatAppearance.BorderSize = 0;
			btnLiberarUnidade.FlatAppearance.MouseDownBackColor = Color.Transparent;
			btnLiberarUnidade.FlatAppearance.MouseOverBackColor = Color.FromArgb(71, 71, 71);
			btnLiberarUnidade.FlatStyle = FlatStyle.Flat;
			btnLiberarUnidade.Image = Resources.key_icon;
			btnLiberarUnidade.Location = new Point(40, 3);
			btnLiberarUnidade.Name = "btnLiberarUnidade";
			btnLiberarUnidade.Size = new Size(28, 28);
			btnLiberarUnidade.TabIndex = 3;
			btnLiberarUnidade.Tag = "pnLiberarUnidade";
			ttRocket.SetToolTip(btnLiberarUnidade, "Liberar unidade");
			btnLiberarUnidade.UseVisualStyleBackColor = true;
			btnLiberarUnidade.Click += LiberarUnidade_Click;
			// 
			// pnLiberarUnidade
			// 
			pnLiberarUnidade.Controls.Add(lblChave);
			pnLiberarUnidade.Controls.Add(txtChave);
			pnLiberarUnidade.Controls.Add(lblData);
			pnLiberarUnidade.Controls.Add(txtData);
			pnLiberarUnidade.Controls.Add(btnGerarChave);
			pnLiberarUnidade.Controls.Add(btnLiberar);
			pnLiberarUnidade.Location = new Point(4, 34);
			pnLiberarUnidade.Name = "pnLiberarUnidade";
			pnLiberarUnidade.Size = new Size(196, 146);
			pnLiberarUnidade.TabIndex = 4;
			// 
			// lblChave
			// 
			lblChave.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblChave.ForeColor = SystemColors.ControlLight;
			lblChave.Location = new Point(8, 4);
			lblChave.Name = "lblChave";
			lblChave.Size = new Size(180, 16);
			lblChave.Text = "Chave";
			// 
			// txtChave
			// 
			txtChave.Location = new Point(8, 21);
			txtChave.Name = "txtChave";
			txtChave.Size = new Size(180, 20);
			txtChave.TabIndex = 0;
			// 
			// lblData
			// 
			lblData.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lblData.ForeColor = SystemColors.ControlLight;
			lblData.Location = new Point(8, 47);
			lblData.Name = "lblData";
			lblData.Size = new Size(180, 16);
			lblData.Text = "Data";
			// 
			// txtData
			// 
			txtData.Location = new Point(8, 64);
			txtData.Name = "txtData";
			txtData.Size = new Size(180, 20);
			txtData.TabIndex = 1;
			// 
			// btnGerarChave
			// 
			btnGerarChave.BackColor = Color.FromArgb(71, 71, 71);
			btnGerarChave.Cursor = Cursors.Hand;
			btnGerarChave.FlatAppearance.BorderColor = Color.FromArgb(51, 51, 51);
			btnGerarChave.FlatAppearance.MouseDownBackColor = Color.Teal;
			btnGerarChave.FlatStyle = FlatStyle.Flat;
			btnGerarChave.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnGerarChave.ForeColor = SystemColors.ControlLight;
			btnGerarChave.Location = new Point(8, 100);
			btnGerarChave.Name = "btnGerarChave";
			btnGerarChave.Size = new Size(88, 25);
			btnGerarChave.TabIndex = 2;
			btnGerarChave.Text = "GERAR CHAVE";
			ttRocket.SetToolTip(btnGerarChave, "Gerar e copiar a chave da unidade");
			btnGerarChave.UseVisualStyleBackColor = false;
			btnGerarChave.Click += GerarChave_Click;
			// 
			// btnLiberar
			// 
			btnLiberar.BackColor = Color.FromArgb(71, 71, 71);
			btnLiberar.Cursor = Cursors.Hand;
			btnLiberar.FlatAppearance.BorderColor = Color.FromArgb(51, 51, 51);
			btnLiberar.FlatAppearance.MouseDownBackColor = Color.Teal;
			btnLiberar.FlatStyle = FlatStyle.Flat;
			btnLiberar.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnLiberar.ForeColor = SystemColors.ControlLight;
			btnLiberar.Location = new Point(100, 100);
			btnLiberar.Name = "btnLiberar";
			btnLiberar.Size = new Size(88, 25);
			btnLiberar.TabIndex = 3;
			btnLiberar.Text = "LIBERAR";
			ttRocket.SetToolTip(btnLiberar, "Gerar e copiar o código de liberação da unidade");
			btnLiberar.UseVisualStyleBackColor = false;
			btnLiberar.Click += Liberar_Click;
			// 
			// ttRocket
			// 
			ttRocket.AutoPopDelay = 6000;
			ttRocket.InitialDelay = 500;
			ttRocket.ReshowDelay = 100;
			// 
			// RocketHelp2
			// 
			AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.FromArgb(51, 51, 51);
			ClientSize = new Size(200, 34);
			Controls.Add(pnLiberarUnidade);
			Controls.Add(btnLiberarUnidade);
			Controls.Add(btnVersoes);
			Controls.Add(btnFechar);
			Controls.Add(pnLateral);
			FormBorderStyle = FormBorderStyle.None;
			Icon = Resources.spring_swing_rocket__1_1;
			Name = "RocketHelp2";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "RocketHelp";
			FormClosed += RocketHelp2_FormClosed;
			Load += RocketHelp2_Load;
			pnLiberarUnidade.ResumeLayout(false);
			pnLiberarUnidade.PerformLayout();
			ResumeLayout(false);
		}
	}
}
