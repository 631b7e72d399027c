using System;
using System.Data;
using System.Data.SQLite;
using Remote.Base.Helper;
using Remote.Base.Utils;
using Remote.CacheData.Info;
using Remote.Comm.Handler;
using Remote.Database.SQLite.Helper;
using Remote.Interface;
using Remote.Model;
using Remote.Model.Log;

namespace Remote.Comm.Log {
    /// <summary>
    /// Static front for one IEmployeeLogHelper. The constructor picks the server implementation,
    /// but _Helper is public and can be replaced afterwards.
    /// </summary>
    public class EmployeeLogHelper {
        private static EmployeeLogHelper _EmployeeLogHelperInstace;

        public IEmployeeLogHelper _Helper = null;

        public EmployeeLogHelper() {
            _Helper = new EmployeeLogHelperServer();
        }

        public static EmployeeLogHelper Instance {
            get {
                // Created on the first call to Instance.
                if (_EmployeeLogHelperInstace == null)
                    _EmployeeLogHelperInstace = new EmployeeLogHelper();
                return _EmployeeLogHelperInstace;
            }
        }

        public static void InsertLog(EmployeeLogInfo employeeLogInfo) {
            Instance._Helper.InsertLog(employeeLogInfo);
        }

        public static void UpdateLogOutTime(EmployeeLogInfo employeeLogInfo) {
            Instance._Helper.UpdateLogOutTime(employeeLogInfo);
        }

        /// <summary>
        /// The total count comes back through the ref parameter, set by whichever helper _Helper
        /// holds.
        /// </summary>
        public static DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            return Instance._Helper.GetListByPage(strWhere,startIndex,pageSize,ref totalCount);
        }


        public static DataTable GetList(string strWhere) {
            return Instance._Helper.GetList(strWhere);
        }

        #region log

        /// <summary>
        /// 记录经理对员工执行的业务操作
        /// </summary>
        /// <param name="employee">员工信息</param>
        /// <param name="operateTypeCode">经理操作业务类型Code</param>
        public static void InsertLog(Employee employee, string operateTypeCode, string managername) {
            // The comment uses the given manager name, not ManagerInfo.CurrentManagerInfo.
            var comment = GetCommentPrefix(employee, operateTypeCode, managername);
            OperateRecordHelper.InsertLog(employee,operateTypeCode,comment);
        }

        /// <summary>
        /// Sends an OperateRecord with an empty EmployeeCode and no OperateTypeCode, for a manager
        /// action tied to no employee. The send result is not checked.
        /// </summary>
        public static void InsertManagerOpLog(string managercode, string remark) {
            var log = new OperateRecord();
            log.Code = System.Guid.NewGuid().ToString();
            log.OperateTime = DateTime.Now;
            log.ManagerCode = managercode;
            log.EmployeeCode = "";
            log.Comment = remark;
            HandlerSendM2S.Instance.Send_Manager_InsertOperateRecord(log);
        }

        /// <summary>
        /// Manager "A", remark "r", Mac "m", IP "i" give 经理[A]对员工[备注:r,Mac地址:m,IP地址:i]进行了X操作。,
        /// where X is the operation name. An unknown code leaves X empty.
        /// </summary>
        public static string GetCommentPrefix(Employee employee, string operateTypeCode, string managername) {
            return string.Format("经理[{0}]对员工[备注:{1},Mac地址:{2},IP地址:{3}]进行了{4}操作。",
                managername, employee.Remark, employee.MacAddress,
                employee.IPAddress, OperateRecordTypes.GetByKey(operateTypeCode));
        }

        /// <summary>
        /// Placeholder {5} is aid and {4} is the operation name, so aid appears in brackets before
        /// the operation.
        /// </summary>
        internal static string GetCommentPrefix(Employee employee, string operateTypeCode, string aid, string managername) {
            return string.Format("经理[{0}]对员工[备注:{1},Mac地址:{2},IP地址:{3}] [{5}] 进行了{4}操作。",
                managername, employee.Remark, employee.MacAddress,
                employee.IPAddress, OperateRecordTypes.GetByKey(operateTypeCode), aid);
        }
        #endregion
      
     
    }
}
