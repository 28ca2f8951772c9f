/*
 * A drop-down list whose row filter can take a value from the data item of the window hosting it.
 * ParentFilter may hold a $PARENT(Field) marker; at load ParseFilter replaces it with that field's
 * value, read from the host FrameWindowBase, found as the parent form or as the context owner of
 * an enclosing FilterBase. ValidateRowFilter then ANDs the result onto RowFilter, so an existing
 * "[State] = 1" becomes "([State] = 1) AND [ProjectID] = 42".
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
    public class DropDownListByParent : DropDownList
    {
        private System.ComponentModel.IContainer components;
        private string parentFilter = string.Empty;

        public DropDownListByParent()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion


        [DefaultValue("")]
        public string ParentFilter
        {
            get
            {
                return parentFilter;
            }
            set
            {
                parentFilter = value;
            }
        }


        protected override void OnLoad(EventArgs e)
        {
            this.ValidateRowFilter();

            base.OnLoad(e);
        }

        /// <summary>
        /// Appends the resolved parent condition to the existing RowFilter with AND, or makes it the
        /// RowFilter when that is empty; if it resolves to empty, RowFilter stays unchanged.
        /// </summary>
        private void ValidateRowFilter()
        {
            string parentRowFilter = ParseFilter(ParentFilter);
            if (parentRowFilter.Length > 0)
            {
                RowFilter = RowFilter.Length > 0 ? string.Format("({0}) AND {1}", RowFilter, parentRowFilter) : parentRowFilter;
            }
        }

        /// <summary>
        /// When the control is not on a form, walks up the Parent chain; only the first FilterBase
        /// met counts, and a null context there yields null.
        /// </summary>
        private FrameWindowBase GetParentWindow()
        {
            FrameWindowBase parent = (FrameWindowBase)this.ParentForm;

            if (parent == null)
            {
                for (Control current = this.Parent; current != null; current = current.Parent)
                {
                    if (current is FilterBase)
                    {
                        FilterBase dialog = (FilterBase)current;

                        if (dialog.Context == null)
                        {
                            break;
                        }

                        parent = (FrameWindowBase)dialog.Context.Owner;

                        break;
                    }
                }
            }
            return parent;
        }

        /// <summary>
        /// Parses the filter.
        /// </summary>
        /// <param name="text">The text.</param>
        private string ParseFilter(string text)
        {
            // "[ProjectID] = $PARENT(ID)" with a parent ID of 42 yields "[ProjectID] = 42"; a
            // string value O'Neil becomes 'O''Neil' so the quote stays inside the literal.
            string parentPrefix = @"$PARENT(";

            int index = text.IndexOf(parentPrefix);

            if (index >= 0)
            {
                int endIndex = text.IndexOf(')', index);

                string propertyName = text.Substring(index + parentPrefix.Length, endIndex - index - parentPrefix.Length);
                string propertyValue;

                FrameWindowBase parent = GetParentWindow();

                if (parent != null)
                {
                    object value = parent.DataItem[propertyName];
                    
                    if (value is string)
                    {
                        propertyValue = string.Format("'{0}'", ((string)value).Replace("'", "''"));
                    }
                    else
                    {
                        propertyValue = value.ToString();
                    }

                    // Only the first marker is replaced; the result is the text before it followed
                    // by the value.
                    return text.Substring(0, index) + propertyValue;
                }
                else
                {
                    // With no window to read from, the whole filter resolves to empty, so
                    // ValidateRowFilter leaves RowFilter as it was.
                    return string.Empty;
                }
            }
            else
            {
                // Text without a marker is used unchanged.
                return text;
            }
        }
    }
}
