using System.Data;
using System.Linq;
using Remote.Manager.SQLiteDAL;

namespace Remote.CacheData.Info
{
    /// <summary>
    /// 经理操作业务类型（OperateType表）
    /// </summary>
    public static class OperateRecordTypes
    {
        /// <summary>
        /// 按Code取操作名称，没有时为空
        /// </summary>
        public static string GetByKey(string code)
        {
            // The whole OperateType list is read on every call. Codes are compared as strings, and
            // the first matching row wins.
            var row = new OperateTypeDal().GetList("").Rows.Cast<DataRow>()
                .FirstOrDefault(r => r["Code"].ToString() == code);
            return row == null ? string.Empty : row["Name"].ToString();
        }
    }
}
