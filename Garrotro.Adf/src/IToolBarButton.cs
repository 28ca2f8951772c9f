/*
 * Describes a toolbar button: a Windows Forms drop-down menu, a group, tooltip text with a custom
 * override, and its position and height.
 */
using System;

namespace Garrotro.Adf {
  public interface IToolBarButton {
    System.Windows.Forms.ContextMenu DropDownMenu { get; }

    /// <summary>
    /// Two command properties exist here, AdfUiCommand and Command, and both are typed as ICommand.
    /// </summary>
    ICommand AdfUiCommand { get; }

    Guid Group { get; set; }

    string ToolTipText { get; }

    string CustomToolTipText { get; set; }

    bool UseCustomToolTipText { get; set; }

    double LocationY { get; }

    double LocationX { get; }

    double Height { get; }

    ICommand Command { get; }
  }
}
