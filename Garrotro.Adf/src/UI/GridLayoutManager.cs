using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// Lays out the children of <see cref="ContainerControl"/> in rows and columns of pixel, auto
	/// or star length. Each control is placed by row and column key (or index), may span several
	/// cells, keeps a margin, is aligned inside its cell and may be stretched to fill it; a control
	/// larger than its cells is cut to them.
	/// </summary>
	[ProvideProperty("ColumnKey", typeof(Control))]
	[ProvideProperty("RowKey", typeof(Control))]
	[ProvideProperty("ColumnSpan", typeof(Control))]
	[ProvideProperty("RowSpan", typeof(Control))]
	[ProvideProperty("Alignment", typeof(Control))]
	[ProvideProperty("Stretch", typeof(Control))]
	[ProvideProperty("Margin", typeof(Control))]
	[Designer(typeof(Garrotro.Adf.UI.Design.GridLayoutManagerDesigner))]
	public class GridLayoutManager : Component, IExtenderProvider, ISupportInitialize {
		internal const ContentAlignment DefaultAlignment = ContentAlignment.MiddleCenter;
		internal static readonly Thickness DefaultMargin = new Thickness(2);

		private ColumnDefinitionCollection columnDefinitions;
		private RowDefinitionCollection rowDefinitions;
		private Control containerControl;
		private Thickness margin;
		private Hashtable propertyMap = new Hashtable();
		private int freezeCount;
		private bool initializing;
		private bool inLayout;

		public GridLayoutManager() {
			columnDefinitions = new ColumnDefinitionCollection(this);
			rowDefinitions = new RowDefinitionCollection(this);
			columnDefinitions.CollectionChanged += new CollectionChangeEventHandler(Definitions_CollectionChanged);
			rowDefinitions.CollectionChanged += new CollectionChangeEventHandler(Definitions_CollectionChanged);
		}

		public GridLayoutManager(IContainer container) : this() {
			container.Add(this);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(Garrotro.Adf.UI.Design.ColumnDefinitionCollectionEditor), typeof(UITypeEditor))]
		public ColumnDefinitionCollection ColumnDefinitions {
			get { return columnDefinitions; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(Garrotro.Adf.UI.Design.RowDefinitionCollectionEditor), typeof(UITypeEditor))]
		public RowDefinitionCollection RowDefinitions {
			get { return rowDefinitions; }
		}

		[DefaultValue(null)]
		public Control ContainerControl {
			get { return containerControl; }
			set {
				if (containerControl == value)
					return;
				if (containerControl != null)
					containerControl.Layout -= new LayoutEventHandler(Container_Layout);
				containerControl = value;
				if (containerControl != null)
					containerControl.Layout += new LayoutEventHandler(Container_Layout);
				RequestLayout();
			}
		}

		/// <summary>
		/// Space kept free between the container's edges and the grid.
		/// </summary>
		public Thickness Margin {
			get { return margin; }
			set {
				margin = value;
				RequestLayout();
			}
		}

		private bool ShouldSerializeMargin() {
			return margin != new Thickness(0);
		}

		/// <summary>
		/// Control to <see cref="PropertyCache"/> map of every control that has a grid setting.
		/// </summary>
		[Browsable(false)]
		public IDictionary PropertyMap {
			get { return propertyMap; }
		}

		public bool CanExtend(object extendee) {
			Control control = extendee as Control;
			return control != null && control != containerControl && !(control is Form)
				&& (containerControl == null || control.Parent == null || control.Parent == containerControl);
		}

		private PropertyCache GetCache(Control control) {
			if (control == null)
				throw new ArgumentNullException("control");
			PropertyCache cache = (PropertyCache)propertyMap[control];
			if (cache == null) {
				cache = new PropertyCache(this, control);
				propertyMap[control] = cache;
				control.Disposed += new EventHandler(Control_Disposed);
			}
			return cache;
		}

		private void Control_Disposed(object sender, EventArgs e) {
			propertyMap.Remove(sender);
		}

		[DefaultValue("")]
		[TypeConverter(typeof(ColumnKeyConverter))]
		public string GetColumnKey(Control control) {
			PropertyCache cache = GetCache(control);
			return cache.ColumnKey.Length > 0 ? cache.ColumnKey : columnDefinitions.IndexToKey(cache.ColumnIndex);
		}

		public void SetColumnKey(Control control, string key) {
			PropertyCache cache = GetCache(control);
			cache.ColumnKey = key == null ? string.Empty : key;
			cache.ColumnIndex = -1;
			RequestLayout();
		}

		[DefaultValue("")]
		[TypeConverter(typeof(RowKeyConverter))]
		public string GetRowKey(Control control) {
			PropertyCache cache = GetCache(control);
			return cache.RowKey.Length > 0 ? cache.RowKey : rowDefinitions.IndexToKey(cache.RowIndex);
		}

		public void SetRowKey(Control control, string key) {
			PropertyCache cache = GetCache(control);
			cache.RowKey = key == null ? string.Empty : key;
			cache.RowIndex = -1;
			RequestLayout();
		}

		[Browsable(false)]
		public int GetColumn(Control control) {
			return GetCache(control).Column;
		}

		public void SetColumn(Control control, int index) {
			PropertyCache cache = GetCache(control);
			cache.ColumnKey = columnDefinitions.IndexToKey(index);
			cache.ColumnIndex = index;
			RequestLayout();
		}

		[Browsable(false)]
		public int GetRow(Control control) {
			return GetCache(control).Row;
		}

		public void SetRow(Control control, int index) {
			PropertyCache cache = GetCache(control);
			cache.RowKey = rowDefinitions.IndexToKey(index);
			cache.RowIndex = index;
			RequestLayout();
		}

		[DefaultValue(1)]
		public int GetColumnSpan(Control control) {
			return GetCache(control).ColumnSpan;
		}

		public void SetColumnSpan(Control control, int span) {
			GetCache(control).ColumnSpan = Math.Max(1, span);
			RequestLayout();
		}

		[DefaultValue(1)]
		public int GetRowSpan(Control control) {
			return GetCache(control).RowSpan;
		}

		public void SetRowSpan(Control control, int span) {
			GetCache(control).RowSpan = Math.Max(1, span);
			RequestLayout();
		}

		[DefaultValue(DefaultAlignment)]
		public ContentAlignment GetAlignment(Control control) {
			return GetCache(control).Alignment;
		}

		public void SetAlignment(Control control, ContentAlignment alignment) {
			GetCache(control).Alignment = alignment;
			RequestLayout();
		}

		[DefaultValue(Stretch.None)]
		public Stretch GetStretch(Control control) {
			return GetCache(control).Stretch;
		}

		public void SetStretch(Control control, Stretch stretch) {
			GetCache(control).Stretch = stretch;
			RequestLayout();
		}

		public Thickness GetMargin(Control control) {
			return GetCache(control).Margin;
		}

		public void SetMargin(Control control, Thickness value) {
			GetCache(control).Margin = value;
			RequestLayout();
		}

		private bool ShouldSerializeMargin(Control control) {
			return GetMargin(control) != DefaultMargin;
		}

		private void ResetMargin(Control control) {
			SetMargin(control, DefaultMargin);
		}

		/// <summary>
		/// Stops layout until the matching <see cref="UnfreezeControls"/>; calls nest.
		/// </summary>
		public void FreezeControls() {
			freezeCount++;
		}

		public void UnfreezeControls() {
			if (freezeCount > 0)
				freezeCount--;
			RequestLayout();
		}

		public void BeginInit() {
			initializing = true;
		}

		public void EndInit() {
			initializing = false;
			RequestLayout();
		}

		private void Definitions_CollectionChanged(object sender, CollectionChangeEventArgs e) {
			RequestLayout();
		}

		private void Container_Layout(object sender, LayoutEventArgs e) {
			LayoutControls();
		}

		private void RequestLayout() {
			if (containerControl != null && freezeCount == 0 && !initializing && !inLayout)
				containerControl.PerformLayout();
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				ContainerControl = null;
				foreach (Control control in propertyMap.Keys)
					control.Disposed -= new EventHandler(Control_Disposed);
				propertyMap.Clear();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Sizes the rows and columns, then places each visible child of the container in its cells.
		/// </summary>
		private void LayoutControls() {
			if (containerControl == null || freezeCount > 0 || initializing || inLayout)
				return;
			inLayout = true;
			try {
				Rectangle area = containerControl.DisplayRectangle;
				ScrollableControl scrollable = containerControl as ScrollableControl;
				if (scrollable != null && scrollable.AutoScroll)
					area.Size = new Size(containerControl.ClientSize.Width - containerControl.Padding.Horizontal,
						containerControl.ClientSize.Height - containerControl.Padding.Vertical);
				area = new Rectangle(area.X + margin.Left, area.Y + margin.Top,
					Math.Max(0, area.Width - margin.Width), Math.Max(0, area.Height - margin.Height));

				List<PropertyCache> items = new List<PropertyCache>();
				foreach (PropertyCache cache in propertyMap.Values) {
					Control control = cache.Control;
					if (control.Parent != containerControl || control.Dock != DockStyle.None || !IsShown(control))
						continue;
					// A width or height changed since the last layout is the control's own again, unless
					// the grid had cut it and it grew: a control cut to nothing that widens itself to one
					// pixel keeps its own width, while one the code makes narrower than its cell takes it.
					if (!cache.Applied)
						cache.NaturalSize = control.Size;
					else if (control.Size != cache.AppliedSize)
						cache.NaturalSize = new Size(
							control.Width != cache.AppliedSize.Width && (cache.AppliedSize.Width >= cache.NaturalSize.Width || control.Width < cache.AppliedSize.Width) ? control.Width : cache.NaturalSize.Width,
							control.Height != cache.AppliedSize.Height && (cache.AppliedSize.Height >= cache.NaturalSize.Height || control.Height < cache.AppliedSize.Height) ? control.Height : cache.NaturalSize.Height);
					items.Add(cache);
				}

				int[] widths = Measure(columnDefinitions, items, true, area.Width);
				int[] heights = Measure(rowDefinitions, items, false, area.Height);
				int[] left = Arrange(columnDefinitions, widths, area.X);
				int[] top = Arrange(rowDefinitions, heights, area.Y);

				foreach (PropertyCache cache in items)
					Place(cache, widths, heights, left, top);
			}
			finally {
				inLayout = false;
			}
		}

		private void Place(PropertyCache cache, int[] widths, int[] heights, int[] left, int[] top) {
			Control control = cache.Control;
			Rectangle bounds = control.Bounds;
			int column = cache.Column;
			int row = cache.Row;

			if (column >= 0) {
				int end = Math.Min(widths.Length, column + cache.ColumnSpan);
				int x = left[column] + cache.Margin.Left;
				int cell = Sum(widths, column, end) - cache.Margin.Width;
				int width = (cache.Stretch & Stretch.Horizontal) != 0 ? Math.Max(0, cell) : Math.Min(cache.NaturalSize.Width, Math.Max(0, cell));
				switch (cache.Alignment) {
					case ContentAlignment.TopCenter:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.BottomCenter:
						x += (cell - width) / 2;
						break;
					case ContentAlignment.TopRight:
					case ContentAlignment.MiddleRight:
					case ContentAlignment.BottomRight:
						x += cell - width;
						break;
				}
				bounds.X = x;
				bounds.Width = width;
			}
			if (row >= 0) {
				int end = Math.Min(heights.Length, row + cache.RowSpan);
				int y = top[row] + cache.Margin.Top;
				int cell = Sum(heights, row, end) - cache.Margin.Height;
				int height = (cache.Stretch & Stretch.Vertical) != 0 ? Math.Max(0, cell) : Math.Min(cache.NaturalSize.Height, Math.Max(0, cell));
				switch (cache.Alignment) {
					case ContentAlignment.MiddleLeft:
					case ContentAlignment.MiddleCenter:
					case ContentAlignment.MiddleRight:
						y += (cell - height) / 2;
						break;
					case ContentAlignment.BottomLeft:
					case ContentAlignment.BottomCenter:
					case ContentAlignment.BottomRight:
						y += cell - height;
						break;
				}
				bounds.Y = y;
				bounds.Height = height;
			}
			if (control.Bounds != bounds)
				control.Bounds = bounds;
			cache.AppliedSize = control.Size;
			cache.Applied = true;
		}

		/// <summary>
		/// Pixel lengths are taken as given, auto lengths fit the controls placed in them, and star
		/// lengths share what is left of <paramref name="available"/> in proportion to their values.
		/// </summary>
		private static int[] Measure(DefinitionBaseCollection definitions, List<PropertyCache> items, bool horizontal, int available) {
			int count = definitions.Count;
			int[] sizes = new int[count];
			if (count == 0)
				return sizes;

			List<PropertyCache> spanning = new List<PropertyCache>();
			foreach (PropertyCache cache in items) {
				int index = horizontal ? cache.Column : cache.Row;
				if (index < 0)
					continue;
				int span = horizontal ? cache.ColumnSpan : cache.RowSpan;
				if (span > 1 && index + 1 < count) {
					spanning.Add(cache);
					continue;
				}
				DefinitionBase definition = definitions.GetItemAt(index);
				if (definition.Size.IsAuto)
					sizes[index] = Math.Max(sizes[index], Need(cache, horizontal));
			}
			foreach (PropertyCache cache in spanning) {
				int index = horizontal ? cache.Column : cache.Row;
				int end = Math.Min(count, index + (horizontal ? cache.ColumnSpan : cache.RowSpan));
				int lastAuto = -1;
				bool hasStar = false;
				for (int i = index; i < end; i++) {
					GridLength length = definitions.GetItemAt(i).Size;
					if (length.IsAuto)
						lastAuto = i;
					hasStar |= length.IsStar;
				}
				if (lastAuto < 0 || hasStar)
					continue;
				int have = 0;
				for (int i = index; i < end; i++)
					have += definitions.GetItemAt(i).Size.IsAbsolute ? definitions.GetItemAt(i).Size.Value : sizes[i];
				int need = Need(cache, horizontal);
				if (need > have)
					sizes[lastAuto] += need - have;
			}

			int used = 0;
			int weights = 0;
			for (int i = 0; i < count; i++) {
				GridLength length = definitions.GetItemAt(i).Size;
				if (length.IsStar) {
					weights += Weight(length);
					continue;
				}
				if (length.IsAbsolute)
					sizes[i] = length.Value;
				sizes[i] = Clamp(definitions.GetItemAt(i), sizes[i]);
				used += sizes[i];
			}
			if (weights > 0) {
				// A star whose share would break its minimum or maximum keeps that bound and the
				// other stars share what is left, so a star held at its minimum no longer pushes
				// the grid past the container.
				int rest = Math.Max(0, available - used);
				bool[] held = new bool[count];
				bool again = true;
				while (again) {
					again = false;
					for (int i = 0; i < count && !again; i++) {
						if (!definitions.GetItemAt(i).Size.IsStar || held[i])
							continue;
						int share = Share(definitions, sizes, held, rest, i);
						int bounded = Clamp(definitions.GetItemAt(i), share);
						if (bounded != share) {
							sizes[i] = bounded;
							held[i] = true;
							again = true;
						}
					}
				}
				int given = 0;
				int lastStar = -1;
				for (int i = 0; i < count; i++) {
					if (!definitions.GetItemAt(i).Size.IsStar)
						continue;
					if (!held[i]) {
						sizes[i] = Share(definitions, sizes, held, rest, i);
						lastStar = i;
					}
					given += sizes[i];
				}
				if (lastStar >= 0 && given < rest)
					sizes[lastStar] = Clamp(definitions.GetItemAt(lastStar), sizes[lastStar] + rest - given);
			}
			for (int i = 0; i < count; i++)
				definitions.GetItemAt(i).FinalSize = sizes[i];
			return sizes;
		}

		/// <summary>
		/// The part of <paramref name="rest"/> that star <paramref name="index"/> gets in proportion to
		/// its value among the stars not held at a bound, after the held ones took their sizes.
		/// </summary>
		private static int Share(DefinitionBaseCollection definitions, int[] sizes, bool[] held, int rest, int index) {
			int free = rest;
			int weights = 0;
			for (int i = 0; i < sizes.Length; i++) {
				GridLength length = definitions.GetItemAt(i).Size;
				if (!length.IsStar)
					continue;
				if (held[i])
					free -= sizes[i];
				else
					weights += Weight(length);
			}
			return Math.Max(0, free) * Weight(definitions.GetItemAt(index).Size) / weights;
		}

		private static int[] Arrange(DefinitionBaseCollection definitions, int[] sizes, int start) {
			int[] offsets = new int[sizes.Length];
			for (int i = 0; i < sizes.Length; i++) {
				offsets[i] = start;
				definitions.GetItemAt(i).FinalOffset = start;
				start += sizes[i];
			}
			return offsets;
		}

		private static int Need(PropertyCache cache, bool horizontal) {
			return horizontal ? cache.NaturalSize.Width + cache.Margin.Width : cache.NaturalSize.Height + cache.Margin.Height;
		}

		private static int Weight(GridLength length) {
			return length.Value > 0 ? length.Value : 1;
		}

		private static int Clamp(DefinitionBase definition, int size) {
			if (definition.MaxSize.IsAbsolute && size > definition.MaxSize.Value)
				size = definition.MaxSize.Value;
			if (definition.MinSize.IsAbsolute && size < definition.MinSize.Value)
				size = definition.MinSize.Value;
			return size;
		}

		private static int Sum(int[] sizes, int start, int end) {
			int sum = 0;
			for (int i = start; i < end; i++)
				sum += sizes[i];
			return sum;
		}

		private static PropertyInfo visibleInternal = typeof(Control).GetProperty("VisibleInternal", BindingFlags.Instance | BindingFlags.NonPublic);
		private static MethodInfo getState = typeof(Control).GetMethod("GetState", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(int) }, null);

		/// <summary>
		/// The control's own Visible setting: Control.Visible is false for every child while the
		/// form is not shown yet, which would collapse every auto row.
		/// </summary>
		private static bool IsShown(Control control) {
			if (visibleInternal != null)
				return (bool)visibleInternal.GetValue(control, null);
			if (getState != null)
				return (bool)getState.Invoke(control, new object[] { 2 });
			return control.Visible;
		}
	}
}
