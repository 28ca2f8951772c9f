using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Garrotro.Adf.InteropServices;
using Garrotro.Adf.InteropServices.ComTypes;
using System.Collections.Generic;
using System.Drawing;

namespace Garrotro.Adf.UI.RichText {
   /// <summary>
   /// Specifies an action that is occurring for the <see cref="RichTextObject"/> being handled.
   /// </summary>
   public enum RichTextObjectAction {
      /// <summary>
      /// An object is being inserted.
      /// </summary>
      Insert,

      /// <summary>
      /// An object is being deleted.
      /// </summary>
      Delete
   }

   /// <summary>
   /// Represents the method that will handle the RichTextObject events.
   /// </summary>
   public delegate void RichTextObjectEventHandler(object sender, RichTextObjectEventArgs e);

   #region RichEdit helper declarations

   /// <summary>
   /// Native CHARRANGE: a span of character positions, shared by both rich edit COM interfaces.
   /// Field order and int width must stay as they are, because the native side reads the memory
   /// directly.
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   internal struct CHARRANGE {
      /// <summary>
      /// First character position of the span.
      /// </summary>
      public int cpMin;
      /// <summary>
      /// Limit of the span; the code reads it as the end position.
      /// </summary>
      public int cpMax;
   }

   /// <summary>
   /// Bits for the flags argument of IRichEditOle.GetObject. They choose which REOBJECT interface
   /// pointers the control fills in.
   /// </summary>
   [Flags]
   internal enum GetObjectFlag {
      REO_GETOBJ_NO_INTERFACES = 0x00000000,
      REO_GETOBJ_POLEOBJ = 0x00000001,
      REO_GETOBJ_PSTG = 0x00000002,
      REO_GETOBJ_POLESITE = 0x00000004,
      /// <summary>
      /// Union of the three pointer bits: 0x1 | 0x2 | 0x4 = 0x7.
      /// </summary>
      REO_GETOBJ_ALL_INTERFACES = 0x00000007
   }

   /// <summary>
   /// Native COM interface of the rich edit control, reached through IUnknown only. The runtime
   /// calls its methods by vtable slot, so the declaration order must match the native order
   /// exactly. Inserting, removing or reordering a method shifts every later slot and silently
   /// calls the wrong native function. PreserveSig keeps each HRESULT as a plain int return instead
   /// of turning failures into exceptions, so callers must check for negative values themselves.
   /// InsertOjbect is spelled as it stands; only its slot matters to COM, not its name.
   /// </summary>
   [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
   Guid("00020D00-0000-0000-c000-000000000046")]
   internal interface IRichEditOle {
      //virtual HRESULT __stdcall GetClientSite(LPOLECLIENTSITE *lplpolesite) = 0;
      [PreserveSig]
      int GetClientSite(out IOleClientSite clientSite);
      //virtual LONG __stdcall GetObjectCount(void) = 0;
      [PreserveSig]
      int GetObjectCount();
      //virtual LONG __stdcall GetLinkCount(void) = 0;
      [PreserveSig]
      int GetLinkCount();
      //virtual HRESULT __stdcall GetObject(LONG iob, REOBJECT *lpreobject, DWORD dwFlags) = 0;
      [PreserveSig]
      int GetObject(int iob, ref REOBJECT reobject, int flags);
      //virtual HRESULT __stdcall InsertOjbect(REOBJECT *lpreobject) = 0;
      [PreserveSig]
      int InsertOjbect(ref REOBJECT reobject);
      //virtual HRESULT __stdcall ConvertObject(LONG iob, REFCLSID rclsidNew, LPCSTR lpstrUserTypeNew) = 0;
      [PreserveSig]
      int ConvertObject(int iob, [In] ref Guid clsidNew,
         [In, MarshalAs(UnmanagedType.LPStr)] String userTypeName);
      //virtual HRESULT __stdcall ActivateAs(REFCLSID rclsid, REFCLSID rclsidAs) = 0;
      [PreserveSig]
      int ActivateAs(ref Guid clsid, ref Guid clsidAs);
      //virtual HRESULT __stdcall SetHostNames(LPCSTR lpstrContainerApp, LPCSTR lpstrContainerObj) = 0;
      [PreserveSig]
      int SetHostNames([In, MarshalAs(UnmanagedType.LPStr)] String containerApp,
         [In, MarshalAs(UnmanagedType.LPStr)] String containerObject);
      //virtual HRESULT __stdcall SetLinkAvailable(LONG iob, BOOL fAvailable) = 0;
      [PreserveSig]
      int SetLinkAvailable(int iob, [MarshalAs(UnmanagedType.Bool)] Boolean available);
      //virtual HRESULT __stdcall SetDvaspect(LONG iob, DWORD dvaspect) = 0;
      [PreserveSig]
      int SetDvaspect(int iob, int dvaspect);
      //virtual HRESULT __stdcall HandsOffStorage(LONG iob) = 0;
      [PreserveSig]
      int HandsOffStorage(int iob);
      //virtual HRESULT __stdcall SaveCompleted(LONG iob, LPSTORAGE lpstg) = 0;
      [PreserveSig]
      int SaveCompleted(int iob, [MarshalAs(UnmanagedType.Interface)] Object lpstg);
      //virtual HRESULT __stdcall InPlaceDeactivate(void) = 0;
      [PreserveSig]
      int InPlaceDeactivate();
      //virtual HRESULT __stdcall ContextSensitiveHelp(BOOL fEnterMode) = 0;
      [PreserveSig]
      int ContextSensitiveHelp([MarshalAs(UnmanagedType.Bool)] Boolean enterMode);
      //virtual HRESULT __stdcall GetClipboardData(CHARRANGE *lpchrg, DWORD reco, LPDATAOBJECT *lplpdataobj) = 0;
      [PreserveSig]
      int GetClipboardData(IntPtr chrg, int reco,
         [MarshalAs(UnmanagedType.Interface)] out Object dataObject);
      //virtual HRESULT __stdcall ImportDataObject(LPDATAOBJECT lpdataobj, CLIPFORMAT cf, HGLOBAL hMetaPict) = 0;
      [PreserveSig]
      int ImportDataObject([MarshalAs(UnmanagedType.Interface)] Object dataObject,
         [MarshalAs(UnmanagedType.I2)] short cf, IntPtr hMetaPict);
   }

