/*
 * Declares user32 point structures and P/Invoke signatures for reading the cursor position,
 * converting between screen and client coordinates and moving a window.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;

namespace WpfTemplate
{
	internal static class Win32
	{

		/// <summary>
		/// Two 32-bit ints in declaration order, matching the native POINT layout passed by ref.
		/// </summary>
		public struct POINT
		{
			public int X;
			public int Y;

			public POINT(int x, int y)
			{
				X = x;
				Y = y;
			}
			public POINT(System.Windows.Point pt)
			{
				// Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
				X = System.Convert.ToInt32(pt.X);
				Y = System.Convert.ToInt32(pt.Y);
			}
		}

		public struct POINTAPI
		{
			public int X;
			public int Y;

			public POINTAPI(int x, int y)
			{
				X = x;
				Y = y;
			}
			public POINTAPI(System.Drawing.Point pt)
			{
				X = pt.X;
				Y = pt.Y;
			}
			public POINTAPI(System.Windows.Point pt)
			{
				X = System.Convert.ToInt32(pt.X);
				Y = System.Convert.ToInt32(pt.Y);
			}
		}

		[DllImport("user32.dll")]
		public static extern int GetCursorPos(ref POINTAPI lpPoint);

		/// <summary>
		/// Takes the window handle as int, unlike ClientToScreen and MoveWindow, which take IntPtr.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int ScreenToClient(int hwnd, ref POINTAPI lpPoint);

		[DllImport("user32.dll")]
		internal static extern bool ClientToScreen(IntPtr hWnd, ref POINT lpPoint);

		[DllImport("user32.dll")]
		internal static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

	}
}
