/*
 * Shows a borderless window that lists systems with their version and update date, filled once on
 * load from VersionRocket.GetListVersions. Double-clicking a row, or pressing the copy button with
 * a row selected, builds a one-line summary from the row's cells, puts it on the clipboard and
 * shows a notification. A double-click also closes the window. The close paths set
 * VersionRocket.IsOpen to false before calling Close. When the window loses focus, a timer closes
 * it after TIMER_SHOWING milliseconds unless it is activated again first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RocketHelp.Controllers;
using RocketHelp.Properties;

namespace RocketHelp
{
	public class FrmVersions : Form
	{
		/// <summary>
		/// Delay in milliseconds between losing focus and the automatic close.
		/// </summary>
		private const int TIMER_SHOWING = 7000;
		private IContainer components;
		private Label pnLateral;
		private Panel pnBody;
		private DataGridView dgvApps;
		private Panel pnBottom;
		private Button btnFechar;
		private ToolTip ttVersoes;
		private Button btnAtualizar;
		private Timer tClosed;
		private Button btnCopy;
		private DataGridViewTextBoxColumn Sistema;
		private DataGridViewTextBoxColumn Versao;
		private DataGridViewTextBoxColumn Atualizado;
		private DataGridViewTextBoxColumn Time;
		private readonly Settings Config = new Settings();

		public FrmVersions(Point position)
		{
			InitializeComponent();
			pnLateral.BackColor = Config.color;
			Realocation(position);
		}

		/// <summary>
		/// The version text is appended only when tm_updated is empty, which is the case for
		/// service rows from UpdateList. Example: ("A", "1.2", "", "") gives "A versão 1.2".
		/// </summary>
		private void CopyVersion(string sistema, string version, string dt_updated, string tm_updated)
		{
			string message = sistema;
			if (version.Length > 0 && tm_updated.Length == 0)
			{
				message += " versão " + version;
			}
			if (dt_updated.Length > 0)
			{
				message += " atualizado em " + dt_updated + " " + tm_updated;
			}
			Clipboard.SetText(message);
			Controller.Notificacao.Write(message + "\n\nAs informações do sistema foram copiadas para área de transferência", 5);
		}

		private void UpdateList(List<App> list)
		{
			dgvApps.Rows.Clear();
			foreach (App app in list)
			{
				// For service rows, app.Time goes into the Versao column and the hidden Time cell
				// is left empty. Other rows get NumVersion there and keep app.Time in the hidden
				// column.
				if (app.Type == App.AppType.Service || app.Type == App.AppType.ServiceMailService)
				{
					dgvApps.Rows.Add(app.Descricao, app.Time, app.Date, "");
				}
				else
				{
					dgvApps.Rows.Add(app.Descricao, app.NumVersion, app.Date, app.Time);
				}
			}
		}

		private void Realocation(Point position)
		{
			int monitor = Config.monitor;
			// If the configured monitor index no longer exists, the first screen is used instead.
			if (monitor > Screen.AllScreens.Length - 1)
			{
				monitor = 0;
			}
			// Aligns the form's right edge with the screen's right edge. Example: a right edge of
			// 1920 and a width of 345 give X = 1575, with Y set 50 below position.Y.
			base.Location = new Point(Screen.AllScreens[monitor].Bounds.Right - base.Size.Width, position.Y + 50);
		}

		private void Versions_Load(object sender, EventArgs e)
		{
			base.TopMost = Config.fixe;
			List<App> listVersions = VersionRocket.GetListVersions();
			UpdateList(listVersions);
		}

		private void Apps_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// A double-click on the header gives RowIndex -1, so the row lookup throws; the empty
			// catch swallows this and leaves the form open.
			try
			{
				DataGridViewRow dataGridViewRow = dgvApps.Rows[e.RowIndex];
				string sistema = dgvApps.Rows[e.RowIndex].Cells["Sistema"].Value.ToString();
				string version = "";
				string dt_updated = "";
				string tm_updated = "";
				// A null cell becomes an empty string, so CopyVersion's Length tests never see
				// null.
				if (dgvApps.Rows[e.RowIndex].Cells["Atualizado"].Value != null)
				{
					dt_updated = dgvApps.Rows[e.RowIndex].Cells["Atualizado"].Value.ToString();
				}
				if (dgvApps.Rows[e.RowIndex].Cells["Versao"].Value != null)
				{
					version = dgvApps.Rows[e.RowIndex].Cells["Versao"].Value.ToString();
				}
				if (dataGridViewRow.Cells["Time"].Value != null)
				{
					tm_updated = dataGridViewRow.Cells["Time"].Value.ToString();
				}
				CopyVersion(sistema, version, dt_updated, tm_updated);
				VersionRocket.IsOpen = false;
				Close();
			}
			catch
			{
			}
		}

		private void Copy_Click(object sender, EventArgs e)
		{
			try
			{
				// With no row selected this index throws, and the empty catch makes the click do
				// nothing.
				DataGridViewRow dataGridViewRow = dgvApps.SelectedRows[0];
				if (dataGridViewRow != null)
				{
					string version = "";
					string dt_updated = "";
					string tm_updated = "";
					string sistema = dataGridViewRow.Cells["Sistema"].Value.ToString();
					if (dataGridViewRow.Cells["Atualizado"].Value != null)
					{
						dt_updated = dataGridViewRow.Cells["Atualizado"].Value.ToString();
					}
					if (dataGridViewRow.Cells["Versao"].Value != null)
					{
						version = dataGridViewRow.Cells["Versao"].Value.ToString();
					}
					if (dataGridViewRow.Cells["Time"].Value != null)
					{
						tm_updated = dataGridViewRow.Cells["Time"].Value.ToString();
					}
					CopyVersion(sistema, version, dt_updated, tm_updated);
				}
			}
			catch
			{
			}
		}

		private void Atualizar_Click(object sender, EventArgs e)
		{
			try
			{
				VersionRocket.IsOpen = false;
				// The form closes with Retry, which a ShowDialog caller can tell apart from a
				// plain close. The button is created hidden.
				base.DialogResult = DialogResult.Retry;
				Close();
			}
			catch (Exception ex)
			{
				Controller.Notificacao.Write(ex.Message, 5);
			}
		}

		private void Fechar_Click(object sender, EventArgs e)
		{
			VersionRocket.IsOpen = false;
			Close();
		}

		private void Versions_Deactivate(object sender, EventArgs e)
		{
			// The countdown restarts on each deactivation.
			tClosed.Interval = TIMER_SHOWING;
			tClosed.Start();
		}

		private void Closed_Tick(object sender, EventArgs e)
		{
			VersionRocket.IsOpen = false;
			Close();
		}

		private void Versions_Activated(object sender, EventArgs e)
		{
			// Regaining focus before the tick cancels the pending automatic close.
			tClosed.Stop();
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
			DataGridViewCellStyle alternatingStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle rowHeaderStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmVersions));
			pnLateral = new Label();
			pnBody = new Panel();
			dgvApps = new DataGridView();
			Sistema = new DataGridViewTextBoxColumn();
			Versao = new DataGridViewTextBoxColumn();
			Atualizado = new DataGridViewTextBoxColumn();
			Time = new DataGridViewTextBoxColumn();
			pnBottom = new Panel();
			btnCopy = new Button();
			btnAtualizar = new Button();
			btnFechar = new Button();
			ttVersoes = new ToolTip(components);
			tClosed = new Timer(components);
			pnBody.SuspendLayout();
			((ISupportInitialize)dgvApps).BeginInit();
			pnBottom.SuspendLayout();
			SuspendLayout();
			// 
			// pnLateral
			// 
			pnLateral.BackColor = Color.FromArgb(81, 51, 115);
			pnLateral.Dock = DockStyle.Left;
			pnLateral.Font = new Font("Segoe UI", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
			pnLateral.ForeColor = SystemColors.ControlLight;
			pnLateral.Location = new Point(0, 0);
			pnLateral.Name = "pnLateral";
			pnLateral.Padding = new Padding(5, 0, 0, 0);
			pnLateral.Size = new Size(4, 222);
			pnLateral.TabIndex = 55;
			pnLateral.TextAlign = ContentAlignment.MiddleRight;
			// 
			// pnBody
			// 
			pnBody.Controls.Add(dgvApps);
			pnBody.Dock = DockStyle.Top;
			pnBody.Location = new Point(4, 0);
			pnBody.Name = "pnBody";
			pnBody.Size = new Size(341, 196);
			pnBody.TabIndex = 56;
			// 
			// dgvApps
			// 
			dgvApps.AllowUserToAddRows = false;
			dgvApps.AllowUserToDeleteRows = false;
			alternatingStyle.BackColor = Color.FromArgb(91, 91, 91);
			dgvApps.AlternatingRowsDefaultCellStyle = alternatingStyle;
			dgvApps.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dgvApps.BackgroundColor = Color.FromArgb(51, 51, 51);
			dgvApps.BorderStyle = BorderStyle.None;
			dgvApps.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			dgvApps.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			headerStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			headerStyle.BackColor = Color.FromArgb(70, 70, 70);
			headerStyle.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			headerStyle.ForeColor = Color.LightGray;
			headerStyle.Padding = new Padding(5, 0, 0, 0);
			headerStyle.SelectionBackColor = SystemColors.Highlight;
			headerStyle.SelectionForeColor = SystemColors.HighlightText;
			headerStyle.WrapMode = DataGridViewTriState.True;
			dgvApps.ColumnHeadersDefaultCellStyle = headerStyle;
			dgvApps.ColumnHeadersHeight = 20;
			dgvApps.Columns.AddRange(new DataGridViewColumn[] { Sistema, Versao, Atualizado, Time });
			cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			cellStyle.BackColor = Color.FromArgb(51, 51, 51);
			cellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			cellStyle.ForeColor = Color.LightGray;
			cellStyle.SelectionBackColor = SystemColors.Highlight;
			cellStyle.SelectionForeColor = SystemColors.HighlightText;
			cellStyle.WrapMode = DataGridViewTriState.False;
			dgvApps.DefaultCellStyle = cellStyle;
			dgvApps.EnableHeadersVisualStyles = false;
			dgvApps.GridColor = Color.FromArgb(51, 51, 51);
			dgvApps.Location = new Point(0, 0);
			dgvApps.MultiSelect = false;
			dgvApps.Name = "dgvApps";
			dgvApps.ReadOnly = true;
			dgvApps.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			rowHeaderStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			rowHeaderStyle.BackColor = Color.FromArgb(51, 51, 51);
			rowHeaderStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			rowHeaderStyle.ForeColor = Color.LightGray;
			rowHeaderStyle.WrapMode = DataGridViewTriState.True;
			dgvApps.RowHeadersDefaultCellStyle = rowHeaderStyle;
			dgvApps.RowHeadersVisible = false;
			dgvApps.RowHeadersWidth = 40;
			dgvApps.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			rowsStyle.BackColor = Color.FromArgb(51, 51, 51);
			rowsStyle.ForeColor = Color.LightGray;
			dgvApps.RowsDefaultCellStyle = rowsStyle;
			dgvApps.RowTemplate.DefaultCellStyle.BackColor = Color.FromArgb(51, 51, 51);
			dgvApps.RowTemplate.DefaultCellStyle.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
			dgvApps.RowTemplate.DefaultCellStyle.ForeColor = Color.LightGray;
			dgvApps.RowTemplate.DefaultCellStyle.Padding = new Padding(5, 0, 0, 0);
			dgvApps.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.FromArgb(240, 240, 240);
			dgvApps.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.FromArgb(51, 51, 51);
			dgvApps.RowTemplate.Height = 23;
			dgvApps.RowTemplate.Resizable = DataGridViewTriState.False;
			dgvApps.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dgvApps.Size = new Size(341, 182);
			dgvApps.TabIndex = 2;
			ttVersoes.SetToolTip(dgvApps, "Duplo clique para copiar as informações do sistema");
			dgvApps.CellDoubleClick += Apps_CellDoubleClick;
			// 
			// Sistema
			// 
			Sistema.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			Sistema.DataPropertyName = "Descricao";
			Sistema.FillWeight = 54f;
			Sistema.HeaderText = "Sistema";
			Sistema.Name = "Sistema";
			Sistema.ReadOnly = true;
			// 
			// Versao
			// 
			Versao.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			Versao.DataPropertyName = "Versao";
			Versao.FillWeight = 18f;
			Versao.HeaderText = "Versão";
			Versao.Name = "Versao";
			Versao.ReadOnly = true;
			// 
			// Atualizado
			// 
			Atualizado.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			Atualizado.DataPropertyName = "Atualizado";
			Atualizado.FillWeight = 23f;
			Atualizado.HeaderText = "Atualizado";
			Atualizado.Name = "Atualizado";
			Atualizado.ReadOnly = true;
			// 
			// Time
			// 
			Time.HeaderText = "Time";
			Time.Name = "Time";
			Time.ReadOnly = true;
			Time.Visible = false;
			// 
			// pnBottom
			// 
			pnBottom.BackColor = Color.FromArgb(70, 70, 70);
			pnBottom.Controls.Add(btnCopy);
			pnBottom.Controls.Add(btnAtualizar);
			pnBottom.Controls.Add(btnFechar);
			pnBottom.Dock = DockStyle.Bottom;
			pnBottom.Location = new Point(4, 188);
			pnBottom.Name = "pnBottom";
			pnBottom.Size = new Size(341, 34);
			pnBottom.TabIndex = 57;
			// 
			// btnCopy
			// 
			btnCopy.BackgroundImageLayout = ImageLayout.Stretch;
			btnCopy.Cursor = Cursors.Hand;
			btnCopy.FlatAppearance.BorderSize = 0;
			btnCopy.FlatAppearance.MouseDownBackColor = Color.Transparent;
			btnCopy.FlatAppearance.MouseOverBackColor = Color.Transparent;
			btnCopy.FlatStyle = FlatStyle.Flat;
			btnCopy.Image = Resources.copy_icon;
			btnCopy.Location = new Point(157, 5);
			btnCopy.Name = "btnCopy";
			btnCopy.Padding = new Padding(5);
			btnCopy.Size = new Size(23, 23);
			btnCopy.TabIndex = 55;
			btnCopy.Tag = "pnLiberarUnidade";
			ttVersoes.SetToolTip(btnCopy, "Copiar informações do sistema selecionado");
			btnCopy.UseVisualStyleBackColor = true;
			btnCopy.Click += Copy_Click;
			// 
			// btnAtualizar
			// 
			btnAtualizar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			btnAtualizar.BackColor = Color.FromArgb(71, 71, 71);
			btnAtualizar.Cursor = Cursors.Hand;
			btnAtualizar.FlatAppearance.BorderColor = Color.FromArgb(51, 51, 51);
			btnAtualizar.FlatAppearance.BorderSize = 2;
			btnAtualizar.FlatAppearance.MouseDownBackColor = Color.Teal;
			btnAtualizar.FlatAppearance.MouseOverBackColor = Color.FromArgb(51, 51, 51);
			btnAtualizar.FlatStyle = FlatStyle.Flat;
			btnAtualizar.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnAtualizar.ForeColor = SystemColors.ControlLight;
			btnAtualizar.Location = new Point(6, 4);
			btnAtualizar.Name = "btnAtualizar";
			btnAtualizar.Size = new Size(145, 25);
			btnAtualizar.TabIndex = 54;
			btnAtualizar.Tag = "pnHotKeys";
			btnAtualizar.Text = "ATUALIZAR";
			ttVersoes.SetToolTip(btnAtualizar, "Buscar e atualiza lista de atualizações");
			btnAtualizar.UseVisualStyleBackColor = false;
			btnAtualizar.Visible = false;
			btnAtualizar.Click += Atualizar_Click;
			// 
			// btnFechar
			// 
			btnFechar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			btnFechar.BackColor = Color.FromArgb(71, 71, 71);
			btnFechar.Cursor = Cursors.Hand;
			btnFechar.FlatAppearance.BorderColor = Color.FromArgb(51, 51, 51);
			btnFechar.FlatAppearance.BorderSize = 2;
			btnFechar.FlatAppearance.MouseDownBackColor = Color.Tomato;
			btnFechar.FlatAppearance.MouseOverBackColor = Color.FromArgb(51, 51, 51);
			btnFechar.FlatStyle = FlatStyle.Flat;
			btnFechar.Font = new Font("Segoe UI", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			btnFechar.ForeColor = SystemColors.ControlLight;
			btnFechar.Location = new Point(189, 4);
			btnFechar.Name = "btnFechar";
			btnFechar.Size = new Size(145, 25);
			btnFechar.TabIndex = 52;
			btnFechar.Tag = "pnHotKeys";
			btnFechar.Text = "FECHAR";
			ttVersoes.SetToolTip(btnFechar, "Fechar lista de atualizações");
			btnFechar.UseVisualStyleBackColor = false;
			btnFechar.Click += Fechar_Click;
			// 
			// ttVersoes
			// 
			ttVersoes.AutoPopDelay = 6000;
			ttVersoes.InitialDelay = 500;
			ttVersoes.ReshowDelay = 100;
			// 
			// tClosed
			// 
			tClosed.Tick += Closed_Tick;
			// 
			// FrmVersions
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.FromArgb(51, 51, 51);
			ClientSize = new Size(345, 222);
			Controls.Add(pnBottom);
			Controls.Add(pnBody);
			Controls.Add(pnLateral);
			FormBorderStyle = FormBorderStyle.None;
			Icon = (Icon)resources.GetObject("$this.Icon");
			Name = "FrmVersions";
			StartPosition = FormStartPosition.Manual;
			Text = "RocketHelp - Lista de atualizações";
			Activated += Versions_Activated;
			Deactivate += Versions_Deactivate;
			Load += Versions_Load;
			pnBody.ResumeLayout(false);
			((ISupportInitialize)dgvApps).EndInit();
			pnBottom.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
