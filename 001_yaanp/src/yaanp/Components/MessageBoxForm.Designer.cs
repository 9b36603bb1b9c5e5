using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Yaanp.Components
{
	internal partial class MessageBoxForm
	{
		private IContainer components = null;
		private GradientPanel panel1;
		private Button button1;
		private Label label1;
		private Label label2;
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
			panel1 = new GradientPanel();
			label2 = new Label();
			label1 = new Label();
			button1 = new Button();
			panel1.SuspendLayout();
			base.SuspendLayout();
			panel1.SetGradientBegin(Color.White);
			panel1.Controls.Add(label2);
			panel1.Controls.Add(label1);
			panel1.Controls.Add(button1);
			panel1.SetDiagonal(false);
			panel1.SetForwardDiagonal(true);
			panel1.Dock = DockStyle.Fill;
			panel1.SetGradientEnd(Color.FromArgb(157, 211, 252));
			panel1.SetHorizontal(true);
			panel1.SetNormalOrder(true);
			panel1.Location = new Point(0, 0);
			panel1.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110270);
			panel1.SetBellShape(false);
			panel1.Size = new Size(282, 154);
			panel1.TabIndex = 0;
			label2.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			label2.BackColor = Color.Transparent;
			label2.Location = new Point(8, 32);
			label2.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110286);
			label2.Size = new Size(268, 88);
			label2.TabIndex = 2;
			label2.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110302);
			label1.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			label1.BackColor = Color.Transparent;
			label1.Font = new Font(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110468), 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			label1.Location = new Point(0, 8);
			label1.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110512);
			label1.Size = new Size(280, 16);
			label1.TabIndex = 1;
			label1.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110528);
			label1.TextAlign = ContentAlignment.TopCenter;
			button1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
			button1.BackColor = SystemColors.Control;
			button1.Location = new Point(200, 127);
			button1.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110574);
			button1.Size = new Size(75, 20);
			button1.TabIndex = 0;
			button1.Text = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110592);
			button1.UseVisualStyleBackColor = false;
			button1.Click += button1_Click;
			base.AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(282, 154);
			base.Controls.Add(panel1);
			base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.Name = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110600);
			base.ShowIcon = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			base.TopMost = true;
			panel1.ResumeLayout(false);
			ResumeLayout(false);
		}
		private void button1_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
