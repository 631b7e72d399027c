using System;

namespace Remote.Model
{
    /// <summary>
    /// 经理对员工的操作记录
    /// </summary>
    public class OperateRecord
    {
        public string Code { get; set; }
        public string ManagerCode { get; set; }
        public string EmployeeCode { get; set; }
        public string OperateTypeCode { get; set; }
        public string Comment { get; set; }
        public DateTime OperateTime { get; set; }
        /// <summary>
        /// IsGD is text here but a bool in ManagerOperateLog.
        /// </summary>
        public string IsGD { get; set; }
    }

    /// <summary>
    /// 经理对多个员工的同一操作（ECodes为逗号分隔的员工Code）
    /// </summary>
    public class OperateRecordBat
    {
        /// <summary>
        /// One string of comma-separated employee codes; splitting is left to whoever consumes it.
        /// </summary>
        public string ECodes { get; set; }
        public string MCode { get; set; }
        public string OperateTypeCode { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>
    /// 经理自身的操作日志
    /// </summary>
    public class ManagerOperateLog
    {
        public int mid { get; set; }
        public string IPAddress { get; set; }
        public string Remark { get; set; }
        public DateTime CreateTime { get; set; }
        public bool IsGD { get; set; }
    }
}
