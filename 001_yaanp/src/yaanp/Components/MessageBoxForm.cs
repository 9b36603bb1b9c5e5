/*
 * A small always-on-top dialog that shows a caption and message text in two labels over a
 * gradient-painted panel, closing when its button is clicked. Most public properties come in pairs
 * under two names that read and write the same label text or panel color. The nested panel keeps
 * its gradient settings in fields, and each setter calls Invalidate so the next paint uses the new
 * value. OnPaint then turns those flags into a brush direction and a color order.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Yaanp.Components
{
	internal partial class MessageBoxForm : Form
	{
		public MessageBoxForm()
		{
			InitializeComponent();
		}
		/// <summary>
		/// Snag_Caption and MessageBoxCaption both go straight to label1.Text, so a value set
		/// through either one is read back by both.
		/// </summary>
		public string Snag_Caption
		{
			get
			{
				return label1.Text;
			}
			set
			{
				label1.Text = value;
			}
		}
		public string MessageBoxCaption
		{
			get
			{
				return label1.Text;
			}
			set
			{
				label1.Text = value;
			}
		}
		/// <summary>
		/// Snag_Text and MessageBoxText share label2.Text in the same way.
		/// </summary>
		public string Snag_Text
		{
			get
			{
				return label2.Text;
			}
			set
			{
				label2.Text = value;
			}
		}
		public string MessageBoxText
		{
			get
			{
				return label2.Text;
			}
			set
			{
				label2.Text = value;
			}
		}
		/// <summary>
		/// The color properties hold no state of their own and forward to the panel, whose setter
		/// triggers a repaint.
		/// </summary>
		public Color Gradient_Begin
		{
			get
			{
				return panel1.GetGradientBegin();
			}
			set
			{
				panel1.SetGradientBegin(value);
			}
		}
		public Color MessageBoxGradientBegin
		{
			get
			{
				return panel1.GetGradientBegin();
			}
			set
			{
				panel1.SetGradientBegin(value);
			}
		}
		public Color MessageBoxGradientEnd
		{
			get
			{
				return panel1.GetGradientEnd();
			}
			set
			{
				panel1.SetGradientEnd(value);
			}
		}
		public Color Gradient_End
		{
			get
			{
				return panel1.GetGradientEnd();
			}
			set
			{
				panel1.SetGradientEnd(value);
			}
		}
		/// <summary>
		/// Fills its whole client area with a two-color linear gradient chosen by the flag fields
		/// below.
		/// </summary>
		internal class GradientPanel : Panel
		{
			private Color gradientBegin;
			private Color gradientEnd;
			private bool horizontal;
			private bool normalOrder;
			private bool diagonal;
			private bool forwardDiagonal;
			private bool bellShape;
			public Color GetGradientBegin()
			{
				return gradientBegin;
			}
			public void SetGradientBegin(Color value)
			{
				gradientBegin = value;
				Invalidate();
			}
			public bool GetBellShape()
			{
				return bellShape;
			}
			public void SetBellShape(bool value)
			{
				bellShape = value;
				Invalidate();
			}
			public bool GetHorizontal()
			{
				return horizontal;
			}
			public void SetHorizontal(bool value)
			{
				horizontal = value;
				Invalidate();
			}
			public bool GetDiagonal()
			{
				return diagonal;
			}
			public void SetDiagonal(bool value)
			{
				diagonal = value;
				Invalidate();
			}
			public bool GetForwardDiagonal()
			{
				return forwardDiagonal;
			}
			public void SetForwardDiagonal(bool value)
			{
				forwardDiagonal = value;
				Invalidate();
			}
			public bool GetNormalOrder()
			{
				return normalOrder;
			}
			public void SetNormalOrder(bool value)
			{
				normalOrder = value;
				Invalidate();
			}
			public Color GetGradientEnd()
			{
				return gradientEnd;
			}
			public void SetGradientEnd(Color value)
			{
				gradientEnd = value;
				Invalidate();
			}
			public GradientPanel()
			{
				// With UserPaint, AllPaintingInWmPaint and DoubleBuffer, OnPaint draws the entire
				// background in one buffered pass. ResizeRedraw repaints on every resize so the
				// gradient stretches to the new size.
				SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
				SetStyle(ControlStyles.ContainerControl, true);
				horizontal = true;
				diagonal = false;
				normalOrder = true;
				forwardDiagonal = true;
				bellShape = false;
				gradientBegin = SystemColors.ActiveCaption;
				gradientEnd = SystemColors.Control;
			}
			protected override void OnPaint(PaintEventArgs c)
			{
				LinearGradientMode linearGradientMode;
				if (horizontal)
				{
					linearGradientMode = LinearGradientMode.Horizontal;
				}
				else
				{
					linearGradientMode = LinearGradientMode.Vertical;
				}
				Color color;
				Color color2;
				if (normalOrder)
				{
					color = gradientBegin;
					color2 = gradientEnd;
				}
				else
				{
					color = gradientEnd;
					color2 = gradientBegin;
				}
				// The diagonal flag overrides the horizontal choice. For example, horizontal=true,
				// diagonal=true and forwardDiagonal=false give BackwardDiagonal.
				if (diagonal)
				{
					if (forwardDiagonal)
					{
						linearGradientMode = LinearGradientMode.ForwardDiagonal;
					}
					else
					{
						linearGradientMode = LinearGradientMode.BackwardDiagonal;
					}
				}
				Rectangle rect = new Rectangle(0, 0, Width, Height);
				// Painting is skipped for a zero-sized panel, since LinearGradientBrush does not
				// accept an empty rectangle.
				if (rect.Width > 0 && rect.Height > 0)
				{
					using (LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, color, color2, linearGradientMode))
					{
						if (bellShape)
						{
							// The second color peaks at 70% of the way along the gradient and
							// blends back to the first color at both edges.
							linearGradientBrush.SetSigmaBellShape(0.7f);
						}
						c.Graphics.FillRectangle(linearGradientBrush, rect);
					}
				}
			}
		}
	}
}
