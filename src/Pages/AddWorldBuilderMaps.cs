/*
 * A wizard page that lists .Civ5Map file paths. Add... opens a multi-select file dialog filtered
 * to that extension and appends each chosen path. Remove drops the selected entry.
 * WorldBuilderMaps hands back the list's items as strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Telterex.ModBuddy.ProjectWizards.Pages
{
    public class AddWorldBuilderMaps : UserControl
    {
        public AddWorldBuilderMaps()
        {
            Text = "WorldBuilder Maps";
            mapList.Name = "Maps";
            mapList.SetBounds(8, 8, 360, 220);
            Controls.Add(mapList);
            Utilities.AddButton(this, "Add...", 384, 8, AddMaps);
            Utilities.AddButton(this, "Remove", 384, 40, (sender, e) => mapList.Items.Remove(mapList.SelectedItem));
        }

        /// <summary>
        /// Items come back in list order. Cast&lt;string&gt; relies on the list holding only
        /// strings.
        /// </summary>
        public IEnumerable<string> WorldBuilderMaps => mapList.Items.Cast<string>();

        private void AddMaps(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.Filter = "Civilization V Maps (*.Civ5Map)|*.Civ5Map";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Paths are not checked against the list, so picking the same file twice lists
                    // it twice.
                    mapList.Items.AddRange(dialog.FileNames);
                }
            }
        }

        private ListBox mapList = new ListBox();
    }
}
