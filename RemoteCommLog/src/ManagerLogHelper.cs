using System.Data;
using System.Data.SQLite;
using Remote.Base.Utils;
using Remote.CacheData.Info;
using Remote.Comm.Handler;
using Remote.Database.SQLite.Helper;
using Remote.Interface;
using Remote.Model;
using Remote.Model.Log;
using Remote.Base.Helper;

namespace Remote.Comm.Log {
    public class ManagerLogHelper {
        private static ManagerLogHelper _ManagerLogHelperInstace;

        private IManagerLogHelper _Helper = null;

        public ManagerLogHelper() {
            if (ManagerInfo.CurrentManagerInfo == null) {
                _Helper = new ManagerLogHelperServer();
            } else if(ManagerInfo.CurrentManagerInfo.LogFlag=="1"){
                _Helper = new ManagerLogHelperLocal();
            } else
                _Helper = new ManagerLogHelperServer();
        }

        public static ManagerLogHelper Instance {
            get {
                if (_ManagerLogHelperInstace == null)
                    _ManagerLogHelperInstace = new ManagerLogHelper();
                return _ManagerLogHelperInstace;
            }
        }

        public static bool InsertLog(ManagerLogInfo managerLogInfo) {
            return Instance._Helper.InsertLog(managerLogInfo);
        }

        public static void UpdateLogOutTime(ManagerLogInfo managerLogInfo) {
            Instance._Helper.UpdateLogOutTime(managerLogInfo);
        }

        public static DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            return Instance._Helper.GetListByPage(strWhere,startIndex,pageSize,ref totalCount);
        }

        public static DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount,bool islocal) {
            return islocal ? new ManagerLogHelperLocal().GetListByPage(strWhere, startIndex, pageSize, ref totalCount) : new ManagerLogHelperServer().GetListByPage(strWhere, startIndex, pageSize, ref totalCount);
        }

        public static DataTable GetList(string strWhere) {
            return Instance._Helper.GetList(strWhere);
        }

        public static DataTable GetList(string strWhere,bool islocal) {
            return islocal?new ManagerLogHelperLocal().GetList(strWhere):new ManagerLogHelperServer().GetList(strWhere);
        }
    }
}
