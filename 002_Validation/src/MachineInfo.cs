using System.Runtime.InteropServices;

namespace Validation
{
    /// <summary>
    /// The desktop work area (to put back after an exam changed it) and the machine's memory.
    /// </summary>
    public class MachineInfo
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private const int SPI_SETWORKAREA = 0x2F;
        private const int SPIF_SENDCHANGE = 0x2;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SystemParametersInfo(int action, int param, ref RECT rect, int winIni);

        private readonly int left;
        private readonly int right;
        private readonly int top;
        private readonly int bottom;

        public MachineInfo()
        {
        }

        public MachineInfo(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        /// <summary>Sets the desktop work area to the bounds given.</summary>
        public bool ApplyBounds()
        {
            RECT rect = new RECT { Left = this.left, Top = this.top, Right = this.right, Bottom = this.bottom };
            return SystemParametersInfo(SPI_SETWORKAREA, 0, ref rect, SPIF_SENDCHANGE);
        }

        /// <summary>Total physical memory in bytes.</summary>
        public ulong GetMemorySize()
        {
            return new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory;
        }
    }
}
