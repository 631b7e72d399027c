/*
 * A password-reset dialog. The user enters an account, a login password, an operation password and
 * a mobile number, then requests an SMS code. Pressing the send button disables it, starts a
 * one-second UI timer counting down sendSpan from 60, and posts the request on a worker thread.
 * The worker and the timer share sendSpan: a failed send sets it to zero so the button comes back
 * early. The reset button checks every field through RegisterInfoConfirm, then submits the reset
 * through WebAPI.DoResetPassword and closes the form on success.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Remote.Base.Helper;
using System.Threading;
using Remote.SMS.Tentcent.Model;
using Newtonsoft.Json;
using Remote.SMS.Tentcent;

namespace Remote.UserModel.Frm
{
    /// <summary>
    /// 重置时，填写验证码的窗体
    /// </summary>
    public class FrmResetPwd : Remote.Controls.Forms.FormBase
    {
        /// <summary>
        /// 与服务端通信的线程对象
        /// </summary>
        private Thread t = null;
        /// <summary>
        /// 发送验证码的时间间隔 60
        /// </summary>
        private int sendSpan = 60;
        /// <summary>
        /// Account, mobile and region are captured on the UI thread when the code is requested, so
        /// SendCodeMethod on the worker thread never reads the controls.
        /// </summary>
        private string sendAccount = string.Empty;
        private string sendMobile = string.Empty;
        private bool sendChina = true;

        public FrmResetPwd()
        {
            InitializeComponent();
            this.UseCustomIcon = true;
            this.UseCustomBackImage = true;
        }

        /// <summary>
        /// 发送验证码的线程方法
        /// </summary>
        private void SendCodeMethod()
        {
            // Building the request, posting it and parsing the reply all sit inside this try, so
            // any exception along the way ends in the catch below.
            try
            {
                SendCodeModel model = new SendCodeModel();
                model.Operate = SmsOperate.ResetPwd;
                // Normalised with ToDBC, so full-width digits or a full-width plus sign typed
                // through an input method reach the server as ASCII.
                model.PhoneNumberSet = ToDBC(this.sendMobile);
                // A China number gets "+86" in front of the normalised digits, for example
                // "13800000000" becomes "+8613800000000". An international number is sent as
                // typed, so it must carry its own country prefix.
                if (this.sendChina)
                {
                    model.PhoneNumberSet = "+86" + model.PhoneNumberSet;
                    model.Region = Remote.SMS.Tentcent.Model.Region.CHINA;
                }
                else
                {
                    model.Region = Remote.SMS.Tentcent.Model.Region.INTERNATIONAL;
                }
                model.SendTid = -1;
                model.TimeSpan = 120;
                model.SendAccount = this.sendAccount;

                string sendStatus = WebAPI.HttpPost("http://smsapi.example/SMS/ResetPwd", model);
                SendStatusModel statusModel = JsonConvert.DeserializeObject<SendStatusModel>(sendStatus);
                // The comparison is case-sensitive, so only the exact reply code "Ok" counts as
                // accepted.
                if (!statusModel.Code.Equals("Ok"))
                {
                    MessageBox.Show(statusModel.Message);
                    // Zeroing the countdown makes the next Timer_Tick take it to -1, clamp it back
                    // to 0 and re-enable the button, so a rejected send can be retried after about
                    // one second instead of sixty. The exchange is atomic, so the timer's decrement
                    // cannot overwrite it.
                    Interlocked.Exchange(ref this.sendSpan, 0);
                }
                // This runs whether or not the server accepted the send. It does not run when an
                // exception occurred.
                SentPhoneNumber = model.PhoneNumberSet;
            }
            catch (Exception exp)
            {
                // A failed send is logged and shown, and the countdown is zeroed as for a rejected
                // one, so the code can be requested again.
                LoggerHelper.WriteLog("FrmResetPwd->btnSend_Click:" + exp.Message);
                MessageBox.Show("网络异常，请稍后再试！");
                Interlocked.Exchange(ref this.sendSpan, 0);
            }
        }

        private string SentPhoneNumber { get; set; }

        /// <summary>
        /// 发送验证码按钮事件处理程序
        /// </summary>
        private void btnSendCode(object sender, EventArgs e)
        {
            // Clears any message left by an earlier attempt or by a Validating handler.
            this.lblError.Text = string.Empty;
            if (string.IsNullOrEmpty(this.tbAccount.Text.Trim()))
            {
                this.lblError.Text = "没有填写账号";
                return;
            }

            if (string.IsNullOrEmpty(this.tbMobile.Text.Trim()))
            {
                this.lblError.Text = "没有填写手机号码";
                return;
            }
            // The button stays disabled until Timer_Tick re-enables it, so a second request cannot
            // start during the countdown.
            this.btnSend.Enabled = false;
            // Reset to 60 because a failed earlier send may have left it at 0.
            this.sendSpan = 60;
            timer = new System.Windows.Forms.Timer();
            timer.Interval = 1000;
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Start();

            // These are captured before t.Start(), so the worker thread sees the values as they
            // were at the click.
            this.sendAccount = this.tbAccount.Text.Trim();
            this.sendMobile = this.tbMobile.Text.Trim();
            this.sendChina = this.cbChina.Checked;
            t = new Thread(new ThreadStart(SendCodeMethod));
            t.Start();
        }

        /// <summary>
        /// Runs on the UI thread, so it can update the button directly. Starting from 60, the first
        /// tick shows "重新发送(59)秒". After sixty ticks the value reaches 0, and the button is
        /// re-enabled and the timer disposed.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            Interlocked.Decrement(ref sendSpan);
            // If the worker zeroed sendSpan between ticks, the decrement gives -1. It is clamped
            // here so the equality check below still ends the countdown.
            if (sendSpan < 0)
            {
                sendSpan = 0;
            }
            if (this.sendSpan == 0)
            {
                this.btnSend.Text = "重新发送";
                this.btnSend.Enabled = true;
                this.timer.Stop();
                this.timer.Dispose();
                return;
            }
            this.btnSend.Text = "重新发送(" + this.sendSpan.ToString() + ")秒";
        }
        /// <summary>
        /// 全角转半角：
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public string ToDBC(string input)
        {
            // Only U+3000 and the range 65281–65374 (U+FF01–U+FF5E) are changed; all other
            // characters pass through untouched. For example, '１' (65297) becomes 65297 − 65248 =
            // 49, which is '1'.
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }

        /// <summary>
        /// 重置密码按钮事件处理程序
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is sent unless every field passes; on a failure RegisterInfoConfirm has
                // already shown why.
                if (RegisterInfoConfirm())
                {
                    string account = this.tbAccount.Text.Trim();
                    string pwd = this.tbPwd.Text.Trim();
                    string mobile = this.tbMobile.Text.Trim();
                    string smsCode = this.tbCode.Text.Trim();
                    string controlPass = this.tbControlPwd.Text.Trim();
                    string message = string.Empty;

                    // This reads the controls as they are now, not the values captured when the
                    // code was sent. The mobile number goes without ToDBC or a "+86" prefix; the
                    // China flag is passed alongside it.
                    bool isReset = WebAPI.DoResetPassword(account, pwd, controlPass, smsCode, mobile, this.cbChina.Checked, out message);
                    if (isReset)
                    {
                        MessageBox.Show("密码重置成功！");
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("密码重置失败，请重新核对输入的信息！");
                        // Only the code box is cleared, so the user can enter a new code and keep
                        // the other fields.
                        this.tbCode.Text = string.Empty;
                    }
                }
            }
            catch (Exception exp)
            {
                // An exception is only logged; the user sees no message and the form stays open.
                LoggerHelper.WriteLog("FrmVerifyMobile->btnVerify_Click:" + exp.Message);
            }
        }

        private void tbCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digits and Backspace are accepted as keystrokes in the code box.
            if ((!char.IsDigit(e.KeyChar)) && e.KeyChar != (char)Keys.Back)
                e.Handled = true;
        }

        private void FrmResetPwd_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The form's AutoValidate is EnablePreventFocusChange, so setting Cancel keeps focus in
        /// this box until the account is valid.
        /// </summary>
        private void tbAccount_Validating(object sender, CancelEventArgs e)
        {
            string message;
            bool valid = UserInfoValidate.isValidAccount(this.tbAccount.Text.Trim(), out message);
            this.lblError.Text = message;
            if (!valid)
            {
                e.Cancel = true;
                return;
            }
        }

        private void tbPwd_Validating(object sender, CancelEventArgs e)
        {
            // The match with the account is checked before the format check, so this message takes
            // precedence.
            if (this.tbPwd.Text.Trim() == tbAccount.Text.Trim())
            {
                lblError.Text = "密码不能与账号相同";
                e.Cancel = true;
                return;
            }
            string message;
            bool valid = UserInfoValidate.isValidPassword(this.tbPwd.Text.Trim(), out message);
            this.lblError.Text = message;
            if (!valid)
            {
                e.Cancel = true;
                return;
            }
        }

        private void tbControlPwd_Validating(object sender, CancelEventArgs e)
        {
            string message;
            // The combined check of account, login password and operation password runs first. The
            // operation password's own format is checked only after it passes.
            bool validCombination=UserInfoValidate.isValidAccountPass(this.tbAccount.Text.Trim(),this.tbPwd.Text.Trim(),this.tbControlPwd.Text.Trim(),out message) ;
            if (!validCombination)
            {
                this.lblError.Text = message;
                e.Cancel = true;
                return;
            }
            bool valid = UserInfoValidate.isValidControlPassword(this.tbControlPwd.Text.Trim(), out message);
            this.lblError.Text = message;
            if (!valid)
            {
                e.Cancel = true;
                return;
            }
        }
        /// <summary>
        /// The checks run in a fixed order and stop at the first failure. That failure shows a
        /// message box and, except for the combination check, moves focus to the offending box.
        /// </summary>
        private bool RegisterInfoConfirm()
        {
            string message = string.Empty;
            //验证注册账号
            bool validAccount = UserInfoValidate.isValidAccount(this.tbAccount.Text.Trim(), out message);
            if (!validAccount)
            {
                MessageBox.Show(message, "温馨提示", MessageBoxButtons.OK);
                this.tbAccount.Focus();
                return false;
            }
            //验证登录密码
            bool validPassword = UserInfoValidate.isValidPassword(this.tbPwd.Text.Trim(), out message);
            if (!validPassword)
            {
                MessageBox.Show(message, "温馨提示", MessageBoxButtons.OK);
                this.tbPwd.Focus();
                return false;
            }
            //验证操作密码
            bool validControlPassword = UserInfoValidate.isValidControlPassword(this.tbControlPwd.Text.Trim(), out message);
            if (!validControlPassword)
            {
                MessageBox.Show(message, "温馨提示", MessageBoxButtons.OK);
                this.tbControlPwd.Focus();
                return false;
            }
            //验证登录密码和操作密码都不能相同
            bool validCombination = UserInfoValidate.isValidAccountPass(this.tbAccount.Text.Trim(), this.tbPwd.Text.Trim(), this.tbControlPwd.Text.Trim(), out message);
            if (!validCombination)
            {
                MessageBox.Show(message, "温馨提示", MessageBoxButtons.OK);
                return false;
            }
            string mobile = this.tbMobile.Text.Trim();
            //手机号
            if (this.cbChina.Checked)
            {
                // A China number must be 11 digits: a 1, then a digit from 2 to 9, then nine more
                // digits. For example, "13800000000" passes and "12" fails.
                bool validMobile = System.Text.RegularExpressions.Regex.IsMatch(mobile, @"^1[23456789]\d{9}$");
                if (!validMobile)
                {
                    MessageBox.Show("手机号码格式不对，请检查！", "温馨提示", MessageBoxButtons.OK);
                    this.tbMobile.Focus();
                    return false;
                }
            }
            else
            {
                // An optional '+', then a digit from 1 to 9, then 7 to 14 more digits, so 8 to 15
                // digits in all.
                bool validMobile = System.Text.RegularExpressions.Regex.IsMatch(mobile, "^\\+?[1-9][0-9]{7,14}$");
                if (!validMobile)
                {
                    MessageBox.Show("国际手机号码格式不对，请检查是否加国际区位！", "温馨提示", MessageBoxButtons.OK);
                    this.tbMobile.Focus();
                    return false;
                }
            }
            if (this.tbCode.Text.Trim() == "")
            {
                MessageBox.Show("请填写手机验证码！", "温馨提示", MessageBoxButtons.OK);
                this.tbCode.Focus();
                return false;
            }
            else
            {
                // A code must be 4 to 6 characters long after trimming.
                if (this.tbCode.Text.Trim().Length < 4 || this.tbCode.Text.Trim().Length > 6)
                {
                    MessageBox.Show("请认真填写手机验证码后再提交！", "温馨提示", MessageBoxButtons.OK);
                    this.tbCode.Focus();
                    return false;
                }
            }
            return true;
        }

        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.TextBox tbMobile;
        private System.Windows.Forms.TextBox tbPwd;
        private System.Windows.Forms.TextBox tbAccount;
        private System.Windows.Forms.CheckBox cbChina;
        private System.Windows.Forms.Button btnSend;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.TextBox tbControlPwd;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Button btnReset;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // A countdown still running when the form goes is stopped with it.
            if (disposing && (timer != null))
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tab order is: account, login password, operation password, mobile, region checkbox,
        /// code, send, reset. The China checkbox starts checked, so numbers are validated and sent
        /// as mainland numbers unless the user clears it.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbMobile = new System.Windows.Forms.TextBox();
            this.tbPwd = new System.Windows.Forms.TextBox();
            this.tbAccount = new System.Windows.Forms.TextBox();
            this.cbChina = new System.Windows.Forms.CheckBox();
            this.btnSend = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.tbControlPwd = new System.Windows.Forms.TextBox();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.btnReset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbMobile
            // 
            this.tbMobile.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbMobile.Location = new System.Drawing.Point(159, 244);
            this.tbMobile.Name = "tbMobile";
            this.tbMobile.Size = new System.Drawing.Size(180, 14);
            this.tbMobile.TabIndex = 4;
            // 
            // tbPwd
            // 
            this.tbPwd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPwd.Location = new System.Drawing.Point(159, 168);
            this.tbPwd.Name = "tbPwd";
            this.tbPwd.PasswordChar = '*';
            this.tbPwd.Size = new System.Drawing.Size(180, 14);
            this.tbPwd.TabIndex = 2;
            this.tbPwd.Validating += new System.ComponentModel.CancelEventHandler(this.tbPwd_Validating);
            // 
            // tbAccount
            // 
            this.tbAccount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbAccount.Location = new System.Drawing.Point(159, 130);
            this.tbAccount.Name = "tbAccount";
            this.tbAccount.Size = new System.Drawing.Size(180, 14);
            this.tbAccount.TabIndex = 1;
            this.tbAccount.Validating += new System.ComponentModel.CancelEventHandler(this.tbAccount_Validating);
            // 
            // cbChina
            // 
            this.cbChina.AutoSize = true;
            this.cbChina.BackColor = System.Drawing.Color.Transparent;
            this.cbChina.Checked = true;
            this.cbChina.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbChina.Location = new System.Drawing.Point(48, 289);
            this.cbChina.Name = "cbChina";
            this.cbChina.Size = new System.Drawing.Size(96, 16);
            this.cbChina.TabIndex = 5;
            this.cbChina.Tag = "";
            this.cbChina.Text = "            ";
            this.cbChina.UseVisualStyleBackColor = false;
            // 
            // btnSend
            // 
            this.btnSend.BackColor = System.Drawing.Color.Transparent;
            this.btnSend.FlatAppearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btnSend.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnSend.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnSend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSend.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSend.ForeColor = System.Drawing.SystemColors.Window;
            this.btnSend.Location = new System.Drawing.Point(260, 323);
            this.btnSend.Name = "btnSend";
            this.btnSend.Size = new System.Drawing.Size(92, 36);
            this.btnSend.TabIndex = 7;
            this.btnSend.Text = "获取验证码";
            this.btnSend.UseVisualStyleBackColor = false;
            this.btnSend.Click += new System.EventHandler(this.btnSendCode);
            // 
            // lblError
            // 
            this.lblError.AutoSize = true;
            this.lblError.BackColor = System.Drawing.Color.Transparent;
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(62, 366);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(0, 12);
            this.lblError.TabIndex = 12;
            // 
            // tbControlPwd
            // 
            this.tbControlPwd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbControlPwd.Location = new System.Drawing.Point(159, 206);
            this.tbControlPwd.Name = "tbControlPwd";
            this.tbControlPwd.PasswordChar = '*';
            this.tbControlPwd.Size = new System.Drawing.Size(180, 14);
            this.tbControlPwd.TabIndex = 3;
            this.tbControlPwd.Validating += new System.ComponentModel.CancelEventHandler(this.tbControlPwd_Validating);
            // 
            // tbCode
            // 
            this.tbCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbCode.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tbCode.Location = new System.Drawing.Point(159, 334);
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(84, 14);
            this.tbCode.TabIndex = 6;
            this.tbCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbCode_KeyPress);
            // 
            // btnReset
            // 
            this.btnReset.BackColor = System.Drawing.Color.Transparent;
            this.btnReset.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnReset.FlatAppearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
            this.btnReset.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnReset.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            this.btnReset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReset.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnReset.ForeColor = System.Drawing.Color.White;
            this.btnReset.Location = new System.Drawing.Point(99, 397);
            this.btnReset.Margin = new System.Windows.Forms.Padding(0);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(201, 38);
            this.btnReset.TabIndex = 8;
            this.btnReset.Text = "重置密码";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // FrmResetPwd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.Back = global::Remote.UserModel.Properties.Resources._2重置登录密码;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(241)))), ((int)(((byte)(251)))));
            this.CanResize = false;
            this.CaptionFont = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold);
            this.ClientSize = new System.Drawing.Size(372, 576);
            this.CloseBoxSize = new System.Drawing.Size(32, 28);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.tbCode);
            this.Controls.Add(this.tbControlPwd);
            this.Controls.Add(this.tbMobile);
            this.Controls.Add(this.tbAccount);
            this.Controls.Add(this.cbChina);
            this.Controls.Add(this.tbPwd);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnSend);
            this.EffectBack = System.Drawing.Color.Transparent;
            this.EffectCaption = CCWin.TitleType.EffectTitle;
            this.EffectWidth = 0;
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmResetPwd";
            this.Shadow = false;
            this.ShadowColor = System.Drawing.Color.Transparent;
            this.ShadowRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.ShadowWidth = 1;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "重置密码";
            this.TitleColor = System.Drawing.Color.White;
            this.TopMost = true;
            this.UseCustomIcon = true;
            this.Load += new System.EventHandler(this.FrmResetPwd_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