   /// <summary>
   /// Callback interface that the host implements and the rich edit control calls into. As with
   /// IRichEditOle, the native side finds methods by vtable slot, so the order here must mirror the
   /// native order. Every method returns an HRESULT as int through PreserveSig, so an
   /// implementation reports refusal or "not implemented" by its return code rather than by
   /// throwing.
   /// </summary>
   [ComImport]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [Guid("00020D03-0000-0000-c000-000000000046")]
   internal interface IRichEditOleCallback {
      //virtual HRESULT _stdcall GetNewStorage( LPSTORAGE* lplpstg ) = 0;
      [PreserveSig]
      int GetNewStorage([MarshalAs(UnmanagedType.Interface)] out Object storage);

      //virtual HRESULT _stdcall GetInPlaceContext( 
      // _Deref_out_opt_ LPOLEINPLACEFRAME* lplpFrame,
      // _Deref_out_opt_ LPOLEINPLACEUIWINDOW* lplpDoc,
      // _Out_ LPOLEINPLACEFRAMEINFO lpFrameInfo) = 0;
      [PreserveSig]
      int GetInPlaceContext(
         [MarshalAs(UnmanagedType.Interface)] out Object frame,
         [MarshalAs(UnmanagedType.Interface)] out Object document,
         out OLEINPLACEFRAMEINFO frameInfo);

      // virtual HRESULT _stdcall ShowContainerUI( BOOL fShow ) = 0;
      [PreserveSig]
      int ShowContainerUI([MarshalAs(UnmanagedType.Bool)] Boolean fShow);

      // virtual HRESULT _stdcall QueryInsertObject( 
      // _In_ LPCLSID lpclsid,
      // _In_opt_ LPSTORAGE lpstg,
      // LONG cp) = 0;
      [PreserveSig]
      int QueryInsertObject(ref Guid clsid,
         [MarshalAs(UnmanagedType.Interface)] Object storage, int cp);

      //virtual HRESULT _stdcall DeleteObject( LPOLEOBJECT lpoleobj ) = 0;
      [PreserveSig]
      int DeleteObject(IOleObject oleobj);

      //virtual HRESULT _stdcall QueryAcceptData( 
      // _In_ LPDATAOBJECT lpdataobj,
      // _Inout_ CLIPFORMAT* lpcfFormat, 
      // DWORD reco,
      // BOOL fReally,
      // _In_opt_ HGLOBAL hMetaPict) = 0;
      [PreserveSig]
      int QueryAcceptData(
         [MarshalAs(UnmanagedType.Interface)] Object dataObject,
         ref Int16 cfFormat, int reco, [MarshalAs(UnmanagedType.Bool)] Boolean really,
         IntPtr metaPict);

