using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Remote.CacheData.Info;
using Remote.Model;
using Remote.UserModel;
using Remote.UserModel.Forms;
using Remote.UserModel.Frm;
using Xunit;

namespace Remote.Tests
{
    /// <summary>
    /// Uses the one StandIn process that is started once for every class in this collection.
    /// </summary>
    [Collection("StandIn")]
    public class DialogTests : IDisposable
    {
        private readonly StandIn server;
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so boxes are closed only while messages are
        /// pumped: inside a modal box's own loop or in StandIn.Wait with pump set.
        /// </summary>
        private readonly Timer closer = new Timer { Interval = 100 };
        /// <summary>
        /// The StandIn database lasts for the whole run, so phone and account are random to avoid
        /// meeting an earlier registration.
        /// </summary>
        private readonly string phone = "13" + new Random().Next(100000000, 999999999);
        private readonly string account = "user" + new Random().Next(10000, 99999);

        /// <summary>Every message box that opens is read and closed, as a person would.</summary>
        public DialogTests(StandIn server)
        {
            this.server = server;
            closer.Tick += (s, e) =>
            {
                // The box is found by type name and read through a private field; ToList copies
                // the forms first because Close changes Application.OpenForms.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            closer.Start();
        }

        public void Dispose()
        {
            closer.Dispose();
        }

        private static T Get<T>(Form form, string name) where T : Control
        {
            // Single throws when the name is missing or found twice, so a renamed control fails at
            // once.
            return (T)form.Controls.Find(name, true).Single();
        }

        private static void Fill(Form form, params string[] nameValues)
        {
            // nameValues alternates control name and text; an odd count throws on the last name.
            for (int i = 0; i < nameValues.Length; i += 2)
                Get<Control>(form, nameValues[i]).Text = nameValues[i + 1];
        }

        private static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        private DataTable Accounts()
        {
            // Registration lands in the StandIn's database, not in the local file.
            return StandIn.Table("select * from Account where Account='" + account + "'");
        }

        [Fact]
        public void TheDetailWindowShowsItsTitleAndDetail()
        {
            using (var form = new Form_EmployeeExItemDetail { title = "硬盘", detail = "WD-01 500G" })
            {
                form.Show();
                // The title follows a dash only when set; without one the caption has no suffix.
                Assert.Equal("更多详情-硬盘", form.Text);
                Assert.Equal("WD-01 500G", Get<RichTextBox>(form, "richTextBox1").Text);
            }
            using (var form = new Form_EmployeeExItemDetail { detail = "x" })
            {
                form.Show();
                Assert.Equal("更多详情", form.Text);
            }
        }

        [Fact]
        public void AResellersBackgroundReplacesTheDesignersOnlyWhenSet()
        {
            using (var image = new ImageServer(40, 30))
            {
                // ManagerAgentID is static, so it is set back to 0 in finally to keep other tests
                // from seeing the agent list.
                AppAgentInfo.ManagerAgentID = 5;
                AppAgentInfo.SetAgentItemDetailList(new List<AgentItemExt> { new AgentItemExt { CommonID = "Form_RegFreeAccount", AgentValue = image.Url } });
                try
                {
                    using (var form = new Form_RegFreeAccount())
                    {
                        form.Show();
                        // A width of 40 proves the background came from the URL; FrmResetPwd has
                        // no item under its name and keeps its own image.
                        Assert.Equal(40, form.BackgroundImage.Width);
                    }
                    using (var form = new FrmResetPwd())
                    {
                        form.Show();
                        Assert.Equal(372, form.BackgroundImage.Width);
                    }
                }
                finally
                {
                    AppAgentInfo.ManagerAgentID = 0;
                }
            }
        }

        [Fact]
        public void TheCodeButtonChecksThePhoneBeforeSending()
        {
            using (var form = new Form_RegFreeAccount())
            {
                form.Show();
                // The account box, focused first, keeps the focus until it holds a valid account.
                Fill(form, "txtAccount", account);
                // The three clicks meet an empty phone, a domestic number that fails the format,
                // and a foreign number without the plus sign.
                Click(form, "btnGetCode");
                Fill(form, "txtPhone", "10345678901");
                Click(form, "btnGetCode");
                Get<RadioButton>(form, "rbForeign").Checked = true;
                Fill(form, "txtPhone", "0044123456");
                Click(form, "btnGetCode");
                // The boxes close only when the timer ticks, so the messages arrive while Wait
                // pumps.
                StandIn.Wait(() => messages.Count == 3, true);
                Assert.Equal(new[] { "请输入手机号码！", "手机号码格式不对，请检查！", "国际手机号码格式不对，请检查是否加国际区位！" }, messages);
                // A refused number leaves the button enabled; only an accepted send disables it.
                Assert.True(Get<Button>(form, "btnGetCode").Enabled);

                Fill(form, "txtPhone", "+447911123456");
                Click(form, "btnGetCode");
                Assert.False(Get<Button>(form, "btnGetCode").Enabled);
                Assert.NotEmpty(server.CodeSentTo("+447911123456"));
            }
        }

        [Fact]
        public void AFreeAccountIsRegisteredWithTheCodeSentToThePhone()
        {
            using (var form = new Form_RegFreeAccount())
            {
                form.Show();
                Fill(form, "txtPhone", phone);
                Click(form, "btnGetCode");
                var status = Get<Label>(form, "lbCodeStatus");
                StandIn.Wait(() => status.Text == "发送验证码成功！", true);
                // The countdown text shows the send went through and the timer has begun; its
                // first tick reads 59 seconds.
                StandIn.Wait(() => Get<Button>(form, "btnGetCode").Text == "重新发送(59秒)", true);
                string code = server.CodeSentTo(phone);

                Fill(form, "txtAccount", account, "txtPassword", "pass1234", "txtPasswordConfirm", "pass1234",
                    "txtControlPassword", "12", "txtControlPasswrodConfirm", "12", "txtCode", code);
                Click(form, "btnRegister");
                // The first click fails on the two-digit control password before the code is
                // checked; the second uses a code that surely differs from the one sent, so only
                // the code is wrong.
                Fill(form, "txtControlPassword", "ctrl5678", "txtControlPasswrodConfirm", "ctrl5678", "txtCode", code == "111111" ? "222222" : "111111");
                Click(form, "btnRegister");
                Assert.Equal(new[] { "控制密码须为6-20位字母、数字或符号！", "验证码错误" }, messages);
                // A wrong code empties the code box, so it has to be filled again.
                Assert.Empty(Get<TextBox>(form, "txtCode").Text);
                Assert.Equal(0, Accounts().Rows.Count);

                Fill(form, "txtCode", code);
                Click(form, "btnRegister");
                Assert.Equal("注册成功！", messages.Last());
                // On success the form either closes or hides itself.
                Assert.True(form.IsDisposed || !form.Visible);
            }
            var row = Accounts().Rows[0];
            Assert.Equal(new object[] { "pass1234", "ctrl5678", phone }, new[] { row["Password"], row["ControlPassword"], row["Phone"] });
        }

        [Fact]
        public void APasswordIsResetWithTheCodeSentForThatAccount()
        {
            string msg;
            // Registers through WebAPI directly so that the reset form finds an account with this
            // phone.
            Assert.True(WebAPI.SendSmsCode(phone, "0", "0", true, out msg));
            Assert.True(WebAPI.DoRegister(account, "pass1234", "ctrl5678", server.CodeSentTo(phone), phone, true, 0, out msg), msg);

            using (var form = new FrmResetPwd())
            {
                form.Show();
                Click(form, "btnSend");
                Assert.Equal("没有填写账号", Get<Label>(form, "lblError").Text);

                // Read before sending, so the wait below looks for a line other than the
                // registration SMS.
                string before = server.CodeSentTo(phone);
                Fill(form, "tbAccount", account, "tbMobile", phone);
                Click(form, "btnSend");
                StandIn.Wait(() => server.CodeSentTo(phone) != before, true);
                string code = server.CodeSentTo(phone);

                Fill(form, "tbPwd", "newpass99", "tbControlPwd", "newctrl99", "tbCode", code == "111111" ? "222222" : "111111");
                Click(form, "btnReset");
                // A wrong code leaves the stored password as it was.
                Assert.Equal("密码重置失败，请重新核对输入的信息！", messages.Last());
                Assert.Empty(Get<TextBox>(form, "tbCode").Text);
                Assert.Equal("pass1234", Accounts().Rows[0]["Password"]);

                Fill(form, "tbCode", code);
                Click(form, "btnReset");
                Assert.Equal("密码重置成功！", messages.Last());
            }
            Assert.Equal("newpass99", Accounts().Rows[0]["Password"]);
            Assert.Equal("newctrl99", Accounts().Rows[0]["ControlPassword"]);
        }

        [Fact]
        public void AccountAndPasswordRules()
        {
            string msg;
            Assert.True(UserInfoValidate.isValidAccount("zhang_01", out msg));
            Assert.Equal("", msg);
            Assert.False(UserInfoValidate.isValidAccount("", out msg));
            Assert.Equal("请输入账号！", msg);
            Assert.False(UserInfoValidate.isValidAccount("1zhang", out msg));
            Assert.False(UserInfoValidate.isValidAccount("zhang", out msg));
            Assert.False(UserInfoValidate.isValidPassword("pass 1234", out msg));
            Assert.Equal("密码须为6-20位字母、数字或符号！", msg);
            Assert.False(UserInfoValidate.isValidPassword(new string('a', 21), out msg));
            Assert.False(UserInfoValidate.isValidControlPassword("", out msg));
            Assert.Equal("请输入控制密码！", msg);

            Assert.True(UserInfoValidate.isValidAccountPass("zhang01", "pass1234", "ctrl5678", out msg));
            Assert.Equal("", msg);
            Assert.False(UserInfoValidate.isValidAccountPass("zhang01", "zhang01", "ctrl5678", out msg));
            Assert.Equal("密码不能与账号相同", msg);
            Assert.False(UserInfoValidate.isValidAccountPass("zhang01", "pass1234", "zhang01", out msg));
            Assert.Equal("控制密码不能与账号相同", msg);
            Assert.False(UserInfoValidate.isValidAccountPass("zhang01", "pass1234", "pass1234", out msg));
            Assert.Equal("控制密码不能与密码相同", msg);
        }
    }
}
