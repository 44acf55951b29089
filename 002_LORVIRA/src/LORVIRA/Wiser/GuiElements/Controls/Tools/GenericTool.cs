/*
 * Contract for a pluggable tool: a title, the control it shows, and a string argument passed to
 * Initialize.
 */
using System.Windows.Forms;

namespace LORVIRA.Wiser.GuiElements.Controls.Tools
{
	public interface GenericTool
	{
		string ToolTitle {get;}

		UserControl ToolControl {get;}

		void Initialize(string arg);
	}
}
