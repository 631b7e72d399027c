/*
 * Collects an account, a login password, a control password and a phone number to register a new
 * account, and sends them to the web service. Each field is checked as the user leaves it, and all
 * of them are checked again on submit. Requesting a verification code first validates the phone
 * number for the chosen region and copies it into fields. It then starts a one-second countdown
 * timer on the UI thread and calls the SMS service on a separate thread. The countdown keeps the
 * code button disabled for 60 ticks, and registering stops it and re-enables the button early.
 */
using System;
using System.Windows.Forms;

namespace Remote.UserModel.Forms
{
    public partial class Form_RegFreeAccount : Remote.Controls.Forms.FormBase
    {
        public Form_RegFreeAccount()
        {
            InitializeComponent();
            // Set after InitializeComponent, which has already assigned the background image from
            // the resources.
            this.UseCustomBackImage = true;
        }

        /// <summary>
        /// Seconds left before another code can be requested. It is reset to 60 on each request and
        /// counted down by Timer_Tick.
        /// </summary>
        int sendSpan = 60;
        /// <summary>
        /// The phone number and region are captured on the UI thread when a code is requested.
        /// SendCode reads these fields instead of the controls because it runs on another thread.
        /// </summary>
        string phone = string.Empty;
        bool isDomestic = false;

        /// <summary>
        /// 验证输入项是否正确
        /// </summary>
        /// <returns>true:正确，false,错误</returns>
        bool RegisterInfoConfirm()
        {
            // The checks run in a fixed order and stop at the first failure, which is shown in a
            // message box. Each validator fills strMsg through its out parameter.
            string strMsg;
            //验证账号
            string account = txtAccount.Text.Trim();
            bool bResult = UserInfoValidate.isValidAccount(account, out strMsg);
            if (!bResult)
            {
                MessageBox.Show(strMsg, "温馨提示", MessageBoxButtons.OK);
                this.txtAccount.Focus();
                return false;
            }
            //验证密码/
            bResult = UserInfoValidate.isValidPassword(txtPassword.Text.Trim(), out strMsg);
            if (!bResult)
            {
                MessageBox.Show(strMsg, "温馨提示", MessageBoxButtons.OK);
                this.txtPassword.Focus();
                return false;
            }
            //验证控制密码
            bResult = UserInfoValidate.isValidControlPassword(txtControlPassword.Text.Trim(), out strMsg);
            if (!bResult)
            {
                MessageBox.Show(strMsg, "温馨提示", MessageBoxButtons.OK);
                this.txtControlPassword.Focus();
                return false;
            }
            //验证是否能成账号密码组合
            bResult = UserInfoValidate.isValidAccountPass(txtAccount.Text.Trim(), txtPassword.Text.Trim(), txtControlPassword.Text.Trim(), out strMsg);
            // The combined check has no single field to blame, so no control receives focus.
            if (!bResult)
            {
                MessageBox.Show(strMsg, "温馨提示", MessageBoxButtons.OK);
                return false;
            }


            return true;
        }

        /// <summary>
        /// 发送验证码
        /// </summary>
        void SendCode()
        {
            string strMsg = string.Empty;
            // The agent and manager IDs come from cached app data and are sent as strings together
            // with the phone number.
            string agentID = Remote.CacheData.Info.AppAgentInfo.ManagerAgentID.ToString();
            string mID = Remote.CacheData.Info.AppAgentInfo.ManagerMID.ToString();

            // This is a blocking web call. The method runs on the thread started in
            // btnGetCode_Click, so the form stays responsive while it waits.
            bool bResult = WebAPI.SendSmsCode(phone, agentID, mID, isDomestic, out strMsg);//true 表示验证码发送成功


            // The dialog may have been closed before the service answered; then nothing is left
            // to update.
            if (this.IsDisposed || !this.IsHandleCreated)
                return;
            // Controls may only be touched from the UI thread, so on the worker thread the status
            // update goes through Invoke. Both branches do the same work.
            if (this.InvokeRequired)
                this.Invoke((EventHandler)delegate
                {
                    if (bResult)
                    {
                        this.lbCodeStatus.Text = "发送验证码成功！";
                    }
                    else
                    {
                        // On failure the code box is cleared and focused, and the service message
                        // replaces the status text.
                        this.txtCode.Text = string.Empty;
                        this.txtCode.Focus();
                        this.lbCodeStatus.Text = strMsg;
                    }
                });
            else
            {
                if (bResult)
                {
                    this.lbCodeStatus.Text = "发送验证码成功！";
                }
                else
                {
                    this.txtCode.Text = string.Empty;
                    this.txtCode.Focus();
                    this.lbCodeStatus.Text = strMsg;
                }
            }

        }

