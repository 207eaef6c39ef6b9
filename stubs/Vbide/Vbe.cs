// Stand-in for the VBA editor's object model (Microsoft.Vbe.Interop, VBIDE) that the Word and
// Excel checks read: projects, their components and the code in each component.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Vbe.Interop
{
    public enum vbext_ProcKind { vbext_pk_Proc = 0, vbext_pk_Let = 1, vbext_pk_Set = 2, vbext_pk_Get = 3 }

    public class VBE
    {
        public VBProjects VBProjects { get; } = new VBProjects();
    }

    public class VBProjects : IEnumerable
    {
        private readonly List<VBProject> items = new List<VBProject>();
        public int Count { get { return items.Count; } }
        public VBProject Item(object index) { return items[(int)index - 1]; }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public VBProject Add(object Type = null)
        {
            VBProject project = new VBProject();
            items.Add(project);
            return project;
        }
    }

    public class VBProject
    {
        public string Name { get; set; } = "";
        public VBComponents VBComponents { get; } = new VBComponents();
    }

    public class VBComponents : IEnumerable
    {
        private readonly List<VBComponent> items = new List<VBComponent>();
        public int Count { get { return items.Count; } }
        public VBComponent Item(object index)
        {
            return index is int ? items[(int)index - 1] : items.First(c => c.Name == (string)index);
        }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
        public VBComponent Add(object ComponentType = null)
        {
            VBComponent component = new VBComponent { Name = "Module" + (items.Count + 1) };
            items.Add(component);
            return component;
        }
    }

    public class VBComponent
    {
        public string Name { get; set; }
        public CodeModule CodeModule { get; } = new CodeModule();
    }

    /// <summary>The code of a component, as lines.</summary>
    public class CodeModule
    {
        private readonly List<string> lines = new List<string>();

        public int CountOfLines { get { return lines.Count; } }

        /// <summary>Count lines from StartLine (1-based), joined by line breaks.</summary>
        public string get_Lines(int StartLine, int Count)
        {
            return string.Join("\r\n", lines.Skip(StartLine - 1).Take(Count));
        }

        public LineReader Lines { get { return new LineReader(this); } }

        public void AddFromString(string String)
        {
            lines.AddRange(String.Replace("\r\n", "\n").Split('\n'));
        }

        /// <summary>The number of lines of a procedure, from its Sub or Function line to its End line.</summary>
        public int get_ProcCountLines(string ProcName, vbext_ProcKind ProcKind)
        {
            int start = get_ProcStartLine(ProcName, ProcKind) - 1;
            int end = lines.FindIndex(start, l => System.Text.RegularExpressions.Regex.IsMatch(l, @"^\s*End\s+(Sub|Function|Property)\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
            return (end < 0 ? lines.Count - 1 : end) - start + 1;
        }

        /// <summary>The line (1-based) of a procedure's Sub or Function line.</summary>
        public int get_ProcStartLine(string ProcName, vbext_ProcKind ProcKind)
        {
            System.Text.RegularExpressions.Regex head = new System.Text.RegularExpressions.Regex(
                @"^\s*((Public|Private|Friend)\s+)?(Static\s+)?(Sub|Function|Property\s+(Get|Let|Set))\s+" + System.Text.RegularExpressions.Regex.Escape(ProcName) + @"\b",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            int start = lines.FindIndex(l => head.IsMatch(l));
            if (start < 0)
            {
                throw new System.Runtime.InteropServices.COMException("Sub or Function not defined: " + ProcName);
            }
            return start + 1;
        }

        /// <summary>Lines[StartLine, Count], as the indexed property reads in C#.</summary>
        public class LineReader
        {
            private readonly CodeModule module;
            internal LineReader(CodeModule module) { this.module = module; }
            public string this[int StartLine, int Count] { get { return module.get_Lines(StartLine, Count); } }
        }
    }
}
