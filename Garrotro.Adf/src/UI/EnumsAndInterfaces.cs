namespace Garrotro.Adf.UI
{
    using Garrotro.Adf.Data;
    using Garrotro.Adf.Services;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public enum ButtonPart
    {
        PushButton = 1,
        RadioButton = 2,
        CheckBox = 3,
        GroupBox = 4,
        UserButton = 5
    }

    public enum ColorIndex
    {
        /// <summary>
        /// Values are not in declaration order; the numeric value, not the position, identifies
        /// each colour, so changing a number remaps the colour.
        /// </summary>
        AlertBackColor = 0x1d,
        AlertBorderColor = 0x20,
        AlertForeColor = 0x1f,
        AlertGradientColor = 30,
        AlertHeaderBackColor = 0x21,
        AlertHeaderGradientColor = 0x22,
        CalendarHeaderBackColor = 0x1c,
        ContainerBackColor = 0x15,
        ContainerBorderColor = 20,
        ControlDark = 3,
        ControlText = 2,
        DashboardBackColor = 0x3a,
        /// <summary>
        /// Empty is zero, so a default-initialised ColorIndex means no colour, and Transparent is
        /// one.
        /// </summary>
        Empty = 0,
        GadgetBackColor = 0x3b,
        HeaderNormalBackColor = 14,
        HeaderNormalBorderColor = 0x10,
        HeaderNormalForeColor = 0x11,
        HeaderNormalGradientColor = 15,
        LinkColor = 60,
        MenuBarItemHotBackColor = 0x2d,
        MenuBarItemHotBorderColor = 0x2f,
        MenuBarItemHotGradientColor = 0x2e,
        MenuItemHotBackColor = 0x30,
        MenuItemHotBorderColor = 0x31,
        MenuItemIconBackColor = 0x33,
        MenuItemIconCheckedBackColor = 0x35,
        MenuItemIconCheckedHotBackColor = 0x36,
        MenuItemIconGradientColor = 0x34,
        MenuItemSeparatorColor = 50,
        ReadingPaneBorderColor = 0x39,
        ReadingPaneInnerColor = 0x38,
        ReadingPaneOuterColor = 0x37,
        SplitterNormalBackColor = 0x12,
        SplitterNormalGradientColor = 0x13,
        SubheaderBackColor = 0x19,
        SubheaderForeColor = 0x1b,
        SubheaderGradientColor = 0x1a,
        ToolBarBackColor = 0x16,
        ToolBarBorderColor = 0x18,
        ToolBarButtonBorderColor = 0x24,
        ToolBarButtonCheckedBackColor = 0x2b,
        ToolBarButtonCheckedGradientColor = 0x2c,
        ToolBarButtonForeColor = 0x23,
        ToolBarButtonHotBackColor = 0x27,
        ToolBarButtonHotGradientColor = 40,
        ToolBarButtonNormalBackColor = 0x25,
        ToolBarButtonNormalGradientColor = 0x26,
        ToolBarButtonPushedBackColor = 0x29,
        ToolBarButtonPushedGradientColor = 0x2a,
        ToolBarGradientColor = 0x17,
        Transparent = 1,
        WonderButtonCheckedBackColor = 12,
        WonderButtonCheckedGradientColor = 13,
        WonderButtonHotBackColor = 8,
        WonderButtonHotGradientColor = 9,
        WonderButtonNormalBackColor = 4,
        WonderButtonNormalBorderColor = 7,
        WonderButtonNormalForeColor = 6,
        WonderButtonNormalGradientColor = 5,
        WonderButtonPushedBackColor = 10,
        WonderButtonPushedGradientColor = 11,
        ButtonHighlight = 61,
        ButtonShadow = 62,
        CaptionInactive = 63,
        Control = 64,
        GradientActiveCaption = 65,
        GradientInactiveCaption = 66,
        InfoBack = 67,
        Line = 68,
        ChartHeadersBack = 69,
        ChartHeadersFore = 70,
        HeaderBack = 71,
        HeaderLine = 72,
        ListBorder = 73,
        ControlBorder = 74,
        MessagingGradientStart = 75,
        MessagingGradientEnd = 76,
        MessagingRowSeparator = 77,
        ToolbarLoginBackground = 78
    }

    public enum FontIndex
    {
        /// <summary>
        /// Members take values 0 to 3 by declaration order, so inserting a member shifts the value
        /// of every later one.
        /// </summary>
        DefaultFont,
        WonderButtonFont,
        HeaderFont,
        LinkFont,
        MenuFont
    }

    public interface IAutoCompleteStorage
    {
        void Add(string key, string value);

        /// <summary>
        /// The indexer returns all values stored under one key, so Add may be called several times
        /// with the same key.
        /// </summary>
        string[] this[string key] { get; }
    }

    public interface IDataItemBindableControl
    {
        /// <summary>
        /// UnwireEvents and WireEvents come as a pair, letting a control stop raising DataChanged
        /// while its DataSource is replaced.
        /// </summary>
        void UnwireEvents();
        void WireEvents();

        IDataItem DataSource { get; set; }

        event EventHandler DataChanged;
    }

    public interface IDrawObject
    {
        void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle bounds);

        /// <summary>
        /// MeasureItem reports the size needed before Paint is given bounds to draw in.
        /// </summary>
        Size MeasureItem(System.Drawing.Graphics g);
    }

    public interface IExtensionControl
    {
        void NotifyDataRequest();
    }

    public interface IExternalEditor
    {
        void ShowEditor(IWin32Window owner);
    }

    /// <summary>
    /// The frame window as the framework's callers use it; the members under WPF belong to the
    /// WPF-era frame windows, which the WinForms implementers (FrameWindowBase, ToDoGadget) do
    /// not have.
    /// </summary>
    public interface IFrameWindow : ICommandManagerTarget, IWin32Window
    {
#if WPF
        bool CanExecuteAction();
#endif
        bool CanExecuteCommand(CommandID commandId);
        bool CanExecuteCommand(string commandName);
#if WPF
        void Close();
        /// <summary>
        /// The force overload exists alongside plain Close so that closing can go ahead without the
        /// usual checks.
        /// </summary>
        void Close(bool force);
        void DoRefresh();
#endif
        bool ExecuteCommand(string commandName);
        bool ExecuteCommand(CommandID commandId);
        bool IsWindowKey(Keys keyData);
#if WPF
        void SetDataItem(IDataItem dataItem);
        void ShowHelp();
        void UpdateUI();
        bool Validate();
        /// <summary>
        /// Validate gives a yes or no answer, while ValidateDirtyState returns a ValidationState
        /// for unsaved changes.
        /// </summary>
        ValidationState ValidateDirtyState();

        IPresentation ActivePresentation { get; }

        ICommandManager CommandManager { get; }
#endif

        IDataItem DataItem { get; }

#if WPF
        bool HasMenu { get; }

        bool IsDisposed { get; }
#endif

        bool IsDisposing { get; }

#if WPF
        bool IsHandleCreated { get; }

        bool IsMinimized { get; }

        /// <summary>
        /// Reports whether the frame is hosted in WPF rather than Windows Forms.
        /// </summary>
        bool IsWpfWindow { get; }

        /// <summary>
        /// While set, refresh requests can be held back during batch changes.
        /// </summary>
        bool LockRefresh { get; set; }

        ILinkManager LinkManager { get; }
#endif

        System.Drawing.Point Location { get; }

#if WPF
        List<IMenuItem> MenuItems { get; }
#endif

        System.Windows.Forms.Control PresentationControl { get; }

        string PresentationName { get; }

        IDataItem PrimarySelection { get; }

#if WPF
        IToolBar SideToolBar { get; }

        IToolBar ToolBar { get; }

        bool Visible { get; set; }

        IWindowClass WindowClass { get; }
#endif
    }

    public interface IPersistLayout
    {
        /// <summary>
        /// Load returns whether the stored layout was applied; Save has no result.
        /// </summary>
        bool Load(Stream stream);
        void Save(Stream stream);
    }

    public interface IPresentationControlBase : IDisposable, IWin32Window
    {
        void Focus();

        DockStyle Dock { get; set; }

        IPresentationControlBase Parent { get; set; }

        Size Size { get; set; }

        int TabIndex { get; set; }
    }

    public interface IPresentationOptionsContainer
    {
        System.Windows.Forms.Control SelectionControl { get; set; }
    }

    public interface IPrintable
    {
        bool CanPreview();
        bool CanPrint();
        void Print(bool immediate);
        void PrintPreview();
    }

    public interface IRecursiveLayout
    {
        event EventHandler RequireRecursiveLayout;
    }

    /// <summary>
    /// Flags lets values be combined; None is zero, so it means no flag is set.
    /// </summary>
    [Flags]
    public enum MonitorFlags
    {
        None = 0,
        Primary = 1
    }

    public enum PushButtonState
    {
        /// <summary>
        /// Numbers are given explicitly and start at 1, so none of these states is zero.
        /// </summary>
        Defaulted = 5,
        Disabled = 4,
        Hot = 2,
        Normal = 1,
        Pressed = 3
    }

    public enum TextBoxPart
    {
        Caret = 2,
        EditText = 1
    }

    public enum ThemeSize
    {
        Draw = 2,
        /// <summary>
        /// Min is zero and is therefore the default value of a ThemeSize.
        /// </summary>
        Min = 0,
        True = 1
    }

}
