/*
 * Shows a read-only detail text in a dialog. The caller sets the public title and detail fields
 * before the form loads, and the Load handler copies them into the caption and the text box.
 */
using System;
using System.Windows.Forms;

namespace Remote.UserModel.Forms
{
    /// <summary>
    /// 用户扩展项详细窗体
    /// </summary>
    public partial class Form_EmployeeExItemDetail : Remote.Controls.Forms.FormBase
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string title = string.Empty;
        /// <summary>
        /// 详情
        /// </summary>
        public string detail = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Form_EmployeeExItemDetail()
        {
            InitializeComponent();
        }

        private void Form_EmployeeExItemDetail_Load(object sender, EventArgs e)
        {
            // A null or empty title leaves the designer caption unchanged.
            if (!string.IsNullOrEmpty(title))
            {
                this.Text = string.Format("更多详情-{0}", title);
            }
            richTextBox1.Text = detail;
        }
    }
}
