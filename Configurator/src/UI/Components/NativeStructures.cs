/*
 * Structs named after the Win32 POINT, WINDOWPOS and NCCALCSIZE_PARAMS types; C# structs default
 * to sequential layout, so the order of the fields here is the order in which they are marshaled.
 */
using System;

namespace Configurator.UI.Components
{
    public struct POINT
    {
        public int x;
        public int y;
    }

    public struct WINDOWPOS
    {
        public IntPtr hwnd;
        public IntPtr hwndInsertAfter;
        public int x;
        public int y;
        public int cx;
        public int cy;
        public int flags;
    }

    public struct _NCCALCSIZE_PARAMS
    {
        public APIRect NewRect;
        public APIRect OldRect;
        public APIRect OldClientRect;
        public WINDOWPOS lppos;
    }
}
