/*
 * Declares managed mirrors of OLE and COM structures, enums and interfaces so that .NET code can
 * call COM objects that embed documents and host them in place. The structs use sequential layout,
 * so fields reach native memory in declaration order. Each interface is ComImport and based on
 * IUnknown, so the runtime calls its methods through vtable slots in the order they are declared
 * here; reordering, inserting or removing a method shifts every later slot. Every method is
 * PreserveSig, so a failed call returns its HRESULT as an int instead of throwing, and callers
 * must check that value themselves.
 */
namespace Garrotro.Adf.InteropServices.ComTypes
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [StructLayout(LayoutKind.Sequential)]
    public struct OLECMD
    {
        /// <summary>
        /// Both fields are plain 32-bit ints: cmdID carries a command number and cmdf its flag
        /// bits.
        /// </summary>
        public int cmdID;
        public int cmdf;
    }
    [StructLayout(LayoutKind.Sequential)]
    public struct OLECMDTEXT
    {
        public int cmdtextf;
        public int cwActual;
        public int cwBuf;
        /// <summary>
        /// Marshaled inline as exactly one char, so the native layout reserves room for a single
        /// character only, while cwBuf and cwActual travel as separate counts.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        private char[] rgwz;
    }

    public enum OLECMDTEXTF
    {
        /// <summary>
        /// Values are explicit, so NAME is 1 and STATUS is 2 regardless of declaration order.
        /// </summary>
        OLECMDTEXTF_NONE = 0,
        OLECMDTEXTF_NAME = 1,
        OLECMDTEXTF_STATUS = 2
    }
    public enum OLECLOSE
    {
        /// <summary>
        /// Members have no explicit values, so they count from zero: SAVEIFDIRTY is 0, NOSAVE is 1
        /// and PROMPTSAVE is 2.
        /// </summary>
        OLECLOSE_SAVEIFDIRTY,
        OLECLOSE_NOSAVE,
        OLECLOSE_PROMPTSAVE
    }

    public enum OLECMDEXECOPT
    {
        OLECMDEXECOPT_DODEFAULT,
        OLECMDEXECOPT_PROMPTUSER,
        OLECMDEXECOPT_DONTPROMPTUSER,
        OLECMDEXECOPT_SHOWHELP
    }

    public enum OLEGETMONIKER
    {
        /// <summary>
        /// Numbering starts at 1 and the rest follow in sequence, so FORCEASSIGN is 2, UNASSIGN is
        /// 3 and TEMPFORUSER is 4.
        /// </summary>
        OLEGETMONIKER_ONLYIFTHERE = 1,
        OLEGETMONIKER_FORCEASSIGN,
        OLEGETMONIKER_UNASSIGN,
        OLEGETMONIKER_TEMPFORUSER
    }
    
    public enum OLEWHICHMK
    {
        /// <summary>
        /// Starts at 1 like OLEGETMONIKER, giving OBJREL the value 2 and OBJFULL the value 3.
        /// </summary>
        OLEWHICHMK_CONTAINER = 1,
        OLEWHICHMK_OBJREL, 
        OLEWHICHMK_OBJFULL
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct OLEINPLACEFRAMEINFO
    {
        public int cb;
        /// <summary>
        /// Marshaled as a 4-byte Win32 BOOL rather than a single byte, which keeps hwndFrame and
        /// the fields after it at the offsets native code expects.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool fMDIApp;
        public IntPtr hwndFrame;
        public IntPtr haccel;
        public int cAccelEntries;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct OleMenuGroupWidths
    {
        /// <summary>
        /// Marshaled inline as six 32-bit ints, but on the managed side it is an array reference,
        /// which is null in a default-constructed struct until a caller assigns one.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public int[] width;
    }

    public enum USERCLASSTYPE
    {
        USERCLASSTYPE_FULL = 1,
        USERCLASSTYPE_SHORT = 2,
        USERCLASSTYPE_APPNAME = 3
    }

    #region Interface: IOleWindow

    [Guid("00000114-0000-0000-C000-000000000046"), ComImport,
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleWindow
    {
        /// <summary>
        /// With PreserveSig a nonzero HRESULT comes back as the return value, and phWnd is
        /// meaningful only when that value reports success.
        /// </summary>
        [PreserveSig]
        int GetWindow(out IntPtr phWnd);

        [PreserveSig]
        int ContextSensitiveHelp(bool fEnterMode);
    }
    #endregion // Interface: IOleWindow

    #region Interface: IOleInPlaceUIWindow
    /// <summary>
    /// Restates GetWindow and ContextSensitiveHelp first because a ComImport interface does not
    /// take vtable slots from another .NET interface; these two methods must occupy the first slots
    /// after IUnknown.
    /// </summary>
    [Guid("00000115-0000-0000-C000-000000000046"), ComImport,
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleInPlaceUIWindow
    {
        [PreserveSig]
        int GetWindow(out IntPtr phWnd);

        [PreserveSig]
        int ContextSensitiveHelp(bool fEnterMode);

        [PreserveSig]
        int GetBorder(out RECT lprectBorder);

        [PreserveSig]
        int RequestBorderSpace([In] ref BORDERWIDTHS pborderwidths);

        [PreserveSig]
        int SetBorderSpace([In] ref BORDERWIDTHS pborderwidths);

        [PreserveSig]
        int SetActiveObject(
            [In, MarshalAs(UnmanagedType.Interface)] object pActiveObject,
            [In, MarshalAs(UnmanagedType.LPWStr)] string pszObjName);
    }
    #endregion // Interface: IOleInPlaceUIWindow

    #region Interface: IOleObject
    [Guid("00000112-0000-0000-C000-000000000046"), ComImport,
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleObject
    {
        [PreserveSig]
        int SetClientSite(IOleClientSite pSite);

        [PreserveSig]
        int GetClientSite(out IOleClientSite pSite);

        [PreserveSig]
        int SetHostNames(
            [In, MarshalAs(UnmanagedType.LPWStr)] string szContainerApp,
            [In, MarshalAs(UnmanagedType.LPWStr)] string szContainerObj);

        /// <summary>
        /// The save option is a plain int, so an OLECLOSE member must be cast, for example
        /// (int)OLECLOSE.OLECLOSE_NOSAVE passes 1.
        /// </summary>
        [PreserveSig]
        int Close(int dwSaveOption);

        [PreserveSig]
        int SetMoniker(int dwWhichMoniker, System.Runtime.InteropServices.ComTypes.IMoniker pmk);

        [PreserveSig]
        int GetMoniker(int dwAssign, int dwWhichMoniker, out System.Runtime.InteropServices.ComTypes.IMoniker pmk);

        [PreserveSig]
        int InitFromData(
            [In, MarshalAs(UnmanagedType.Interface)] object pDataObject,
            bool fCreation,
            int dwReserved);

        [PreserveSig]
        int GetClipboardData(
            int Reserved,
            [MarshalAs(UnmanagedType.Interface)] out object pDataObject);

        [PreserveSig]
        int DoVerb(
            int iVerb,
            IntPtr lpmsg,
            [In] IOleClientSite pActiveSite,
            int lindex,
            IntPtr hwndParent,
            [In] ref RECT lprcPosRect);

        [PreserveSig]
        int EnumVerbs([MarshalAs(UnmanagedType.Interface)] out object pEnumOleVerb);

        [PreserveSig]
        int Update();

        [PreserveSig]
        int IsUpToDate();

        [PreserveSig]
        int GetUserClassID(
            [In, Out] ref Guid pClsid);

        /// <summary>
        /// The user type comes back as a raw IntPtr with no string marshaling, so the caller has to
        /// read the text from the pointer itself.
        /// </summary>
        [PreserveSig]
        int GetUserType(
            int dwFormOfType,
            out IntPtr pszUserType);

        [PreserveSig]
        int SetExtent(
            int dwDrawAspect,
            [In] ref SIZEL psizel);

        [PreserveSig]
        int GetExtent(
            int dwDrawAspect,
            out SIZEL psizel);

        [PreserveSig]
        int Advise(
            [In, MarshalAs(UnmanagedType.Interface)] object pAdvSink,
            out int dwConnection);

        [PreserveSig]
        int Unadvise(int dwConnection);

        [PreserveSig]
        int EnumAdvise([MarshalAs(UnmanagedType.Interface)] out
                object penumAdvise);

        [PreserveSig]
        int GetMiscStatus(
            int dwAspect,
            out int pdwStatus);

        [PreserveSig]
        int SetColorScheme(IntPtr pLogpal);
    }
    #endregion // Interface: IOleObject

    #region Interface: IViewObject

    [Guid("0000010d-0000-0000-C000-000000000046"), ComImport,
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IViewObject
    {
        /// <summary>
        /// Device contexts, target device data and the continue callback all pass as raw IntPtr
        /// values with no marshaling, while the two RECT bounds pass by reference.
        /// </summary>
        [PreserveSig]
        int Draw(
            int dwAspect,
            int lindex,
            IntPtr pvAspect,
            IntPtr ptd,
            IntPtr hdcTargetDev,
            IntPtr hdcDraw,
            ref RECT bounds,
            ref RECT wBounds,
            IntPtr pfnContinue,
            IntPtr dwContinue);

        [PreserveSig]
        int GetColorSet(
            int dwDrawAspect,
            int lindex,
            IntPtr pvAspect,
            IntPtr ptd,
            IntPtr hicTargetDevice,
            out IntPtr ppColorSet);

        [PreserveSig]
        int Freeze(
            int dwDrawAspect,
            int lindex,
            IntPtr pvAspect,
            out int pdwFreeze);

        [PreserveSig]
        int Unfreeze(int dwFreeze);

        [PreserveSig]
        int SetAdvise(
            int aspect,
            int advf,
            [MarshalAs(UnmanagedType.Interface)] object pAdvSink);

        [PreserveSig]
        int GetAdvise(out int aspects,
            out int advf,
            [MarshalAs(UnmanagedType.Interface)] out object pAdvSink);
    }
    #endregion // Interface: IViewObject

    #region IStorage
    /// <summary>
    /// Each name parameter is marshaled as a null-terminated UTF-16 string, and streams are
    /// returned as the framework's ComTypes.IStream rather than a locally declared type.
    /// </summary>
    [ComImport, Guid("0000000b-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStorage
    {
        [PreserveSig]
        int CreateStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
              int grfMode,
              int reserved1,
              int reserved2,
              out System.Runtime.InteropServices.ComTypes.IStream ppstm);
        [PreserveSig]
        int OpenStream([MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
                  IntPtr reserved1,
                  int grfMode,
                  int reserved2,
                  out System.Runtime.InteropServices.ComTypes.IStream ppstm);
        [PreserveSig]
        int CreateStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
               int grfMode,
               int reserved1,
               int reserved2,
               out IStorage ppstg);

        [PreserveSig]
        int OpenStorage([MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
               IStorage pstgPriority,
               int grfMode,
               IntPtr snbExclude,
               int reserved,
               out IStorage ppstg);

        [PreserveSig]
        int CopyTo(int ciidExclude,
           IntPtr rgiidExclude,
           IntPtr snbExclude,
           IStorage pstgDest);
        [PreserveSig]
        int MoveElementTo([MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
                   IStorage pstgDest,
                   [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName,
                   int grfFlags);
        [PreserveSig]
        int Commit(int grfCommitFlags);
        [PreserveSig]
        int Revert();
        /// <summary>
        /// The enumerator comes back as a raw IntPtr, not a wrapped object, so the caller must turn
        /// it into an interface itself before using it.
        /// </summary>
        [PreserveSig]
        int EnumElements(int reserved1,
                            IntPtr reserved2,
                            int reserved3,
                            out IntPtr ppenum);
        [PreserveSig]
        int DestroyElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsName);
        [PreserveSig]
        int RenameElement([MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName,
                        [MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);
        [PreserveSig]
        int SetElementTimes(
                        [MarshalAs(UnmanagedType.LPWStr)] string pwcsName,
                        [In] ref System.Runtime.InteropServices.ComTypes.FILETIME pctime,
                        [In] ref System.Runtime.InteropServices.ComTypes.FILETIME patime,
                        [In] ref System.Runtime.InteropServices.ComTypes.FILETIME pmtime);
        [PreserveSig]
        int SetClass([In] ref Guid clsid);
        [PreserveSig]
        int SetStateBits(int grfStateBits, int grfMask);
        [PreserveSig]
        int Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg,
            int grfStatFlag);
    }
    #endregion // IStorage

    #region Interface: IServiceProvider
    /// <summary>
    /// Inside this namespace the simple name IServiceProvider resolves to this declaration rather
    /// than System.IServiceProvider, because members of the enclosing namespace take precedence
    /// over the using System import; code elsewhere must qualify it.
    /// </summary>
    [Guid("6d5140c1-7436-11ce-8034-00aa006009fa"), ComImport,
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IServiceProvider
    {
        /// <summary>
        /// The caller picks both the service and the interface id; the result arrives wrapped as a
        /// managed object and is usable only when the returned HRESULT reports success.
        /// </summary>
        [PreserveSig]
        int QueryService(
            [In] ref Guid guidService,
            [In] ref Guid riid,
            [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
    }
    #endregion // Interface: IServiceProvider
}
