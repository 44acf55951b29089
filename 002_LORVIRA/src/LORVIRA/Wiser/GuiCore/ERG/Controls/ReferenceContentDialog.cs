/* ReferenceContentDialog - Modal dialog that shows the ERG reference topics and documents in a
 * ReferenceViewerTool, with the tool's menus as its soft keys.
 */
using System.Windows.Forms;

namespace LORVIRA.Wiser.GuiCore.ERG.Controls
{
    public class ReferenceContentDialog : Form
    {
        private const string ergTitlePrefix = "ERG";

        private ReferenceViewerTool referenceViewerTool;

        public ReferenceContentDialog() : this(ergTitlePrefix)
        {
        }

        /// <summary>
        /// The title prefix names the application, e.g. "WISER" instead of "ERG".
        /// </summary>
        public ReferenceContentDialog(string titlePrefix)
        {
            referenceViewerTool = new ReferenceViewerTool();
            referenceViewerTool.Dock = DockStyle.Fill;
            referenceViewerTool.TopicType = DataGateway.Instance.GetTopicByName(ergTitlePrefix);
            Controls.Add(referenceViewerTool);

            Menu = new MainMenu();
            foreach (MenuItem mi in referenceViewerTool.ToolMenuItems)
            {
                Menu.MenuItems.Add(mi);
            }

            ClientSize = new System.Drawing.Size(240, 268);
            Text = titlePrefix + " Reference";
        }

        /// <summary>
        /// Shows the table of contents of the topics.
        /// </summary>
        public void DisplayFirstTopic()
        {
            referenceViewerTool.ShowTopic(null);
        }

        /// <summary>
        /// Shows the reference document with the given file name.
        /// </summary>
        public void DisplayCurrentSubject(string fileName)
        {
            referenceViewerTool.ShowReferenceByName(fileName);
        }
    }
}
