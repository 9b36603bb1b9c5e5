/*
 * Shows a fixed, always-on-top tool window centered on screen and filled by a progress bar set to
 * 65. The constructor runs two setup calls and then builds the controls, and Dispose releases the
 * components container.
 */
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace yaanp.Controls
{
    internal partial class Form1 : Form
    {
        private object components;
        /// <summary>
        /// Typed as object, so callers must cast it to ProgressBar; it stays null until
        /// InitializeComponent runs.
        /// </summary>
        public object progressBar1;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Form1()
        {
            cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.C0akbd1zJPLBN();
            ATNA0ujkv1qvupaNIcCQ(this);
            this.InitializeComponent();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only taken if components was assigned; InitializeComponent here leaves it null.
                if (this.components != null)
                {
                    ((Container)this.components).Dispose();
                }
            }
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ResourceManager resourceManager = new ResourceManager(typeof(Form1));
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();

            ProgressBar progressBar = (ProgressBar)this.progressBar1;
            progressBar.Dock = DockStyle.Fill;
            progressBar.Location = new Point(0, 0);
            progressBar.Name = (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110168);
            progressBar.Size = new Size(123, 10);
            progressBar.TabIndex = 0;
            progressBar.Value = 65;

            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(123, 10);
            this.Controls.Add(progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = (Icon)resourceManager.GetObject((string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110196));
            this.Name = (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110220);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = (string)btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(110246);
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