      //virtual HRESULT _stdcall ContextSensitiveHelp( BOOL fEnterMode ) = 0;
      [PreserveSig]
      int ContextSensitiveHelp([MarshalAs(UnmanagedType.Bool)] Boolean enterMode);

      //virtual HRESULT _stdcall GetClipboardData( 
      // _In_ CHARRANGE* lpchrg,
      // _In_ DWORD reco,
      // _Deref_out_opt_ LPDATAOBJECT* lplpDataObj) = 0;
      [PreserveSig]
      int GetClipboardData(ref CHARRANGE chrg, int reco,
         [MarshalAs(UnmanagedType.Interface)] out Object dataObject);

      //virtual HRESULT _stdcall GetDragDropEffect( 
      // BOOL fDrag,
      // DWORD grfKeyState,
      // _Inout_ LPDWORD  pdwEffect) = 0;
      [PreserveSig]
      int GetDragDropEffect([MarshalAs(UnmanagedType.Bool)] Boolean fDrag,
         int grfKeyState, out int effect);

      //virtual HRESULT _stdcall GetContextMenu( 
      // _In_ WORD seltype,
      // _In_opt_ LPOLEOBJECT lpoleobj,
      // _In_ CHARRANGE* lpchrg,
      // _Deref_out_range_(0,1) HMENU* lphmenu) = 0;
      [PreserveSig]
      int GetContextMenu(short selType, IOleObject oleObj, ref CHARRANGE chrg,
         out IntPtr hMenu);
   }


   /// <summary>
   /// Native in-place frame description filled in by GetInPlaceContext. Its layout must match the
   /// native struct exactly.
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   internal struct OLEINPLACEFRAMEINFO {
      /// <summary>
      /// Must hold the byte size of this struct. The native side uses it to tell which layout it
      /// has been given.
      /// </summary>
      public int cb;

      /// <summary>
      /// Marshalled as a 4-byte Win32 BOOL, not a 1-byte bool, so that the offsets of the fields
      /// that follow stay correct.
      /// </summary>
      [MarshalAs(UnmanagedType.Bool)]
      public bool fMDIApp;

      public IntPtr hwndFrame;

      public IntPtr haccel;

      public int cAccelEntries;

   }


   /// <summary>
   /// Status bits read from and written to REOBJECT.dwFlags. Values above 0x7FFFFFFF need unchecked
   /// casts, because the enum is int-based and those bit patterns are negative as int.
   /// </summary>
   [Flags]
   internal enum ObjectStatusFlag {
      REO_NULL = 0x00000000,
      /// <summary>
      /// Covers the six low bits, 0x01 through 0x20, which are the flags the host may change. The
      /// bits above it are status bits reported by the control.
      /// </summary>
      REO_READWRITEMASK = 0x0000003F,
      REO_DONTNEEDPALETTE = 0x00000020,
      REO_BLANK = 0x00000010,
      REO_DYNAMICSIZE = 0x00000008,
      REO_INVERTEDSELECT = 0x00000004,
      REO_BELOWBASELINE = 0x00000002,
      REO_RESIZABLE = 0x00000001,
      /// <summary>
      /// 0x80000000 is the sign bit of an int. Compare against this flag with bitwise tests, not
      /// with greater-than or less-than.
      /// </summary>
      REO_LINK = unchecked((int)(0x80000000)),
      REO_STATIC = unchecked((int)(0x40000000)),
      REO_SELECTED = unchecked((int)(0x08000000)),
      REO_OPEN = unchecked((int)(0x04000000)),
      REO_INPLACEACTIVE = unchecked((int)(0x02000000)),
      REO_HILITED = unchecked((int)(0x01000000)),
      REO_LINKAVAILABLE = unchecked((int)(0x00800000)),
      REO_GETMETAFILE = unchecked((int)(0x00400000))
   }

