/*
 * Groups a list of RemovedPayment items and a list of Payment items as two public fields with no
 * logic.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Data.Import
{
    public class ParsedDocument
    {
        public IList<RemovedPayment> RemovedPayments;
        public IList<Payment> Payments;
    }
}
