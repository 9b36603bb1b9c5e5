/*
 * Builds a small fixed tool window, centered on screen and kept topmost, whose single progress bar
 * docks to fill the client area and starts at 65.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace aR3nbf8dQp2feLmk31
{
	internal class ProgressForm : Form
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private object components;

		/// <summary>
		/// Exposes the bar built in InitializeComponent; it is typed object, so callers must cast
		/// it to ProgressBar before updating it.
		/// </summary>
		public object progressBar1;

		/// <summary>
		/// 构造函数
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProgressForm()
		{
			cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue();
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				((Container)components).Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Maps a numeric id to the control name, icon key and caption text.
		/// </summary>
		private static string GetString(int id)
		{
			return (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(id);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(Type.GetTypeFromHandle(JIeEb4un8IMKPGyRAi.M3rVYw9C4dON5ByYfI.vjB5mAyvrnEgD(33554731)));
			ProgressBar progressBar = new ProgressBar();
			progressBar1 = progressBar;
			SuspendLayout();
			progressBar.Dock = DockStyle.Fill;
			progressBar.Location = new Point(0, 0);
			progressBar.Name = GetString(62706);
			progressBar.Size = new Size(123, 10);
			progressBar.TabIndex = 0;
			progressBar.Value = 65;
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(123, 10);
			Controls.Add(progressBar);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			Icon = (Icon)resourceManager.GetObject(GetString(62734));
			Name = GetString(62758);
			StartPosition = FormStartPosition.CenterScreen;
			Text = GetString(62784);
			TopMost = true;
			ResumeLayout(false);
		}
	}
}
