// Stand-in for Visual Studio's template wizard interface (Microsoft.VisualStudio.TemplateWizard), which no registry serves.
using System;
using System.Collections.Generic;
using EnvDTE;

namespace Microsoft.VisualStudio.TemplateWizard
{
    public interface IWizard
    {
        void BeforeOpeningFile(ProjectItem projectItem);
        void ProjectFinishedGenerating(Project project);
        void ProjectItemFinishedGenerating(ProjectItem projectItem);
        void RunFinished();
        void RunStarted(Object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, Object[] customParams);
        bool ShouldAddProjectItem(string filePath);
    }

    public enum WizardRunKind
    {
        AsNewItem,
        AsNewProject,
        AsMultiProject
    }

    public class WizardCancelledException : Exception
    {
        /// <summary>
        /// Only the message constructor is declared here, whereas Visual Studio's class also has
        /// parameterless and inner-exception constructors.
        /// </summary>
        public WizardCancelledException(string message) : base(message)
        {
        }
    }
}
