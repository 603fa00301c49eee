/*
 * Combinable bit flags naming two list view extended styles.
 */
using System;

namespace DraraLin
{
  [Flags]
  public enum ListViewExtendedStyles : int
  {
    BorderSelect = 0x8000,
    DoubleBuffer = 0x10000
  }
}
