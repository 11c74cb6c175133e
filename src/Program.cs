/*
 * Runs the StripViewer form; the program ends when it closes.
 */
using System;
using System.Windows.Forms;

namespace PeldaTro.Client
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new StripViewer());
		}
	}
}
