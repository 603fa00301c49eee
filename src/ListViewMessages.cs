/*
 * List-view message IDs; SetExtendedStyle is 0x1000 + 54 = 0x1036.
 */
namespace DraraLin
{
  public enum ListViewMessages : int
  {
    First = 0x1000,
    SetExtendedStyle = (First + 54),
    GetExtendedStyle = (First + 55)
  }
}
