/*
 * Sequential layout of four ints in the Win32 RECT order, so native calls can fill it; Width and
 * Height are computed from the edges.
 */
using System.Runtime.InteropServices;

namespace Configurator.UI.Components
{
    [StructLayout(LayoutKind.Sequential)]
    public struct APIRect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;

        public int Width { get { return right - left; } }
        public int Height { get { return bottom - top; } }
    }
}
