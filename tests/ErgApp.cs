using System;
using System.Windows.Forms;
using LORVIRA.Wiser.GuiCore.ERG.Controls;
using OpenNETCF.Windows.Forms;

/// <summary>
/// Starts the program as Program.Main does (splash, then MainForm) and runs a test's steps on the
/// UI thread once the main form shows; the steps must end the program as a user would.
/// </summary>
public static class ErgApp
{
	public static void Run(Action<MainForm, ErgControl> steps)
	{
		Exception failure = null;
		System.Threading.Thread ui = new System.Threading.Thread(delegate() { failure = RunOnThisThread(steps); });
		ui.SetApartmentState(System.Threading.ApartmentState.STA);
		ui.Start();
		ui.Join();
		if (failure != null)
		{
			throw new Exception("Failed inside the program", failure);
		}
	}

	private static Exception RunOnThisThread(Action<MainForm, ErgControl> steps)
	{
		Exception failure = null;
		bool ran = false;
		Timer poll = new Timer();
		poll.Interval = 100;
		DateTime deadline = DateTime.Now.AddSeconds(60);
		poll.Tick += delegate
		{
			MainForm main = null;
			foreach (Form f in Application.OpenForms)
			{
				if (f is MainForm && f.Visible)
				{
					main = (MainForm)f;
				}
			}
			if (main != null && !ran)
			{
				ran = true;
				try
				{
					steps(main, (ErgControl)main.Controls[0]);
				}
				catch (Exception e)
				{
					failure = e;
					main.DialogResult = DialogResult.OK;
				}
			}
			else if (DateTime.Now > deadline)
			{
				poll.Stop();
				failure = failure ?? new TimeoutException("The program did not end");
				foreach (Form f in Application.OpenForms)
				{
					f.DialogResult = DialogResult.OK;
				}
			}
		};
		poll.Start();
		Application2.Run(new SplashForm());
		poll.Stop();
		if (failure == null && !ran)
		{
			failure = new Exception("The main form never showed");
		}
		return failure;
	}

	/// <summary>Lets the program handle what a step caused.</summary>
	public static void Pump()
	{
		for (int i = 0; i < 5; i++)
		{
			Application.DoEvents();
		}
	}

	public static MenuItem Find(Menu menu, string text)
	{
		foreach (MenuItem mi in menu.MenuItems)
		{
			if (mi.Text == text)
			{
				return mi;
			}
		}
		return null;
	}
}
