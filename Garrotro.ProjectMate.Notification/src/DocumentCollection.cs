/*
 * Keeps an ordered list of documents plus a hashtable from key to document, so lookups by key need
 * no scan. The list overrides keep both stores in step: insert adds to both, remove and clear drop
 * from both, and replacing by index throws. As a constraint it gives a label, the names joined
 * with commas (or an all-documents label when empty) and the documents type. Cloning builds a new
 * collection holding the same document objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Garrotro.ProjectMate.Notification.Properties;

namespace Garrotro.ProjectMate.Notification
{    
    public class DocumentCollection : Collection<Document>, IConstraint, ICloneable
    {
        private Hashtable hashItems = new Hashtable();

        public DocumentCollection()
        {
        }
        
        protected override void InsertItem(int index, Document item)
        {
            // A duplicate key is ignored without error, so adding a document whose key is already
            // present leaves Count unchanged.
            if (!this.hashItems.ContainsKey(item.Key))
            {
                this.hashItems.Add(item.Key, item);
                base.InsertItem(index, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            // The key is read before the base removal, while the item is still at that index.
            this.hashItems.Remove(this[index].Key);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, Document item)
        {
            // Replacement is refused so the hashtable cannot keep a key whose document has left
            // the list.
            throw new NotSupportedException();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            this.hashItems.Clear();
        }

        public Document this[DocumentKey key]
        {
            // Hashtable returns null for a missing key, so an unknown key yields null rather than
            // an exception.
            get { return (Document)this.hashItems[key]; }
        }

        #region IConstraint Members

        public string Label
        {
            get { return Resources.LabelDocumentCollection; }
        }

        public string Text
        {
            get
            {
                if (this.Count == 0)
                {
                    return Resources.LabelAllDocument;
                }

                string[] texts = new string[this.Count];

                int index = 0;

                foreach (Document document in this.Items)
                {
                    texts[index++] = document.Name;
                }

                return string.Join(", ", texts);
            }
        }

        public ConstraintType Type
        {
            get { return ConstraintType.Documents; }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            DocumentCollection collection = new DocumentCollection();
            foreach (Document document in this.Items)
            {
                // The same Document instances are shared, so a State change made through the clone
                // shows in this collection too.
                collection.Add(document);
            }
            return collection;
        }

        #endregion
    }
}
