using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace LANNOLOR.LayoutIO.PfsHelp
{
    /// <summary>
    /// Reads and writes PFS text files ([Section] ... EndSect blocks holding
    /// "keyword = value, value" lines) through IntPtr handles.
    /// </summary>
    public static class PfsHelpFunctionCommon
    {
        #region Internal model
        private sealed class PfsKeyword
        {
            public string Name;
            public List<string> Values = new List<string>();
        }

        private sealed class PfsSection
        {
            public string Name;
            public PfsSection Parent;
            public PfsDocument Document;
            public IntPtr Handle;
            /// <summary>
            /// Holds PfsSection and PfsKeyword objects in file order. Duplicate keywords and
            /// section names are kept and told apart by occurrence.
            /// </summary>
            public readonly List<object> Items = new List<object>();
        }

        private sealed class PfsDocument
        {
            public PfsSection Root;
            public PfsSection Cursor;
            /// <summary>
            /// Every handle issued for this document, so pfsClose can free them all.
            /// </summary>
            public readonly List<IntPtr> Handles = new List<IntPtr>();
        }
        #endregion

        #region Fields
        private const string Indent = "   ";
        private static readonly object _lock = new object();
        /// <summary>
        /// Shared by all documents and guarded by _lock.
        /// </summary>
        private static readonly Dictionary<IntPtr, PfsSection> _handles = new Dictionary<IntPtr, PfsSection>();
        private static long _nextHandle = 0x1000;
        private static readonly CultureInfo _inv = CultureInfo.InvariantCulture;
        #endregion

        #region Writing
        /// <summary>
        /// Creates a new empty document with the write cursor at the top level
        /// </summary>
        /// <returns>Document handle</returns>
        public static IntPtr pfsCreate()
        {
            return CreateDocument().Root.Handle;
        }

        /// <summary>
        /// Opens a top-level section (target) and moves the cursor into it
        /// </summary>
        /// <param name="handle">Document handle</param>
        /// <param name="name">Target name</param>
        public static void PfsAddTarget(IntPtr handle, string name)
        {
            PfsDocument doc = GetDocument(handle);
            // The cursor jumps to the top level even if sections are still open. Writing is
            // structural, so those sections still get their EndSect.
            doc.Cursor = doc.Root;
            PfsAddSection(handle, name);
        }

        /// <summary>
        /// Opens a sub-section under the cursor's section and moves the cursor into it
        /// </summary>
        /// <param name="handle">Document handle</param>
        /// <param name="name">Section name</param>
        public static void PfsAddSection(IntPtr handle, string name)
        {
            PfsDocument doc = GetDocument(handle);
            PfsSection section = new PfsSection { Name = name, Parent = doc.Cursor, Document = doc };
            doc.Cursor.Items.Add(section);
            doc.Cursor = section;
        }

        /// <summary>
        /// Closes the cursor's section; the cursor moves to its parent
        /// </summary>
        /// <param name="handle">Document handle</param>
        public static void PfsEndSection(IntPtr handle)
        {
            PfsDocument doc = GetDocument(handle);
            // Ending a section at the top level leaves the cursor where it is.
            if (doc.Cursor.Parent != null)
            {
                doc.Cursor = doc.Cursor.Parent;
            }
        }

        /// <summary>
        /// Appends "keyword = v1, v2, ..." to the cursor's section
        /// </summary>
        /// <param name="handle">Document handle</param>
        /// <param name="keyword">Keyword name</param>
        /// <param name="values">Values (string, bool, number, enum, Color, Font, DateTime, Guid, ...)</param>
        public static void PfsWriteKeyword(IntPtr handle, string keyword, params object[] values)
        {
            PfsKeyword item = new PfsKeyword { Name = keyword };
            // A single null argument arrives as a null array and is written as one empty value ''.
            foreach (object value in values ?? new object[] { null })
            {
                item.Values.Add(FormatValue(value));
            }
            GetDocument(handle).Cursor.Items.Add(item);
        }

        /// <summary>
        /// Appends "keyword = |fileName|" to the cursor's section
        /// </summary>
        /// <param name="handle">Document handle</param>
        /// <param name="keyword">Keyword name</param>
        /// <param name="fileName">File name (null is written as ||)</param>
        public static void PfsWriteFilename(IntPtr handle, string keyword, string fileName)
        {
            PfsKeyword item = new PfsKeyword { Name = keyword };
            // A null fileName concatenates to "||", which reads back as "" rather than the
            // default. The name must not contain '|'.
            item.Values.Add("|" + fileName + "|");
            GetDocument(handle).Cursor.Items.Add(item);
        }

        /// <summary>
        /// Saves the whole document as PFS text; every section gets its EndSect
        /// </summary>
        /// <param name="handle">Document handle</param>
        /// <param name="path">Target file path</param>
        public static void pfsWrite(IntPtr handle, string path)
        {
            StringBuilder sb = new StringBuilder();
            WriteItems(sb, GetDocument(handle).Root, 0);
            File.WriteAllText(path, sb.ToString());
        }

        /// <summary>
        /// Frees the document and every handle issued for it, and zeroes the handle
        /// </summary>
        /// <param name="handle">Any handle of the document</param>
        public static void pfsClose(ref IntPtr handle)
        {
            lock (_lock)
            {
                PfsSection section;
                if (_handles.TryGetValue(handle, out section))
                {
                    // Closing any handle of a document frees all of its handles. Later calls with
                    // any of them either throw ArgumentException or read as absent. An unknown
                    // handle changes nothing but is still zeroed.
                    foreach (IntPtr h in section.Document.Handles)
                    {
                        _handles.Remove(h);
                    }
                }
            }
            handle = IntPtr.Zero;
        }
        #endregion

        #region Reading
        /// <summary>
        /// Parses a PFS file
        /// </summary>
        /// <param name="path">File path</param>
        /// <param name="readOnly">Kept for compatibility; the file is always read fully into memory</param>
        /// <returns>Document handle, IntPtr.Zero when the file cannot be read or parsed</returns>
        public static IntPtr pfsLoadFile(string path, bool readOnly)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (Exception)
            {
                return IntPtr.Zero;
            }

            PfsDocument doc = CreateDocument();
            PfsSection current = doc.Root;
            foreach (string rawLine in lines)
            {
                // The first scan only strips the comment and checks the quotes. Values are split
                // later from the part after '='.
                string line = Scan(rawLine, null) ?? "\0"; // an unterminated quote makes the line invalid
                if (line.Length == 0)
                {
                    continue;
                }
                int eq = line.IndexOf('=');
                List<string> values = new List<string>();
                // Length > 2 means "[]" is not a section; with no '=' it makes the file invalid.
                if (line.Length > 2 && line[0] == '[' && line[line.Length - 1] == ']')
                {
                    PfsSection section = new PfsSection { Name = line.Substring(1, line.Length - 2).Trim(), Parent = current, Document = doc };
                    current.Items.Add(section);
                    current = section;
                }
                else if (line == "EndSect" && current.Parent != null)
                {
                    current = current.Parent;
                }
                else if (eq > 0 && current.Parent != null && Scan(line.Substring(eq + 1), values) != null)
                {
                    current.Items.Add(new PfsKeyword { Name = line.Substring(0, eq).Trim(), Values = values });
                }
                else
                {
                    // A null current marks the parse as failed. The check below also catches
                    // sections left without EndSect.
                    current = null;
                    break;
                }
            }

            // On failure the half-built document is closed so its handles do not stay in the
            // table.
            if (current != doc.Root)
            {
                IntPtr docHandle = doc.Root.Handle;
                pfsClose(ref docHandle);
                return IntPtr.Zero;
            }
            return doc.Root.Handle;
        }

        /// <summary>
        /// Gets the n-th (1-based) top-level section (target) with the given name
        /// </summary>
        /// <param name="handle">Document handle</param>
        /// <param name="name">Target name</param>
        /// <param name="n">1-based occurrence</param>
        /// <returns>Section handle, IntPtr.Zero when absent</returns>
        public static IntPtr PfsTargetByNameNum(IntPtr handle, string name, int n)
        {
            // Any handle of the document is accepted; the search always starts at the top level.
            PfsSection section = FindSection(handle);
            return section == null ? IntPtr.Zero : GetSubSection(section.Document.Root, name, n);
        }

        /// <summary>
        /// Gets the n-th (1-based) sub-section with the given name
        /// </summary>
        /// <param name="handle">Section handle (a document handle means the top level)</param>
        /// <param name="name">Section name</param>
        /// <param name="n">1-based occurrence</param>
        /// <returns>Section handle, IntPtr.Zero when absent</returns>
        public static IntPtr PfsGetSection(IntPtr handle, string name, int n = 1)
        {
            PfsSection section = FindSection(handle);
            return section == null ? IntPtr.Zero : GetSubSection(section, name, n);
        }

        /// <summary>
        /// Reads the i-th value of the n-th occurrence of a keyword. An empty value
        /// ('') reads as defaultValue for every type but string.
        /// </summary>
        /// <typeparam name="T">Target type</typeparam>
        /// <param name="handle">Section handle</param>
        /// <param name="keyword">Keyword name</param>
        /// <param name="n">1-based occurrence of the keyword</param>
        /// <param name="i">1-based value index</param>
        /// <param name="defaultValue">Returned when the value is absent</param>
        /// <returns>Converted value</returns>
        /// <exception cref="PfsLoadException">The value cannot be converted to T</exception>
        public static T PfsReadParam<T>(IntPtr handle, string keyword, int n, int i, T defaultValue)
        {
            string text = GetValue(handle, keyword, n, i);
            // Both '' and an empty unquoted token read as "", which is returned only for string.
            if (text == null || (text.Length == 0 && typeof(T) != typeof(string)))
            {
                return defaultValue;
            }
            try
            {
                // Any parse or cast failure is rethrown as PfsLoadException with the inner
                // exception kept.
                return (T)ConvertValue(text, typeof(T), defaultValue);
            }
            catch (Exception ex)
            {
                throw new PfsLoadException(string.Format("Cannot convert value '{0}' of keyword '{1}' to {2}.", text, keyword, typeof(T).Name), ex);
            }
        }

        /// <summary>
        /// Reads the i-th value of the n-th occurrence of a keyword as file name
        /// </summary>
        /// <param name="handle">Section handle</param>
        /// <param name="keyword">Keyword name</param>
        /// <param name="n">1-based occurrence of the keyword</param>
        /// <param name="i">1-based value index</param>
        /// <param name="defaultValue">Returned when the value is absent</param>
        /// <returns>File name without bars</returns>
        public static string PfsReadFilename(IntPtr handle, string keyword, int n, int i, string defaultValue)
        {
            return GetValue(handle, keyword, n, i) ?? defaultValue;
        }
        #endregion

        #region Helpers
        private static PfsDocument CreateDocument()
        {
            PfsDocument doc = new PfsDocument();
            // The root has no name and no parent; a null Parent is how the top level is
            // recognised.
            doc.Root = new PfsSection { Document = doc };
            doc.Cursor = doc.Root;
            lock (_lock)
            {
                Register(doc.Root);
            }
            return doc;
        }

        private static void Register(PfsSection section)
        {
            // Handles count up from 0x1001, so IntPtr.Zero is never issued and can mean "absent".
            // Callers must hold _lock because the increment is not atomic.
            section.Handle = new IntPtr(++_nextHandle);
            _handles[section.Handle] = section;
            section.Document.Handles.Add(section.Handle);
        }

        private static PfsSection FindSection(IntPtr handle)
        {
            PfsSection section;
            lock (_lock)
            {
                return _handles.TryGetValue(handle, out section) ? section : null;
            }
        }

        private static PfsDocument GetDocument(IntPtr handle)
        {
            PfsSection section = FindSection(handle);
            if (section == null)
            {
                throw new ArgumentException("Unknown or closed PFS handle.", nameof(handle));
            }
            return section.Document;
        }

        private static IntPtr GetSubSection(PfsSection parent, string name, int n)
        {
            foreach (object item in parent.Items)
            {
                PfsSection section = item as PfsSection;
                // The count goes negative for n below 1, so such n never matches. With n = 2 the
                // second section of that name is returned.
                if (section != null && section.Name == name && --n == 0)
                {
                    lock (_lock)
                    {
                        // Sections are registered only when first looked up, so sections built by
                        // the writer or by loading have no handle until then. A later lookup of
                        // the same section returns the same handle.
                        if (section.Handle == IntPtr.Zero)
                        {
                            Register(section);
                        }
                    }
                    return section.Handle;
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>Unquoted text of a value, null when the section, keyword occurrence or value index is absent</summary>
        private static string GetValue(IntPtr handle, string keyword, int n, int i)
        {
            PfsSection section = FindSection(handle);
            if (section == null)
            {
                return null;
            }
            foreach (object item in section.Items)
            {
                PfsKeyword kw = item as PfsKeyword;
                // As with sections, n counts keyword occurrences in file order, and n below 1
                // never matches.
                if (kw != null && kw.Name == keyword && --n == 0)
                {
                    // An i outside 1..Count reads as absent.
                    return i >= 1 && i <= kw.Values.Count ? Unquote(kw.Values[i - 1]) : null;
                }
            }
            return null;
        }

        private static void WriteItems(StringBuilder sb, PfsSection section, int level)
        {
            string indent = new string(' ', Indent.Length * level);
            foreach (object item in section.Items)
            {
                PfsSection sub = item as PfsSection;
                if (sub != null)
                {
                    sb.Append(indent).Append('[').Append(sub.Name).AppendLine("]");
                    WriteItems(sb, sub, level + 1);
                    // The trailing "// name" is stripped by Scan on load, so the line still
                    // matches "EndSect".
                    sb.Append(indent).Append("EndSect  // ").AppendLine(sub.Name);
                    if (level == 0)
                    {
                        // A blank line follows each target. Loading skips blank lines.
                        sb.AppendLine();
                    }
                }
                else
                {
                    PfsKeyword kw = (PfsKeyword)item;
                    // With no values, TrimEnd drops the trailing space, leaving "k =".
                    sb.Append(indent).AppendLine((kw.Name + " = " + string.Join(", ", kw.Values)).TrimEnd());
                }
            }
        }

        private static string FormatValue(object value)
        {
            if (value == null)
            {
                return "''";
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is Enum)
            {
                // Enums are written as their underlying integer, so FeatureType.Polygon is written
                // as 3.
                return ((IFormattable)Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), _inv)).ToString(null, _inv);
            }
            if (value is Color)
            {
                // Stored as signed ARGB, so opaque red is -65536. Reading back gives an unnamed
                // Color, so == against Color.Red is false.
                return ((Color)value).ToArgb().ToString(_inv);
            }
            if (value is Font)
            {
                // The converter's text holds commas, for example "Arial, 8.25pt". Quoting keeps
                // Scan from splitting it into separate values.
                return Quote(TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(value));
            }
            if (value is DateTime)
            {
                // Round-trip format. It is read back with RoundtripKind so DateTime.Kind survives.
                return Quote(((DateTime)value).ToString("o", _inv));
            }
            if (value is float || value is double)
            {
                // "R" keeps enough digits for the value to parse back unchanged.
                return ((IFormattable)value).ToString("R", _inv);
            }
            TypeCode code = Type.GetTypeCode(value.GetType());
            // This range covers the integral types, float, double and decimal. Char, string, Guid
            // and everything else fall through and are quoted.
            if (code >= TypeCode.SByte && code <= TypeCode.Decimal)
            {
                return ((IFormattable)value).ToString(null, _inv);
            }
            return Quote(value.ToString());
        }

        private static object ConvertValue(string text, Type type, object defaultValue)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type == typeof(bool))
            {
                return bool.Parse(text);
            }
            if (type.IsEnum)
            {
                long number;
                // Integer text maps even to undefined members. Names are matched
                // case-insensitively.
                return long.TryParse(text, NumberStyles.Integer, _inv, out number) ? Enum.ToObject(type, number) : Enum.Parse(type, text, true);
            }
            if (type == typeof(Color))
            {
                return Color.FromArgb(int.Parse(text, NumberStyles.Integer, _inv));
            }
            if (type == typeof(Font))
            {
                // A bare family name takes its size from defaultValue when that is a Font,
                // otherwise 8.25.
                return text.IndexOf(',') < 0
                    ? new Font(text.Trim(), defaultValue is Font ? ((Font)defaultValue).Size : 8.25f)
                    : TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(text);
            }
            if (type == typeof(DateTime))
            {
                return DateTime.Parse(text, _inv, DateTimeStyles.RoundtripKind);
            }
            if (type == typeof(Guid))
            {
                return Guid.Parse(text);
            }
            return Convert.ChangeType(text, type, _inv);
        }

        private static string Quote(string text)
        {
            // Embedded quotes are doubled, so it's becomes 'it''s'. Unquote reverses this.
            return "'" + text.Replace("'", "''") + "'";
        }

        private static string Unquote(string token)
        {
            if (token.Length >= 2 && token[0] == '\'' && token[token.Length - 1] == '\'')
            {
                return token.Substring(1, token.Length - 2).Replace("''", "'");
            }
            if (token.Length >= 2 && token[0] == '|' && token[token.Length - 1] == '|')
            {
                // Bars are stripped without unescaping. A '|' inside a name would end the token
                // early.
                return token.Substring(1, token.Length - 2);
            }
            return token;
        }

        /// <summary>
        /// Cuts text at a // comment outside quotes and bars and, when values is given, adds the
        /// comma separated values to it. Returns the trimmed text, null for an unterminated quote or bar.
        /// </summary>
        private static string Scan(string text, List<string> values)
        {
            char open = '\0';
            int start = 0;
            for (int k = 0; k < text.Length; k++)
            {
                char c = text[k];
                if (open != '\0')
                {
                    // Inside quotes or bars, commas and // are ignored. A doubled quote closes the
                    // quote and reopens it at once, so 'it''s' stays one token.
                    open = c == open ? '\0' : open;
                }
                else if (c == '\'' || c == '|')
                {
                    open = c;
                }
                else if (c == '/' && k + 1 < text.Length && text[k + 1] == '/')
                {
                    // Shortening text to k ends the loop, because k is then no longer below
                    // text.Length.
                    text = text.Substring(0, k);
                }
                else if (c == ',' && values != null)
                {
                    values.Add(text.Substring(start, k - start).Trim());
                    start = k + 1;
                }
            }
            if (open != '\0')
            {
                return null;
            }
            // Text with no commas and nothing in it yields no values. "a," yields "a" and an empty
            // value.
            if (values != null && (values.Count > 0 || text.Trim().Length > 0))
            {
                values.Add(text.Substring(start).Trim());
            }
            return text.Trim();
        }
        #endregion
    }
}
