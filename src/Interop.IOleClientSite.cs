/*
 * Declares a client-site interface that managed code implements and hands to an embedded object
 * through SetClientSite.
 */
using System.Runtime.InteropServices;

namespace DraraLin
{
  [ComVisible(true), Guid("00000118-0000-0000-C000-000000000046")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IOleClientSite
  {
    /// <summary>
    /// PreserveSig keeps the HRESULT as the return value instead of turning failures into
    /// exceptions.
    /// </summary>
    [PreserveSig]
    int SaveObject();

    [PreserveSig]
    int GetMoniker([In] [MarshalAs(UnmanagedType.U4)] int dwAssign, [In] [MarshalAs(UnmanagedType.U4)] int dwWhichMoniker, [MarshalAs(UnmanagedType.Interface)] out object moniker);

    [PreserveSig]
    int GetContainer(out object container);

    [PreserveSig]
    int ShowObject();

    [PreserveSig]
    int OnShowWindow(int fShow);

    [PreserveSig]
    int RequestNewObjectLayout();
  }
}
