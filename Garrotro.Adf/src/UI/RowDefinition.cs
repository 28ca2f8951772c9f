/*
 * Exposes a grid row's height limits as Height, MinHeight and MaxHeight over the Size, MinSize and
 * MaxSize of DefinitionBase, and provides a typed collection of rows. The ShouldSerialize and
 * Reset pairs tell the designer which values to persist and reset each value to Auto.
 */
using System;
using System.ComponentModel;

namespace Garrotro.Adf.UI {
    [DesignTimeVisible(false)]
    public class RowDefinition : DefinitionBase {
        public RowDefinition() {

        }

        /// <summary>
        /// When the row belongs to a grid, the key change goes through the parent's
        /// RowDefinitions.Rename, so the collection's key lookup stays consistent. Only a detached
        /// row stores the key directly.
        /// </summary>
        protected override void SetKeyCore(string newKey) {
            if(this.ParentInternal != null) {
                this.ParentInternal.RowDefinitions.Rename(this, newKey);
                return;
            }
            this.KeyInternal = newKey;
        }

        public GridLength Height {
            get { return Size; }
            set { Size = value; }
        }
        /// <summary>
        /// Height is persisted whenever it is not Auto, while MinHeight and MaxHeight below are
        /// persisted only when absolute.
        /// </summary>
        private bool ShouldSerializeHeight() {
            return !Height.IsAuto;
        }
        private void ResetHeight() {
            Height = GridLength.Auto;
        }

        public GridLength MinHeight {
            get { return MinSize; }
            set { MinSize = value; }
        }
        private bool ShouldSerializeMinHeight() {
            return MinHeight.IsAbsolute;
        }
        private void ResetMinHeight() {
            MinHeight = GridLength.Auto;
        }

        public GridLength MaxHeight {
            get { return MaxSize; }
            set { MaxSize = value; }
        }
        private bool ShouldSerializeMaxHeight() {
            return MaxHeight.IsAbsolute;
        }
        private void ResetMaxHeight() {
            MaxHeight = GridLength.Auto;
        }
    }

    /// <summary>
    /// Every member forwards to the base collection's internal add, insert, lookup and get methods,
    /// typed to RowDefinition.
    /// </summary>
    public class RowDefinitionCollection : DefinitionBaseCollection {
        internal RowDefinitionCollection(GridLayoutManager owner) : base(owner) {

        }

        public int Add(RowDefinition item) {
            return AddInternal(item);
        }

        public void AddRange(RowDefinition[] value) {
            AddRangeInternal(value);
        }

        public void Insert(int index, RowDefinition item) {
            InsertInternal(index, item);
        }

        public int IndexOf(RowDefinition item) {
            return IndexOfInternal(item);
        }

        public bool Contains(RowDefinition item) {
            return (IndexOfInternal(item) >= 0);
        }

        public void Remove(RowDefinition item) {
            this.RemoveAt(IndexOfInternal(item));
        }

        /// <summary>
        /// Rows can be read by index but not replaced through it, because the setter always throws
        /// NotSupportedException.
        /// </summary>
        public new RowDefinition this[int index] {
            get {
                return (RowDefinition)GetItemAt(index);
            }
            set {
                throw new NotSupportedException();
            }
        }
    }
}