   /// <summary>
   /// Mirrors the native REOBJECT layout field for field. Sequential layout keeps this order in
   /// memory, so fields must not be reordered, added or retyped. cbStruct must hold the size of
   /// this struct, for example from Marshal.SizeOf, before it is passed to GetObject or
   /// InsertOjbect; the control uses it to check which version of the structure it was given.
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   internal struct REOBJECT {
      public int cbStruct;
      /// <summary>
      /// Character position of the object in the text, in the same units as CHARRANGE.
      /// </summary>
      public int cp;
      /// <summary>
      /// Class identifier of the embedded object.
      /// </summary>
      public Guid clsid;//CLSID
      /// <summary>
      /// Raw interface pointers, kept as IntPtr so that marshalling does not wrap them
      /// automatically. Which of the three is filled depends on the GetObjectFlag bits passed to
      /// GetObject. A filled pointer carries a COM reference, so it needs a matching Release, for
      /// example through Marshal.Release.
      /// </summary>
      public IntPtr poleobj;//OleObject
      public IntPtr pstg;//Storage
      public IntPtr polesite;//OleClientSite
      /// <summary>
      /// Object extent as a native SIZEL. Its units are set by the native control, not by this
      /// struct.
      /// </summary>
      public SIZEL sizel;
      public int dvaspect;
      /// <summary>
      /// Holds ObjectStatusFlag bits, as int so that the high bits fit unchanged.
      /// </summary>
      public int dwFlags;
      public int dwUser;
   }

   /// <summary>
   /// Classes that implement this interface can provide protection from accidental 
   /// embedded embedded objects change.
   /// </summary>
   public interface IRichEditViewObject {

      /// <summary>
      /// This method reports the size that the window should be created if embedded objects use hosting window. 
      /// </summary>
      /// <param name="g">Graphics</param>
      /// <param name="font">Font to use, can be null</param>
      /// <returns>Size</returns>
      Size MeasureItem(Graphics g, Font font);

      /// <summary>
      /// This method will be invoked each time when RichEdit control need to redraw embedded object.
      /// </summary>
      /// <param name="g">Graphics</param>
      /// <param name="bounds">Object bounds</param>
      /// <param name="enabled">Control enabled state</param>
      /// <param name="backColor">Control background color</param>
      /// <param name="font">Font to draw, can be null</param>
      void Paint(Graphics g, Rectangle bounds, bool enabled, Color backColor, Font font);
   }

   #endregion

}

namespace Garrotro.Adf.UI.RichText.TextObjectModel {

   /// <summary>
   /// Specifies the animation applied to a text.
   /// </summary>
   public enum AnimationType {
      /// <summary>
      /// No animation.
      /// </summary>
      NoAnimation = 0,

      /// <summary>
      /// Las Vegas lights.
      /// </summary>
      LasVegasLights = 1,

      /// <summary>
      /// Blinking background.
      /// </summary>
      BlinkingBackground = 2,

      /// <summary>
      /// Sparkle text.
      /// </summary>
      SparkleText = 3,

      /// <summary>
      /// Marching black ants.
      /// </summary>
      MarchingBlackAnts = 4,

      /// <summary>
      /// Marching red ants.
      /// </summary>
      MarchingRedAnts = 5,

      /// <summary>
      /// Shimmer.
      /// </summary>
      Shimmer = 6,

      /// <summary>
      /// Wipe down.
      /// </summary>
      WipeDown = 7,

      /// <summary>
      /// Wipe right.
      /// </summary>
      WipeRight = 8
   }

   /// <summary>
   /// Dual interface from the Text Object Model. Managed calls go through the vtable, which follows
   /// the IDispatch slots, so the declared order is the native slot order and must not change.
   /// Property getters and setters appear as Get and Set method pairs for that reason. Integer flag
   /// properties take the PropertyState values True, False, Toggle and Undefined, not 0 and 1.
   /// </summary>
   [ComImport,
      Guid("8CC497C3-A1DF-11ce-8098-00AA0047BE5D"),
      InterfaceType(ComInterfaceType.InterfaceIsDual)
   ]
   internal interface ITextFont {

      /// <summary>
      /// Returns an independent copy of the font that can be changed without affecting the text.
      /// Apply it back with SetDuplicate or through the range's SetFont.
      /// </summary>
      ITextFont GetDuplicate();

      void SetDuplicate(ITextFont font);

      int CanChange();

      int IsEqual(ITextFont font);

      /// <summary>
      /// Takes ResetMode values, such as Default or Undefined.
      /// </summary>
      void Reset(int value);

      /// <summary>
      /// Style values come from the native side. ResetMode values are used with Reset.
      /// </summary>
      int GetStyle();

      void SetStyle(int value);

      int GetAllCaps();

      void SetAllCaps(int value);

      /// <summary>
      /// Values correspond to the AnimationType enum.
      /// </summary>
      int GetAnimation();

      void SetAnimation(int value);

      int GetBackColor();

      void SetBackColor(int value);

      int GetBold();

      void SetBold(int value);