        /// <summary>
        /// 发送验证码计时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // The value is decremented before the check. So the first tick shows 59 seconds, and
            // the 60th tick reaches 0 at about 60 seconds with a 1000 ms interval.
            sendSpan--;
            switch (sendSpan)
            {
                case 0:
                    btnGetCode.Text = "重新发送";
                    btnGetCode.Enabled = true;
                    // At zero the timer is stopped and disposed. The next request creates a new
                    // one.
                    timer.Stop();
                    timer.Dispose();
                    break;
                default:
                    btnGetCode.Text = "重新发送(" + sendSpan.ToString() + "秒)";
                    break;
            }
        }

        private void btnGetCode_Click(object sender, EventArgs e)
        {
            //获取手机号码
            string strPhone = txtPhone.Text.Trim();
            // Empty input is rejected before any format check runs.
            if (0 == strPhone.Length)
            {
                MessageBox.Show("请输入手机号码！", "温馨提示", MessageBoxButtons.OK);
                this.txtPhone.Focus();
                return;
            }
            if (rbDomestic.Checked)
            {
                // Mainland format: a 1, then a digit from 2 to 9, then nine more digits, so
                // exactly 11 digits in total.
                if (!System.Text.RegularExpressions.Regex.IsMatch(strPhone, @"^1[23456789]\d{9}$"))
                {
                    MessageBox.Show("手机号码格式不对，请检查！", "温馨提示", MessageBoxButtons.OK);
                    this.txtPhone.Focus();
                    return;
                }
            }
            else
            {
                // International format: an optional plus sign, a nonzero first digit, then 7 to 14
                // more digits, so 8 to 15 digits in total. A number starting with 0 is refused.
                if (!System.Text.RegularExpressions.Regex.IsMatch(strPhone, @"^\+?[1-9][0-9]{7,14}$"))
                {
                    MessageBox.Show("国际手机号码格式不对，请检查是否加国际区位！", "温馨提示", MessageBoxButtons.OK);
                    this.txtPhone.Focus();
                    return;
                }
            }

            //不允许和修改发送验证码按钮
            btnGetCode.Enabled = false;
            // The region and number are copied into fields before the thread starts, because
            // SendCode reads them from there.
            isDomestic = rbDomestic.Checked;
            phone = txtPhone.Text.Trim();

            sendSpan = 60;
            // A WinForms timer raises Tick on the UI thread, so Timer_Tick can update the button
            // directly. A fresh timer is made for each request.
            timer = new System.Windows.Forms.Timer();
            timer.Interval = 1000;//1秒
            timer.Tick += new EventHandler(Timer_Tick);
            timer.Start();

            // The SMS request runs on its own thread so the countdown and the form keep working
            // while the service answers.
            System.Threading.Thread t = new System.Threading.Thread(SendCode);
            t.Start();
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            //先前端验证 账号 密码是否符合规范
            if (RegisterInfoConfirm())
            {
                // Any running countdown is stopped and the code button is re-enabled, with empty
                // text, before the registration call.
                if (timer != null && timer.Enabled)
                {
                    timer.Stop();
                }
                btnGetCode.Text = "";
                btnGetCode.Enabled = true;

                string account = txtAccount.Text.Trim();
                string password = txtPassword.Text.Trim();
                string controlPassword = txtControlPassword.Text.Trim();
                // This local reads the phone box as it is now, not the phone field captured when
                // the code was sent.
                string phone = txtPhone.Text.Trim();
                string code = txtCode.Text.Trim();
                string strMsg = string.Empty;
                // This call runs synchronously on the UI thread, so the form does not respond
                // until the service returns. The region is read from rbDomestic again at this
                // point.
                bool bResult = WebAPI.DoRegister(account, password, controlPassword, code, phone, rbDomestic.Checked, Remote.CacheData.Info.AppAgentInfo.ManagerAgentID, out strMsg);
                if (bResult)
                {
                    MessageBox.Show("注册成功！", "温馨提示", MessageBoxButtons.OK);
                    // Only a successful registration closes the form.
                    this.Close();
                }
                else
                {
                    MessageBox.Show(strMsg, "温馨提示", MessageBoxButtons.OK);
                }
                // The code box is cleared after every attempt, so a failed attempt needs the code
                // to be entered again.
                this.txtCode.Text = string.Empty;
            }

        }

