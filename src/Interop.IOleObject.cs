/*
 * Imports the COM embedded-object interface, which the host uses to attach a client site, activate
 * the object with verbs and manage advise connections. Methods are listed in the interface's slot
 * order, since an IUnknown-based import binds calls by position; inserting or reordering members
 * would call the wrong native method. Every member uses PreserveSig, so callers must check the
 * returned HRESULT themselves.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace DraraLin
{
  [ComImport]
  [Guid("00000112-0000-0000-C000-000000000046")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  interface IOleObject
  {
    /// <summary>
    /// Takes a managed IOleClientSite implementation as an interface pointer, linking the object
    /// back to its container.
    /// </summary>
    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int SetClientSite(
    [In, MarshalAs(UnmanagedType.Interface)] IOleClientSite pClientSite);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int GetClientSite([MarshalAs(UnmanagedType.Interface)] out IOleClientSite site);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int SetHostNames(
    [In, MarshalAs(UnmanagedType.LPWStr)] string szContainerApp,
    [In, MarshalAs(UnmanagedType.LPWStr)] string szContainerObj);

    /// <summary>
    /// dwSaveOption passes through as an unsigned 32-bit value telling the object whether to save
    /// before closing.
    /// </summary>
    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int Close([In, MarshalAs(UnmanagedType.U4)] uint dwSaveOption);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int SetMoniker(
    [In, MarshalAs(UnmanagedType.U4)] uint dwWhichMoniker,
    [In, MarshalAs(UnmanagedType.Interface)] object pmk);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int GetMoniker(
    [In, MarshalAs(UnmanagedType.U4)] uint dwAssign,
    [In, MarshalAs(UnmanagedType.U4)] uint dwWhichMoniker,
    [MarshalAs(UnmanagedType.Interface)] out object moniker);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int InitFromData(
      [In, MarshalAs(UnmanagedType.Interface)] object pDataObject,
      [In, MarshalAs(UnmanagedType.Bool)] bool fCreation,
      [In, MarshalAs(UnmanagedType.U4)] uint dwReserved);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int GetClipboardData(
    [In, MarshalAs(UnmanagedType.U4)] uint dwReserved,
    out object data);

    /// <summary>
    /// lpmsg, hwndParent and lprcPosRect are pointer-sized, so the slot layout holds in both 32-bit
    /// and 64-bit processes.
    /// </summary>
    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int DoVerb(
      [In, MarshalAs(UnmanagedType.I4)] int iVerb,
      [In] IntPtr lpmsg,
      [In, MarshalAs(UnmanagedType.Interface)] IOleClientSite pActiveSite,
      [In, MarshalAs(UnmanagedType.I4)] int lindex,
      [In] IntPtr hwndParent,
      [In] ref RECT lprcPosRect);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int EnumVerbs(out object e);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int OleUpdate();

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int IsUpToDate();

    /// <summary>
    /// pClsid is marshaled in both directions, so the caller supplies a Guid and reads the class ID
    /// written back into it.
    /// </summary>
    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int GetUserClassID(
    [In, Out] ref Guid pClsid);

    /// <summary>
    /// The user type comes back as a native wide-character string marshaled into a managed string.
    /// </summary>
    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int GetUserType([In, MarshalAs(UnmanagedType.U4)] uint dwFormOfType, [MarshalAs(UnmanagedType.LPWStr)] out string userType);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int SetExtent(
      [In, MarshalAs(UnmanagedType.U4)] uint dwDrawAspect,
      [In] object pSizel);


    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int GetExtent(
      [In, MarshalAs(UnmanagedType.U4)] uint dwDrawAspect,
      [Out] object pSizel);

    /// <summary>
    /// The cookie written on success identifies this sink connection and is the value later handed
    /// to Unadvise.
    /// </summary>
    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int Advise(
      [In, MarshalAs(UnmanagedType.Interface)] IAdviseSink pAdvSink,
      out int cookie);

    /// <summary>
    /// dwConnection is declared int but marshaled as U4, so the cookie from Advise can be passed
    /// back without conversion.
    /// </summary>
    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int Unadvise(
       [In, MarshalAs(UnmanagedType.U4)] int dwConnection);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int EnumAdvise(out object e);

    /// <summary>
    /// misc receives the status flags for the given drawing aspect as a signed int.
    /// </summary>
    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int GetMiscStatus(
      [In, MarshalAs(UnmanagedType.U4)] uint dwAspect,
      out int misc);

    [PreserveSig]
    [return: MarshalAs(UnmanagedType.I4)]
    int SetColorScheme(
       [In] object pLogpal
       );

  }

}
