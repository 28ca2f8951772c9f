using System.Runtime.InteropServices;

namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// The user's location as Windows keeps it (the nation's GeoID).
    /// </summary>
    public static class GeoParameters
    {
        private const int GEOCLASS_NATION = 16;

        [DllImport("kernel32.dll")]
        private static extern int GetUserGeoID(int geoClass);

        public static Country GetUserGeoCountry()
        {
            switch (GetUserGeoID(GEOCLASS_NATION))
            {
                case 203: return Country.Russia;
                case 241: return Country.Ukraine;
                case 29: return Country.Belarus;
                case 137: return Country.Kazakhstan;
                case 130: return Country.Kyrgyzstan;
                case 5: return Country.Azerbaijan;
                case 140: return Country.Latvia;
                default: return Country.Unknown;
            }
        }
    }
}
