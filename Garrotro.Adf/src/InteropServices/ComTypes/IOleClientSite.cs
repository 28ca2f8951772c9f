/*
 * Imports the OLE client-site interface by IID; every method keeps PreserveSig, so callers receive
 * each HRESULT as an int and get monikers and the container through out parameters.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace Garrotro.Adf.InteropServices.ComTypes
{
    [ComImport]
    [Guid( "00000118-0000-0000-C000-000000000046" )]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    public interface IOleClientSite
    {
        [PreserveSig]
        int SaveObject();

        [PreserveSig]
        int GetMoniker(
            int dwAssign,
            int dwWhichMoniker,
            out IMoniker pmk );

        /// <summary>
        /// The out container is typed as the IOleContainer declared alongside, so interop casts the
        /// returned pointer to that interface.
        /// </summary>
        [PreserveSig]
        int GetContainer(
            out IOleContainer pContainer );

        [PreserveSig]
        int ShowObject();

        [PreserveSig]
        int OnShowWindow( bool fShow );

        [PreserveSig]
        int RequestNewObjectLayout();
    }
}
