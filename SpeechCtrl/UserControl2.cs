/*
 * A toolbar control that reads the content of an HtmlEditor's web browser aloud through a shared
 * htmlspeech object, sp. The two read buttons create sp on first use, then call stop and either
 * read or readcycle. The stop button, the speed and volume menus and the loop item only act on sp
 * once it exists, so choices made before any read button is clicked are dropped, not stored.
 */
namespace SpeechCtrl
{
	public class UserControl2: global::System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Stays null until ToolStripButton4 or ToolStripButton3 is clicked. It is then kept and
		/// reused for the life of the control.
		/// </summary>
		public global::speech.htmlspeech sp;

		private global::HtmlEditor.HtmlEditor editor;

		/// <summary>
		/// Every handler in this control sets this to false just before calling sp.stop. Nothing
		/// here sets it to true.
		/// </summary>
		public bool IsRealEnd = false;

		//UserControl 重写 System.Windows.Forms.UserControl.Dispose 以清理组件列表。
		[global::System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			try
			{
				// InitializeComponent never assigns components, so it stays null here and only
				// base.Dispose runs.
				if ((disposing && components != null))
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}
		/// <summary>
		/// The editor may be null. The read buttons then still create sp but never read or stop.
		/// </summary>
		public UserControl2(global::HtmlEditor.HtmlEditor editor)
		{
			InitializeComponent();
			this.editor = editor;
		}
		private void ToolStripButton4_Click(object sender, global::System.EventArgs e)
		{
			// Both branches do the same work once sp exists. stop is always called before read,
			// even on a freshly created sp.
			if (sp == null)
			{
				sp = new global::speech.htmlspeech();
				if (editor != null)
				{
					IsRealEnd = false;
					sp.stop();
					sp.read(editor._webBrowser);
				}
			}
			else
			{
				if (editor != null)
				{
					IsRealEnd = false;
					sp.stop();
					sp.read(editor._webBrowser);
				}
			}
		}

		private void ToolStripButton5_Click(object sender, global::System.EventArgs e)
		{
			// Returns before any read button has created sp, so IsRealEnd is then left untouched.
			if (sp == null)
				return;

			IsRealEnd = false;
			sp.stop();
		}

		private void ToolStripButton3_Click(object sender, global::System.EventArgs e)
		{
			// Same flow as ToolStripButton4_Click, except it ends in readcycle instead of read.
			if (sp == null)
			{
				sp = new global::speech.htmlspeech();
				if (editor != null)
				{
					IsRealEnd = false;
					sp.stop();
					sp.readcycle(editor._webBrowser);
				}
			}
			else
			{
				if (editor != null)
				{
					IsRealEnd = false;
					sp.stop();
					sp.readcycle(editor._webBrowser);
				}
			}
		}

		/// <summary>
		/// The five speed items set Rate to 4, 2, 0, -2 and -4, from 很快 down to 很慢.
		/// </summary>
		private void 很快ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.Rate = 4;
			}
		}

		private void 快ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.Rate = 2;
			}
		}

		private void 中ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.Rate = 0;
			}
		}

		private void 慢ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.Rate = -2;
			}
		}

		private void 很慢ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.Rate = -4;
			}
		}

		/// <summary>
		/// The five volume items set Volume to 100, 75, 50, 25 and 15, in menu order.
		/// </summary>
		private void 声音一ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.Volume = 100;
			}
		}

		private void 声音二ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.Volume = 75;
			}
		}

		private void 音量中ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.Volume = 50;
			}
		}

		private void 音量小ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.Volume = 25;
			}
		}

		private void 音量很小ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.Volume = 15;
			}
		}

		/// <summary>
		/// CheckOnClick flips Checked before Click is raised, so this copies the new state. The
		/// item starts checked, but sp.cycle receives a value only through this handler.
		/// </summary>
		private void 循环ToolStripMenuItem_Click(object sender, global::System.EventArgs e)
		{
			if (sp != null)
			{
				sp.cycle = 循环ToolStripMenuItem.Checked;
			}
		}
		//注意: 以下过程是 Windows 窗体设计器所必需的。
		//可以使用 Windows 窗体设计器修改它。  
		//不要使用代码编辑器修改它。
		[global::System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserControl2));
			this.ToolStrip1 = new global::System.Windows.Forms.ToolStrip();
			this.ToolStripButton4 = new global::System.Windows.Forms.ToolStripButton();
			this.ToolStripButton5 = new global::System.Windows.Forms.ToolStripButton();
			this.ToolStripButton3 = new global::System.Windows.Forms.ToolStripButton();
			this.ToolStripDropDownButton1 = new global::System.Windows.Forms.ToolStripDropDownButton();
			this.很快ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.快ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.中ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.慢ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.很慢ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripDropDownButton2 = new global::System.Windows.Forms.ToolStripDropDownButton();
			this.声音一ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.声音二ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.音量中ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.音量小ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.音量很小ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripDropDownButton3 = new global::System.Windows.Forms.ToolStripDropDownButton();
			this.循环ToolStripMenuItem = new global::System.Windows.Forms.ToolStripMenuItem();
			this.ToolStrip1.SuspendLayout();
			this.SuspendLayout();
			//
			//ToolStrip1
			//
			this.ToolStrip1.BackColor = global::System.Drawing.SystemColors.ButtonFace;
			this.ToolStrip1.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.ToolStrip1.GripStyle = global::System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.ToolStrip1.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
				this.ToolStripButton4,
				this.ToolStripButton5,
				this.ToolStripButton3,
				this.ToolStripDropDownButton1,
				this.ToolStripDropDownButton2,
				this.ToolStripDropDownButton3
			});
			this.ToolStrip1.Location = new global::System.Drawing.Point(0, 0);
			this.ToolStrip1.Name = "ToolStrip1";
			this.ToolStrip1.Size = new global::System.Drawing.Size(443, 25);
			this.ToolStrip1.TabIndex = 7;
			//
			//ToolStripButton4
			//
			this.ToolStripButton4.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButton4.Image = ((global::System.Drawing.Image)(resources.GetObject("ToolStripButton4.Image")));
			this.ToolStripButton4.ImageTransparentColor = global::System.Drawing.Color.Magenta;
			this.ToolStripButton4.Name = "ToolStripButton4";
			this.ToolStripButton4.Size = new global::System.Drawing.Size(23, 22);
			this.ToolStripButton4.Text = "开始朗读";
			this.ToolStripButton4.Click += new global::System.EventHandler(this.ToolStripButton4_Click);
			//
			//ToolStripButton5
			//
			this.ToolStripButton5.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButton5.Image = ((global::System.Drawing.Image)(resources.GetObject("ToolStripButton5.Image")));
			this.ToolStripButton5.ImageTransparentColor = global::System.Drawing.Color.Magenta;
			this.ToolStripButton5.Name = "ToolStripButton5";
			this.ToolStripButton5.Size = new global::System.Drawing.Size(23, 22);
			this.ToolStripButton5.Text = "停止";
			this.ToolStripButton5.Click += new global::System.EventHandler(this.ToolStripButton5_Click);
			//
			//ToolStripButton3
			//
			this.ToolStripButton3.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripButton3.Image = ((global::System.Drawing.Image)(resources.GetObject("ToolStripButton3.Image")));
			this.ToolStripButton3.ImageTransparentColor = global::System.Drawing.Color.Magenta;
			this.ToolStripButton3.Name = "ToolStripButton3";
			this.ToolStripButton3.Size = new global::System.Drawing.Size(23, 22);
			this.ToolStripButton3.Text = "选取朗读";
			this.ToolStripButton3.Click += new global::System.EventHandler(this.ToolStripButton3_Click);
			//
			//ToolStripDropDownButton1
			//
			this.ToolStripDropDownButton1.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripDropDownButton1.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
				this.很快ToolStripMenuItem,
				this.快ToolStripMenuItem,
				this.中ToolStripMenuItem,
				this.慢ToolStripMenuItem,
				this.很慢ToolStripMenuItem
			});
			this.ToolStripDropDownButton1.Image = ((global::System.Drawing.Image)(resources.GetObject("ToolStripDropDownButton1.Image")));
			this.ToolStripDropDownButton1.ImageTransparentColor = global::System.Drawing.Color.Magenta;
			this.ToolStripDropDownButton1.Name = "ToolStripDropDownButton1";
			this.ToolStripDropDownButton1.Size = new global::System.Drawing.Size(29, 22);
			this.ToolStripDropDownButton1.Text = "速度";
			//
			//很快ToolStripMenuItem
			//
			this.很快ToolStripMenuItem.Name = "很快ToolStripMenuItem";
			this.很快ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.很快ToolStripMenuItem.Text = "很快";
			this.很快ToolStripMenuItem.Click += new global::System.EventHandler(this.很快ToolStripMenuItem_Click);
			//
			//快ToolStripMenuItem
			//
			this.快ToolStripMenuItem.Name = "快ToolStripMenuItem";
			this.快ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.快ToolStripMenuItem.Text = "快";
			this.快ToolStripMenuItem.Click += new global::System.EventHandler(this.快ToolStripMenuItem_Click);
			//
			//中ToolStripMenuItem
			//
			this.中ToolStripMenuItem.Name = "中ToolStripMenuItem";
			this.中ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.中ToolStripMenuItem.Text = "中";
			this.中ToolStripMenuItem.Click += new global::System.EventHandler(this.中ToolStripMenuItem_Click);
			//
			//慢ToolStripMenuItem
			//
			this.慢ToolStripMenuItem.Name = "慢ToolStripMenuItem";
			this.慢ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.慢ToolStripMenuItem.Text = "慢";
			this.慢ToolStripMenuItem.Click += new global::System.EventHandler(this.慢ToolStripMenuItem_Click);
			//
			//很慢ToolStripMenuItem
			//
			this.很慢ToolStripMenuItem.Name = "很慢ToolStripMenuItem";
			this.很慢ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.很慢ToolStripMenuItem.Text = "很慢";
			this.很慢ToolStripMenuItem.Click += new global::System.EventHandler(this.很慢ToolStripMenuItem_Click);
			//
			//ToolStripDropDownButton2
			//
			this.ToolStripDropDownButton2.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripDropDownButton2.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
				this.声音一ToolStripMenuItem,
				this.声音二ToolStripMenuItem,
				this.音量中ToolStripMenuItem,
				this.音量小ToolStripMenuItem,
				this.音量很小ToolStripMenuItem
			});
			this.ToolStripDropDownButton2.Image = ((global::System.Drawing.Image)(resources.GetObject("ToolStripDropDownButton2.Image")));
			this.ToolStripDropDownButton2.ImageTransparentColor = global::System.Drawing.Color.Magenta;
			this.ToolStripDropDownButton2.Name = "ToolStripDropDownButton2";
			this.ToolStripDropDownButton2.Size = new global::System.Drawing.Size(29, 22);
			this.ToolStripDropDownButton2.Text = "音量";
			//
			//声音一ToolStripMenuItem
			//
			this.声音一ToolStripMenuItem.Name = "声音一ToolStripMenuItem";
			this.声音一ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.声音一ToolStripMenuItem.Text = "音量很大";
			this.声音一ToolStripMenuItem.Click += new global::System.EventHandler(this.声音一ToolStripMenuItem_Click);
			//
			//声音二ToolStripMenuItem
			//
			this.声音二ToolStripMenuItem.Name = "声音二ToolStripMenuItem";
			this.声音二ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.声音二ToolStripMenuItem.Text = "音量大";
			this.声音二ToolStripMenuItem.Click += new global::System.EventHandler(this.声音二ToolStripMenuItem_Click);
			//
			//音量中ToolStripMenuItem
			//
			this.音量中ToolStripMenuItem.Name = "音量中ToolStripMenuItem";
			this.音量中ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.音量中ToolStripMenuItem.Text = "音量中";
			this.音量中ToolStripMenuItem.Click += new global::System.EventHandler(this.音量中ToolStripMenuItem_Click);
			//
			//音量小ToolStripMenuItem
			//
			this.音量小ToolStripMenuItem.Name = "音量小ToolStripMenuItem";
			this.音量小ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.音量小ToolStripMenuItem.Text = "音量小";
			this.音量小ToolStripMenuItem.Click += new global::System.EventHandler(this.音量小ToolStripMenuItem_Click);
			//
			//音量很小ToolStripMenuItem
			//
			this.音量很小ToolStripMenuItem.Name = "音量很小ToolStripMenuItem";
			this.音量很小ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.音量很小ToolStripMenuItem.Text = "音量很小";
			this.音量很小ToolStripMenuItem.Click += new global::System.EventHandler(this.音量很小ToolStripMenuItem_Click);
			//
			//ToolStripDropDownButton3
			//
			this.ToolStripDropDownButton3.DisplayStyle = global::System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ToolStripDropDownButton3.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] { this.循环ToolStripMenuItem });
			this.ToolStripDropDownButton3.Image = ((global::System.Drawing.Image)(resources.GetObject("ToolStripDropDownButton3.Image")));
			this.ToolStripDropDownButton3.ImageTransparentColor = global::System.Drawing.Color.Magenta;
			this.ToolStripDropDownButton3.Name = "ToolStripDropDownButton3";
			this.ToolStripDropDownButton3.Size = new global::System.Drawing.Size(29, 22);
			this.ToolStripDropDownButton3.Text = "是否循环";
			//
			//循环ToolStripMenuItem
			//
			this.循环ToolStripMenuItem.Checked = true;
			this.循环ToolStripMenuItem.CheckOnClick = true;
			this.循环ToolStripMenuItem.CheckState = global::System.Windows.Forms.CheckState.Checked;
			this.循环ToolStripMenuItem.Name = "循环ToolStripMenuItem";
			this.循环ToolStripMenuItem.Size = new global::System.Drawing.Size(152, 22);
			this.循环ToolStripMenuItem.Text = "循环";
			this.循环ToolStripMenuItem.Click += new global::System.EventHandler(this.循环ToolStripMenuItem_Click);
			//
			//UserControl1
			//
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 12f);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.ToolStrip1);
			this.Name = "UserControl1";
			this.Size = new global::System.Drawing.Size(443, 25);
			this.ToolStrip1.ResumeLayout(false);
			this.ToolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		/// <summary>
		/// These fields are created and wired to their handlers in InitializeComponent, which the
		/// constructor must run before any handler can fire.
		/// </summary>
		internal global::System.Windows.Forms.ToolStrip ToolStrip1;
		internal global::System.Windows.Forms.ToolStripButton ToolStripButton4;
		internal global::System.Windows.Forms.ToolStripButton ToolStripButton5;
		internal global::System.Windows.Forms.ToolStripButton ToolStripButton3;
		internal global::System.Windows.Forms.ToolStripDropDownButton ToolStripDropDownButton1;
		internal global::System.Windows.Forms.ToolStripMenuItem 很快ToolStripMenuItem;
		internal global::System.Windows.Forms.ToolStripMenuItem 快ToolStripMenuItem;
		internal global::System.Windows.Forms.ToolStripMenuItem 中ToolStripMenuItem;
		internal global::System.Windows.Forms.ToolStripMenuItem 慢ToolStripMenuItem;
		internal global::System.Windows.Forms.ToolStripMenuItem 很慢ToolStripMenuItem;
		internal global::System.Windows.Forms.ToolStripDropDownButton ToolStripDropDownButton2;
		internal global::System.Windows.Forms.ToolStripMenuItem 声音一ToolStripMenuItem;
		internal global::System.Windows.Forms.ToolStripMenuItem 声音二ToolStripMenuItem;
		internal global::System.Windows.Forms.ToolStripMenuItem 音量中ToolStripMenuItem;
		internal global::System.Windows.Forms.ToolStripMenuItem 音量小ToolStripMenuItem;
		internal global::System.Windows.Forms.ToolStripMenuItem 音量很小ToolStripMenuItem;
		internal global::System.Windows.Forms.ToolStripDropDownButton ToolStripDropDownButton3;
		internal global::System.Windows.Forms.ToolStripMenuItem 循环ToolStripMenuItem;

		private System.ComponentModel.IContainer components = null;
	}
}
