/*
 * xUnit tests that drive each wizard's window the way a user would. Run hooks Application.Idle, so
 * once RunStarted shows a visible NewModWizard, the handler unhooks itself, fills the general-info
 * boxes with text that needs trimming and XML escapes, and then performs the test's own steps. The
 * dictionary that RunStarted filled is checked afterwards. Find and Click locate controls by name
 * anywhere in the window, and WriteMap builds small .Civ5Map files in the layout that Map.Load
 * reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EnvDTE;
using Example;
using Microsoft.VisualStudio.TemplateWizard;
using Telterex.ModBuddy.ProjectWizards;
using Xunit;

namespace Tests
{
    public class WizardTests
    {
        [Fact]
        public void BasicModFillsSixReplacements()
        {
            // The trimmed description is "<" plus 130 d's. The test expects the teaser to hold
            // only its first 126 characters ("<" and 125 d's), while the description keeps all of
            // them, both escaped.
            Dictionary<string, string> replacements = Run(new Civ5BasicNewModWizard(), " <" + new string('d', 130), wizard => Click(wizard, "Finish"));
            Assert.Equal("[$Name$, A &amp; B]|[$Teaser$, &lt;" + new string('d', 125) + "]|[$Description$, &lt;" + new string('d', 130)
                + "]|[$Authors$, &apos;Me&apos;]|[$SpecialThanks$, &quot;You&quot;]|[$Icon$, i&gt;]", string.Join("|", replacements));
        }

        [Fact]
        public void CustomCivGoesThroughThreePagesAndFillsCategories()
        {
            Dictionary<string, string> replacements = Run(new Civ5CustomCivProjectWizard(), "", wizard =>
            {
                Assert.False(Find(wizard, "Back").Enabled);
                Click(wizard, "Next");
                CheckedListBox categories = (CheckedListBox)Find(wizard, "Categories");
                // Index 3 is Maps and index 1 is Gameplay. Going Back and then Next checks that
                // the ticks survive while the page is out of the window.
                categories.SetItemChecked(3, true);
                categories.SetItemChecked(1, true);
                Click(wizard, "Back");
                Click(wizard, "Next");
                Click(wizard, "Next");
                // The third page is the last one, so Next must be disabled there.
                Assert.Equal("Basic Civilization Info", wizard.Text);
                Assert.False(Find(wizard, "Next").Enabled);
                Click(wizard, "Finish");
            });

            // With an empty description, two empty values are expected after the title, followed
            // by the categories in list order.
            Assert.Equal("A &amp; B|||&apos;Me&apos;|&quot;You&quot;|i&gt;|Gameplay, Maps", string.Join("|", replacements.Values));
        }

        [Fact]
        public void MapPackDescribesTheMapsAndCopiesThemIntoTheProject()
        {
            // A fresh folder named by a Guid keeps runs apart.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            // File a has a multi-byte "Î" and a trailing NUL that Load trims. File b has empty
            // texts, which the test expects to fall back to the file name "b". In file c, extra 1
            // gives lengths 4,1,1,1,1,13,1 against 15 data bytes: after blocks 0 to 4, 7 bytes
            // remain for a 13-byte block, so Load fails and c is left out of $ModContent$.
            string[] files =
            {
                WriteMap(folder, "a.Civ5Map", "Île\0", "Big & wide", 0),
                WriteMap(folder, "b.Civ5Map", "", "", 0),
                WriteMap(folder, "c.Civ5Map", "Past the end", "", 1)
            };
            Civ5MapPackProjectWizard mapPack = new Civ5MapPackProjectWizard();
            Dictionary<string, string> replacements = Run(mapPack, "", wizard =>
            {
                Click(wizard, "Next");
                ((ListBox)Find(wizard, "Maps")).Items.AddRange(files);
                Click(wizard, "Finish");
            });

            Assert.Equal("<Content><Type>Map</Type><Name>Île</Name><Description>Big &amp; wide</Description><FileName>a.Civ5Map</FileName></Content>"
                + "<Content><Type>Map</Type><Name>b</Name><Description>b</Description><FileName>b.Civ5Map</FileName></Content>", replacements["$ModContent$"]);
            string project = Directory.CreateDirectory(Path.Combine(folder, "Pack")).FullName;
            // The project file sits in Pack, so the proxy's FullName points there. All three maps,
            // including the unreadable c, are expected to be copied beside it.
            mapPack.ProjectFinishedGenerating((Project)new HostProject(typeof(Project), Path.Combine(project, "Pack.civ5proj")).GetTransparentProxy());
            Assert.All(files, file => Assert.True(File.Exists(Path.Combine(project, Path.GetFileName(file)))));
        }

        [Fact]
        public void ClosingTheWindowCancelsEachWizard()
        {
            foreach (IWizard wizard in new IWizard[] { new Civ5BasicNewModWizard(), new Civ5CustomCivProjectWizard(), new Civ5MapPackProjectWizard() })
            {
                // Closing the window instead of pressing Finish must make RunStarted throw a
                // cancel for each wizard.
                Assert.Throws<WizardCancelledException>(() => Run(wizard, "", window => window.Close()));
            }
        }

        private static Dictionary<string, string> Run(IWizard wizard, string description, Action<NewModWizard> user)
        {
            Dictionary<string, string> replacements = new Dictionary<string, string>();
            EventHandler idle = null;
            // The steps run from Idle, which fires on the UI message loop while RunStarted is
            // still running.
            idle = (sender, e) =>
            {
                // A form may be open but not yet shown. The handler waits for a visible wizard
                // window and takes the newest one.
                NewModWizard window = Application.OpenForms.OfType<NewModWizard>().LastOrDefault(form => form.Visible);
                if (window != null)
                {
                    // Unhooking first makes the steps run once. Otherwise each later idle would
                    // refill the boxes and replay the clicks.
                    Application.Idle -= idle;
                    Find(window, "Title").Text = " A & B ";
                    Find(window, "Description").Text = description;
                    Find(window, "Authors").Text = "'Me'";
                    Find(window, "Special Thanks").Text = "\"You\"";
                    Find(window, "Icon").Text = "i>";
                    user(window);
                }
            };
            Application.Idle += idle;
            // Exceptions thrown in event handlers, such as a failed Assert inside user, then
            // propagate to the test instead of opening the Windows Forms error dialog.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
            wizard.RunStarted(null, replacements, WizardRunKind.AsNewProject, new Object[0]);
            return replacements;
        }

        private static Control Find(NewModWizard wizard, string name)
        {
            // The search covers all nested controls. If nothing carries the name, indexing [0]
            // throws.
            return wizard.Controls.Find(name, true)[0];
        }

        private static void Click(NewModWizard wizard, string button)
        {
            ((Button)Find(wizard, button)).PerformClick();
        }

        // extra is added to each block's length
        private static string WriteMap(string folder, string file, string name, string description, int extra)
        {
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            byte[] descriptionBytes = Encoding.UTF8.GetBytes(description);
            // Block 0 covers the 3 padding bytes, blocks 1 to 4 are empty, and blocks 5 and 6 are
            // the name and the description, which Load reads as MapName and Description.
            IEnumerable<int> lengths = new int[] { 3, 0, 0, 0, 0, nameBytes.Length, descriptionBytes.Length }.Select(length => length + extra);
            string path = Path.Combine(folder, file);
            // The file has 14 zero header bytes, seven lengths, 3 padding bytes, then the texts.
            // For file a that is 14+28+3+5+10 = 60 bytes. BitConverter writes the lengths in
            // machine byte order, which matches BinaryReader's little-endian reads on
            // little-endian machines.
            File.WriteAllBytes(path, new byte[14].Concat(lengths.SelectMany(BitConverter.GetBytes)).Concat(new byte[3]).Concat(nameBytes).Concat(descriptionBytes).ToArray());
            return path;
        }
    }
}
