/*
 * Helpers that drive a ProjectFileOper only through file paths. Text is written to a temporary
 * file and read, or the project is written to one and returned as text. SaveAndReopen chains the
 * two into a round trip on a fresh operator that holds the same loader keys. AssertSame compares
 * two data trees by recursive reflection, so tests can check round trips without listing each
 * property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Interface.Service;
using LANNOLOR.Welrilio.ProjectLoaderPFS.Services;
using LANNOLOR.Welrilio.ProjectNodeData.Interface;
using Xunit;

namespace ProjectLoaderPFS.Tests
{
    /// <summary>
    /// Opens and saves project files through the service, as the application does.
    /// </summary>
    internal static class ProjectFiles
    {
        /// <summary>A service with the given module loaders.</summary>
        public static IProjectFileOperations NewOperator(params ProjectFileReaderEnum[] loaders)
        {
            // The operator is constructed directly, without the module or WorkItem used by the
            // registration test.
            IProjectFileOperations oper = new ProjectFileOper();
            foreach (ProjectFileReaderEnum loader in loaders)
            {
                oper.AddModuleLoader(loader);
            }
            return oper;
        }

        /// <summary>Reads a project whose MIKE_URBAN target holds the given text.</summary>
        public static IProjectFileOperations Open(string targetBody, params ProjectFileReaderEnum[] loaders)
        {
            IProjectFileOperations oper = NewOperator(loaders);
            // The body is wrapped in the target header and a closing EndSect. The newline before
            // EndSect ends a last body line that has no newline of its own. For example,
            // "[Setup]\nEndSect" becomes the header line, "[Setup]", "EndSect", then the outer
            // "EndSect".
            ReadText(oper, "[MIKE_URBAN]\n" + targetBody + "\nEndSect\n");
            return oper;
        }

        /// <summary>Reads a whole project file text.</summary>
        public static void ReadText(IProjectFileOperations oper, string text)
        {
            // GetTempFileName creates an empty file and returns its path. The finally block
            // deletes it even when Read throws, as it does in the rejection tests.
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, text);
                oper.Read(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>Writes the project and returns the file's text.</summary>
        public static string WriteText(IProjectFileOperations oper)
        {
            string path = Path.GetTempFileName();
            try
            {
                // Write reports failure as false. The assert stops the test before the file is
                // read, so the finally still runs.
                Assert.True(oper.Write(path));
                return File.ReadAllText(path);
            }
            finally
            {
                File.Delete(path);
            }
        }

        /// <summary>Writes the project and reads it back with a new service holding the same loaders.</summary>
        public static IProjectFileOperations SaveAndReopen(IProjectFileOperations oper)
        {
            // Copying the loader keys makes the new operator read the same sections the old one
            // wrote. With no loaders, it reads only what the operator itself handles.
            IProjectFileOperations again = NewOperator(oper.ProjectModulesReaders.Keys.ToArray());
            ReadText(again, WriteText(oper));
            return again;
        }

        /// <summary>The data one loader read, keyed by section name.</summary>
        public static Dictionary<string, IProjectData> Data(IProjectFileOperations oper, ProjectFileReaderEnum loader)
        {
            // The Whole model type asks the loader for every section it read, whatever the active
            // model.
            return oper.ProjectModulesReaders[loader].GetReadData(ModuleRootNodeModelType.Whole);
        }

        /// <summary>Asserts that two data trees hold the same values (a null string equals an empty one).</summary>
        public static void AssertSame(object expected, object actual, string path = "data")
        {
            // Strings and nulls are compared with null replaced by an empty string. Expected null
            // and actual "" pass, since both become "". Null against a non-string object fails.
            if (expected is string || actual is string || expected == null || actual == null)
            {
                Assert.True(Equals(expected ?? string.Empty, actual ?? string.Empty), path + ": " + expected + " != " + actual);
                return;
            }
            Type type = expected.GetType();
            // The runtime types must match exactly, so an actual value of a derived type fails
            // here.
            Assert.True(type == actual.GetType(), path + ": " + type.Name + " != " + actual.GetType().Name);
            // Fonts are compared by name, size and style only, rather than by the rest of their
            // reflected properties.
            if (expected is Font)
            {
                Assert.Equal(((Font)expected).Name, ((Font)actual).Name);
                Assert.Equal(((Font)expected).Size, ((Font)actual).Size);
                Assert.Equal(((Font)expected).Style, ((Font)actual).Style);
            }
            else if (expected is Color)
            {
                // ToArgb compares the colour value alone, so a named colour equals an unnamed one
                // with the same ARGB.
                Assert.True(((Color)expected).ToArgb() == ((Color)actual).ToArgb(), path);
            }
            else if (expected is ImageFormat)
            {
                Assert.Equal(((ImageFormat)expected).Guid, ((ImageFormat)actual).Guid);
            }
            else if (type.IsPrimitive || type.IsEnum || expected is Guid || expected is DateTime)
            {
                // Primitives, enums, Guid and DateTime are leaves compared with Equals. No further
                // recursion happens.
                Assert.True(Equals(expected, actual), path + ": " + expected + " != " + actual);
            }
            else if (expected is IDictionary)
            {
                // Dictionaries must have the same count. Each expected key is then looked up in
                // the actual one, so entry order does not matter.
                var actualItems = (IDictionary)actual;
                Assert.True(((IDictionary)expected).Count == actualItems.Count, path + ": count");
                foreach (DictionaryEntry entry in (IDictionary)expected)
                {
                    AssertSame(entry.Value, actualItems[entry.Key], path + "[" + entry.Key + "]");
                }
            }
            else if (expected is IEnumerable)
            {
                // Other sequences, lists included, are compared position by position, so order
                // matters. Strings never reach here because the first branch catches them.
                var expectedItems = ((IEnumerable)expected).Cast<object>().ToList();
                var actualItems = ((IEnumerable)actual).Cast<object>().ToList();
                Assert.True(expectedItems.Count == actualItems.Count, path + ": count");
                for (int i = 0; i < expectedItems.Count; i++)
                {
                    AssertSame(expectedItems[i], actualItems[i], path + "[" + i + "]");
                }
            }
            else
            {
                // Any other object is compared through each public property without index
                // parameters. Indexers are skipped because GetValue with no arguments cannot read
                // them. A type with no such properties always compares equal.
                foreach (var property in type.GetProperties().Where(p => p.GetIndexParameters().Length == 0))
                {
                    AssertSame(property.GetValue(expected, null), property.GetValue(actual, null), path + "." + property.Name);
                }
            }
        }
    }
}
