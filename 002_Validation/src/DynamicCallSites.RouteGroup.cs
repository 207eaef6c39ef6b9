/*
 * Declares two plain data structs nested in DynamicCallSites. RouteGroup holds step and link
 * record arrays alongside count and rank fields, and NativeFileRecord is laid out for passing file
 * details to native code.
 */
using System;
using System.Runtime.InteropServices;

namespace Validation
{
    internal partial class DynamicCallSites
    {
        /// <summary>
        /// Copies of this struct share the same Steps and Links arrays.
        /// </summary>
        public struct RouteGroup
        {
            public string Name;
            public string Path2;
            public string Author;
            public string Url;
            public bool HasSteps;
            public ChartRecord[] Steps;
            public bool IsLinked;
            public ChartRecord[] Links;
            public int StepCount;
            public int LinkCount;
            public int Rank;
        }

        /// <summary>
        /// Sequential layout keeps the fields in declared order for the native side, and the
        /// Unicode char set marshals each string field as UTF-16.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct NativeFileRecord
        {
            public string Title;
            public string Location;
            public int Size;
            public int Flags;
            public string Owner;
            public string Group;
            public int Revision;
            public string Comment;
        }
    }
}
