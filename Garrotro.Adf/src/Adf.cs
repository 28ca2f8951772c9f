using Garrotro.Utility;


namespace Garrotro.Adf
{
    ///<summary>
    /// Garrotro Application framework (ADF).
    ///</summary>
    public class Adf
    {
        //prevent instanciating class, all members static
        private Adf()
        {
        }

        /// <summary>
        /// Starts null and stays null until a caller assigns it, so readers must handle a missing
        /// session.
        /// </summary>
        private static ISession session=null;

        /// <summary>
        /// The session interface that exposes various session handling methods.
        /// </summary>
        public static ISession Session
        {
            set { session = value; }
            get { return session; }
        }


        private static IEvaluator evaluator;
        /// <summary>
        /// The evaluator interface to use for display item and access control.
        /// </summary>
        public static IEvaluator Evaluator
        {
            // Unset until assigned; plain static field with no locking, so it is shared by all
            // threads.
            get { return evaluator; }
            set { evaluator = value; }
        }

    }
}
