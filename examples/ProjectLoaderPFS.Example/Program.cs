/*
 * Opens a project file, prints what was read and saves it under a new name, acting as the CAB
 * host. It builds the root WorkItem and module, then uses reflection to find the module type whose
 * ServiceAttribute registers it as IProjectFileOperations, and creates that service. Every
 * ProjectFileReaderEnum value is added as a module loader before Read is called. The program then
 * prints the database settings, the global options, the layout entries and each reader's active
 * sections, and finally writes the project to the second path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANNOLOR.Welrilio.ProjectLoaderPFS;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.Service;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using Microsoft.Practices.CompositeUI;

namespace ProjectLoaderPFS.Example
{
    /// <summary>
    /// Plays the CAB host's part: loads the module, creates the project file service, opens a
    /// project with every module loader, prints what it read and saves it under a new name.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ProjectLoaderPFS.Example <project file> <file to save as>");
                // Exit code 2 means a usage error; 0 is returned only after a successful save.
                return 2;
            }

            // The host creates the root WorkItem and the module, then the service the module registers.
            var rootWorkItem = new WorkItem();
            var module = new Module(rootWorkItem);
            // Only attributes declared on the type itself are checked (inherit false). First
            // throws if no type is registered as IProjectFileOperations.
            Type serviceType = module.GetType().Assembly.GetTypes().First(t => t.GetCustomAttributes(typeof(ServiceAttribute), false)
                .Cast<ServiceAttribute>().Any(a => a.RegisterAs == typeof(IProjectFileOperations)));
            // CreateInstance needs a public parameterless constructor on the found type.
            var service = (IProjectFileOperations)Activator.CreateInstance(serviceType);

            foreach (ProjectFileReaderEnum loader in Enum.GetValues(typeof(ProjectFileReaderEnum)))
            {
                service.AddModuleLoader(loader);
            }
            service.Read(args[0]);

            var db = service.ProjectRootNodeData.ModuleData;
            Console.WriteLine("Database: type {0}, server '{1}', database '{2}', user '{3}', password '{4}', file '{5}', port {6}",
                db.DBType, db.ServerName, db.DBName, db.UserName, db.Password, db.DBFilePath, db.Port);
            var options = service.ProjectRootNodeData.GlobalOptions;
            Console.WriteLine("Options: show_warning {0}, single_style {1}", options.ShowWarningOnScenarioChange, options.SingleEditorStyle);
            // Each entry prints as name = 'text', joined by commas.
            Console.WriteLine("Layout: {0}", string.Join(", ", service.LayoutManager.LayoutEntries.Select(e => e.Key + " = '" + e.Value + "'")));

            foreach (KeyValuePair<ProjectFileReaderEnum, IProjectModuleReader> reader in service.ProjectModulesReaders)
            {
                Console.WriteLine("{0}:", reader.Key);
                foreach (KeyValuePair<string, IProjectData> section in reader.Value.GetActiveModelReadDatas())
                {
                    Console.WriteLine("   [{0}] {1}", section.Key, Describe(section.Value));
                }
            }

            service.Write(args[1]);
            Console.WriteLine("Saved as {0}", args[1]);
            return 0;
        }

        /// <summary>
        /// The data's type and its simple properties.
        /// </summary>
        private static string Describe(IProjectData data)
        {
            if (data == null)
            {
                return "(no data)";
            }
            // Only properties of primitive, enum, string or Guid type are listed, so nested
            // objects and collections are skipped. For example, a bool Valid that is true prints
            // as Valid=True.
            var values = data.GetType().GetProperties()
                .Where(p => p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(Guid))
                .Select(p => p.Name + "=" + p.GetValue(data, null));
            return data.GetType().Name + ": " + string.Join(", ", values);
        }
    }
}
