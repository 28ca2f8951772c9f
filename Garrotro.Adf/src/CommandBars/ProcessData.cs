/*
 * Result of a transition pre- or post-processing handler: a success flag, plus optional data
 * passed from pre-processing to post-processing.
 */
namespace Garrotro.Adf.CommandBars
{
    public class ProcessData
    {
        public ProcessData()
        {
        }

        public ProcessData(bool result, object data)
        {
            this.Data = data;
            Result = result;
        }

        public ProcessData(bool result)
        {
            Result = result;
        }

        public bool Result { get; set; }

        public object Data { get; set; }
    }
}