      int GetEmboss();

      void SetEmboss(int value);

      int GetForeColor();

      void SetForeColor(int value);

      int GetHidden();

      void SetHidden(int value);

      int GetEngrave();

      void SetEngrave(int value);

      int GetItalic();

      void SetItalic(int value);

      float GetKerning();

      void SetKerning(float value);

      int GetLanguageId();

      void SetLanguageID(int value);

      /// <summary>
      /// The name crosses the boundary as a BSTR. The marshaller allocates and frees it, so callers
      /// work only with the managed string.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      String GetName();

      void SetName([MarshalAs(UnmanagedType.BStr)] String bstr);

      int GetOutline();

      void SetOutline(int value);

      float GetPosition();

      void SetPosition(float value);

      int GetProtected();

      void SetProtected(int value);

      int GetShadow();

      void SetShadow(int value);

      float GetSize();

      void SetSize(float value);

      int GetSmallCaps();

      void SetSmallCaps(int value);

      float GetSpacing();

      void SetSpacing(float value);

      int GetStrikeThrough();

      void SetStrikeThrough(int value);

      int GetSubscript();

      void SetSubscript(int value);

      int GetSuperscript();

      void SetSuperscript(int value);

      /// <summary>
      /// Values correspond to the UnderlineStyle enum.
      /// </summary>
      int GetUnderline();

      void SetUnderline(int value);

      int GetWeight();

      void SetWeight(int value);
   }

   /// <summary>
   /// Dual Text Object Model paragraph interface. Its slot order follows the native vtable, so the
   /// declaration order must not change. Some values can only be set in groups: indents through
   /// SetIndents, and line spacing through SetLineSpacing, which takes a LineSpacingRule and an
   /// amount together.
   /// </summary>
   [ComImport,
      Guid("8CC497C4-A1DF-11ce-8098-00AA0047BE5D"),
      InterfaceType(ComInterfaceType.InterfaceIsDual)
   ]
   internal interface ITextPara {

      ITextPara GetDuplicate();

      void SetDuplicate(ITextPara pPara);

      int CanChange();

      int IsEqual(ITextPara pPara);

      void Reset(int Value);

      int GetStyle();

      void SetStyle(int Value);

      int GetAlignment();

      void SetAlignment(int Value);

      int GetHyphenation();

      void SetHyphenation(int Value);

      float GetFirstLineIndent();

      int GetKeepTogether();

      void SetKeepTogether(int Value);

      int GetKeepWithNext();

      void SetKeepWithNext(int Value);

      float GetLeftIndent();

      float GetLineSpacing();

      /// <summary>
      /// Returns a LineSpacingRule value. For rules that take an amount, GetLineSpacing gives the
      /// number to read with it.
      /// </summary>
      int GetLineSpacingRule();

      int GetListAlignment();

      void SetListAlignment(int Value);

      int GetListLevelIndex();

      void SetListLevelIndex(int Value);

      int GetListStart();

      void SetListStart(int Value);

      float GetListTab();

      void SetListTab(float Value);

      /// <summary>
      /// Returns ListType bits. The numbering kind sits in the low bits and the punctuation style
      /// in the 0x10000 to 0x30000 range, so the two parts are combined with a bitwise OR.
      /// </summary>
      int GetListType();

      void SetListType(int Value);

      int GetNoLineNumber();

      void SetNoLineNumber(int Value);

      int GetPageBreakBefore();

      void SetPageBreakBefore(int Value);

      float GetRightIndent();

      void SetRightIndent(float Value);

      void SetIndents(float StartIndent, float LeftIndent, float RightIndent);

      void SetLineSpacing(int LineSpacingRule, float LineSpacing);

      float GetSpaceAfter();

      void SetSpaceAfter(float Value);

      float GetSpaceBefore();

      void SetSpaceBefore(float Value);

      int GetWidowControl();

      void SetWidowControl(int Value);

      int GetTabCount();

      /// <summary>
      /// tbAlign takes TabAlignment values and tbLeader takes LeaderStyle values.
      /// </summary>
      void AddTab(float tbPos, int tbAlign, int tbLeader);

      void ClearAllTabs();

      void DeleteTab(float tbPos);

      void GetTab(int iTab, out float ptbPos, out int ptbAlign, out int ptbLeader);
   }

   /// <summary>
   /// Dual selection interface. It begins with the range methods, down to TypeText, in native order
   /// and then adds the selection-only methods. The order must match the native vtable.
   /// </summary>
   [ComImport,
      Guid("8CC497C1-A1DF-11ce-8098-00AA0047BE5D"),
      InterfaceType(ComInterfaceType.InterfaceIsDual)
   ]
   internal interface ITextSelection {

