namespace Garrotro.Adf.Office.Word
{
    /// <summary>
    /// Состояние окна Word.
    /// </summary>
    public enum WordWindowState
    {
        /// <summary>
        /// Нормальное состояние.
        /// </summary>
        Normal,

        /// <summary>
        /// Окно развернуто.
        /// </summary>
        Maximize,

        /// <summary>
        /// Окно свернуто.
        /// </summary>
        Minimize
    }
}
