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
    public class EmployeeLogHelperServer : IEmployeeLogHelper {
        public void InsertLog(EmployeeLogInfo employeeLogInfo) {
            HandlerSendM2S.Instance.Send_Manager_InsertEmployeeLog(employeeLogInfo);
        }
        public void UpdateLogOutTime(EmployeeLogInfo employeeLogInfo) {
            HandlerSendM2S.Instance.Send_Manager_UpdateEmployeeLog(employeeLogInfo);
        }

        public DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            DataTable dataTable = null;
            var unResultInfo = new PagerModel();
            unResultInfo.Filter = strWhere;
            unResultInfo.StartIndex = startIndex;
            unResultInfo.EndIndex = pageSize + startIndex;
            try {
                var resultInfo = HandlerQueryM2S.Instance.Query_Employee_OnLineRecord(unResultInfo);
                if (resultInfo != null) {
                    unResultInfo = resultInfo;
                    dataTable = DSHelper.DeCompress(unResultInfo.DS).Tables[0];
                    totalCount = unResultInfo.TotalCount;
                }
            } catch (Exception e) {
                LoggerHelper.WriteLog("Method:EmployeeLogHelperServer-GetListByPage|Message:" + e.Message);
            }
            return dataTable;
        }

        public DataTable GetList(string strWhere) {
            var factTotalCount = 0;
            var result = GetListByPage(strWhere, 1, 10, ref factTotalCount);
            result = GetListByPage(strWhere, 1, factTotalCount, ref factTotalCount);
            return result;
        }
    }
}