      /// <summary>
      /// The text crosses the boundary as a BSTR in both directions, so no manual freeing is
      /// needed.
      /// </summary>
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetText();

      void SetText([In, MarshalAs(UnmanagedType.BStr)] string value);

      int GetChar();

      void SetChar(int value);

      ITextRange GetDuplicate();

      ITextRange GetFormattedText();

      void SetFormattedText(ITextRange value);

      /// <summary>
      /// Start and end are character positions, like CHARRANGE. SetRange takes the active end first
      /// and the other end second.
      /// </summary>
      int GetStart();

      void SetStart(int cpFirst);

      int GetEnd();

      void SetEnd(int cpLim);

      ITextFont GetFont();

      void SetFont(ITextFont font);

      ITextPara GetPara();

      void SetPara(ITextPara pPara);

      int GetStoryLength();

      int GetStoryType();

      void Collapse(int bStart);

      int Expand(int unit);

      int GetIndex(int unit);

      void SetIndex(int unit, int index, int extend);

      void SetRange(int cpActive, int cpOther);

      int InRange(ITextRange range);

      int InStory(ITextRange range);

      int IsEqual(ITextRange range);

      void Select();

      int StartOf(int unit, int extend);

      int EndOf(int unit, int extend);

      int Move(int unit, int count);

      int MoveStart(int unit, int count);

      int MoveEnd(int unit, int count);

      /// <summary>
      /// cset is passed by reference as a COM VARIANT and describes a character set. count limits
      /// how far the move may go.
      /// </summary>
      int MoveWhile([In] ref Object cset, int count);

      int MoveStartWhile([In] ref Object cset, int count);

      int MoveEndWhile([In] ref Object cset, int count);

      int MoveUntil([In] ref Object cset, int count);

      int MoveStartUntil([In] ref Object cset, int count);

      int MoveEndUntil([In] ref Object cset, int count);

      int FindText([MarshalAs(UnmanagedType.BStr)] String bstr, int cch, int flags);

      int FindTextStart([MarshalAs(UnmanagedType.BStr)] String bstr, int cch, int flags);

      int FindTextEnd([MarshalAs(UnmanagedType.BStr)] String bstr, int cch, int flags);

      int Delete(int unit, int count);

      void Cut(out object pVar);

      void Copy(out object pVar);

      void Paste([In] ref Object pVar, int format);

      /// <summary>
      /// Returns an int result rather than a bool, following the native convention.
      /// </summary>
      int CanPaste([In] ref Object pVar, int format);

      int CanEdit();

      /// <summary>
      /// Type takes TextCase values.
      /// </summary>
      void ChangeCase(int Type);

      void GetPoint(int Type, out int x, out int y);

      void SetPoint(int x, int y, int type, int extend);

      void ScrollIntoView(int value);

      /// <summary>
      /// Returned as a raw IUnknown, so the caller must query it for the interface it needs.
      /// </summary>
      [return: MarshalAs(UnmanagedType.IUnknown)]
      object GetEmbeddedObject();

      /// <summary>
      /// Returns SelectionFlag bits.
      /// </summary>
      int GetFlags();

      void SetFlags(int flags);

      int GetType();

      int MoveLeft(int unit, int count, int extend);

      int MoveRight(int unit, int count, int extend);

      int MoveUp(int unit, int count, int extend);

      int MoveDown(int unit, int count, int extend);

      int HomeKey(int unit, int extend);

      int EndKey(int unit, int extend);

      void TypeText([MarshalAs(UnmanagedType.BStr)] String bstr);
   }

   /// <summary>
   /// Collection of story ranges in the Text Object Model. _NewEnum supplies the COM enumerator,
   /// returned as a raw IUnknown.
   /// </summary>
   [ComImport,
      Guid("8CC497C5-A1DF-11ce-8098-00AA0047BE5D"),
      InterfaceType(ComInterfaceType.InterfaceIsDual)
   ]
   internal interface ITextStoryRanges {
      [return: MarshalAs(UnmanagedType.IUnknown)]
      object _NewEnum();

      /// <summary>
      /// Index base is set by the native collection. Stay within GetCount when indexing.
      /// </summary>
      ITextRange Item(int index);

      int GetCount();
   }

