/*
 * Displays an alignment's schematic in a picture box that is repainted through Draw whenever the
 * alignment, the window size, the zoom or the rotation changes, or the mouse moves. Paint renders
 * into an off-screen bitmap with the origin at the picture box centre, scaled by Scale and rotated
 * by Rotation, and lets the alignment draw itself there. The mouse wheel changes Rotation, or
 * Scale when Ctrl is held, and the mouse handlers ask the alignment which element lies under the
 * pointer.
 */
using System;
using System.Windows.Forms;
using Dalrinex.NorreRio.OSRoadLibrary;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;

namespace Dalrinex.NorreRio.OSRoad
{
	public class FormSchematic : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pictureBox1;
		
		private Alignment alignment;

		protected override void Dispose( bool disposing )
		{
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
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Designer code")]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSchematic));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(778, 488);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.pictureBox1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDoubleClick);
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			// 
			// FormSchematic
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(778, 488);
			this.Controls.Add(this.pictureBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "FormSchematic";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "OSRoad - Schematic View";
			this.Load += new System.EventHandler(this.FormSchematic_Load);
			this.Resize += new System.EventHandler(this.FormSchematic_Resize);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public FormSchematic()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Wheel events are subscribed here rather than in InitializeComponent, and they drive
			// both zoom and rotation.
			this.MouseWheel+=new MouseEventHandler(FormSchematic_MouseWheel);
		}

		public Alignment Alignment
		{
			get
			{
				return alignment;
			}
			// Assigning an alignment repaints at once, and Paint draws an empty canvas while it is
			// null.
			set
			{
				alignment = value;
				this.Draw();
			}
		}

		private float Scale
		{
			get;
			set;
		}

		private float Rotation
		{
			get;
			set;
		}

		public void Draw()
		{
			pictureBox1.Refresh();
		}
			
		private void ClearCanvas(Graphics g)
		{
			g.FillRectangle(Brushes.White, pictureBox1.ClientRectangle);
		}

		private static void DrawAnnotations(Graphics graphics)
		{
			Font font = new Font("Arial", 8);
			SolidBrush brush = new SolidBrush(Color.FromArgb(100, 0, 0, 0));
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Mouse Wheel: Rotate 30°");
			sb.AppendLine("Shift + Mouse Wheel: Rotate 1°");
			sb.AppendLine("Ctrl + Mouse Wheel: Zoom");
			graphics.DrawString(sb.ToString(), font, brush, 0, 0);
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			switch (keyData)
			{
				// F1 opens this window's topic in the compiled help file, and returning true stops
				// any further handling of the key.
				case Keys.F1:
					Help.ShowHelp(this, "OsRoad.chm", HelpNavigator.Topic, "FormSchematic.htm");
					return true;
				default:
					return base.ProcessCmdKey(ref msg, keyData);
			}
		}
		private void FormSchematic_Load(object sender, System.EventArgs e)
		{
			// The starting zoom, which Ctrl+wheel then doubles or halves.
			this.Scale = 0.2f;
		}
		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			// Drawing into a bitmap first and copying it in one call keeps the clear-and-redraw
			// steps off the screen, so the view does not flicker.
			Bitmap offScreenBmp = new Bitmap( this.pictureBox1.Width, this.pictureBox1.Height);
			Graphics g = Graphics.FromImage(offScreenBmp);
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
			g.CompositingQuality = CompositingQuality.HighQuality;
			this.ClearCanvas(g);
			g.ResetTransform();
			// Translating before scaling puts the origin at the picture box centre in pixels, and
			// rotating after scaling turns the drawing about that centre.
			g.TranslateTransform(pictureBox1.Width / 2, pictureBox1.Height / 2);
			g.ScaleTransform(this.Scale, this.Scale);
			// Saving here confines the rotation to the alignment drawing, and restoring leaves
			// only translation and scale in place.
			GraphicsState alignmentTransformState = g.Save();
			g.RotateTransform(this.Rotation);
			if(this.Alignment != null)
			{
				this.Alignment.DrawSchematic(g);
			}
			g.Restore(alignmentTransformState);

			// Draw our buffer image to the control
			e.Graphics.DrawImageUnscaled(offScreenBmp, 0, 0);

			g.Dispose();
			offScreenBmp.Dispose();
		}

		private void FormSchematic_Resize(object sender, System.EventArgs e)
		{
			this.Draw();
		}

		private void FormSchematic_MouseWheel(object sender, MouseEventArgs e)
		{
			if(e.Delta != 0)
			{
				if(ModifierKeys == Keys.Control)
				{
					if((e.Delta > 0 && this.Scale < 6.4) ||
						(e.Delta < 0 && this.Scale > 0.0125))
					{	
						// Each full 120-unit notch doubles Scale when Delta is positive or halves
						// it when negative, so Delta 240 at 0.2 gives 0.4 and then 0.8, while a
						// partial notch below 120 changes nothing.
						int absDelta = Math.Abs(e.Delta / 120);
				
						for(int i = 1; i <= absDelta; i++)
						{
							if(e.Delta < 0)
							{
								this.Scale /= 2;
							}
							else
							{
								this.Scale *= 2;
							}
						}
					}
				}
				else
				{
					// Integer division gives one step per full notch with the sign reversed, so
					// Delta 120 gives -1. A plain wheel then turns the view by -30 degrees and
					// Shift by -1, and a smaller Delta gives zero.
					int sign = e.Delta / -120;

					if(ModifierKeys == Keys.Shift)
					{
						this.Rotation += sign ;
					}
					else
					{
						this.Rotation += sign * 30;
					}

					// Wraps Rotation into 0 to 360, so 0 minus 30 gives -30, which becomes 330.
					if(this.Rotation >= 360)
					{
						this.Rotation -= 360;
					}
					else if(this.Rotation < 0)
					{
						this.Rotation += 360;
					}				
				}
				this.Draw();

			}
		}

		private void pictureBox1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Hit testing uses picture box pixel coordinates, and a hit makes that element the
			// alignment's drawing centre before the repaint; with no alignment nothing is hit.
			Element element = this.Alignment == null ? null : this.Alignment.GetHitElement(e.X, e.Y);

			if(element != null)
			{
				this.Alignment.DrawingCenterElement = element;
			}
			this.Draw();
		}

		private void pictureBox1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Shows a hand cursor over any element the alignment reports at the pointer, as a sign
			// that it can be double-clicked; with no alignment the cursor stays the default.
			Element element = this.Alignment == null ? null : this.Alignment.GetHitElement(e.X, e.Y);

			if(element != null)
			{
				this.pictureBox1.Cursor = Cursors.Hand;
			}
			else
			{
				this.pictureBox1.Cursor = Cursors.Default;
			}
			this.Draw();
		}
	}
}
