namespace Garrotro.Adf.StartupMaster
{
    /// <summary>
    /// The countries the wizard knows (their names are the Country* resources); Unknown for any other.
    /// </summary>
    public enum Country
    {
        Unknown,
        Russia,
        Ukraine,
        Belarus,
        Kazakhstan,
        Kyrgyzstan,
        Azerbaijan,
        Latvia
    }
}