   /// <summary>
   /// Contains values the specify <see cref="ITextPara.GetLineSpacingRule()"/> and <see cref="ITextPara.SetLineSpacing(int, float)"/> methods behaviors.
   /// </summary>
   public enum LineSpacingRule {
      /// <summary>
      /// Specifies a single space.
      /// </summary>
      Single = 0,

      /// <summary>
      /// Specifies a 1.5 space.
      /// </summary>
      OneAndHalf = 1,

      /// <summary>
      /// Specifies a double space.
      /// </summary>
      Double = 2,

      /// <summary>
      /// Specifies a space no less than a specified value.
      /// </summary>
      AtLeast = 3,

      /// <summary>
      /// Specifies an exact space.
      /// </summary>
      Exactly = 4,

      /// <summary>
      /// Specifies a multiple-line space.
      /// </summary>
      Multiple = 5
   }

   /// <summary>Contains values that describe the ways in which text can be aligned horizontally.</summary>
   public enum TextAlignment {

      /// <summary>
      /// Aligns text to the left margin of the advertisement rectangle.
      /// </summary>
      Left = 0,
      /// <summary>
      /// Aligns text to the center of the advertisement rectangle.
      /// </summary>
      Center = 1,
      /// <summary>
      /// Aligns text to the right margin of the advertisement rectangle.
      /// </summary>
      Right = 2,
      /// <summary>
      /// Spreads words to completely fill the advertisement rectangle by expanding spaces between words. This style aligns all lines of the paragraph except the final line to both the left and right margins of the advertisement rectangle.
      /// </summary>
      Justify = 3
   }

   /// <summary>
   /// Specifies several kinds of underlining to apply to a text.
   /// </summary>
   public enum UnderlineStyle {
      /// <summary>
      /// Specifies no underlining.
      /// </summary>
      None = 0,

      /// <summary>
      /// Specifies a solid line.
      /// </summary>
      Single = 1,

      /// <summary>
      /// Specifies a solid line under words, but not under spaces.
      /// </summary>
      Words = 2,

      /// <summary>
      /// Specifies a double line.
      /// </summary>
      Double = 3,

      /// <summary>
      /// Specifies a series of dots.
      /// </summary>
      Dotted = 4
   }

   /// <summary>
   /// Specifies the possible values that can be used to define a tab stop location.
   /// </summary>
   public enum TabAlignment {
      /// <summary>
      /// Aligns text to the right of the insertion point.
      /// </summary>
      Left = 0,

      /// <summary>
      /// Centers text at the insertion point.
      /// </summary>
      Center = 1,

      /// <summary>
      /// Displays text so that the right end is aligned to the specified point.
      /// </summary>
      Right = 2,

      /// <summary>
      /// Aligns the specified number to the decimal point at or near the insertion point.
      /// </summary>
      Decimal = 3,

      /// <summary>
      /// Inserts a vertical bar character ("|") at the location specified. The "tab stops" defined by the vertical bar do not affect the text.
      /// </summary>
      Bar = 4
   }

   /// <summary>
   /// Specifies the options that appear in list (numbered list is the default value)
   /// </summary>
   [Flags]
   public enum ListType {
      /// <summary>
      /// No list
      /// </summary>
      None = 0,

      /// <summary>
      /// Numbered list with bullets
      /// </summary>
      Bullet = 1,

      /// <summary>
      /// Numbered list
      /// </summary>
      NumberAsArabic = 2,

      /// <summary>
      /// List with lowercase letters (it is useful for multi-level lists)
      /// </summary>
      NumberAsLCLetter = 3,

      /// <summary>
      /// List with uppercase letters
      /// </summary>
      NumberAsUCLetter = 4,

      /// <summary>
      /// List with low-case roman numerals
      /// </summary>
      NumberAsLCRoman = 5,

      /// <summary>
      /// List with up-case roma numerals
      /// </summary>
      NumberAsUCRoman = 6,
      /// <summary>
      /// A list in which no numbers appear
      /// </summary>
      NumberAsSequence = 7,

      /// <summary>
      /// A list with parenthetical numbers
      /// </summary>
      Parentheses = unchecked((int)0x00010000),

      /// <summary>
      /// A list with numbers surrounded by periods
      /// </summary>
      Period = unchecked((int)0x00020000),
      /// <summary>
      /// A list with plain format
      /// </summary>
      Plain = unchecked((int)0x00030000),
   }

   /// <summary>
   /// Specifies the leader characters used to fill the space before a tab stop.
   /// </summary>
   public enum LeaderStyle {
      /// <summary>
      /// A number of spaces
      /// </summary>
      Spaces = 0,

