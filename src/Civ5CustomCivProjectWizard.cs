/*
 * Creates a custom civilization mod project. A three-page dialog gathers general mod information,
 * categories and basic civilization data, and RunStarted then turns the answers into template
 * replacement tokens. Apart from RunStarted, the IWizard callbacks do nothing and every template
 * item is kept.
 */
using System;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;

namespace Telterex.ModBuddy.ProjectWizards
{
    public class Civ5CustomCivProjectWizard : IWizard
    {
        public void BeforeOpeningFile(ProjectItem projectItem)
        {
        }

        public void ProjectFinishedGenerating(Project project)
        {
        }

        public void ProjectItemFinishedGenerating(ProjectItem projectItem)
        {
        }

        public void RunFinished()
        {
        }
        
        /// <summary>
        /// Runs before any template file is generated, so all tokens have to be set here.
        /// $Categories$ is the one token this wizard adds beyond the general-information ones.
        /// </summary>
        public void RunStarted(Object automationObject, System.Collections.Generic.Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, Object[] customParams)
        {
            NewModWizard wizard = new NewModWizard();
            Pages.GeneralInfoPage generalInfoPage = new Pages.GeneralInfoPage();
            Pages.CategoriesPage categoriesPage = new Pages.CategoriesPage();
            Pages.BasicCivilizationInfo basicCivInfo = new Pages.BasicCivilizationInfo();
            wizard.Pages.Add(generalInfoPage);
            wizard.Pages.Add(categoriesPage);
            wizard.Pages.Add(basicCivInfo);

            // Cancelling the dialog throws WizardCancelledException so that Visual Studio stops
            // creating the project.
            if (wizard.ShowDialog() != DialogResult.OK)
            {
                throw new WizardCancelledException("The wizard has been canceled by the user.");
            }

            string description = generalInfoPage.ModDescription;
            // The teaser is the description capped at 127 characters. A 300-character description
            // keeps only its first 127, and shorter text is used unchanged.
            string teaser = description;
            if (teaser.Length > 127)
                teaser = teaser.Substring(0, 127);

            replacementsDictionary["$Name$"] = Utilities.CleanString(generalInfoPage.ModTitle);
            replacementsDictionary["$Teaser$"] = Utilities.CleanString(teaser);
            replacementsDictionary["$Description$"] = Utilities.CleanString(description);
            replacementsDictionary["$Authors$"] = Utilities.CleanString(generalInfoPage.ModAuthors);
            replacementsDictionary["$SpecialThanks$"] = Utilities.CleanString(generalInfoPage.ModSpecialThanks);
            replacementsDictionary["$Icon$"] = Utilities.CleanString(generalInfoPage.ModIcon);
            // Categories come from the categories page as a single string and are cleaned the same
            // way as the other values the user entered.
            replacementsDictionary["$Categories$"] = Utilities.CleanString(categoriesPage.Categories);
        }

        public bool ShouldAddProjectItem(string filePath)
        {
            return true;
        }
    }
}
