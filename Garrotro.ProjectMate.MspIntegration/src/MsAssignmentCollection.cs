/*
 * Holds an assignment list that allows inserting and removing by index. Clear and replacing an
 * item by index throw NotSupportedException, and the internal constructor limits creation to this
 * assembly.
 */
using System;
using System.Collections.ObjectModel;

namespace Garrotro.ProjectMate.MspIntegration
{
    public class MsAssignmentCollection : Collection<MsAssignment>
    {
        internal MsAssignmentCollection() { }

        protected override void ClearItems()
        {
            throw new NotSupportedException();
        }

        protected override void InsertItem(int index, MsAssignment item)
        {
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, MsAssignment item)
        {
            throw new NotSupportedException();
        }
    }
}
