/*
 * Dialog for choosing which accelerators are enabled and which one is the default. On load the
 * category list is filled from the AcceleratorCollection; picking a category fills the accelerator
 * list with that category's Accelerator objects; picking an accelerator sets the captions, tags
 * and enabled state of the two action buttons. The buttons change the Enabled and ByDefault flags
 * on those objects directly, and the list and buttons are then redrawn. Only OK writes the flags
 * into the session's user parameters and applies them through the collection; Cancel just closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Garrotro.Adf.UI;
using Janus.Windows.EditControls;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.Dialogs
{
    /// <summary>
    /// Диалоговая форма настройки ускорителей
    /// </summary>
    public partial class AcceleratorsSetupDialog : ModalDialog
    {
        /// <summary>
        /// The collection being edited. List items hold its Accelerator objects in their Tag, so
        /// edits in the dialog change these shared objects in place.
        /// </summary>
        AcceleratorCollection acc = new AcceleratorCollection();

        /// <summary>
        /// конструктор класса
        /// </summary>
        public AcceleratorsSetupDialog()
        {
            InitializeComponent();
            // Loads localized text for the form and some of its controls. The two action buttons
            // get their text later, in RefreshButtonsState.
            ApplyResources();
            // Only exactly 120 dpi widens the columns; any other dpi keeps the designer widths.
            if (SystemParameters.DpiX == 120)
                Adjust120Dpi();
        }

        /// <summary>
        /// конструктор класса
        /// </summary>
        /// <param name="acc"></param>
        public AcceleratorsSetupDialog(AcceleratorCollection acc)
        {
            this.acc = acc;
            InitializeComponent();
            ApplyResources();
            // Requery runs after the field is set and before Load, so the categories read in Load
            // come from the refreshed collection.
            acc.Requery();
            if (SystemParameters.DpiX == 120)
                Adjust120Dpi();
        }

        /// <summary>
        /// метод обработки действий после загрузки компонента
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AcceleratorsSetupDialog_Load(object sender, EventArgs e)
        {
            try
            {
                // Setting SelectedIndex fires listCategories_SelectedIndexChanged, which fills the
                // accelerator list. If there are no categories, index 0 is out of range and the
                // exception is shown through App.ShowError.
                listCategories.Items.AddRange(acc.Categories.ToArray());
                listCategories.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// изменение размеров компонентов при 120 dpi
        /// </summary>
        private void Adjust120Dpi()
        {
            // At 120 dpi the columns grow from 190 and 102 to 250 and 112 pixels.
            columnHeader1.Width += 60;
            columnHeader2.Width += 10;
        }

        /// <summary>
        /// обработка нажатия на кнопку "Ок"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Values are saved first, then Requery reloads the collection from them. Cancel skips
            // both, so nothing is written to the user parameters.
            SaveSettings();
            acc.Requery();
            this.Close();
        }

        /// <summary>
        /// сохранить пользовательские установки ускорителей
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                foreach (Accelerator a in acc.AcceleratorsList)
                {
                    // Each accelerator is stored under two keys built from its Name, for example
                    // "XEnabled" and "XByDefault", with 1 for true and 0 for false.
                    App.Session.UserParameters[a.Name + "Enabled"] = a.Enabled ? 1 : 0;
                    App.Session.UserParameters[a.Name + "ByDefault"] = a.ByDefault ? 1 : 0;
                }
                // Runs after every flag has been written, so visibility is set from the complete
                // saved state.
                acc.SetAcceleratorsVisibility();
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// метод обработки закрытия компонента
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// метод обработки изменения категорий
        /// </summary>
        private void listCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshAccelerators();
        }

        /// <summary>
        /// обновить список ускорителей
        /// </summary>
        private void RefreshAccelerators()
        {
            try
            {
                listAccelerators.Items.Clear();
                // Categories are added as strings, so the selected item is cast back to string. It
                // is null when nothing is selected, and then the list stays empty.
                string selectedCategory = (string)listCategories.SelectedItem;
                if (selectedCategory != null)
                {
                    IEnumerable<Accelerator> allAccels = 
                        acc.AcceleratorsList.Where((accelerator) => { return accelerator.Category == selectedCategory; });
                    foreach (Accelerator a in allAccels)
                    {
                        // The first column shows the accelerator text and the second shows its
                        // state. The Tag links the row to its Accelerator for the button handlers.
                        ListViewItem lvi = new ListViewItem(new string[] { a.Text, GetAcceleratorStateText(a) });
                        lvi.Tag = a;
                        listAccelerators.Items.Add(lvi);
                    }
                    // Sorting orders rows by their first column text, so the order does not depend
                    // on the collection's order.
                    listAccelerators.Sorting = SortOrder.Ascending;
                    listAccelerators.Sort();
                    // Selecting the first row fires listAccelerators_SelectedIndexChanged, which
                    // sets up the buttons for that row.
                    if (listAccelerators.Items.Count > 0)
                        listAccelerators.SelectedIndices.Add(0);
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// метод обработки изменения выбранных ускорителей
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listAccelerators_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This event also fires when the selection is cleared; with no selected row the
            // buttons keep their previous state.
            if (listAccelerators.SelectedItems.Count > 0 && listAccelerators.SelectedItems[0].Tag != null)
            {
                // ByDefault is passed on as deflt, so for a default accelerator the enable button
                // always offers Disable.
                if (((Accelerator)listAccelerators.SelectedItems[0].Tag).ByDefault)
                {
                    RefreshButtonsState(true);
                }
                else
                {
                    RefreshButtonsState(false);
                }
            }
        }

        /// <summary>
        /// обновить состояние кнопок
        /// <param name="deflt">Если ускоритель используется по умолчанию, кнопка включения предлагает его отключить</param> 
        /// </summary>
        private void RefreshButtonsState(bool deflt = false)
        {
            try
            {
                if (listAccelerators.SelectedItems.Count > 0 && listAccelerators.SelectedItems[0].Tag != null)
                {
                    // This local is the selected Accelerator and hides the collection field of the
                    // same name.
                    Accelerator acc = (Accelerator)listAccelerators.SelectedItems[0].Tag;
                    btnByDefault.Text = acc.ByDefault ? crm.GetString("btnByDefault_RemoveAsDefaultText") : crm.GetString("btnByDefault_SetAsDefaultText");
                    // The tag stores the action the next click performs; the click handlers read
                    // it back by name with Enum.TryParse.
                    btnByDefault.Tag = acc.ByDefault ? ButtonActions.CancelDefault : ButtonActions.SetAsDefault;
                    btnEnable.Text = acc.Enabled ? crm.GetString("btnEnable_DisableText") : crm.GetString("btnEnable_EnableText");
                    btnEnable.Tag = acc.Enabled ? ButtonActions.Disable : ButtonActions.Enable;
                    
                    btnEnable.Enabled = true;
                    // Set as default is offered only for an enabled accelerator; Cancel default is
                    // always available for the current default.
                    btnByDefault.Enabled = acc.ByDefault || acc.Enabled;
                    
                    // A default accelerator has Enabled false, so without this override the button
                    // would offer Enable. Here it is forced to Disable, which clears both flags.
                    if (deflt)
                    {
                        btnEnable.Text = crm.GetString("btnEnable_DisableText");
                        btnEnable.Tag = ButtonActions.Disable;
                    }

                    // The button is sized to its text plus 10 pixels and right-aligned with OK's
                    // right edge on the row of btnEnable. For example, a 215-pixel text gives
                    // width 225 and X = 348 + 72 - 225 = 195.
                    using (var g = this.CreateGraphics())
                    {
                        // установка стандартной ширины кнопки
                        btnByDefault.Width = (int)(g.MeasureString(btnByDefault.Text, btnByDefault.Font).Width + 10);
                        btnByDefault.Location = new Point(btnOK.Location.X + btnOK.Width - btnByDefault.Width, btnEnable.Location.Y);
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Возможные действия при нажатии на кнопки принятия ускорителя по умолчанию,
        /// отмены принятия ускорителя по умолчанию, включения и отключения ускорителя
        /// </summary>
        enum ButtonActions
        {
            /// <summary>
            /// Values are saved in button tags and read back by name; their numbers are not used.
            /// </summary>
            SetAsDefault = 0,
            CancelDefault = 1,
            Enable = 2,
            Disable = 3
        }

        /// <summary>
        /// обработка нажатия кнопки принятия или отмены принятия ускорителя по умолчанию
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnByDefault_Click(object sender, EventArgs e)
        {
            try
            {
                ButtonActions action;
                if (Enum.TryParse<ButtonActions>(btnByDefault.Tag.ToString(), out action))
                {
                    // Cancelling the default makes the accelerator a plain enabled one.
                    if (action == ButtonActions.CancelDefault)
                    {
                        ((Accelerator)listAccelerators.SelectedItems[0].Tag).ByDefault = false;
                        ((Accelerator)listAccelerators.SelectedItems[0].Tag).Enabled = true;
                        RefreshAcceleratorsStates();
                        RefreshButtonsState(false);
                    }
                    else if (action == ButtonActions.SetAsDefault)
                    {
                        ((Accelerator)listAccelerators.SelectedItems[0].Tag).ByDefault = true;
                        ((Accelerator)listAccelerators.SelectedItems[0].Tag).Enabled = false;

                        // Only the rows of the current category are visited, so setting a new
                        // default clears the default flag on the other accelerators shown in this
                        // list and enables them.
                        foreach (ListViewItem lvi in listAccelerators.Items)
                            if (lvi != listAccelerators.SelectedItems[0] && ((Accelerator)lvi.Tag).ByDefault)
                            {
                                ((Accelerator)lvi.Tag).ByDefault = false;
                                ((Accelerator)lvi.Tag).Enabled = true;
                            }

                        RefreshAcceleratorsStates();
                        // Passing true makes the enable button offer Disable for the new default.
                        RefreshButtonsState(true);
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }

        }

        /// <summary>
        /// обработка нажатия кнопки включения или отключения ускорителя
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEnable_Click(object sender, EventArgs e)
        {
            try 
            {
                ButtonActions action;
                // Both branches clear ByDefault, so enabling or disabling an accelerator always
                // removes its default status.
                if (Enum.TryParse<ButtonActions>(btnEnable.Tag.ToString(), out action))
                {
                    if (action == ButtonActions.Disable)
                    {
                        ((Accelerator)listAccelerators.SelectedItems[0].Tag).Enabled = false;
                        ((Accelerator)listAccelerators.SelectedItems[0].Tag).ByDefault = false;
                    }
                    else if (action == ButtonActions.Enable)
                    {
                        ((Accelerator)listAccelerators.SelectedItems[0].Tag).Enabled = true;
                        ((Accelerator)listAccelerators.SelectedItems[0].Tag).ByDefault = false;
                    }
                    RefreshAcceleratorsStates();
                    RefreshButtonsState(false);
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// обновить состояния ускорителей в списке
        /// </summary>
        private void RefreshAcceleratorsStates()
        {
            try
            {
                if (listAccelerators.Items.Count > 0)
                {
                    Accelerator acc;
                    foreach (ListViewItem lvi in listAccelerators.Items)
                    {
                        acc = (Accelerator)lvi.Tag;
                        // The state text sits in the second column; rows without exactly two
                        // subitems are left as they are.
                        if (lvi.SubItems.Count == 2)
                            lvi.SubItems[1].Text = GetAcceleratorStateText(acc);
                    }
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// получить текст состояния ускорителя
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private string GetAcceleratorStateText(Accelerator a)
        {
            string text = "";
            // Default status takes precedence: a default accelerator shows the default text
            // whatever its Enabled value.
            if (a.ByDefault)
                text = crm.GetString("byDefaultStateText");
            else
                text = a.Enabled ? crm.GetString("enabledStateText") : crm.GetString("disabledStateText");
            return text;
        }

        #region Resource Handling
        /// <summary>
        /// Resource manager for the control
        /// </summary>
        private ComponentResourceManager crm = new ComponentResourceManager(typeof(AcceleratorsSetupDialog));

        /// <summary>
        /// apply culture and localized resources
        /// </summary>
        private void ApplyResources()
        {
            // Only the controls listed here get localized resources; btnByDefault, btnEnable and
            // the column headers keep their designer text until code changes them.
            crm.ApplyResources(this.lblHeader, "lblHeader");
            crm.ApplyResources(this.separatorAccels, "separatorAccels");
            crm.ApplyResources(this.lblCats, "lblCats");
            crm.ApplyResources(this.lblAccels, "lblAccels");
            crm.ApplyResources(this.btnOK, "btnOK");
            crm.ApplyResources(this.btnCancel, "btnCancel");
            crm.ApplyResources(this, "$this");
        }
        #endregion

        /// <summary>
        /// обработчик MouseDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listAccelerators_MouseDown(object sender, MouseEventArgs e)
        {
            // A left click on empty space deselects the rows, but the selection handler leaves the
            // buttons as they are when nothing is selected. Disabling both buttons here keeps them
            // from acting on an empty selection.
            if (e.Button == MouseButtons.Left && listAccelerators.HitTest(e.Location).Item == null && listAccelerators.HitTest(e.Location).SubItem == null)
            {
                btnEnable.Enabled = false;
                btnByDefault.Enabled = false;
            }
        }
    }
}
