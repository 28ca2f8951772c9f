namespace Garrotro.Adf.Admin.UI
{
    /// <summary>
    /// A key column of a localisation table with the value new rows take.
    /// </summary>
    public class KeyColumnData
    {
        private string name;
        private object value;

        public KeyColumnData(string name, object value)
        {
            this.name = name;
            this.value = value;
        }

        public string Name
        {
            get { return name; }
        }

        public object Value
        {
            get { return value; }
        }
    }
}
