/*
 * Shows a list of UserControl pages one at a time in a 480×320 window, with each page in the top
 * 280 pixels above a row of Back, Next, Finish and Cancel buttons. Callers fill Pages before the
 * form loads. OnLoad then shows page 0, and Back and Next move one page, swapping the current page
 * out of Controls. Finish closes the form with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telterex.ModBuddy.ProjectWizards
{
    public class NewModWizard : Form
    {
        public NewModWizard()
        {
            ClientSize = new Size(480, 320);
            CancelButton = Utilities.AddButton(this, "Cancel", 396, 290, null);
            Utilities.AddButton(this, "Finish", 312, 290, null).DialogResult = DialogResult.OK;
            nextButton = Utilities.AddButton(this, "Next", 228, 290, (sender, e) => ShowPage(pageIndex + 1));
            backButton = Utilities.AddButton(this, "Back", 144, 290, (sender, e) => ShowPage(pageIndex - 1));
        }

        public List<UserControl> Pages { get; } = new List<UserControl>();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowPage(0);
        }

        private void ShowPage(int index)
        {
            // Pages must be non-empty by now. On the first call, pageIndex is still 0, so this
            // removes page 0 before it has been added.
            Controls.Remove(Pages[pageIndex]);
            pageIndex = index;
            UserControl page = Pages[index];
            page.SetBounds(0, 0, 480, 280);
            Controls.Add(page);
            Text = page.Text;
            // Disabling Back on the first page and Next on the last keeps every later index inside
            // Pages.
            backButton.Enabled = index > 0;
            nextButton.Enabled = index < Pages.Count - 1;
        }

        private Button backButton;
        private Button nextButton;
        private int pageIndex;
    }
}
