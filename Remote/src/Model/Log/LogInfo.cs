using System;

namespace Remote.Model.Log
{
    /// <summary>
    /// 员工上线记录
    /// </summary>
    public class EmployeeLogInfo
    {
        public int EID { get; set; }
        public string IPAddress { get; set; }
        /// <summary>
        /// LogOutTime has no null state; an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime LoginTime { get; set; }
        public DateTime LogOutTime { get; set; }
    }

    /// <summary>
    /// 经理登录记录
    /// </summary>
    public class ManagerLogInfo
    {
        public string LoginName { get; set; }
        public string IPAddress { get; set; }
        public string Remark { get; set; }
        public DateTime LoginTime { get; set; }
        public DateTime LogOutTime { get; set; }
    }
}
