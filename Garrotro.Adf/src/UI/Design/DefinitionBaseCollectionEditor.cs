/*
 * An abstract base shared by the row and column definition editors; it adds nothing to
 * CollectionEditor.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;


namespace Garrotro.Adf.UI.Design
{
	//used to replace the collection editor

	public abstract class DefinitionBaseCollectionEditor: CollectionEditor
	{
		protected DefinitionBaseCollectionEditor(Type type): base(type) { }
	}
}
