using System;
using System.Runtime.InteropServices;

namespace Garrotro.Adf.UI.RichText.TextObjectModel {
   /// <summary>
   /// Text Object Model document (tom.h ITextDocument); the order is the native vtable order.
   /// </summary>
   [ComImport,
      Guid("8CC497C0-A1DF-11ce-8098-00AA0047BE5D"),
      InterfaceType(ComInterfaceType.InterfaceIsDual)
   ]
   internal interface ITextDocument {
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetName();
      ITextSelection GetSelection();
      int GetStoryCount();
      ITextStoryRanges GetStoryRanges();
      int GetSaved();
      void SetSaved(int value);
      float GetDefaultTabStop();
      void SetDefaultTabStop(float value);
      void New();
      void Open([In] ref Object pVar, int flags, int codePage);
      void Save([In] ref Object pVar, int flags, int codePage);
      int Freeze();
      int Unfreeze();
      void BeginEditCollection();
      void EndEditCollection();
      int Undo(int count);
      int Redo(int count);
      ITextRange Range(int cpActive, int cpOther);
      ITextRange RangeFromPoint(int x, int y);
   }
}
