using System.Collections.Generic;
using System.Data;
using Remote.Model;
using Remote.Model.Log;

namespace Remote.Interface {
    /// <summary>
    /// 员工上线记录：本地（EmployeeLogHelperLocal）或服务端（EmployeeLogHelperServer）
    /// </summary>
    public interface IEmployeeLogHelper {
        void InsertLog(EmployeeLogInfo employeeLogInfo);
        void UpdateLogOutTime(EmployeeLogInfo employeeLogInfo);
        /// <summary>
        /// The total row count comes back through the ref parameter.
        /// </summary>
        DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount);
        DataTable GetList(string strWhere);
    }

    /// <summary>
    /// 经理登录记录
    /// </summary>
    public interface IManagerLogHelper {
        /// <summary>
        /// Returns whether the record was written.
        /// </summary>
        bool InsertLog(ManagerLogInfo managerLogInfo);
        void UpdateLogOutTime(ManagerLogInfo managerLogInfo);
        DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount);
        DataTable GetList(string strWhere);
    }

    /// <summary>
    /// 经理操作记录
    /// </summary>
    public interface IOperateRecordHelper {
        void InsertLog(Employee employee, string operateTypeCode);
        void InsertLog(Employee employee, string operateTypeCode, string comments);
        void InsertLogBat(List<Employee> employeeList, string operateTypeCode, string comment);
        /// <summary>
        /// Takes only the remark; the implementations add the current manager's identity.
        /// </summary>
        void InsertManagerOpLog(string remark);
        DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount);
        /// <summary>
        /// In the server implementation startIndex here is a 1-based page number, while in
        /// GetListByPage it is a row offset.
        /// </summary>
        DataTable GetLogListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount);
        DataTable GetLogStat(string strWhere);
    }
}
