using System;
using System.Configuration;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using Newtonsoft.Json;
using Remote.Base.Helper;
using Remote.Model;
using Remote.Model.Log;

namespace Remote.Comm.Handler {
    /// <summary>
    /// 经理端到服务端（M2S）的请求：参数以JSON POST到 ServerUrl/方法名，应答为JSON。
    /// 服务端不可达时记日志，返回false / null。
    /// </summary>
    internal static class M2SClient {
        /// <summary>
        /// Any failure, including a missing ServerUrl setting, an HTTP error or bad JSON, is logged
        /// and yields default(T): false for Send, null for Query.
        /// </summary>
        internal static T Post<T>(object arg, string method) {
            try {
                using (var client = new WebClient()) {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    // The trailing slash is trimmed so it is not doubled: ServerUrl "srv/api/"
                    // with method "Query_Manager_LogStat" gives "srv/api/Query_Manager_LogStat".
                    var url = ConfigurationManager.AppSettings["ServerUrl"].TrimEnd('/') + "/" + method;
                    return JsonConvert.DeserializeObject<T>(client.UploadString(url, JsonHelper.ToJsonString(arg)));
                }
            } catch (Exception e) {
                LoggerHelper.WriteLog("Method:" + method + "|Message:" + e.Message);
                return default(T);
            }
        }
    }

    public class HandlerSendM2S {
        public static readonly HandlerSendM2S Instance = new HandlerSendM2S();

        /// <summary>
        /// CallerMemberName passes the calling method's name, so each Send_* method name is also
        /// the server endpoint, and renaming one changes the URL.
        /// </summary>
        private static bool Send(object arg, [CallerMemberName] string method = null) {
            return M2SClient.Post<bool>(arg, method);
        }

        public bool Send_Manager_InsertEmployeeLog(EmployeeLogInfo log) { return Send(log); }
        public bool Send_Manager_UpdateEmployeeLog(EmployeeLogInfo log) { return Send(log); }
        public bool Send_Manager_InsertManagerLogInfo(ManagerLogInfo log) { return Send(log); }
        public bool Send_Manager_UpdateManagerLogInfo(ManagerLogInfo log) { return Send(log); }
        public bool Send_Manager_InsertOperateRecord(OperateRecord log) { return Send(log); }
        public bool Send_Manager_InsertOperateRecordBat(OperateRecordBat batch) { return Send(batch); }
        public bool Send_Manager_InsertManagerOpLog(ManagerOperateLog log) { return Send(log); }
    }

    public class HandlerQueryM2S {
        public static readonly HandlerQueryM2S Instance = new HandlerQueryM2S();

        /// <summary>
        /// As with Send, each Query_* method name is the endpoint it posts to.
        /// </summary>
        private static PagerModel Query(PagerModel pager, [CallerMemberName] string method = null) {
            return M2SClient.Post<PagerModel>(pager, method);
        }

        public PagerModel Query_Employee_OnLineRecord(PagerModel pager) { return Query(pager); }
        public PagerModel Query_Manager_OnLineRecord(PagerModel pager) { return Query(pager); }
        public PagerModel Query_Manager_OpRecord(PagerModel pager) { return Query(pager); }
        public PagerModel Query_Manager_LogRecord(PagerModel pager) { return Query(pager); }
        public PagerModel Query_Manager_LogStat(PagerModel pager) { return Query(pager); }
    }
}
