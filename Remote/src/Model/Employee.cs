namespace Remote.Model
{
    /// <summary>
    /// 员工
    /// </summary>
    public class Employee
    {
        /// <summary>
        /// EID is the integer id that EmployeeEx rules and employee log records carry.
        /// </summary>
        public int EID { get; set; }
        public string Code { get; set; }
        public string Remark { get; set; }
        public string MacAddress { get; set; }
        public string IPAddress { get; set; }
    }
}