      /// <summary>
      /// A dot character
      /// </summary>
      Dots = 1,

      /// <summary>
      /// A dash character
      /// </summary>
      Dashes = 2,

      /// <summary>
      /// A line character
      /// </summary>
      Lines = 3
   }

   /// <summary>Contains values that specify the means by which styled text is read.</summary>
   [Flags]
   public enum OpenFlag {
      // Access mask.

      /// <summary>
      /// Open the specified file for reading only.
      /// </summary>
      ReadOnly = 0x00000100,

      // Sharing mode.

      /// <summary>
      /// Prevent others from opening the file for reading.
      /// </summary>
      ShareDenyRead = 0x00000200,
      /// <summary>
      /// Prevent others from opening the file for writing.
      /// </summary>
      ShareDenyWrite = 0x00000400,

      /// <summary>
      /// Use for paste operations.
      /// </summary>
      PasteFile = 0x00001000,

      // Open new. Remove any existing contents.

      /// <summary>
      /// Create a new file and store only text in it.
      /// </summary>
      CreateNew = 0x00000010,
      /// <summary>
      /// Create a new file and store the document in it.
      /// </summary>
      CreateAlways = 0x00000020,

      // Open existing

      /// <summary>
      /// Open an existing file.
      /// </summary>
      OpenExisting = 0x00000030,
      /// <summary>
      /// Open an existing file or create a new one if it does not exist.
      /// </summary>
      OpenAlways = 0x00000040,
      /// <summary>
      /// Truncate an existing file.
      /// </summary>
      TruncateExisting = 0x00000050,

      /// <summary>
      /// Read a File in RTF mode.
      /// </summary>
      RTF = 1,

      /// <summary>
      /// Read a file in the Text mode.
      /// </summary>
      Text = 2,

      /// <summary>
      /// Read from the HTML file
      /// </summary>
      HTML = 3,

      /// <summary>
      /// Read a file in the WordDocument mode.
      /// </summary>
      WordDocument = 4,
   }

   /// <summary>Contains values that denote the state of a particular property in relation to a range.</summary>
   public enum PropertyState {

      /// <summary>
      /// The property is enabled for the range.
      /// </summary>
      True = unchecked((int)0xFFFFFFFF),
      /// <summary>
      /// The property is disabled for the range.
      /// </summary>
      False = 0,
      /// <summary>
      /// The property state is inverted (i.e. it is enabled for the entire range, so setting it to tomToggle value disables it for the range, and vice versa).
      /// </summary>
      Toggle = -9999998,
      /// <summary>
      /// The property status depends on the portions of the text range in which the property is either enabled or disabled.
      /// </summary>
      Undefined = -9999999
   }

   /// <summary>
   /// Specifies the range's reset mode.
   /// </summary>
   public enum ResetMode {

      /// <summary>
      /// Use the default reset mode.
      /// </summary>
      Default = -9999996,

      /// <summary>
      /// The property status depends on the portions of the text range in which the property is either enabled or disabled.
      /// </summary>
      Undefined = -9999999
   }

   /// <summary>Contains values that describe the selection state.</summary>
   [Flags]
   public enum SelectionFlag {
      /// <summary>
      /// The anchor (or active) position is at the start of the selection.
      /// </summary>
      StartActive = 1,
      /// <summary>
      /// The anchor (or active) position is at the end of a line.
      /// </summary>
      AtEOL = 2,
      /// <summary>
      /// The selection is in overtype (or replace) mode.
      /// </summary>
      Overtype = 4,
      /// <summary>
      /// An anchor (or active) position has been set since the control received focus.
      /// </summary>
      Active = 8,
      /// <summary>
      /// The next typed character will replace the selection.
      /// </summary>
      Replace = 16
   }

   /// <summary>Contains values that describe the flags used by text units that specify how the text to be changed.</summary>
   public enum TextCase {

      /// <summary>Converts the characters of the String object to lowercase.</summary>
      Lower = 0,

      /// <summary>Converts the characters of the String object to uppercase.</summary>
      Upper = 1,

      /// <summary>Converts the first character of each word in the String object to uppercase and all other characters to lowercase.</summary>
      Title = 2,

      /// <summary>Converts the first character of each sentence in the String object to uppercase and all other characters to lowercase.</summary>
      Sentence = 4,

      ///<summary>Converts characters of the String object in reverse of upper and lower case.</summary>
      Toggle = 5
   }
}
