using System;
using System.Runtime.InteropServices;

namespace DraraLin
{
  /// <summary>
  /// The Win32 MSG that IOleControl.OnMnemonic receives. The field order must stay as is.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  public struct MSG
  {
    public IntPtr hwnd;
    public int message;
    public IntPtr wParam;
    public IntPtr lParam;
    public int time;
    public int pt_x;
    public int pt_y;
  }
}
