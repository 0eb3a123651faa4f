using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RocketHelp.Controllers;
using RocketHelp.Properties;

namespace RocketHelp
{
	public class RocketHelp2 : Form
	{
		private IContainer components;
		private Label pnLateral;
		private Button btnFechar;
		private ToolTip ttRocket;
		private readonly Settings Config = new Settings();

		public RocketHelp2()
		{
			InitializeComponent();
			Controller.Notificacao.notify.Visible = true;
			pnLateral.BackColor = Config.color;
			base.TopMost = Config.fixe;
			base.Size = Controller.GetSize();
			Realocation();
		}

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

		private void Fechar_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void RocketHelp2_FormClosed(object sender, FormClosedEventArgs e)
		{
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

		private void InitializeComponent()
		{
			components = new Container();
			pnLateral = new Label();
			btnFechar = new Button();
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
			Controls.Add(btnFechar);
			Controls.Add(pnLateral);
			FormBorderStyle = FormBorderStyle.None;
			Icon = Resources.spring_swing_rocket__1_1;
			Name = "RocketHelp2";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "RocketHelp";
			FormClosed += RocketHelp2_FormClosed;
			ResumeLayout(false);
		}
	}
}
