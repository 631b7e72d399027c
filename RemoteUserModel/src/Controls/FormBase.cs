using System;
using Remote.CacheData.Info;

namespace Remote.Controls.Forms
{
    /// <summary>
    /// 窗体基类：代理商登录且自定义了图标/背景图时，窗体显示代理商的（CommonID为"Icon"的图标，
    /// CommonID为窗体Name的背景图），否则保留设计器里的。
    /// </summary>
    public class FormBase : CCWin.SkinMain
    {
        /// <summary>
        /// 使用代理商自定义图标
        /// </summary>
        public bool UseCustomIcon { get; set; }

        /// <summary>
        /// 使用代理商自定义背景图
        /// </summary>
        public bool UseCustomBackImage { get; set; }

        /// <summary>
        /// Agent images are set before base.OnLoad, so the Load event and its handlers already see
        /// them. When a lookup returns null, the designer's icon or background stays.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (UseCustomIcon)
            {
                var icon = AppAgentInfo.ToAgentImageValue("Icon");
                if (icon != null)
                {
                    this.Icon = AppAgentInfo.ConvertToIcon(icon);
                }
            }
            if (UseCustomBackImage)
            {
                var back = AppAgentInfo.ToAgentImageValue(this.Name);
                if (back != null)
                {
                    this.Back = back;
                }
            }
            base.OnLoad(e);
        }
    }
}
