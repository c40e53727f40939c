/*
 * A wizard page with five labelled text boxes stacked top to bottom. Each box is named after its
 * label, so the properties read each field back by that name, untrimmed.
 */
using System.Windows.Forms;

namespace Telterex.ModBuddy.ProjectWizards.Pages
{
    public class GeneralInfoPage : UserControl
    {
        public GeneralInfoPage()
        {
            Text = "General Mod Info";
            int top = 8;
            foreach (string field in new string[] { "Title", "Description", "Authors", "Special Thanks", "Icon" })
            {
                Label label = new Label();
                label.Text = field;
                label.SetBounds(8, top + 3, 100, 20);
                TextBox box = new TextBox();
                box.Name = field;
                // Multiline is set before SetBounds, so the description box keeps its 100-pixel
                // height.
                box.Multiline = field == "Description";
                box.SetBounds(110, top, 350, box.Multiline ? 100 : 20);
                // Each row moves down by the box height plus 8. With 20-pixel single-line boxes,
                // the boxes start at 8, 36, 144, 172 and 200.
                top += box.Height + 8;
                Controls.Add(label);
                Controls.Add(box);
            }
        }

        public string ModTitle => Controls["Title"].Text;

        public string ModDescription => Controls["Description"].Text;

        public string ModAuthors => Controls["Authors"].Text;

        public string ModSpecialThanks => Controls["Special Thanks"].Text;

        public string ModIcon => Controls["Icon"].Text;
    }
}
