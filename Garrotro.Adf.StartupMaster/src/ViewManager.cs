/*
 * Static helpers that walk the logical and visual trees of wizard pages: tree-menu formatting and
 * lookup, button width equalising, focus handling and required-field validation. Controls are
 * linked to companion elements by name. For a control named X, with a trailing "MasterInfo"
 * removed, an "XDescription" TextBox is recoloured on focus changes and an "XErrorStar" Label
 * shows its error state. ValidateContent pushes bound text into the sources, shows stars for
 * failing fields, reports them and focuses the first one. It then runs a page's own IsValid check
 * if the page has one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

using System.Windows.Data;
using Garrotro.Adf.UI;
using System.Windows.Interop;
using System.Xml.Linq;
using Garrotro.Adf.StartupMaster.Interfaces;
using Garrotro.Adf.StartupMaster.Config.Pages;
using Garrotro.Adf.StartupMaster.Dictionaries;
using Garrotro.Adf.StartupMaster.Core;
using System.Windows.Automation.Peers;

namespace Garrotro.Adf.StartupMaster
{
	/// <summary>
	/// Манипулирует интерфейсом мастера
	/// </summary>
	internal class ViewManager
	{
		/// <summary>
		/// Пометка выбранного элемента меню жирным
		/// </summary>
		/// <param name="items"></param>
		public static void SetTreeViewItemsNormal(ItemCollection items)
		{
			// The foreach casts each item to TreeViewItem, so a collection holding any other item
			// type throws InvalidCastException. Nested levels are reset depth-first.
			foreach (TreeViewItem item in items)
			{
				if (item.HasItems)
				{
					SetTreeViewItemsNormal(item.Items);
				}

				item.FontWeight = FontWeights.Normal;
			}
		}

		/// <summary>
		/// Поиск элемента меню по имени
		/// </summary>
		/// <param name="items"></param>
		/// <param name="name"></param>
		/// <returns></returns>
		public static TreeViewItem FindTreeViewItemByName(ItemCollection items, string name)
		{
			// Searches depth-first in pre-order and returns the first match. A parent is checked
			// before its children, and null comes back when no item has the name.
			TreeViewItem result = null;
			foreach (TreeViewItem treeItem in items)
			{
				if (treeItem.Name == name)
					return treeItem;
				if (treeItem.HasItems)
				{
					result = FindTreeViewItemByName(treeItem.Items, name);
					if (result != null)
						break;
				}

			}
			return result;
		}

		#region Нормирование размеров кнопок

		/// <summary>
		/// Finds the widest Button by ActualWidth and gives every Button that width. For widths 75,
		/// 90 and 60, all become 90 and 90 is returned. Before layout ActualWidth is 0, so nothing
		/// changes and 0 is returned. Each child is cast to Control.
		/// </summary>
		public static double RangeButtonSize(UIElementCollection buttons)
		{
			double size = 0;
			foreach (Control item in buttons)
			{
				if (item is Button && item.ActualWidth > size)
				{
					size = item.ActualWidth;
				}
			}
			if (size > 0)
			{
				foreach (Control item in buttons)
				{
					if (item is Button)
					{
						item.Width = size;
					}
				}
			}
			return size;
		}
		#endregion

		#region Обработчики окончания и начала ввода

		/// <summary>
		/// Делегат получения фокуса контролом
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void OnControlGotFocus(object sender, RoutedEventArgs e)
		{
			// Restores the companion "<Name>Description" TextBox to the normal text colour.
			// SetResourceReference keeps it following system colour changes.
			if (sender is Control)
			{

				DependencyObject parent = GetParentPage(sender as Control);
				if (parent is Page)
				{
					if ((sender is Control) && (parent as Page).FindName(GenerateControlName((sender as Control).Name, @"Description")) is TextBox)
						((parent as Page).FindName(GenerateControlName((sender as Control).Name, @"Description")) as TextBox).SetResourceReference(Control.ForegroundProperty, System.Windows.SystemColors.ControlTextBrushKey);
				}
			}
		}

		/// <summary>
		/// Делегат потери фокуса контролом
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void OnControlLostFocus(object sender, RoutedEventArgs e)
		{
			// Greys the companion description TextBox again once the control loses focus.
			if (sender is Control)
			{
				DependencyObject parent = GetParentPage(sender as Control);
				if (parent is Page)
				{
					if ((sender is Control) && (parent as Page).FindName(GenerateControlName((sender as Control).Name, @"Description")) is TextBox)
						((parent as Page).FindName(GenerateControlName((sender as Control).Name, @"Description")) as TextBox).SetResourceReference(Control.ForegroundProperty, System.Windows.SystemColors.GrayTextBrushKey);
				}
			}
		}

		#endregion

		/// <summary>
		/// Hides the error star first. Only for a TextBox does it show the star again, and only
		/// when the text is empty; other controls end up hidden.
		/// </summary>
		public static void OnControlValidationRefresh(object sender, object e)
		{
			if (sender is Control)
			{

				DependencyObject parent = GetParentPage(sender as Control);

				if (parent is Page)
				{
					if (sender is Control)
						SetErrorStarVisibility(parent as Page, (FrameworkElement)sender, Visibility.Collapsed);

					if (sender is TextBox)
					{
						// Подсвечивать пустой текст красным, если не пройдены услвоия валидации.
						if (string.IsNullOrEmpty((sender as TextBox).Text))
							SetErrorStarVisibility(parent as Page, (FrameworkElement)sender, Visibility.Visible);
						else
							SetErrorStarVisibility(parent as Page, (FrameworkElement)sender, Visibility.Collapsed);
					}
				}
			}
		}

		/// <summary>
		/// Climbs logical parents until it reaches a Page. It returns null when the control has no
		/// Page ancestor, and callers then skip the page lookups.
		/// </summary>
		public static DependencyObject GetParentPage(Control sender)
		{

			DependencyObject parentObject = LogicalTreeHelper.GetParent(sender);

			while (parentObject != null && (parentObject is Page) == false)
			{
				parentObject = LogicalTreeHelper.GetParent(parentObject);

				if (parentObject == null)
				{
					break;
				}
			}

			return parentObject;
		}

		#region Методы поиска и установки фокуса на элементах

		/// <summary>
		/// Рекурсивный вызов, срабатывает в первую очередь (так как страница загружается до биндинга и подгрузки данных)
		/// </summary>
		/// <param name="that"></param>
		/// <param name="currentTabIndex"></param>
		/// <returns></returns>
		public static int? SetFocusOnFirstElement(FrameworkElement that, int? currentTabIndex = null)
		{
			// Each tab-stop control with a lower TabIndex than the best so far takes focus, so the
			// lowest TabIndex wins. On ties the first one found keeps focus. For TabIndex 3
			// followed by 1, focus ends on the control with index 1. The returned value carries
			// the best index through the recursion.
			foreach (object child in LogicalTreeHelper.GetChildren(that))
			{
				if (child is Control && (child as Control).IsTabStop)
				{
					if (!currentTabIndex.HasValue || currentTabIndex > (child as Control).TabIndex)
					{
						currentTabIndex = (child as Control).TabIndex;

						(child as Control).Focus();
						if (child is TextBox)
						{
							(child as TextBox).SelectAll();
						}
					}
				}
				if (child is FrameworkElement)
				{
					currentTabIndex = SetFocusOnFirstElement(child as FrameworkElement, currentTabIndex);
				}
			}
			return currentTabIndex;
		}

		/// <summary>
		/// Рекурсивный вызов, срабатывает при нажатии ОК (с проходом по всем данным и с подключением валидации)
		/// </summary>
		/// <param name="that"></param>
		/// <param name="currentTabIndex"></param>
		/// <returns></returns>
		public static int? SetFocusOnFirstErrorElement(FrameworkElement that, int? currentTabIndex)
		{
			foreach (object child in LogicalTreeHelper.GetChildren(that))
			{
				if (child is TextBox || child is ComboBox)
				{
					if ((child as Control).IsTabStop)
					{
						// UpdateSource writes the current text into the bound source so validation
						// rules run even on fields the user never edited.
						BindingExpression expr = null;
						if (child is TextBox)
						{
							expr = (child as TextBox).GetBindingExpression(TextBox.TextProperty);
						}
						else if (child is ComboBox)
						{
							expr = (child as ComboBox).GetBindingExpression(ComboBox.TextProperty);
						}							
						
						if (expr != null)
							expr.UpdateSource();
						if (Validation.GetErrors(child as Control).Count != 0)
						{												
							if (!currentTabIndex.HasValue || currentTabIndex > (child as Control).TabIndex)
							{
								currentTabIndex = (child as Control).TabIndex;

								(child as Control).Focus();
								if (child is TextBox)
								{
									(child as TextBox).SelectAll();
								}
							}
						}
					}
				}
				if (child is FrameworkElement)
				{
					currentTabIndex = SetFocusOnFirstErrorElement(child as FrameworkElement, currentTabIndex);
				}
			}
			return currentTabIndex;
		}

		#endregion

		#region self-made search engine for hidden errors

		/// <summary>
		/// Lazy pre-order walk: each logical child is yielded before its descendants. A null root
		/// yields nothing.
		/// </summary>
		public static IEnumerable<T> FindLogicalChildren<T>(FrameworkElement that) where T : FrameworkElement
		{
			if (that != null)
			{
				foreach (object child in LogicalTreeHelper.GetChildren(that))
				{
					if (child is T)
					{
						yield return (child as T);
					}

					if (child is FrameworkElement)
					{
						foreach (var item in ViewManager.FindLogicalChildren<T>(child as FrameworkElement))
						{
							yield return item;
						}
					}
				}
			}
		}

		public static IEnumerable<T> FindVisualChildren<T>(FrameworkElement that) where T : FrameworkElement
        {
            // Iterative depth-first walk that includes the root itself. Children are pushed in
            // index order and so are popped last-first. Visual children that are not
            // FrameworkElements are skipped together with their subtrees.
            Stack<FrameworkElement> stack = new Stack<FrameworkElement>();
            
            stack.Push(that);

            while (stack.Count > 0)
            {
                var currentVisual = stack.Pop();

                if (currentVisual is T)
                    yield return (T)currentVisual;

                int childrenCount = VisualTreeHelper.GetChildrenCount(currentVisual);

                for (int i = 0; i < childrenCount; i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(currentVisual, i);

                    if (child is FrameworkElement)
                    {
                        stack.Push((FrameworkElement)child);
                    }
                }
            }
        }

		public static List<T> FindVisualChildrenByName<T>(FrameworkElement that, string name) where T : FrameworkElement
		{
			List<T> frameworkElements = new List<T>();

			frameworkElements = ViewManager.FindVisualChildren<T>(that).ToList();

			// Keeps only exact Name matches. The list is then returned in the reverse of
			// FindVisualChildren's order.
			frameworkElements.RemoveAll(item => item.Name != name);

			frameworkElements.Reverse();
			return frameworkElements;
		}

		public static void SetErrorStarVisibility(FrameworkElement that, FrameworkElement sender, Visibility visible)
		{
			// Looks the star up in that element's name scope and changes visibility only when the
			// element found is a Label.
			if (that.FindName(GenerateControlName(sender.Name, @"ErrorStar")) != null)
				if (that.FindName(GenerateControlName(sender.Name, @"ErrorStar")) is Label)
					(that.FindName(GenerateControlName(sender.Name, @"ErrorStar")) as Label).Visibility = visible;
		}

		#endregion

		private static string GenerateControlName(string masterName, string postfix)
		{
			// Strips the suffix before adding the postfix: "CodeMasterInfo" with "ErrorStar"
			// becomes "CodeErrorStar". Replace removes every occurrence of the text, not only the
			// trailing one. A name ending in "MasterInfoTextChangedEventHandler" does not end in
			// "MasterInfo", so it reaches the second branch.
			if (masterName.EndsWith(@"MasterInfo"))
			{
				masterName = masterName.Replace(@"MasterInfo", @"");
			}
			//Особенности конвертора для dataGridTextMoveAndReplaceableCell
			else if (masterName.EndsWith(@"MasterInfoTextChangedEventHandler"))
			{
				masterName = masterName.Replace(@"MasterInfoTextChangedEventHandler", @"");
 			}
			return masterName + postfix;
		}

		public static string GetResourceValue(FrameworkElement that, string name)
		{
			// Reads only this element's own resource dictionary and its merged dictionaries, not
			// ancestors. A missing key gives an empty string.
			if (that.Resources[name] != null)
			{
				return that.Resources[name].ToString();
			}
			return string.Empty;
		}

		/// <summary>
		/// Проверка заполнения обязательных полей и вызов метода IsValid страницы (если он есть)
		/// </summary>
		/// <param name="page">Страница с контрелами</param>
		/// <param name="window">Окно родительское окно, для уставнки в него message box</param>
		/// <param name="windowTitle">Заголовок окна для message box</param>
		/// <param name="showMessage">Отображать ли посообщение об ошибках</param>
		/// <returns>Успешность проверки</returns>
		public static bool ValidateContent(FrameworkElement page, Window window, string windowTitle, bool showMessage = true)
		{
			bool valid = true;

			// &= does not short-circuit, so both TextBoxes and ComboBoxes are checked and marked
			// with stars. Each call returns true when none of its controls has an error.
			valid &= HasPageError<TextBox>(page, TextBox.TextProperty);
			valid &= HasPageError<ComboBox>(page, ComboBox.TextProperty);

			if (!valid)
			{
				if (showMessage)
				{
					var parameters = new MessageBoxParameters(
						"Заполнены не все обязательные поля",
						windowTitle,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Exclamation,
						System.Windows.Forms.MessageBoxDefaultButton.Button2);

					Garrotro.Adf.UI.MessageBox.Show(parameters, StartupMasterApp.Instance.GetIWin32Window(window));

					// Focus moves to the first failing field only when the message is shown.
					SetFocusOnFirstErrorElement(page, null);
				}
			}

			// The page check runs even after required-field failures, and its result is combined
			// into valid. Its message is shown whenever it is non-blank, whatever showMessage
			// says.
			if (page is IVerifiablenPage)
			{
				string message;
				valid &= (page as IVerifiablenPage).IsValid(out message);
				if (!string.IsNullOrWhiteSpace(message))
				{
					var parameters = new MessageBoxParameters(
						message,
						windowTitle,
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Exclamation,
						System.Windows.Forms.MessageBoxDefaultButton.Button2);

					Garrotro.Adf.UI.MessageBox.Show(parameters, StartupMasterApp.Instance.GetIWin32Window(window));
				}
			}

			return valid;
		}

		private static bool HasPageError<T>(FrameworkElement page, DependencyProperty property) where T : FrameworkElement
		{
			bool valid = true;
			foreach (T frameworkElement in ViewManager.FindLogicalChildren<T>(page))
			{
				// Disabled controls are skipped entirely, so their stars are left as they were.
				if (frameworkElement.IsEnabled)
				{
					BindingExpression expr = frameworkElement.GetBindingExpression(property);
					if (expr != null)
					{
						expr.UpdateSource();
					}

					if (Validation.GetErrors(frameworkElement).Count != 0)
					{
						SetErrorStarVisibility(page, frameworkElement, Visibility.Visible);
						valid = false;
					}
				}
			}

			return valid;
		}

		/// <summary>
		/// Removes a leading "fr" and a trailing "DataGrid" (8 characters): "frCalendarDataGrid"
		/// becomes "Calendar". Each part is removed only when present.
		/// </summary>
		public static string GetDataGridName(string elementName)
		{
			if (elementName.StartsWith(@"fr"))
			{
				elementName = elementName.Remove(0, 2);
			}
			if (elementName.EndsWith(@"DataGrid"))
			{
				elementName = elementName.Remove(elementName.Length - 8);
			}

			return elementName;
		}
	}
}
