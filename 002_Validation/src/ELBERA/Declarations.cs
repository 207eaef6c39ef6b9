/*
 * Declares shared enums, flag sets, delegate signatures, plain data structs, a read-only document
 * interface and a COM interface across three namespaces, with no behaviour of their own. Flag
 * enums are meant to be combined with bitwise OR, and the composite members are precomputed masks
 * over the single-bit members.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ELBERA
{
	/// <summary> Stroke position. Center, Outside or Inside. </summary>
	public enum StrokePosition
	{
		Center = 0,
		Outside = 1,
		Inside = 2,
	}

	/// <summary>
	/// Unknown is zero, so HasFlag(Unknown) returns true for every value; test for it by comparing
	/// with zero instead.
	/// </summary>
	[Flags]
	public enum EntryType
	{
		Unknown = 0x0000,
		Normal = 0x0001,
		Sticky = 0x0004,
		Edited = 0x0008,
		TrackOffline = 0x0010,
		TrackOnline = 0x0020,
		Sparse = 0x10000,
		Cookie = 0x100000,
		UrlHistory = 0x200000,
		/// <summary>
		/// Combines two single bits, so its value is 0x200000 | 0x0001 = 0x200001.
		/// </summary>
		NormalUrlHistory = UrlHistory | Normal,
	}
}

namespace Validation {
/// <summary>
/// No member is zero, so default(Phase) and an uninitialised field hold 0, which is not a named
/// member.
/// </summary>
internal enum Phase
{
First = 1,
Second = 2
}

[Flags]

public enum AccessFlags
{
Read = 1,
Write = 2,
Execute = 4,
Delete = 8,
Create = 16,
Append = 32,
/// <summary>
/// 983040 is 0xF0000, covering bits 16 to 19 and none of the six single-bit members above.
/// </summary>
Standard = 983040,
/// <summary>
/// 983103 is 0xF003F, which is Standard plus 1 + 2 + 4 + 8 + 16 + 32 = 63.
/// </summary>
All = 983103
}

internal delegate void PageVisitor(VisitedPage page);

[Flags]

public enum OpenOptions
{
Visible = 1,
Enabled = 2,
Selected = 4,
Checked = 8,
Focused = 16,
Locked = 32,
Pinned = 64,
Archived = 128,
Hidden = 256,
Remote = 65536,
Standard = 983040,
/// <summary>
/// 983551 is 0xF01FF, which is Standard plus the nine low bits (511); Remote (0x10000) already lies
/// inside Standard.
/// </summary>
Everything = 983551
}

public interface IDocumentInfo
{
string Title { get; }

string Author { get; }

string Publisher { get; }

/// <summary>
/// Nullable, so callers must handle a third state, null, besides true and false.
/// </summary>
System.Nullable<bool> IsEnabled { get; }

uint Left { get; }

uint Top { get; }

uint Right { get; }

uint Bottom { get; }

uint Depth { get; }
}

public enum ResultCode
{
/// <summary>
/// Lowest and Highest sit at int.MinValue and int.MaxValue, the full range of the enum's int
/// backing type.
/// </summary>
Lowest = -2147483648,
Invalid = -1,
Success = 0,
Pending = 1,
Busy = 16,
Retry = 17,
Timeout = 32,
Cancelled = 33,
Failed = 34,
Aborted = 35,
Denied = 36,
Unsupported = 37,
Highest = 2147483647
}

public delegate bool HtmlEventHandler(mshtml.IHTMLEventObj e);

public delegate int ReadCallback(System.IntPtr handle, System.IntPtr strptr, int count);

public enum Level
{
Tiny = 0,
Small = 1,
Medium = 2,
Large = 3,
Huge = 4
}

public enum Mode
{
First = 1,
Second = 2,
Third = 3,
Fourth = 4,
Fifth = 5,
Sixth = 6,
Seventh = 7,
Eighth = 8,
Ninth = 9,
Tenth = 10
}

/// <summary>
/// The by-ref last parameter lets the target write a value back to the caller, which Action and
/// Func cannot express.
/// </summary>
internal delegate void ProcessHandler<T1, T2, T3, T4, T5>(
T1 arg1, 
T2 arg2, 
T3 arg3, 
T4 arg4, 
ref T5 arg5);
internal enum Status
{
Idle = 0,
Starting = 1,
Running = 2,
Stopping = 3,
Stopped = 4
}

internal delegate void ValueUpdater<T1, T2, T3, T4>(
T1 arg1, 
T2 arg2, 
ref T3 arg3, 
ref T4 arg4);
internal enum Stage
{
Initial = 0,
Loading = 1,
Loaded = 2,
Failed = 3
}

public enum Priority
{
Low = 0,
Normal = 1,
High = 2
}

[Flags]

public enum AccessOptions
{
Read = 1,
Write = 2,
Execute = 4,
Delete = 8,
Create = 16,
Append = 32,
Standard = 983040,
All = 983103
}

public enum Choice
{
Default = 0,
Alternate = 1,
Custom = 2
}

public delegate bool WindowEnumProc(int hwnd, int lParam);

/// <summary>
/// For an IUnknown-based ComImport interface, methods bind to vtable slots in declaration order, so
/// reordering or inserting methods breaks the calls.
/// </summary>
[ComImport]
[Guid("00000016-0000-0000-C000-000000000046")]
[InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]

public interface IMessageFilter
{
/// <summary>
/// PreserveSig hands the raw int return straight back to the caller instead of turning a failure
/// code into an exception.
/// </summary>
[MethodImpl(MethodImplOptions.PreserveSig)]
int HandleInComingCall(
int callType, System.IntPtr caller, 
int tickCount, System.IntPtr interfaceInfo);
[MethodImpl(MethodImplOptions.PreserveSig)]
int RetryRejectedCall(System.IntPtr callee, 
int tickCount, int rejectType);
[MethodImpl(MethodImplOptions.PreserveSig)]
int MessagePending(System.IntPtr callee, 
int tickCount, int pendingType);
}

public enum Depth
{
None = 0,
Low = 1,
High = 2,
Max = 3
}

public enum Bucket
{
/// <summary>
/// Unknown is -1, below Empty, and the named members from Empty to Septet run 0 to 7 in order.
/// </summary>
Unknown = -1,
Empty = 0,
Single = 1,
Pair = 2,
Triple = 3,
Quad = 4,
Quint = 5,
Sext = 6,
Septet = 7
}

internal delegate TResult Transformer<T1, T2, T3, T4, T5, TResult>(
T1 arg1,
T2 arg2,
T3 arg3,
T4 arg4,
ref T5 arg5);

[Flags]

public enum WindowStyle
{
Visible = 1,
Enabled = 2,
Selected = 4,
Checked = 8,
Focused = 16,
Locked = 32,
Pinned = 64,
Archived = 128,
Hidden = 256,
Remote = 65536,
Standard = 983040,
Everything = 983551
}

internal struct BufferInfo
{
public System.IntPtr Handle;
public System.IntPtr Pointer;
public int Width;
public int Height;
}

public struct NameEntry
{
public string Name;
public string Value;
public int Count;
}

internal enum Token
{
None = 0,
Start = 1,
Middle = 2,
End = 3,
Left = 4,
Right = 5,
Up = 6,
Down = 7,
Back = 8,
Forward = 9
}

public struct PathEntry
{
public string Name;
public string Path;
public int Width;
public int Height;
}
}

namespace CSharpAnalytics.SystemInfo {
/// <summary>
/// The Architecture of the Processor.
/// </summary>
public enum ProcessorArchitecture : ushort
{
/// <summary>
/// Intel Processor.
/// </summary>
INTEL,
/// <summary>
/// MIPS Processor.
/// </summary>
MIPS,
/// <summary>
/// Alpha Processor.
/// </summary>
ALPHA,
/// <summary>
/// Power PC.
/// </summary>
PPC,
/// <summary>
/// SHx Processor.
/// </summary>
SHX,
/// <summary>
/// ARM Processor.
/// </summary>
ARM,
/// <summary>
/// IA64 Processor.
/// </summary>
IA64,
/// <summary>
/// Alpha64 Processor.
/// </summary>
ALPHA64,
/// <summary>
/// MSIL Processor.
/// </summary>
MSIL,
/// <summary>
/// AMD64 Processor.
/// </summary>
AMD64,
/// <summary>
/// IA32 on Win64 Processor.
/// </summary>
IA32_ON_WIN64,
/// <summary>
/// Unknown Processor Architecture.
/// </summary>
UNKNOWN = 0xFFFF
}
}
