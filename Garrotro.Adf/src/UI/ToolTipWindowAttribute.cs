/*
 * Attribute that names a tooltip window type by string and turns that name into a Type only when
 * ToolTipWindowType is first read.
 */
namespace Garrotro.Adf.UI
{
    using System;

    /// <summary>
    /// ToolTip窗口Attribute
    /// </summary>
    public class ToolTipWindowAttribute : Attribute
    {
        private Type type;
        private string typeName;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="typeName">类型名称</param>
        public ToolTipWindowAttribute(string typeName)
        {
            this.typeName = typeName;
        }

        /// <summary>
        /// 获取ToolTip窗口类型
        /// </summary>
        public Type ToolTipWindowType
        {
            get
            {
                // A null result is not cached, so each later read calls ResolveType again until it
                // returns a type.
                if (type == null)
                {
                    type = Common.ResolveType(typeName);
                }
                return type;
            }
        }
    }
}
