using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// An option showing its &lt;value&gt; elements as a tree with check boxes (a value may hold
	/// further values); each checked node gives its value, an unchecked one DBNull, and the
	/// condition operator is In.
	/// </summary>
	public class OptionTree : OptionControlBase
	{
		private TreeView treeView;
		private ArrayList nodes = new ArrayList();
		private bool frozen;

		public OptionTree(XmlNode root, Type valueType) : base(root, valueType)
		{
			AppendOptionValues(root.SelectNodes("value//value"), TypeDescriptor.GetConverter(valueType));
			treeView = new TreeView();
			treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			treeView.CheckBoxes = true;
			treeView.Location = new Point(16, 20);
			treeView.Size = new Size(Width - 16, Height - 20);
			treeView.TabStop = false;
			Hashtable index = new Hashtable();
			foreach (XmlNode node in root.SelectNodes("value"))
				index[node] = index.Count;
			foreach (XmlNode node in root.SelectNodes("value//value"))
				index[node] = index.Count;
			nodes.AddRange(new object[index.Count]);
			foreach (XmlNode node in root.SelectNodes("value"))
				treeView.Nodes.Add(CreateNode(node, index));
			treeView.ExpandAll();
			treeView.Enter += new EventHandler(treeView_Enter);
			treeView.AfterCheck += new TreeViewEventHandler(treeView_AfterCheck);
			Controls.Add(treeView);
		}

		private TreeNode CreateNode(XmlNode node, Hashtable index)
		{
			int i = (int)index[node];
			TreeNode treeNode = new TreeNode(OptionValues[i].Text);
			nodes[i] = treeNode;
			foreach (XmlNode child in node.SelectNodes("value"))
				treeNode.Nodes.Add(CreateNode(child, index));
			return treeNode;
		}

		public override void PostInitialize(XmlNode root)
		{
			SetConditionOperator(ConditionOperator.In);
			for (int n = 0; n < nodes.Count; ++n)
				AddProperty("Value" + (n + 1).ToString(), n);
			base.PostInitialize(root);
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			return new Size(268, 20 + Math.Min(nodes.Count, 8) * 18 + 4);
		}

		public override object GetValue(int index)
		{
			if (((TreeNode)nodes[index]).Checked)
				return OptionValues[index].Value;
			return DBNull.Value;
		}

		public override void SetValue(int index, object value)
		{
			frozen = true;
			((TreeNode)nodes[index]).Checked = value != null && value != DBNull.Value;
			frozen = false;
		}

		protected override void OnSelectedChanged(EventArgs e)
		{
			treeView.TabStop = Selected;
			base.OnSelectedChanged(e);
		}

		private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (!frozen)
				Selected = true;
			OnValueChanged(e);
		}

		private void treeView_Enter(object sender, EventArgs e)
		{
			Selected = true;
		}
	}
}
