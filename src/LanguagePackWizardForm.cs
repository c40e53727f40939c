/*
 * An empty Windows Forms form that adds nothing to Form.
 */
using System.Windows.Forms;

namespace Telterex.ModBuddy.ProjectWizards
{
    public class LanguagePackWizardForm : Form
    {
    }
}
