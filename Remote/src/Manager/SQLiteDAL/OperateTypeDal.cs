/*
 * Lists rows of the OperateType table, optionally filtered by a condition that the caller passes
 * without the where keyword.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Text;
using Remote.Database.SQLite.Helper;

namespace Remote.Manager.SQLiteDAL
{
    public class OperateTypeDal
    {
        public DataTable GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM OperateType ");
            // strWhere must not be null, because Trim is called on it. Empty or blank text returns
            // every row; for example "ID=3" gives " FROM OperateType  where ID=3".
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }

            return DBHelperSQLite.ExecuteQuery(strSql.ToString(), null);
        }
    }
}
