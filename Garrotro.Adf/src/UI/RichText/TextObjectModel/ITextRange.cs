using System;
using System.Runtime.InteropServices;

namespace Garrotro.Adf.UI.RichText.TextObjectModel {
   /// <summary>
   /// Text Object Model range (tom.h ITextRange); the order is the native vtable order, the same
   /// as the first part of ITextSelection.
   /// </summary>
   [ComImport,
      Guid("8CC497C2-A1DF-11ce-8098-00AA0047BE5D"),
      InterfaceType(ComInterfaceType.InterfaceIsDual)
   ]
   internal interface ITextRange {
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetText();
      void SetText([In, MarshalAs(UnmanagedType.BStr)] string value);
      int GetChar();
      void SetChar(int value);
      ITextRange GetDuplicate();
      ITextRange GetFormattedText();
      void SetFormattedText(ITextRange value);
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
      int CanPaste([In] ref Object pVar, int format);
      int CanEdit();
      void ChangeCase(int Type);
      void GetPoint(int Type, out int x, out int y);
      void SetPoint(int x, int y, int type, int extend);
      void ScrollIntoView(int value);
      [return: MarshalAs(UnmanagedType.IUnknown)]
      object GetEmbeddedObject();
   }
}
