using Remote.Base.Helper;
using Remote.Base.Utils;
using Remote.CacheData.Info;
using Remote.Comm.Handler;
using Remote.Interface;
using Remote.Model;
using Remote.Model.Log;
using System;
using System.Collections.Generic;
using System.Data;

namespace Remote.Comm.Log {
    /// <summary>
    /// The insert and comment methods read ManagerInfo.CurrentManagerInfo, so it has to be set
    /// before they are called.
    /// </summary>
    public class OperateRecordHelperServer : IOperateRecordHelper {
        /// <summary>
        /// 记录经理对员工执行的业务操作
        /// </summary>
        /// <param name="employee">员工信息</param>
        /// <param name="operateTypeCode">经理操作业务类型Code</param>
        /// <param name="comments"></param>
        public void InsertLog(Employee employee, string operateTypeCode, string comments) {
            var log = new OperateRecord();
            // A new GUID keys each record. The send result is not checked.
            log.Code = System.Guid.NewGuid().ToString();
            log.Comment = comments;
            log.EmployeeCode = employee.Code;
            log.ManagerCode = ManagerInfo.CurrentManagerInfo.Code;
            log.OperateTime = DateTime.Now;
            log.OperateTypeCode = operateTypeCode;
            log.IsGD = "0";
            HandlerSendM2S.Instance.Send_Manager_InsertOperateRecord(log);
        }

        public void InsertLogBat(System.Collections.Generic.List<Employee> employeeList, string operateTypeCode, string comment) {
            // Employee codes are joined with commas, e.g. codes A and B give "A,B", and go to the
            // server as one batch. An empty list gives an empty string.
            var ecodes=string.Join(",", employeeList.ConvertAll(e => e.Code));
            var batch = new OperateRecordBat();
            batch.ECodes = ecodes;
            batch.MCode = ManagerInfo.CurrentManagerInfo.Code;
            batch.OperateTypeCode = operateTypeCode;
            batch.Comment = comment;
            HandlerSendM2S.Instance.Send_Manager_InsertOperateRecordBat(batch);
        }

        /// <summary>
        /// 记录经理对员工执行的业务操作
        /// </summary>
        /// <param name="employee">员工信息</param>
        /// <param name="operateTypeCode">经理操作业务类型Code</param>
        public void InsertLog(Employee employee, string operateTypeCode) {
            // The comment names the current manager from ManagerInfo.CurrentManagerInfo.
            var comment = GetCommentPrefix(employee, operateTypeCode);
            InsertLog(employee, operateTypeCode, comment);
        }

        /// <summary>
        /// 取得经理的操作记录中员工的基本信息前缀部分描述
        /// </summary>
        /// <param name="employee"></param>
        /// <param name="operateTypeCode"></param>
        /// <returns></returns>
        public string GetCommentPrefix(Employee employee, string operateTypeCode) {
            return string.Format("经理[{0}]对员工[备注:{1},Mac地址:{2},IP地址:{3}]进行了{4}操作。",
                ManagerInfo.CurrentManagerInfo.Name,employee.Remark,employee.MacAddress,
                employee.IPAddress, OperateRecordTypes.GetByKey(operateTypeCode));
        }

        
        /// <summary>
        /// Placeholder {5} is aid and {4} the operation name, so aid is placed before the
        /// operation.
        /// </summary>
        public string GetCommentPrefix(Employee employee, string operateTypeCode, string aid) {
            return string.Format("经理[{0}]对员工[备注:{1},Mac地址:{2},IP地址:{3}] [{5}] 进行了{4}操作。",
                ManagerInfo.CurrentManagerInfo.Name, employee.Remark, employee.MacAddress,
                employee.IPAddress, OperateRecordTypes.GetByKey(operateTypeCode), aid);
        }

        public void InsertManagerOpLog(String remark) {
            ManagerOperateLog log=new ManagerOperateLog();
            log.mid = ManagerInfo.CurrentManagerInfo.MID;
            log.IsGD = false;
            log.IPAddress = ManagerInfo.CurrentManagerInfo.IPAddress;
            log.Remark = remark;
            log.CreateTime = DateTime.Now;
            HandlerSendM2S.Instance.Send_Manager_InsertManagerOpLog(log);
        }
        public DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            DataTable dataTable = null;
            var unResultInfo = new PagerModel();
            unResultInfo.Filter = strWhere;
            unResultInfo.StartIndex = startIndex;
            // Here startIndex is a row offset: startIndex 20 with pageSize 10 sends 20 to 30.
            unResultInfo.EndIndex = pageSize + startIndex;
            try {
                unResultInfo = HandlerQueryM2S.Instance.Query_Manager_OpRecord(unResultInfo);
                if (unResultInfo != null) {
                    // On a null reply the table stays null and totalCount keeps the value passed
                    // in.
                    dataTable = DSHelper.DeCompress(unResultInfo.DS).Tables[0];
                    totalCount = unResultInfo.TotalCount;
                }
            } catch (Exception e) {
                LoggerHelper.WriteLog("Method:OperateRecordHelperServer-GetListByPage|Message:" + e.Message);
            }
            return dataTable;
        }
        public DataTable GetLogListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            DataTable dataTable = null;
            var unResultInfo = new PagerModel();
            unResultInfo.Filter = strWhere;
            // Here startIndex is a 1-based page number: page 3 with pageSize 10 gives 20 to 29, an
            // inclusive range.
            unResultInfo.StartIndex = (startIndex - 1) * pageSize;
            unResultInfo.EndIndex = unResultInfo.StartIndex + pageSize - 1;
            try {
                unResultInfo = HandlerQueryM2S.Instance.Query_Manager_LogRecord(unResultInfo);
                if (unResultInfo != null) {
                    dataTable = DSHelper.DeCompress(unResultInfo.DS).Tables[0];
                    totalCount = unResultInfo.TotalCount;
                }
            } catch (Exception e) {
                LoggerHelper.WriteLog("Method:OperateRecordHelperServer-GetLogListByPage|Message:" + e.Message);
            }
            return dataTable;
        }

        public DataTable GetLogStat(string strWhere) {
            DataTable dataTable = null;
            var unResultInfo = new PagerModel();
            unResultInfo.Filter = strWhere;
            // The range 1 to Int32.MaxValue asks for every row, and no total count is returned.
            unResultInfo.StartIndex = 1;
            unResultInfo.EndIndex = Int32.MaxValue;
            try {
                unResultInfo = HandlerQueryM2S.Instance.Query_Manager_LogStat(unResultInfo);
                if (unResultInfo != null) {
                    dataTable = DSHelper.DeCompress(unResultInfo.DS).Tables[0];
                }
            } catch (Exception e) {
                LoggerHelper.WriteLog("Method:OperateRecordHelperServer-GetLogListByPage|Message:" + e.Message);
            }
            return dataTable;
        }
    }
}
