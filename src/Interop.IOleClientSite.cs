using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DraraLin
{
  /// <summary>
  /// There is no ComImport here, so a managed class can implement this and be handed to a hosted
  /// control as its client site.
  /// </summary>
  [ComVisible(true), Guid("00000118-0000-0000-C000-000000000046")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IOleClientSite
  {
    /// <summary>
    /// PreserveSig keeps the HRESULT as the int result, so failure codes arrive as values instead
    /// of exceptions.
    /// </summary>
    [method: MethodImpl(MethodImplOptions.PreserveSig)]
    int SaveObject();

    [method: MethodImpl(MethodImplOptions.PreserveSig)]
    int GetMoniker([In] [MarshalAs(UnmanagedType.U4)] int dwAssign, [In] [MarshalAs(UnmanagedType.U4)] int dwWhichMoniker, [MarshalAs(UnmanagedType.Interface)] out object moniker);

    [method: MethodImpl(MethodImplOptions.PreserveSig)]
    int GetContainer(out object container);

    [method: MethodImpl(MethodImplOptions.PreserveSig)]
    int ShowObject();

    [method: MethodImpl(MethodImplOptions.PreserveSig)]
    int OnShowWindow(int fShow);

    [method: MethodImpl(MethodImplOptions.PreserveSig)]
    int RequestNewObjectLayout();
  }
}
