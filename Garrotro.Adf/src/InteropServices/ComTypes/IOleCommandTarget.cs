/*
 * Imports the OLE command-target interface; the command-group GUID travels as a raw IntPtr rather
 * than a Guid, so IntPtr.Zero passes a null group pointer.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace Garrotro.Adf.InteropServices.ComTypes
{
    [ComImport]
    [Guid( "b722bccb-4e68-101b-a2bc-00aa00404770" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IOleCommandTarget
    {
        /// <summary>
        /// prgCmds and pCmdText are marshaled In and Out so the callee can write status back into
        /// the arrays; cCmds gives the number of entries.
        /// </summary>
        [PreserveSig]
        int QueryStatus(
            [In] IntPtr pguidCmdGroup,
            [In] int cCmds,
            [In, Out] OLECMD[] prgCmds,
            [In, Out] OLECMDTEXT[] pCmdText );

        [PreserveSig]
        int Exec(
            [In] IntPtr pguidCmdGroup,
            [In] int nCmdID,
            [In] int nCmdexecopt,
            [In] ref object pvaIn,
            [In, Out] ref object pvaOut );
    }
}
