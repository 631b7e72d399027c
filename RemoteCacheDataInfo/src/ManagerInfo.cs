namespace Remote.CacheData.Info
{
    /// <summary>
    /// 经理（管理端登录者）信息
    /// </summary>
    public class ManagerInfo
    {
        /// <summary>
        /// 当前登录的经理
        /// </summary>
        public static ManagerInfo CurrentManagerInfo { get; set; }

        /// <summary>
        /// These are copied into server log records: Code fills ManagerCode, and MID fills mid.
        /// </summary>
        public int MID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string IPAddress { get; set; }
        /// <summary>
        /// "1"：日志保存在本地数据库，否则保存在服务端
        /// </summary>
        public string LogFlag { get; set; }
    }
}
