#region Using Directives

using System.Windows.Forms;

#endregion Using Directives

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// 程序界面消息服务
    /// </summary>
    /// <remarks>在程序调用该类的属性和方法时会弹出信息提示界面</remarks>
    public sealed class UIService : IUIService
    {
        /// <summary>
        /// One eagerly created instance, and the private constructor blocks any others. Every
        /// dialog therefore goes through the same service.
        /// </summary>
        private static readonly UIService instance = new UIService();

        private UIService()
        {
        }

        /// <summary>
        /// 获取实例对象
        /// </summary>
        public static UIService Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// 获取窗体标题
        /// </summary>
        private string Caption
        {
            // Every dialog built here uses the application's product name as its caption, so
            // callers never pass one.
            get { return Application.ProductName; }
        }

        /// <summary>
        /// 获取是否
        /// </summary>
        /// <param name="text">文本内容</param>
        /// <returns>是否按钮选中状态</returns>
        public DialogResult Question(string text)
        {
            // Defaults to Yes and No buttons. The final overload then defaults the selection to
            // the first button, so Yes is preselected.
            return Question(text, MessageBoxButtons.YesNo);
        }

        /// <summary>
        /// 获取是否
        /// </summary>
        /// <param name="text">文本内容</param>
        /// <param name="defaultButton">默认选中按钮</param>
        /// <returns>是否按钮选中状态</returns>
        public DialogResult Question(string text, MessageBoxDefaultButton defaultButton)
        {
            // Lets callers move the default to No for destructive questions while keeping Yes and
            // No buttons.
            return Question(text, MessageBoxButtons.YesNo, defaultButton);
        }

        /// <summary>
        /// 对话框问题
        /// </summary>
        /// <param name="text">文本内容</param>
        /// <param name="buttons">按钮类型</param>
        /// <returns>点击按钮返回值</returns>
        public DialogResult Question(string text, MessageBoxButtons buttons)
        {
            return Question(text, buttons, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// 对话框问题
        /// </summary>
        /// <param name="text">文本内容</param>
        /// <param name="buttons">按钮类型</param>
        /// <param name="defaultButton">默认选中按钮</param>
        /// <returns>点击按钮返回值</returns>
        public DialogResult Question(string text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            // All question overloads end here with the asterisk icon, so they look alike whatever
            // buttons are chosen.
            return MessageBox.Show(text, Caption, buttons, MessageBoxIcon.Asterisk, defaultButton);
        }

        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="p">显示所需的参数</param>
        /// <returns></returns>
        public DialogResult ShowMessage(MessageBoxParameters p)
        {
            // The null owner is cast so this call binds to the overload taking a window. The
            // parameters object supplies its own caption, so Caption is not applied.
            return MessageBox.Show(p, (IWin32Window)null);
        }

        /// <summary>
        /// 显示通知
        /// </summary>
        /// <param name="text">文本内容</param>
        public void ShowMessage(string text)
        {
            MessageBox.Show(text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 显示错误
        /// </summary>
        /// <param name="message">文本内容</param>
        public void ShowError(string message)
        {
            // Errors are shown with the warning icon and a single OK button.
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 显示可撤销错误
        /// </summary>
        /// <param name="message">文本内容</param>
        /// <param name="activeForm">激活的窗体,默认为当前的激活窗体</param>
        public void ShowRevocableError(string message, IWin32Window activeForm = null)
        {
            // The owner stays null unless the caller passes one. The parameters match ShowError,
            // so both show the same text, caption, button and icon.
            MessageBox.ShowRevokableMessage(new MessageBoxParameters(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning), activeForm);
        }

        /// <summary>
        /// 隐藏可撤销错误
        /// </summary>
        public void HideRevocableError()
        {
            // Takes no argument, so it acts on whatever revocable message is currently shown, not
            // on one chosen by the caller.
            MessageBox.RevokeMessage();
        }
    }

    #region IUIService 成员

    /// <summary>
    /// 消息服务接口
    /// </summary>
    public interface IUIService
    {
        /// <summary>
        /// 获取是否
        /// </summary>
        /// <param name="text">文本内容</param>
        /// <returns>是否按钮选中状态</returns>
        DialogResult Question(string text);

        /// <summary>
        /// 获取是否
        /// </summary>
        /// <param name="text">文本内容</param>
        /// <param name="defaultButton">默认选中按钮</param>
        /// <returns>是否按钮选中状态</returns>
        DialogResult Question(string text, MessageBoxDefaultButton defaultButton);

        /// <summary>
        /// 对话框问题
        /// </summary>
        /// <param name="text">文本内容</param>
        /// <param name="buttons">按钮类型</param>
        /// <returns>点击按钮返回值</returns>
        DialogResult Question(string text, MessageBoxButtons buttons);

        /// <summary>
        /// 对话框问题
        /// </summary>
        /// <param name="text">文本内容</param>
        /// <param name="buttons">按钮类型</param>
        /// <param name="defaultButton">默认选中按钮</param>
        /// <returns>点击按钮返回值</returns>
        DialogResult Question(string text, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton);

        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="p">显示所需的参数</param>
        /// <returns></returns>
        DialogResult ShowMessage(MessageBoxParameters p);

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="text">文本内容</param>
        void ShowMessage(string text);

        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="message">文本内容</param>
        void ShowError(string message);

        /// <summary>
        /// 显示可撤销错误
        /// </summary>
        /// <param name="message">文本内容</param>
        /// <param name="activeForm">激活的窗体,默认为当前的激活窗体</param>
        void ShowRevocableError(string message, IWin32Window activeForm = null);

        /// <summary>
        /// 隐藏可撤销错误
        /// </summary>
        void HideRevocableError();
    }

    #endregion IUIService 成员
}
