/*
 * Extends the shared tool contract with the menu items and the toolbar that a tool provides.
 */
using System.Windows.Forms;
using LORVIRA.Wiser.GuiElements.Controls.Tools;

namespace LORVIRA.Wiser.GUI.Controls.Tools
{
	public interface Tool : LORVIRA.Wiser.GuiElements.Controls.Tools.GenericTool
	{
		MenuItem[] ToolMenuItems {get;}
		ToolBar ToolToolBar {get;}
	}
}
