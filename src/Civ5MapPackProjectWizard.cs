/*
 * Builds a map pack mod project. RunStarted shows a dialog for general mod information and map
 * files, stores the chosen paths in mapFilesToAdd, and fills the template tokens, including an XML
 * fragment that describes each map. After generation, ProjectFinishedGenerating copies each stored
 * map file into the project folder and adds it to the project. mapFilesToAdd is the only state
 * shared between these calls.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;
using WorldBuilderEngine;

namespace Telterex.ModBuddy.ProjectWizards
{
    public class Civ5MapPackProjectWizard : IWizard
    {
        public void BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        public void ProjectFinishedGenerating(Project project)
        {
            string modPath = Path.GetDirectoryName(project.FullName);

            // Copy the files over
            foreach(string mapFilePath in mapFilesToAdd)
            {
                string mapFileName = Path.GetFileName(mapFilePath);
                string destFilePath = Path.Combine(modPath, mapFileName);
                // File.Copy is called without overwrite, so it throws when a file with the same
                // name is already in the project folder, for example when two chosen maps share a
                // file name.
                File.Copy(mapFilePath, destFilePath);
                project.ProjectItems.AddFromFile(destFilePath);
            }
        }

        public void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
        }

        public void RunFinished()
        {
        }
        
        public void RunStarted(Object automationObject, System.Collections.Generic.Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, Object[] customParams)
        {
            NewModWizard wizard = new NewModWizard();
            Pages.GeneralInfoPage generalInfoPage = new Pages.GeneralInfoPage();
            Pages.AddWorldBuilderMaps addMaps = new Pages.AddWorldBuilderMaps();
            wizard.Pages.Add(generalInfoPage);
            wizard.Pages.Add(addMaps);

            if (wizard.ShowDialog() != DialogResult.OK)
            {
                throw new WizardCancelledException("The wizard has been canceled by the user.");
            }
            // This has to run before CreateContentStringFromMaps is called below, because that
            // method reads mapFilesToAdd.
            mapFilesToAdd.AddRange(addMaps.WorldBuilderMaps);

            string description = generalInfoPage.ModDescription;
            string teaser = description;
            if (teaser.Length > 127)
                teaser = teaser.Substring(0, 127);

            replacementsDictionary["$Name$"] = Utilities.CleanString(generalInfoPage.ModTitle);
            replacementsDictionary["$Teaser$"] = Utilities.CleanString(teaser);
            replacementsDictionary["$Description$"] = Utilities.CleanString(description);
            replacementsDictionary["$Authors$"] = Utilities.CleanString(generalInfoPage.ModAuthors);
            replacementsDictionary["$SpecialThanks$"] = Utilities.CleanString(generalInfoPage.ModSpecialThanks);
            replacementsDictionary["$Icon$"] = Utilities.CleanString(generalInfoPage.ModIcon);
            // This value skips CleanString because it is XML markup built by
            // CreateContentStringFromMaps.
            replacementsDictionary["$ModContent$"] = CreateContentStringFromMaps();
        }

        public bool ShouldAddProjectItem(string filePath)
        {
            return true;
        }

        /// <summary>
        /// Writes one Content element, holding Type, Name, Description and FileName, for each map
        /// that loads, with no root element. A map whose Load returns false gets no entry here but
        /// is still copied by ProjectFinishedGenerating.
        /// </summary>
        private string CreateContentStringFromMaps()
        {
            StringWriter writer = new StringWriter();

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            // Fragment conformance allows several top-level Content elements, and omitting the
            // declaration lets the text be inserted into the template.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            XmlWriter xmlWriter = XmlWriter.Create(writer, settings);

            // Parse each map and set up its data at the appropriate XML location
            foreach(string filePath in mapFilesToAdd)
            {
                WorldBuilderEngine.Map newMap = new WorldBuilderEngine.Map(null);
                if (newMap.Load(filePath))
                {
                    xmlWriter.WriteStartElement("Content");
                    xmlWriter.WriteElementString("Type", "Map");
                    string name = Path.GetFileNameWithoutExtension(filePath);

                    // Name
                    if (string.IsNullOrWhiteSpace(newMap.MapName))
                    {
                        xmlWriter.WriteElementString("Name", name);
                    }
                    else
                    {
                        xmlWriter.WriteElementString("Name", newMap.MapName);
                    }

                    // Description
                    if (string.IsNullOrWhiteSpace(newMap.Description))
                    {
                        xmlWriter.WriteElementString("Description", name);
                    }
                    else
                    {
                        xmlWriter.WriteElementString("Description", newMap.Description);
                    }

                    // File Path
                    xmlWriter.WriteElementString("FileName", Path.GetFileName(filePath));

                    xmlWriter.WriteEndElement();
                }
            }

            // Flush the xml writer
            xmlWriter.Flush();

            // Return the text writer as a string
            return writer.ToString();
        }

        private List<string> mapFilesToAdd = new List<string>();
    }
}
