/*
 * Imports the COM control interface by its IID so the host can forward mnemonics, ambient property
 * changes and event freezing to a control.
 */
using System.Runtime.InteropServices;

namespace DraraLin
{
  [ComImport]
  [Guid("B196B288-BAB4-101A-B69C-00AA00341D07")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IOleControl
  {
    [PreserveSig]
    int GetControlInfo([Out] object pCI);

    [PreserveSig]
    int OnMnemonic([In] ref MSG pMsg);

    [PreserveSig]
    int OnAmbientPropertyChange(int dispID);

    [PreserveSig]
    int FreezeEvents(int bFreeze);
  }
}
