using System.Text.RegularExpressions;

namespace Remote.UserModel
{
    /// <summary>
    /// 账号、密码输入规则。通过时msg为空。
    /// </summary>
    public static class UserInfoValidate
    {
        /// <summary>
        /// 账号：6-20位字母、数字或下划线，以字母开头
        /// </summary>
        public static bool isValidAccount(string account, out string msg)
        {
            // One letter plus 5 to 19 word characters gives 6 to 20 in all. In .NET, \w also
            // matches non-ASCII letters and digits, so Chinese characters after the first letter
            // pass.
            return Check(account, @"^[a-zA-Z]\w{5,19}$", "请输入账号！", "账号须为6-20位字母、数字或下划线，并以字母开头！", out msg);
        }

        /// <summary>
        /// 登录密码：6-20位字母、数字或符号
        /// </summary>
        public static bool isValidPassword(string password, out string msg)
        {
            // \x21-\x7E is printable ASCII without the space, so spaces and non-ASCII characters
            // fail the format check.
            return Check(password, @"^[\x21-\x7E]{6,20}$", "请输入密码！", "密码须为6-20位字母、数字或符号！", out msg);
        }

        /// <summary>
        /// 控制（操作）密码：6-20位字母、数字或符号
        /// </summary>
        public static bool isValidControlPassword(string controlPassword, out string msg)
        {
            return Check(controlPassword, @"^[\x21-\x7E]{6,20}$", "请输入控制密码！", "控制密码须为6-20位字母、数字或符号！", out msg);
        }

        /// <summary>
        /// 账号、登录密码、控制密码两两不能相同
        /// </summary>
        public static bool isValidAccountPass(string account, string password, string controlPassword, out string msg)
        {
            msg = string.Empty;
            // Only the first clash in this order is reported. Comparisons are ordinal and
            // case-sensitive, so "Abc123" and "abc123" count as different.
            if (password == account)
                msg = "密码不能与账号相同";
            else if (controlPassword == account)
                msg = "控制密码不能与账号相同";
            else if (controlPassword == password)
                msg = "控制密码不能与密码相同";
            return msg.Length == 0;
        }

        private static bool Check(string value, string pattern, string emptyMsg, string formatMsg, out string msg)
        {
            // Null and empty both get the empty message. Whitespace-only input goes on to the
            // pattern and gets the format message.
            if (string.IsNullOrEmpty(value))
                msg = emptyMsg;
            else if (!Regex.IsMatch(value, pattern))
                msg = formatMsg;
            else
                msg = string.Empty;
            return msg.Length == 0;
        }
    }
}
