/*
 * Imports the OLE container interface; ParseDisplayName takes a wide string and returns a moniker
 * and a pchEaten count through out parameters.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace Garrotro.Adf.InteropServices.ComTypes
{
    [ComImport]
    [Guid( "0000011b-0000-0000-C000-000000000046" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IOleContainer
    {
        [PreserveSig]
        int ParseDisplayName(
            [In] IBindCtx pbc,
            [In, MarshalAs( UnmanagedType.LPWStr )] string pszDisplayName,
            out int pchEaten,
            out IMoniker ppmkOut );

        /// <summary>
        /// EnumObjects and LockContainer lack PreserveSig, so a failing HRESULT from them surfaces
        /// as an exception rather than as a return value.
        /// </summary>
        [return: MarshalAs( UnmanagedType.Interface )]
        object EnumObjects( int grfFlags );

        void LockContainer( bool fLock );
    }
}
