/*
 * Fetches the daily strip image from a web service, shows it in a picture box sized to the image,
 * and saves the raw bytes under a dated folder below the working directory. A button click starts
 * GetComic on a new thread. GetComic checks connectivity, sets the wait cursor through Invoke and
 * begins the asynchronous proxy call. completeGettingImage then moves itself onto the form's
 * thread before it touches any control. The other buttons open the archive view or ask for
 * confirmation before exiting.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using PeldaTro.Client;
using Nini.Config;

namespace PeldaTro.Client
{
	public class StripViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btn_GetStrip;
		private System.Windows.Forms.PictureBox stripPictureBox;
		private System.Windows.Forms.Button cmd_Open;
		private System.Windows.Forms.Button cmdExit;
		private System.ComponentModel.Container components;

		public StripViewer()
		{
			InitializeComponent();
			this.Text = "Daily Dilbert Strip Viewer Ver" + Application.ProductVersion;
		}

		/// <summary>
		/// Runs when the asynchronous call completes, moved onto the form's thread; the End call
		/// rethrows any failure from the request, which is shown here.
		/// </summary>
		private void completeGettingImage( IAsyncResult ar )
		{
			if(this.InvokeRequired)
			{
				// Calling itself again through Invoke makes the rest of the method run on the
				// form's thread, where controls and the cursor may be changed.
				this.Invoke( new AsyncCallback(completeGettingImage), ar );
				return;
			}
			Bitmap image;
			// The proxy was passed as the state object in GetComic, so the same instance ends the
			// call it began.
			DailyDilbert proxy = (DailyDilbert)ar.AsyncState;
			try
			{
				byte[] bytes = proxy.EndDailyDilbertImage( ar );
                
				MemoryStream theMemStream = new MemoryStream(bytes);
				image = new Bitmap(theMemStream);
				// The bytes are written as received, replacing any earlier file of that name in
				// the same day's folder.
				File.WriteAllBytes(CreateFolderStructure() + @"\dil.jpg", bytes);
				stripPictureBox.Size = new Size(image.Width, image.Height);
				// The old bitmap is disposed before the new one takes its place in the picture
				// box.
				if(stripPictureBox.Image != null)
					stripPictureBox.Image.Dispose();
				stripPictureBox.Image = image;
			}
			catch(Exception e)
			{
				MessageBox.Show(e.Message);
			}
			// The cursor is reset whether the fetch succeeded or threw, undoing the wait cursor
			// set in GetComic.
			this.Cursor = Cursors.Default;
			image = null;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.stripPictureBox = new System.Windows.Forms.PictureBox();
			this.cmd_Open = new System.Windows.Forms.Button();
			this.btn_GetStrip = new System.Windows.Forms.Button();
			this.cmdExit = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.stripPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// stripPictureBox
			// 
			this.stripPictureBox.Location = new System.Drawing.Point(0, 0);
			this.stripPictureBox.Name = "stripPictureBox";
			this.stripPictureBox.Size = new System.Drawing.Size(100, 50);
			this.stripPictureBox.TabIndex = 1;
			this.stripPictureBox.TabStop = false;
			this.stripPictureBox.Click += new System.EventHandler(this.stripPictureBox_Click);
			// 
			// cmd_Open
			// 
			this.cmd_Open.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmd_Open.Location = new System.Drawing.Point(538, 278);
			this.cmd_Open.Name = "cmd_Open";
			this.cmd_Open.Size = new System.Drawing.Size(140, 23);
			this.cmd_Open.TabIndex = 1;
			this.cmd_Open.Text = "&Open ArchiveViewer";
			this.cmd_Open.UseVisualStyleBackColor = true;
			this.cmd_Open.Click += new System.EventHandler(this.cmd_Open_Click);
			// 
			// btn_GetStrip
			// 
			this.btn_GetStrip.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btn_GetStrip.Location = new System.Drawing.Point(538, 247);
			this.btn_GetStrip.Name = "btn_GetStrip";
			this.btn_GetStrip.Size = new System.Drawing.Size(140, 23);
			this.btn_GetStrip.TabIndex = 0;
			this.btn_GetStrip.Text = "&Get Strip";
			this.btn_GetStrip.UseVisualStyleBackColor = true;
			this.btn_GetStrip.Click += new System.EventHandler(this.btn_GetStrip_Click);
			// 
			// cmdExit
			// 
			this.cmdExit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.cmdExit.Location = new System.Drawing.Point(400, 278);
			this.cmdExit.Name = "cmdExit";
			this.cmdExit.Size = new System.Drawing.Size(108, 23);
			this.cmdExit.TabIndex = 2;
			this.cmdExit.Text = "&Exit";
			this.cmdExit.UseVisualStyleBackColor = true;
			this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
			// 
			// StripViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(704, 313);
			this.Controls.Add(this.cmdExit);
			this.Controls.Add(this.btn_GetStrip);
			this.Controls.Add(this.cmd_Open);
			this.Controls.Add(this.stripPictureBox);
			this.Name = "StripViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Daily Dilbert Strip Viewer";
			((System.ComponentModel.ISupportInitialize)(this.stripPictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		private void stripPictureBox_Click(object sender, EventArgs e)
		{
			MessageBox.Show("A Web Service from http://www.esynaps.com " );
			System.Diagnostics.Process.Start("http://www.esynaps.com");
		}

		private string CreateFolderStructure()
		{
			string folderDateName;
			string fullPath;

			// Two-digit month, two-digit day and the full year are joined with no separator to
			// form one folder name per day.
			folderDateName = DateTime.Now.ToString("MM") +
				DateTime.Now.Date.ToString("dd", System.Globalization.CultureInfo.InvariantCulture) +
				DateTime.Now.Year;

			// The two helpers are called for their fixed segment names, and CreateDirectory then
			// builds any missing levels of the full path.
			fullPath = System.IO.Directory.GetCurrentDirectory() + "\\" +
				CreateDirStrip() + "\\" + CreateComicDir() + "\\"  + folderDateName;
            
			System.IO.Directory.CreateDirectory(fullPath);

			return fullPath;
		}

		private string CreateComicDir() 
		{
			if(!System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory() + @"\Strip\Dilbert"))
			{
				System.IO.Directory.CreateDirectory(System.IO.Directory.GetCurrentDirectory()+ @"\Strip");
			}
			return "Dilbert";
		}

		private string CreateDirStrip()
		{
			if(!System.IO.Directory.Exists(System.IO.Directory.GetCurrentDirectory() + @"\Strip")) 
			{
				System.IO.Directory.CreateDirectory(System.IO.Directory.GetCurrentDirectory() + @"\Strip");
			}
			return "Strip";
		}

		private void pdfIT()
		{
			sharpPDF.pdfDocument mydoc = new sharpPDF.pdfDocument("TUTORIAL","ME");
			sharpPDF.pdfPage firstpage = mydoc.addPage();
			mydoc.addImageReference(@"w:\dil.jpg","logo");
			firstpage.addImage(mydoc.getImageReference("logo"),60,333,272,375);

			//save the document
			mydoc.createPDF(@"w:\\test.pdf");
			firstpage = null;
			mydoc = null;
		}

		private void cmd_Open_Click(object sender, EventArgs e)
		{
			ArchiveViewer archiveViewer = new ArchiveViewer();
			archiveViewer.Show();
			// The form is hidden rather than closed, so the application keeps running while the
			// archive view is open.
			this.Hide();
		}

		private void btn_GetStrip_Click(object sender, System.EventArgs e)
		{
			// The connectivity check and the call setup run on their own thread so the button
			// handler returns at once.
			Thread t = new Thread( new ThreadStart(GetComic) );
			t.Start();
		}

		private void GetComic()
		{
			try
			{
				// When the system reports no connection, the method returns without any message
				// and leaves the cursor unchanged.
				if(StripViewer.IsOffline())
				{
					return;
				}
				this.Invoke( new MethodInvoker(delegate { this.Cursor = Cursors.WaitCursor; }) );
				
				DailyDilbert proxy;
				proxy = new DailyDilbert();
				// Passing the proxy as state lets the callback reach it again through AsyncState.
				proxy.BeginDailyDilbertImage( new AsyncCallback(completeGettingImage), proxy );
			}
			catch (Exception errx)
			{
				MessageBox.Show(errx.Message);
			}
		}

		/// <summary>
		/// This Windows API call returns true when the system reports no Internet connection, and
		/// both helpers pass zero as its flags.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("url.dll")]
		public static extern bool InetIsOffline(int dwFlags);

		public static bool IsOffline()
		{
			return StripViewer.InetIsOffline(0);
		}

		public static bool IsOnline()
		{
			return !StripViewer.InetIsOffline(0);
		}
		
		private void cmdExit_Click(object sender, EventArgs e)
		{
			MsgBoxCheck.MessageBox msgBox = new MsgBoxCheck.MessageBox();
			System.Windows.Forms.DialogResult ret = System.Windows.Forms.DialogResult.Cancel;
			ret = msgBox.Show(@"Software\PricklySoft\TestMsgBoxCheck", "DontShowAgain",
				System.Windows.Forms.DialogResult.Yes, "Don't ask me this again",
				"Are you sure you want to exit the Application?", "Application Exit",
				System.Windows.Forms.MessageBoxButtons.YesNo,
				System.Windows.Forms.MessageBoxIcon.Asterisk);

			// Only a Yes answer exits, so No or dismissing the box leaves the form open.
			if(ret == System.Windows.Forms.DialogResult.Yes)
				Application.Exit();
		}
	}
}
