/*
 * Lets a spell checker read and replace the whole text of a TextBoxEx as plain text, but only
 * while the box is visible; a hidden box looks empty and ignores writes.
 */
namespace Garrotro.Adf.UI
{
    using System;
    using System.Windows.Forms;
    using Garrotro.Adf.UI.BasicControl;

    /// <summary>
    /// TextBox的拼写检查目标
    /// </summary>
    public class TextBoxSpellCheckerTarget : ISpellCheckerTarget
    {
        private TextBoxEx _textBox;

        /// <summary>
        /// 创建对象
        /// </summary>
        /// <param name="textBox">需检查的文本控件</param>
        public TextBoxSpellCheckerTarget(TextBoxEx textBox)
        {
            if (textBox == null)
            {
                throw new ArgumentNullException("textBox");
            }
            _textBox = textBox;
        }

        #region ISpellCheckerTarget 成员

        TextDataFormat ISpellCheckerTarget.TextDataFormat
        {
            get { return TextDataFormat.Text; }
        }

        string ISpellCheckerTarget.TextData
        {
            get
            {
                // A hidden box returns an empty string, so the checker finds nothing to check in
                // it.
                return _textBox.Visible ? _textBox.Text : string.Empty;
            }
            set
            {
                // Writes to a hidden box are dropped, leaving its text unchanged.
                if (_textBox.Visible)
                {
                    _textBox.Text = value;
                }
            }
        }

        #endregion
    }
}
