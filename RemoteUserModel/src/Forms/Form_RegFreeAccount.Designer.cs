namespace Remote.UserModel.Forms
{
    partial class Form_RegFreeAccount
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_RegFreeAccount));
            this.btnRegister = new CCWin.SkinControl.SkinButton();
            this.txtAccount = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtControlPassword = new System.Windows.Forms.TextBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.txtPasswordConfirm = new System.Windows.Forms.TextBox();
            this.txtControlPasswrodConfirm = new System.Windows.Forms.TextBox();
            this.rbDomestic = new System.Windows.Forms.RadioButton();
            this.rbForeign = new System.Windows.Forms.RadioButton();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.btnGetCode = new CCWin.SkinControl.SkinButton();
            this.lbCodeStatus = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRegister
            // 
            this.btnRegister.BackColor = System.Drawing.Color.Transparent;
            this.btnRegister.BaseColor = System.Drawing.Color.Transparent;
            this.btnRegister.BorderColor = System.Drawing.Color.Transparent;
            this.btnRegister.BorderInflate = new System.Drawing.Size(0, 0);
            this.btnRegister.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnRegister.DownBack = null;
            this.btnRegister.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnRegister.FlatAppearance.BorderSize = 0;
            resources.ApplyResources(this.btnRegister, "btnRegister");
            this.btnRegister.GlowColor = System.Drawing.Color.Transparent;
            this.btnRegister.InnerBorderColor = System.Drawing.Color.Transparent;
            this.btnRegister.IsDrawBorder = false;
            this.btnRegister.IsDrawGlass = false;
            this.btnRegister.MouseBack = null;
            this.btnRegister.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.NormlBack = null;
            this.btnRegister.UseVisualStyleBackColor = false;
            this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
            // 
            // txtAccount
            // 
            this.txtAccount.BackColor = System.Drawing.SystemColors.Window;
            this.txtAccount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtAccount, "txtAccount");
            this.txtAccount.Name = "txtAccount";
            this.txtAccount.Validating += new System.ComponentModel.CancelEventHandler(this.txtAccount_Validating);
            // 
            // txtPassword
            // 
            this.txtPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtPassword, "txtPassword");
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Validating += new System.ComponentModel.CancelEventHandler(this.txtPassword_Validating);
            // 
            // txtControlPassword
            // 
            this.txtControlPassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtControlPassword, "txtControlPassword");
            this.txtControlPassword.Name = "txtControlPassword";
            this.txtControlPassword.Validating += new System.ComponentModel.CancelEventHandler(this.txtControlPassword_Validating);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // txtPasswordConfirm
            // 
            this.txtPasswordConfirm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtPasswordConfirm, "txtPasswordConfirm");
            this.txtPasswordConfirm.Name = "txtPasswordConfirm";
            this.txtPasswordConfirm.Validating += new System.ComponentModel.CancelEventHandler(this.txtPasswordConfirm_Validating);
            // 
            // txtControlPasswrodConfirm
            // 
            this.txtControlPasswrodConfirm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtControlPasswrodConfirm, "txtControlPasswrodConfirm");
            this.txtControlPasswrodConfirm.Name = "txtControlPasswrodConfirm";
            this.txtControlPasswrodConfirm.Validating += new System.ComponentModel.CancelEventHandler(this.txtControlPasswrodConfirm_Validating);
            // 
            // rbDomestic
            // 
            resources.ApplyResources(this.rbDomestic, "rbDomestic");
            this.rbDomestic.BackColor = System.Drawing.Color.Transparent;
            this.rbDomestic.Checked = true;
            this.rbDomestic.Name = "rbDomestic";
            this.rbDomestic.TabStop = true;
            this.rbDomestic.UseVisualStyleBackColor = false;
            // 
            // rbForeign
            // 
            resources.ApplyResources(this.rbForeign, "rbForeign");
            this.rbForeign.BackColor = System.Drawing.Color.Transparent;
            this.rbForeign.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbForeign.Name = "rbForeign";
            this.rbForeign.TabStop = true;
            this.rbForeign.UseVisualStyleBackColor = false;
            // 
            // txtPhone
            // 
            this.txtPhone.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtPhone, "txtPhone");
            this.txtPhone.Name = "txtPhone";
            // 
            // txtCode
            // 
            this.txtCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtCode, "txtCode");
            this.txtCode.Name = "txtCode";
            this.txtCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCode_KeyPress);
            // 
            // btnGetCode
            // 
            this.btnGetCode.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnGetCode, "btnGetCode");
            this.btnGetCode.BaseColor = System.Drawing.Color.Transparent;
            this.btnGetCode.BorderColor = System.Drawing.Color.Transparent;
            this.btnGetCode.BorderInflate = new System.Drawing.Size(0, 0);
            this.btnGetCode.ControlState = CCWin.SkinClass.ControlState.Normal;
            this.btnGetCode.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnGetCode.DownBack = null;
            this.btnGetCode.DownBaseColor = System.Drawing.Color.Transparent;
            this.btnGetCode.ForeColor = System.Drawing.Color.White;
            this.btnGetCode.GlowColor = System.Drawing.Color.Transparent;
            this.btnGetCode.IsDrawBorder = false;
            this.btnGetCode.IsDrawGlass = false;
            this.btnGetCode.MouseBack = null;
            this.btnGetCode.MouseBaseColor = System.Drawing.Color.Transparent;
            this.btnGetCode.Name = "btnGetCode";
            this.btnGetCode.NormlBack = null;
            this.btnGetCode.UseVisualStyleBackColor = false;
            this.btnGetCode.Click += new System.EventHandler(this.btnGetCode_Click);
            // 
            // lbCodeStatus
            // 
            resources.ApplyResources(this.lbCodeStatus, "lbCodeStatus");
            this.lbCodeStatus.BackColor = System.Drawing.Color.Transparent;
            this.lbCodeStatus.ForeColor = System.Drawing.Color.Red;
            this.lbCodeStatus.Name = "lbCodeStatus";
            // 
            // Form_RegFreeAccount
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Back = global::Remote.UserModel.Properties.Resources._1账号注册;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::Remote.UserModel.Properties.Resources._1账号注册;
            this.BackRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.BackShade = false;
            this.BackToColor = false;
            this.BorderColor = System.Drawing.Color.Transparent;
            this.BorderRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.CanResize = false;
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.CloseBoxSize = new System.Drawing.Size(32, 30);
            this.ControlBoxOffset = new System.Drawing.Point(0, 0);
            this.Controls.Add(this.lbCodeStatus);
            this.Controls.Add(this.btnGetCode);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.txtPhone);
            this.Controls.Add(this.rbForeign);
            this.Controls.Add(this.rbDomestic);
            this.Controls.Add(this.txtControlPasswrodConfirm);
            this.Controls.Add(this.txtPasswordConfirm);
            this.Controls.Add(this.txtControlPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.txtAccount);
            this.Controls.Add(this.btnRegister);
            this.EffectCaption = CCWin.TitleType.Text;
            this.EffectWidth = 0;
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.InnerBorderColor = System.Drawing.Color.Transparent;
            this.IsShadowStraight = true;
            this.MaximizeBox = false;
            this.MaxSize = new System.Drawing.Size(32, 24);
            this.MdiBackColor = System.Drawing.Color.Transparent;
            this.MdiBorderStyle = System.Windows.Forms.BorderStyle.None;
            this.MinimizeBox = false;
            this.Name = "Form_RegFreeAccount";
            this.Radius = 2;
            this.Shadow = false;
            this.ShadowColor = System.Drawing.Color.Transparent;
            this.ShadowRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ShadowWidth = 1;
            this.SkinOpacity = 0D;
            this.Special = false;
            this.TitleColor = System.Drawing.Color.White;
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_RegFreeAccount_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer timer;
        private CCWin.SkinControl.SkinButton btnRegister;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtControlPassword;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private CCWin.SkinControl.SkinButton btnGetCode;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.RadioButton rbForeign;
        private System.Windows.Forms.RadioButton rbDomestic;
        private System.Windows.Forms.TextBox txtControlPasswrodConfirm;
        private System.Windows.Forms.TextBox txtPasswordConfirm;
        private System.Windows.Forms.Label lbCodeStatus;
    }
}
