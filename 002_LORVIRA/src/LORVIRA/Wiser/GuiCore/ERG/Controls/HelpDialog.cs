/* HelpDialog - Modal dialog that shows a help page of the application folder in the browser,
 * closed by its Done soft key.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LORVIRA.Wiser.GuiCore.ERG.Controls
{
    public class HelpDialog : Form
    {
        private HtmlBrowser helpBrowser;

        public HelpDialog(string titlePrefix)
        {
            helpBrowser = new HtmlBrowser();
            helpBrowser.Dock = DockStyle.Fill;
            Controls.Add(helpBrowser);

            MenuItem doneItem = new MenuItem();
            doneItem.Text = "Done";
            doneItem.Click += new EventHandler(DoneItem_Click);
            Menu = new MainMenu();
            Menu.MenuItems.Add(doneItem);

            ClientSize = new System.Drawing.Size(240, 268);
            Text = titlePrefix + " Help";
        }

        /// <summary>
        /// Shows the named page of the application folder.
        /// </summary>
        public void DisplayHtmlPage(string fileName)
        {
            helpBrowser.LoadHtml(File.ReadAllText(AppPaths.ResolveAppRelativePath(fileName)), null, Text);
        }

        private void DoneItem_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
