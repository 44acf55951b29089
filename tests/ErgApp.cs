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
		System.Threading.ThreadExceptionEventHandler thrown = delegate(object sender, System.Threading.ThreadExceptionEventArgs e)
		{
			failure = failure ?? e.Exception;
			foreach (Form f in Application.OpenForms)
			{
				f.DialogResult = DialogResult.OK;
			}
		};
		Application.ThreadException += thrown;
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
		Application.ThreadException -= thrown;
		if (failure == null && !ran)
		{
			failure = new Exception("The main form never showed");
		}
		return failure;
	}

	/// <summary>Lets the program handle what a step caused, its one-second timers included.</summary>
	public static void Pump(int milliseconds)
	{
		DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
		do
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(20);
		}
		while (DateTime.Now < end);
	}

	/// <summary>From the home view: ID button, the number typed, its first row picked by key 1.</summary>
	public static void OpenMaterial(ErgControl erg, string unNumber)
	{
		Find<Button>(erg, "mIdButton").PerformClick();
		Pump(300);
		Find<TextBox>(erg, "txtSearch").Text = unNumber;
		Pump(1500);
		Control search = Find<Control>(erg, "guidelineSearchControl1");
		Invoke(search, "PressKeyStrokeSearchText", search, new KeyPressEventArgs('1'));
		Pump(300);
	}

	public static T Find<T>(Control root, string name) where T : Control
	{
		return (T)root.Controls.Find(name, true)[0];
	}

	/// <summary>Calls a view's private handler, as the key or click it handles would.</summary>
	public static void Invoke(object target, string method, params object[] args)
	{
		target.GetType().GetMethod(method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(target, args);
	}

	public static string Html(Control browser)
	{
		return ((WebBrowser2)browser.Controls[0]).DocumentText;
	}

	/// <summary>Follows a link of the browser as a click on it does.</summary>
	public static void Follow(Control browser, string url)
	{
		((WebBrowser2)browser.Controls[0]).Navigate(url);
		Pump(300);
	}

	/// <summary>Does what opens a modal dialog; the dialog is inspected, then closed.</summary>
	public static void Dialog(Action open, Action<Form> inspect)
	{
		Exception failure = null;
		Timer wait = new Timer();
		wait.Interval = 100;
		wait.Tick += delegate
		{
			foreach (Form f in Application.OpenForms)
			{
				if (!(f is MainForm) && !(f is SplashForm) && f.Visible)
				{
					wait.Stop();
					Pump(200);
					try
					{
						inspect(f);
					}
					catch (Exception e)
					{
						failure = e;
					}
					if (f.Visible)
					{
						f.DialogResult = DialogResult.OK;
					}
					return;
				}
			}
		};
		wait.Start();
		open();
		if (failure != null)
		{
			throw new Exception("Failed inside the dialog", failure);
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
