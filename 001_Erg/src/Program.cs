using System;
using OpenNETCF.Windows.Forms;

static class Program
{
	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	[MTAThread]
	static void Main()
	{
		// Runs until the splash form closes, which follows the main form closing.
		Application2.Run(new SplashForm());
	}
}
