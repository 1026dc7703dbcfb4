// Stand-in for the Windows GDI (gdi32) calls of the panels and GraphData. Under Mono, gdi32 is
// mapped to libgdiplus, which lacks these entry points. Here memory DCs, pens and brushes are
// handles in a table, and the drawing is done through System.Drawing: an hdc from
// Graphics.GetHdc() is drawn on with Graphics.FromHdc, and a bitmap from Bitmap.GetHbitmap() is
// read back with Image.FromHbitmap. Only the calls the program makes are provided.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace TorvoTro
{
    public static class Win32Support
    {
        public enum TernaryRasterOperations : uint
        {
            SRCCOPY = 0x00CC0020
        }

        public enum PenStyle : int
        {
            PS_GEOMETRIC = 0x00010000
        }

        /// <summary>
        /// What a DC holds: the selected bitmap, pen and brush, and the current position.
        /// </summary>
        private class DeviceContext
        {
            public bool isMemory;
            public IntPtr bitmap;
            public IntPtr pen;
            public IntPtr brush;
            public Point position;
        }

        private static Dictionary<IntPtr, object> _handles = new Dictionary<IntPtr, object>();
        private static long _nextHandle = 0x7F000000;
        private static object _lock = new object();

        // Frees a bitmap made by GetHbitmap: under Mono it is a GDI+ image.
        [DllImport("gdiplus")]
        private static extern int GdipDisposeImage(IntPtr image);

        private static IntPtr AddHandle(object value)
        {
            lock (_lock)
            {
                IntPtr handle = new IntPtr(_nextHandle++);
                _handles[handle] = value;
                return handle;
            }
        }

        private static object Find(IntPtr handle)
        {
            lock (_lock)
            {
                object value;
                _handles.TryGetValue(handle, out value);
                return value;
            }
        }

        /// <summary>
        /// The state of a DC; an hdc of a Graphics gets its state on first use.
        /// </summary>
        private static DeviceContext GetDC(IntPtr hdc)
        {
            lock (_lock)
            {
                object value;
                if (!_handles.TryGetValue(hdc, out value))
                {
                    value = new DeviceContext();
                    _handles[hdc] = value;
                }
                return value as DeviceContext;
            }
        }

        public static IntPtr CreateCompatibleDC(IntPtr hdc)
        {
            DeviceContext dc = new DeviceContext();
            dc.isMemory = true;
            return AddHandle(dc);
        }

        public static bool DeleteDC(IntPtr hdc)
        {
            lock (_lock)
            {
                return _handles.Remove(hdc);
            }
        }

        /// <summary>
        /// Selects a pen, a brush or a bitmap into the DC and returns what it replaces.
        /// </summary>
        public static IntPtr SelectObject(IntPtr hdc, IntPtr obj)
        {
            DeviceContext dc = GetDC(hdc);
            object value = Find(obj);
            IntPtr previous;
            if (value is Pen)
            {
                previous = dc.pen;
                dc.pen = obj;
            }
            else if (value is Brush)
            {
                previous = dc.brush;
                dc.brush = obj;
            }
            else
            {
                previous = dc.bitmap;
                dc.bitmap = obj;
            }
            return previous;
        }

        public static bool DeleteObject(IntPtr obj)
        {
            if (obj == IntPtr.Zero)
            {
                return false;
            }
            object value = Find(obj);
            if (value is IDisposable)
            {
                lock (_lock)
                {
                    _handles.Remove(obj);
                }
                ((IDisposable)value).Dispose();
                return true;
            }
            return GdipDisposeImage(obj) == 0;
        }

        public static bool BitBlt(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight,
            IntPtr hdcSrc, int nXSrc, int nYSrc, TernaryRasterOperations dwRop)
        {
            DeviceContext source = GetDC(hdcSrc);
            if (source.bitmap == IntPtr.Zero)
            {
                return false;
            }
            using (Bitmap image = Image.FromHbitmap(source.bitmap))
            using (Graphics g = Graphics.FromHdc(hdc))
            {
                g.DrawImage(image, new Rectangle(nXDest, nYDest, nWidth, nHeight),
                    new Rectangle(nXSrc, nYSrc, nWidth, nHeight), GraphicsUnit.Pixel);
            }
            return true;
        }

        public static IntPtr CreatePen(PenStyle fnPenStyle, int nWidth, uint crColor)
        {
            return AddHandle(new Pen(ColorTranslator.FromWin32((int)crColor), nWidth));
        }

        public static IntPtr CreateSolidBrush(uint crColor)
        {
            return AddHandle(new SolidBrush(ColorTranslator.FromWin32((int)crColor)));
        }

        /// <summary>
        /// Fills with the selected brush and outlines with the selected pen, as GDI does.
        /// </summary>
        public static bool Rectangle(IntPtr hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect)
        {
            DeviceContext dc = GetDC(hdc);
            Brush brush = Find(dc.brush) as Brush;
            Pen pen = Find(dc.pen) as Pen;
            using (Graphics g = Graphics.FromHdc(hdc))
            {
                if (brush != null)
                {
                    g.FillRectangle(brush, nLeftRect, nTopRect, nRightRect - nLeftRect, nBottomRect - nTopRect);
                }
                if (pen != null)
                {
                    g.DrawRectangle(pen, nLeftRect, nTopRect, nRightRect - nLeftRect - 1, nBottomRect - nTopRect - 1);
                }
            }
            return true;
        }

        public static bool MoveToEx(IntPtr hdc, int X, int Y, IntPtr lpPoint)
        {
            GetDC(hdc).position = new Point(X, Y);
            return true;
        }

        public static bool LineTo(IntPtr hdc, int nXEnd, int nYEnd)
        {
            DeviceContext dc = GetDC(hdc);
            Pen pen = Find(dc.pen) as Pen;
            if (pen != null)
            {
                using (Graphics g = Graphics.FromHdc(hdc))
                {
                    g.DrawLine(pen, dc.position, new Point(nXEnd, nYEnd));
                }
            }
            dc.position = new Point(nXEnd, nYEnd);
            return true;
        }
    }
}
