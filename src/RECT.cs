/*
 * Native rectangle whose sequential layout keeps its four ints in RECT order when passed by
 * reference to DoVerb.
 */
using System.Runtime.InteropServices;

namespace DraraLin
{
  [StructLayout(LayoutKind.Sequential)]
  internal struct RECT
  {
    public int left;
    public int top;
    public int right;
    public int bottom;
  }
}
