using System.IO;
namespace Validation
{
    internal partial class DynamicCallSites
    {
        // Values read late-bound from a drawing. A value that is already a number or text is
        // converted; a drawing object is converted by the object itself (the host's own conversion).

        public static double ToDouble(object value)
        {
            return (double)(dynamic)value;
        }

        public static double GetNumber(object entity)
        {
            return (double)((dynamic)entity).Color;
        }

        /// <summary>The drawing object's type name.</summary>
        public static string GetObjectName(object entity)
        {
            return (string)((dynamic)entity).ObjectName;
        }

        /// <summary>The name the drawing object carries (a block's name).</summary>
        public static string GetName(object entity)
        {
            return (string)((dynamic)entity).Name;
        }

        public static double[] GetFirstPoint(object entity)
        {
            return (double[])((dynamic)entity).StartPoint;
        }

        public static double[] GetSecondPoint(object entity)
        {
            return (double[])((dynamic)entity).EndPoint;
        }

        public static double GetFirstAngle(object entity)
        {
            return (double)((dynamic)entity).StartAngle;
        }

        public static double GetSecondAngle(object entity)
        {
            return (double)((dynamic)entity).EndAngle;
        }

        /// <summary>Where a placed object (a block reference) is inserted.</summary>
        public static double[] GetPosition(object entity)
        {
            return (double[])((dynamic)entity).InsertionPoint;
        }

        /// <summary>The scale of a placed object along X, Y and Z.</summary>
        public static double[] GetSize(object entity)
        {
            dynamic placed = entity;
            return new double[] { (double)placed.XScaleFactor, (double)placed.YScaleFactor, (double)placed.ZScaleFactor };
        }

        /// <summary>The member of that name, as text.</summary>
        internal static string ConvertToString(object target, string name)
        {
            return System.Convert.ToString(MaintenanceRunner.GetProperty(target, name));
        }

        /// <summary>The item of a late-bound collection at a position.</summary>
        internal static object GetItem(object collection, int index)
        {
            return ((dynamic)collection)[index];
        }

        /// <summary>Visual Basic's Format of a value.</summary>
        internal static object Format(object value, string format)
        {
            return Microsoft.VisualBasic.Strings.Format(value, format);
        }

        /// <summary>
        /// Has the scripted host reopen what it saved at path (the file, or the folder it was unpacked
        /// into) in its document (ScriptHost.Document2), so that the checks read the saved document.
        /// </summary>
        internal static void OpenDocument(string path)
        {
            ScriptHost.OpenDocument(ScriptHost.NormalizePath(path), ScriptHost.Document2, new object[0]);
        }

        /// <summary>True when folder holds the parts of a package unpacked into it.</summary>
        public static bool ImportDirectory(string folder)
        {
            return Directory.Exists(folder) && Directory.GetFileSystemEntries(folder).Length > 0;
        }

        /// <summary>Clears the read-only mark of every file below folder, so that it can be deleted.</summary>
        public static void ReleaseFolder(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
        }

        /// <summary>
        /// The value of the document's built-in property of that name, or else of its custom property;
        /// null when it has neither.
        /// </summary>
        public static object GetDocumentProperty(object document, string name)
        {
            dynamic properties = ((dynamic)document).BuiltInDocumentProperties;
            try
            {
                return properties[name].Value;
            }
            catch
            {
            }
            try
            {
                return ((dynamic)document).CustomDocumentProperties[name].Value;
            }
            catch
            {
                return null;
            }
        }
    }
}
