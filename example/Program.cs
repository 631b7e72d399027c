// Example caller of the library: logs a manager in, opens one dialog, logs out and prints the logins.
// Usage: Example.exe reg | reset | detail <title> <text>
using System;
using System.Configuration;
using System.Data;
using System.Windows.Forms;
using Remote.CacheData.Info;
using Remote.Comm.Log;
using Remote.Model.Log;
using Remote.UserModel.Forms;
using Remote.UserModel.Frm;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Form form = null;
            // With no arguments the switch sees "", no form is made, and the usage text is
            // printed.
            switch (args.Length > 0 ? args[0] : "")
            {
                case "reg": form = new Form_RegFreeAccount(); break;
                case "reset": form = new FrmResetPwd(); break;
                case "detail":
                    // detail needs exactly a title and a text. Any other count falls through to
                    // usage.
                    if (args.Length == 3) form = new Form_EmployeeExItemDetail { title = args[1], detail = args[2] };
                    break;
            }
            // This returns before the config is read, so usage errors do not need app settings.
            if (form == null)
            {
                Console.WriteLine("usage: Example.exe reg | reset | detail <title> <text>");
                return 1;
            }

            var settings = ConfigurationManager.AppSettings;
            ManagerInfo.CurrentManagerInfo = new ManagerInfo
            {
                MID = int.Parse(settings["ManagerMID"]),
                Code = settings["ManagerCode"],
                Name = settings["ManagerName"],
                IPAddress = "127.0.0.1",
                LogFlag = settings["LogFlag"]
            };
            // args[0] is safe here because a form exists only when at least one argument was
            // given.
            var log = new ManagerLogInfo { LoginName = settings["ManagerCode"], IPAddress = "127.0.0.1", Remark = "example " + args[0], LoginTime = DateTime.Now };
            Console.WriteLine(ManagerLogHelper.InsertLog(log) ? "login recorded" : "login not recorded");

            // This blocks until the dialog closes, so the logout time below is the real closing
            // time.
            Application.Run(form);

            log.LogOutTime = DateTime.Now;
            ManagerLogHelper.UpdateLogOutTime(log);
            var records = ManagerLogHelper.GetList("LoginName='" + log.LoginName + "'");
            Console.WriteLine("login records of " + log.LoginName + ":");
            // A null result from GetList is treated as no rows.
            foreach (DataRow row in (records ?? new DataTable()).Rows)
            {
                Console.WriteLine("  " + row["LoginTime"] + " - " + row["LogOutTime"] + "  " + row["Remark"]);
            }
            return 0;
        }
    }
}
