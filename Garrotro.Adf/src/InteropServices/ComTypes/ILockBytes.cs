using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace Garrotro.Adf.InteropServices.ComTypes
{
    /// <summary>
    /// The ILockBytes interface supports byte-level access to objects. Implemented by objects that give 
    /// a data storage object byte-array characteristics. ILockBytes is implemented by library objects, 
    /// so you do not have to provide your own. The only time you need to use ILockBytes directly is with the 
    /// CreateILockBytesOnHGlobal and GetHGlobalFromILockBytes functions.
    /// </summary>
    [ComImport]
    [Guid( "0000000a-0000-0000-C000-000000000046" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface ILockBytes
    {
        /// <summary>
        /// PreserveSig: each method returns the HRESULT, and pcbRead may be less than cb near the
        /// end of the data.
        /// </summary>
        [PreserveSig]
        int ReadAt(
            long ulOffset,
            IntPtr pv,
            int cb,
            out int pcbRead );

        [PreserveSig]
        int WriteAt(
            long ulOffset,
            IntPtr pv,
            int cb,
            out int pcbWritten );

        /// <summary>
        /// Flush, SetSize and the lock methods report failure only through the returned HRESULT.
        /// </summary>
        [PreserveSig]
        int Flush();

        [PreserveSig]
        int SetSize(
            long cb );

        [PreserveSig]
        int LockRegion(
            long libOffset,
            ulong cb,
            UInt32 dwLockType );

        [PreserveSig]
        int UnlockRegion(
            long libOffset,
            ulong cb,
            UInt32 dwLockType );

        /// <summary>
        /// pstatstg points to caller-allocated native memory for a STATSTG record, which is filled
        /// on success.
        /// </summary>
        [PreserveSig]
        int Stat(
            IntPtr pstatstg,
            UInt32 grfStatFlag );
    }
}