        private void txtCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only digit and backspace key presses get through. Setting Handled drops every other
            // character.
            if (e.KeyChar != (char)Keys.Back && !char.IsDigit(e.KeyChar))//退格键
            {
                e.Handled = true;
            }
        }

        private void Form_RegFreeAccount_FormClosing(object sender, FormClosingEventArgs e)
        {
            //窗口关闭的时进行关闭定时器操作
            if (timer != null && timer.Enabled)
            {
                // Stopping the timer keeps Tick from firing after the form has closed.
                timer.Stop();
            }

        }

        private void txtAccount_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            String strMsg;
            bool bResult = UserInfoValidate.isValidAccount(txtAccount.Text.Trim(), out strMsg);
            // The validator's message goes to the status label whether or not the account passes.
            // Cancel keeps focus in the box until it does.
            this.lbCodeStatus.Text = strMsg;
            if (!bResult)
            {
                e.Cancel = true;
            }
        }

        private void txtPassword_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A password equal to the account is refused before the password format check runs.
            if (this.txtPassword.Text.Trim() == txtAccount.Text.Trim())
            {
                this.lbCodeStatus.Text = "密码不能与账号相同";
                e.Cancel = true;
            }
            else
            {
                String strMsg;
                bool bResult = UserInfoValidate.isValidPassword(txtPassword.Text.Trim(), out strMsg);
                this.lbCodeStatus.Text = strMsg;
                if (!bResult)
                {
                    e.Cancel = true;
                }
            }
        }

        private void txtPasswordConfirm_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A mismatch with the password box is reported first. When the two match, the password
            // itself is checked again.
            if (this.txtPassword.Text.Trim() != txtPasswordConfirm.Text.Trim())
            {
                this.lbCodeStatus.Text = "确认密码与密码不一致";
                e.Cancel = true;
            }
            else
            {
                String strMsg;
                bool bResult = UserInfoValidate.isValidPassword(txtPassword.Text.Trim(), out strMsg);
                this.lbCodeStatus.Text = strMsg;
                if (!bResult)
                {
                    e.Cancel = true;
                }
            }
        }

        private void txtControlPassword_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            String strMsg;
            // The account, password and control password combination is checked before the control
            // password's own format, so a combination failure hides any format message.
            bool bResult = UserInfoValidate.isValidAccountPass(txtAccount.Text.Trim(), txtPassword.Text.Trim(), txtControlPassword.Text.Trim(), out strMsg);
            if (!bResult)//不满足账号密码规范
            {
                lbCodeStatus.Text = strMsg;
                e.Cancel = true;
                return;
            }

            bResult = UserInfoValidate.isValidControlPassword(txtControlPassword.Text.Trim(), out strMsg);
            this.lbCodeStatus.Text = strMsg;
            if (!bResult)
            {
                e.Cancel = true;
            }
        }

        private void txtControlPasswrodConfirm_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Same pattern as the password confirmation: the mismatch is checked first, then the
            // control password's own rule.
            if (this.txtControlPassword.Text.Trim() != txtControlPasswrodConfirm.Text.Trim())
            {
                this.lbCodeStatus.Text = "确认控制密码与控制密码不一致";
                e.Cancel = true;
            }
            else
            {
                String strMsg;
                bool bResult = UserInfoValidate.isValidControlPassword(txtControlPassword.Text.Trim(), out strMsg);
                this.lbCodeStatus.Text = strMsg;
                if (!bResult)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
