/*
 * A wizard page that offers seven fixed mod categories as check boxes and reports the checked ones
 * as one string.
 */
using System.Linq;
using System.Windows.Forms;

namespace Telterex.ModBuddy.ProjectWizards.Pages
{
    public class CategoriesPage : UserControl
    {
        public CategoriesPage()
        {
            Text = "Categories";
            categoryList.Name = "Categories";
            categoryList.SetBounds(8, 8, 300, 120);
            categoryList.CheckOnClick = true;
            categoryList.Items.AddRange(new object[] { "Civilizations", "Gameplay", "Interface", "Maps", "Scenarios", "Units", "Misc" });
            Controls.Add(categoryList);
        }

        /// <summary>
        /// CheckedItems follow list order, not click order. Checking Maps and then Gameplay gives
        /// "Gameplay, Maps", and checking nothing gives an empty string.
        /// </summary>
        public string Categories => string.Join(", ", categoryList.CheckedItems.Cast<object>());

        private CheckedListBox categoryList = new CheckedListBox();
    }
}
