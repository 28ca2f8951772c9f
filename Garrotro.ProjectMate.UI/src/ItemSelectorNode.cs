using System;

namespace Garrotro.ProjectMate.UI
{
public class ItemSelectorNode
{
    #region fields
    ItemSelectorNode _parent;
    ItemSelectorNodeCollection _nodes;
    string _text;
    #endregion

    #region ctor
    /// <summary>
    /// Initializes a new instance of the <see cref="ItemSelectorNode"/> class.
    /// </summary>
    public ItemSelectorNode() : this(String.Empty)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ItemSelectorNode"/> class.
    /// </summary>
    /// <param name="text">The display text used for this node.</param>
    public ItemSelectorNode(string text)
    {
        _text = text;
    }
    #endregion

    #region props
    /// <summary>
    /// Gets the parent node.
    /// </summary>
    /// <value>The parent.</value>
    public ItemSelectorNode Parent
    {
        get { return _parent; }
        internal set
        {
            // A node can be attached to only one parent at a time. Clearing to null is always
            // allowed, but setting a new parent while one is set throws, so a node must be
            // detached before it is moved.
            if (_parent != null && value != null)
                throw new InvalidOperationException();

            _parent = value;
        }
    }
    /// <summary>
    /// Gets the collection of child nodes.
    /// </summary>
    /// <value>The nodes.</value>
    public ItemSelectorNodeCollection Nodes
    {
        get
        {
            // The child collection is created on first access and bound to this node as its owner.
            if (_nodes == null)
                _nodes = new ItemSelectorNodeCollection(this);

            return _nodes;
        }
    }
    /// <summary>
    /// Gets the depth level of this node.
    /// </summary>
    /// <value>The level.</value>
    public virtual int Level
    {
        get
        {
            // The depth is found by walking up the parent chain. A root is 0, and a grandchild of
            // a root is 2.
            if (Parent != null)
                return Parent.Level + 1;

            return 0;
        }
    }
    /// <summary>
    /// Gets a value indicating whether this instance has children.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance has children; otherwise, <c>false</c>.
    /// </value>
    public bool HasChildren
    {
        // This reads the field instead of Nodes so that checking a leaf does not create an empty
        // collection.
        get { return _nodes != null && _nodes.Count > 0; }
    }

    /// <summary>
    /// Display name used to represent this node.
    /// </summary>
    /// <value>The text.</value>
    public string Text
    {
        get { return _text; }
        set 
        {
            // A null value is stored as an empty string. The constructor stores its argument
            // unchanged.
            if (value == null)
                value = string.Empty;

            if (_text != value)
                _text = value;
        }
    }
    #endregion

    #region public methods
    /// <summary>
    /// Returns the required data, if any.
    /// </summary>
    public virtual System.Data.DataView GetData()
    {
        // Subclasses override this to supply selectable items. The base node has none.
        return null;
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </returns>
    public override string ToString()
    {
        return Text;
    }
    #endregion
}
}
