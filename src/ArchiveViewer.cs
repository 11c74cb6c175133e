/*
 * Lists the dated folders of the strip archive under the current directory and shows the dil.jpg
 * of the picked date, sized to the image. The list is filled once, in the constructor, so folders
 * added later show only in a new window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace PeldaTro.Client
{
	public class ArchiveViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lst_Dates;
		private System.Windows.Forms.PictureBox archivePictureBox;

		// The archive that StripViewer's Get Strip fills: one MMddyyyy folder a day, each with dil.jpg.
		private string archivePath = System.IO.Directory.GetCurrentDirectory() + @"\Strip\Dilbert";

		public ArchiveViewer()
		{
			InitializeComponent();
			// Without the archive folder, the list stays empty and nothing can be picked.
			if(System.IO.Directory.Exists(archivePath))
			{
				foreach(DirectoryInfo folder in new DirectoryInfo(archivePath).GetDirectories())
				{
					// The folders can come in any order: Sorted is set in InitializeComponent, so
					// MMddyyyy names sort as text, e.g. "12012026" before "12022026".
					this.lst_Dates.Items.Add(folder.Name);
				}
			}
		}

		private void InitializeComponent()
		{
			this.lst_Dates = new System.Windows.Forms.ListBox();
			this.archivePictureBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.archivePictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// lst_Dates
			// 
			this.lst_Dates.Dock = System.Windows.Forms.DockStyle.Left;
			this.lst_Dates.Name = "lst_Dates";
			this.lst_Dates.Size = new System.Drawing.Size(100, 313);
			this.lst_Dates.Sorted = true;
			this.lst_Dates.TabIndex = 0;
			this.lst_Dates.SelectedIndexChanged += new System.EventHandler(this.lst_Dates_SelectedIndexChanged);
			// 
			// archivePictureBox
			// 
			this.archivePictureBox.Location = new System.Drawing.Point(104, 0);
			this.archivePictureBox.Name = "archivePictureBox";
			this.archivePictureBox.Size = new System.Drawing.Size(100, 50);
			this.archivePictureBox.TabIndex = 1;
			this.archivePictureBox.TabStop = false;
			// 
			// ArchiveViewer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(704, 313);
			this.Controls.Add(this.archivePictureBox);
			this.Controls.Add(this.lst_Dates);
			this.Name = "ArchiveViewer";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Daily Dilbert Archive";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ArchiveViewer_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.archivePictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		private void lst_Dates_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// Read through a stream: GDI+ file loading does not take the archive's backslash paths.
				Bitmap image = new Bitmap(new MemoryStream(File.ReadAllBytes(archivePath + "\\" + this.lst_Dates.SelectedItem + @"\dil.jpg")));
				this.archivePictureBox.Size = new Size(image.Width, image.Height);
				this.archivePictureBox.Image = image;
			}
			catch(Exception ex)
			{
				// A missing or unreadable dil.jpg, or a cleared selection, only shows the error,
				// and the last image stays.
				MessageBox.Show(ex.Message);
			}
		}

		private void ArchiveViewer_FormClosed(object sender, FormClosedEventArgs e)
		{
			// StripViewer hid itself when it opened this window; show it again.
			foreach(Form form in Application.OpenForms)
			{
				if(form is StripViewer)
				{
					form.Show();
					return;
				}
			}
		}
	}
}
