namespace Garrotro.ProjectMate.MspIntegration.Providers
{
    /// <summary>
    /// Enumeraion of document properties TYPE.
    /// This is taken from the Document properties Options collection.
    /// </summary>
    internal enum MsoDocProperties
    {
        /// <summary>
        /// Boolean.
        /// </summary>
        msoPropertyTypeBoolean = 2,
        /// <summary>
        /// Date time.
        /// </summary>
        msoPropertyTypeDate = 3,
        /// <summary>
        /// Float.
        /// </summary>
        msoPropertyTypeFloat = 5,
        /// <summary>
        /// Number.
        /// </summary>
        msoPropertyTypeNumber = 1,
        /// <summary>
        /// String.
        /// </summary>
        msoPropertyTypeString = 4
    }
}
