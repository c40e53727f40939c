// Stands in for Visual Studio, the wizards' host: runs one wizard for a new project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using EnvDTE;
using Microsoft.VisualStudio.TemplateWizard;
using Telterex.ModBuddy.ProjectWizards;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// The wizards' Windows Forms dialogs, such as the OpenFileDialog on the maps page, need a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // "BasicMod" and "CustomCiv" pick those wizards, and any other first argument picks
            // the map pack. The IWizard cast gives the nested conditional one common type.
            IWizard wizard = args[0] == "BasicMod" ? new Civ5BasicNewModWizard() : args[0] == "CustomCiv" ? (IWizard)new Civ5CustomCivProjectWizard() : new Civ5MapPackProjectWizard();
            Dictionary<string, string> replacements = new Dictionary<string, string>();
            try
            {
                // The wizard fills the replacements during RunStarted, which gets no automation
                // object and no custom parameters. A cancel ends the program with exit code 1.
                wizard.RunStarted(null, replacements, WizardRunKind.AsNewProject, new Object[0]);
            }
            catch (WizardCancelledException e)
            {
                Console.WriteLine(e.Message);
                return 1;
            }
            foreach (KeyValuePair<string, string> replacement in replacements)
            {
                Console.WriteLine(replacement.Key + " = " + replacement.Value);
            }
            // The second argument is the project file path. Its folder is created first so that
            // the wizard can place files there.
            string fullName = Path.GetFullPath(args[1]);
            Directory.CreateDirectory(Path.GetDirectoryName(fullName));
            // Every call on this Project proxy lands in HostProject.Invoke.
            wizard.ProjectFinishedGenerating((Project)new HostProject(typeof(Project), fullName).GetTransparentProxy());
            wizard.RunFinished();
            return 0;
        }
    }

    /// <summary>
    /// Fakes EnvDTE Project and ProjectItems objects. FullName returns the given path, and
    /// ProjectItems returns another proxy over the same path. AddFromFile is printed. Every other
    /// member returns null.
    /// </summary>
    public class HostProject : RealProxy
    {
        public HostProject(Type type, string fullName) : base(type)
        {
            this.fullName = fullName;
        }

        public override IMessage Invoke(IMessage message)
        {
            IMethodCallMessage call = (IMethodCallMessage)message;
            if (call.MethodName == "AddFromFile")
            {
                Console.WriteLine("Added " + call.Args[0]);
            }
            Object result = call.MethodName == "get_FullName" ? fullName : call.MethodName == "get_ProjectItems" ? new HostProject(typeof(ProjectItems), fullName).GetTransparentProxy() : null;
            // The reply carries no out arguments and reuses the call's logical context.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }

        private string fullName;
    }
}
