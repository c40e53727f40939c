/*
 * A wizard page that has only a title and no input fields.
 */
using System.Windows.Forms;

namespace Telterex.ModBuddy.ProjectWizards.Pages
{
    public class BasicCivilizationInfo : UserControl
    {
        public BasicCivilizationInfo()
        {
            Text = "Basic Civilization Info";
        }
    }
}
