/*
 * Starts the message loop on the splash form, so closing that form ends the application.
 */
using System;
using OpenNETCF.Windows.Forms;

namespace LORVIRA.Erg
{
	/// <summary>
	/// Summary description for Program.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
		static void Main()
		{
			Application2.Run(new SplashForm());
		}
	}
}
