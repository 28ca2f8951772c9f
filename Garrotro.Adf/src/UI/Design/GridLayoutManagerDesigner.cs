/*
 * Design-time support for a GridLayoutManager component. It reports the row and column definitions
 * as associated components and asks the container control to lay out once the host finishes
 * loading. It also offers three verbs: add standard columns, add a row, and fill empty keys while
 * rewriting each cached control's row and column keys. Each verb runs inside a designer
 * transaction, between component-changing and component-changed notifications. A canceled checkout
 * stops a verb before any change is made.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;

namespace Garrotro.Adf.UI.Design
{
	public class GridLayoutManagerDesigner : System.ComponentModel.Design.ComponentDesigner
	{
		/// <summary>
		/// The seven widths used in order by Add Standard Columns: two groups of 96, 24 and a star
		/// entry with value 0, separated by a width of 8.
		/// </summary>
		static readonly GridLength[] columnWidth = new GridLength[] {
			new GridLength(96),
			new GridLength(24),
			new GridLength(0, GridUnitType.Star),
			new GridLength(8),
			new GridLength(96),
			new GridLength(24),
			new GridLength(0, GridUnitType.Star) };

		public GridLayoutManagerDesigner()
		{
		}

		/// <summary>
		/// Rows come first, then columns. For example, 2 rows and 7 columns give a 9-slot array
		/// with the columns at slots 2 to 8.
		/// </summary>
		public override ICollection AssociatedComponents
		{
			get
			{
				GridLayoutManager layout= (GridLayoutManager) Component;
				object[] array= new object[layout.RowDefinitions.Count + layout.ColumnDefinitions.Count];
				layout.RowDefinitions.CopyTo(array, 0);
				layout.ColumnDefinitions.CopyTo(array, layout.RowDefinitions.Count);
				return array;
			}
		}

		public override void Initialize(IComponent component)
		{
			base.Initialize (component);
	
			GridLayoutManager layout= (GridLayoutManager) component;
			IDesignerHost host= (IDesignerHost) GetService(typeof(IDesignerHost));
			if (host != null)
			{
				// The handler unsubscribes itself, so layout runs only after the first load.
				host.LoadComplete += new EventHandler(host_LoadComplete);
			}
		}

		/// <summary>
		/// Copies the component's Name into its Key only when a string Name property exists. A null
		/// name leaves Key untouched.
		/// </summary>
		internal static void SetDefinitionKey(DefinitionBase component)
		{
			string key= null;
			PropertyDescriptor nameProperty= TypeDescriptor.GetProperties(component)["Name"];
			if (nameProperty != null && nameProperty.PropertyType == typeof(string))
				key= (string) nameProperty.GetValue(component);

			PropertyDescriptor keyProperty= TypeDescriptor.GetProperties(component)["Key"];
			if (keyProperty != null && key != null)
				keyProperty.SetValue(component, key);
		}

		void OnAddStandardColumns(object sender, EventArgs e)
		{
			GridLayoutManager layout= (GridLayoutManager) Component;
			MemberDescriptor columnsMember= TypeDescriptor.GetProperties(Component)["ColumnDefinitions"];
			IDesignerHost host= (IDesignerHost) GetService(typeof(IDesignerHost));
			if (host != null)
			{
				DesignerTransaction transaction= null;
				try
				{
					try
					{
						// Component.Site must be set, because its Name labels the transaction.
						transaction= host.CreateTransaction("Add Standard Columns: " + Component.Site.Name);
						RaiseComponentChanging(columnsMember);
					}
					catch (CheckoutException checkoutEx)
					{
						// Canceled is compared by reference, and any other checkout failure is
						// rethrown. On return, the finally block still commits a transaction that
						// was already created.
						if (checkoutEx == CheckoutException.Canceled)
							return;
						throw;
					}
					for (int i= 0; i < columnWidth.Length; i++)
					{
						// Creating the column through the host sites it, so it has a Name for
						// SetDefinitionKey to copy.
						ColumnDefinition column= (ColumnDefinition) host.CreateComponent(typeof(ColumnDefinition));
						SetDefinitionKey(column);
						PropertyDescriptor property= TypeDescriptor.GetProperties(column)["Width"];
						// Setting Width through its property descriptor lets the designer see and
						// record the value.
						property.SetValue(column, columnWidth[i]);
						layout.ColumnDefinitions.Add(column);
					}
					RaiseComponentChanged(columnsMember, null, null);
				}
				finally
				{
					if (transaction != null)
						transaction.Commit();
				}
			}
		}

		void OnAddRow(object sender, EventArgs e)
		{
			GridLayoutManager layout= (GridLayoutManager) Component;
			MemberDescriptor rowsMember= TypeDescriptor.GetProperties(Component)["RowDefinitions"];
			IDesignerHost host= (IDesignerHost) GetService(typeof(IDesignerHost));
			if (host != null)
			{
				DesignerTransaction transaction= null;
				try
				{
					try
					{
						transaction= host.CreateTransaction("Add Row: " + Component.Site.Name);
						RaiseComponentChanging(rowsMember);
					}
					catch (CheckoutException checkoutEx)
					{
						if (checkoutEx == CheckoutException.Canceled)
							return;
						throw;
					}
					RowDefinition newRow= (RowDefinition) host.CreateComponent(typeof(RowDefinition));
					SetDefinitionKey(newRow);
					layout.RowDefinitions.Add(newRow);
					RaiseComponentChanged(rowsMember, null, null);
				}
				finally
				{
					if (transaction != null)
						transaction.Commit();
				}
			}
		}

		void OnValidateKeys(object sender, EventArgs e)
		{
			GridLayoutManager layout= (GridLayoutManager) Component;
			MemberDescriptor rowsMember= TypeDescriptor.GetProperties(Component)["RowDefinitions"];
			MemberDescriptor colsMember= TypeDescriptor.GetProperties(Component)["ColumnsDefinitions"];
			IDesignerHost host= (IDesignerHost) GetService(typeof(IDesignerHost));
			if (host != null)
			{
				DesignerTransaction transaction= null;
				try
				{
					try
					{
						transaction = host.CreateTransaction("Add Row: " + Component.Site.Name);
						RaiseComponentChanging(rowsMember);
						RaiseComponentChanging(colsMember);
					}
					catch (CheckoutException checkoutEx)
					{
						if (checkoutEx == CheckoutException.Canceled)
							return;
						throw;
					}
					foreach (ColumnDefinition c in layout.ColumnDefinitions)
					{
						if (c.Key.Length == 0)
							SetDefinitionKey(c);
					}
					foreach (RowDefinition r in layout.RowDefinitions)
					{
						if (r.Key.Length == 0)
							SetDefinitionKey(r);
					}
					// Turns each cached control's numeric row and column positions back into keys.
					// A position outside the collection yields an empty key.
					foreach (PropertyCache propCache in layout.PropertyMap.Values)
					{
						TypeDescriptor.GetProperties(propCache.Control)["ColumnKey"].SetValue(propCache.Control, layout.ColumnDefinitions.IndexToKey(propCache.Column));
						TypeDescriptor.GetProperties(propCache.Control)["RowKey"].SetValue(propCache.Control, layout.RowDefinitions.IndexToKey(propCache.Row));
					}
					RaiseComponentChanged(rowsMember, null, null);
					RaiseComponentChanged(colsMember, null, null);
				}
				finally
				{
					if (transaction != null)
						transaction.Commit();
				}
			}
		}



		DesignerVerb addStandardColumns= null;
		DesignerVerb addRow= null;
		DesignerVerb validateKeys=null;
		DesignerVerbCollection verbs= null;

		/// <summary>
		/// Each read builds new verb objects and replaces the stored ones.
		/// </summary>
		public override DesignerVerbCollection Verbs
		{
			get 
			{
				addStandardColumns= new DesignerVerb("Add Standard Columns", new EventHandler(OnAddStandardColumns));
				addRow= new DesignerVerb("Add Row", new EventHandler(OnAddRow));
				validateKeys= new DesignerVerb("Validate Keys", new EventHandler(OnValidateKeys));
				verbs= new DesignerVerbCollection(new DesignerVerb[] { addStandardColumns, addRow, validateKeys });
				return verbs;
			}
		}

		/// <summary>
		/// The sender is cast to IDesignerHost, which the LoadComplete event supplies.
		/// </summary>
		void host_LoadComplete(object sender, EventArgs e)
		{
			IDesignerHost host= (IDesignerHost) sender;
			host.LoadComplete -= new EventHandler(host_LoadComplete);
			GridLayoutManager layout= (GridLayoutManager) Component;
			if (layout.ContainerControl != null)
				layout.ContainerControl.PerformLayout();
		}
	}
}
