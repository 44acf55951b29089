// Stand-in for OpenNETCF.Windows.Forms (OpenNETCF Smart Device Framework, not available here): the
// application, message filter, system information and plain control members the project uses, each
// passed on to the WinForms class that does the work. ImageViewer and WebBrowser2 are in their own
// files; the browser event arguments and delegates are the project's own (src/OpenNETCF/Windows/Forms).
using System;
using System.Drawing;
using System.Windows.Forms;
using OpenNETCF.Drawing;

namespace OpenNETCF.Windows.Forms
{
	/// <summary>
	/// Stand-in for OpenNETCF.Windows.Forms.IMessageFilter: like the WinForms one, but the message
	/// is the Compact Framework's Microsoft.WindowsCE.Forms.Message.
	/// </summary>
	public interface IMessageFilter
	{
		bool PreFilterMessage(ref Microsoft.WindowsCE.Forms.Message m);
	}

	/// <summary>
	/// Stand-in for OpenNETCF.Windows.Forms.Application2: passes through to
	/// System.Windows.Forms.Application.
	/// </summary>
	public static class Application2
	{
		public static void Run(Form mainForm)
		{
			Application.Run(mainForm);
		}

		public static void AddMessageFilter(IMessageFilter filter)
		{
			Application.AddMessageFilter(new MessageFilterAdapter(filter));
		}

		/// <summary>
		/// Hands each WinForms message to the filter as a Microsoft.WindowsCE.Forms.Message, and
		/// copies back what the filter changed.
		/// </summary>
		private class MessageFilterAdapter : System.Windows.Forms.IMessageFilter
		{
			private IMessageFilter filter;

			public MessageFilterAdapter(IMessageFilter filter)
			{
				this.filter = filter;
			}

			public bool PreFilterMessage(ref System.Windows.Forms.Message m)
			{
				Microsoft.WindowsCE.Forms.Message message = new Microsoft.WindowsCE.Forms.Message();
				message.HWnd = m.HWnd;
				message.Msg = m.Msg;
				bool handled = filter.PreFilterMessage(ref message);
				m.HWnd = message.HWnd;
				m.Msg = message.Msg;
				return handled;
			}
		}
	}

	/// <summary>
	/// Stand-in for OpenNETCF.Windows.Forms.SystemInformation2: passes through to
	/// System.Windows.Forms.SystemInformation.
	/// </summary>
	public static class SystemInformation2
	{
		public static int HorizontalScrollBarHeight
		{
			get { return SystemInformation.HorizontalScrollBarHeight; }
		}

		public static Size PrimaryMonitorSize
		{
			get { return SystemInformation.PrimaryMonitorSize; }
		}
	}

	/// <summary>
	/// Stand-in for OpenNETCF.Windows.Forms.HelpNavigator (only the values used).
	/// </summary>
	public enum HelpNavigator
	{
		Find,
		TableOfContents,
		Topic
	}

	/// <summary>
	/// Stand-in for OpenNETCF.Windows.Forms.CharacterCasing (only the values used). Each value equals
	/// the System.Windows.Forms.CharacterCasing value of the same name.
	/// </summary>
	public enum CharacterCasing
	{
		Normal = (int)System.Windows.Forms.CharacterCasing.Normal,
		Upper = (int)System.Windows.Forms.CharacterCasing.Upper
	}

	/// <summary>
	/// Stand-in for OpenNETCF.Windows.Forms.PictureBox2: the WinForms PictureBox.
	/// </summary>
	public class PictureBox2 : PictureBox
	{
	}

	/// <summary>
	/// Stand-in for OpenNETCF.Windows.Forms.TextBox2: the WinForms TextBox, with CharacterCasing
	/// typed as the OpenNETCF enum and mapped onto the base property.
	/// </summary>
	public class TextBox2 : TextBox
	{
		public new CharacterCasing CharacterCasing
		{
			get { return (CharacterCasing)base.CharacterCasing; }
			set { base.CharacterCasing = (System.Windows.Forms.CharacterCasing)value; }
		}
	}

	/// <summary>
	/// Stand-in for OpenNETCF.Windows.Forms.Button2: the WinForms Button, with ImageAlign and
	/// TextAlign typed as ContentAlignment2 and mapped onto the base properties. The colour and
	/// border members are only kept; the button paints as a plain WinForms button.
	/// </summary>
	public class Button2 : Button
	{
		private Color activeBackColor;
		private Color activeBorderColor;
		private Color borderColor;
		private Color disabledBackColor;
		private Color disabledBorderColor;
		private Color disabledForeColor;
		private BorderStyle borderStyle = BorderStyle.FixedSingle;

		public new ContentAlignment2 ImageAlign
		{
			get { return (ContentAlignment2)base.ImageAlign; }
			set { base.ImageAlign = (ContentAlignment)value; }
		}

		public new ContentAlignment2 TextAlign
		{
			get { return (ContentAlignment2)base.TextAlign; }
			set { base.TextAlign = (ContentAlignment)value; }
		}

		public Color ActiveBackColor
		{
			get { return activeBackColor; }
			set { activeBackColor = value; }
		}

		public Color ActiveBorderColor
		{
			get { return activeBorderColor; }
			set { activeBorderColor = value; }
		}

		public Color BorderColor
		{
			get { return borderColor; }
			set { borderColor = value; }
		}

		public Color DisabledBackColor
		{
			get { return disabledBackColor; }
			set { disabledBackColor = value; }
		}

		public Color DisabledBorderColor
		{
			get { return disabledBorderColor; }
			set { disabledBorderColor = value; }
		}

		public Color DisabledForeColor
		{
			get { return disabledForeColor; }
			set { disabledForeColor = value; }
		}

		public BorderStyle BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; }
		}
	}
}
