using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Validation
{
    /// <summary>An exercise file in the list, with the time it was handed in (StringTable.Decode(1620863) when it was not).</summary>
    public class FileItem
    {
        public string Path { get; set; }
        public string Time { get; set; }
    }

    /// <summary>
    /// The exercises the main window's action button works on: the source folder
    /// (StateHolder.SourceRootPath) holds a folder for each section of the exam, each of those a
    /// folder for each model, which holds the exercise files and the answers handed in (named by
    /// revision, ending StringTable.Decode(1322288)).
    /// </summary>
    public static class ExerciseFolder
    {
        /// <summary>The section titles: the names of the source folder's folders, in order; one empty title when it has none.</summary>
        public static string[][] Sections(string root)
        {
            string[] names = Directory.Exists(root) ? Directory.GetDirectories(root).Select(Path.GetFileName).OrderBy(name => name, StringComparer.OrdinalIgnoreCase).ToArray() : new string[0];
            return names.Length == 0 ? new[] { new[] { "" } } : names.Select(name => new[] { name }).ToArray();
        }

        /// <summary>The files of a section folder and its model folders, in order; an answer carries the time it was written.</summary>
        public static List<FileItem> Exercises(string folder)
        {
            if (!Directory.Exists(folder))
                return new List<FileItem>();
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(file => file, StringComparer.OrdinalIgnoreCase)
                .Select(file => new FileItem { Path = file, Time = file.EndsWith(StringTable.Decode(1322288)) ? File.GetLastWriteTime(file).ToString() : StringTable.Decode(1620863) }).ToList();
        }
    }
}
