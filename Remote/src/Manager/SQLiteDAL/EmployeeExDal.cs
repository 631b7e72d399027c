/*
 * Reads and writes rows of the EmployeeEx table. Each row is keyed by an employee EID and holds
 * tag and detail text for hardware, disks, network cards, boards, sound, video and display cards,
 * shared folders and patches, plus a process blacklist and a remark. Queries go through
 * DBHelperSQLite.ExecuteQuery and return DataTables, and GetModel maps a full row into an
 * EmployeeEx with DataRowToModel. Writes are keyed on EID: Update hands over to Add when
 * QueryEmpInfo finds no row, and Add hands over to Update when one exists, so either one acts as
 * an upsert. Delete instead removes a row by its ID column.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using System.Data.SQLite;
using Remote.Database.SQLite.Helper;
using Remote.Model;

namespace Remote.Manager.SQLiteDAL
{

    /// <summary>
    /// Holds no fields, so every method builds its own SQL and parameters and one instance can be
    /// shared; of all the methods, only Add is marked synchronized.
    /// </summary>
    public class EmployeeExDal
    {
        /// <summary>
        /// 查询全部员工行为控制规则
        /// </summary>
        public DataTable QueryEmps()
        {
            DataTable dt = null;
            // Only the eid column is selected, so these rows cannot be passed to DataRowToModel,
            // which reads ID and every other column by name.
            var sql = "select eid from EmployeeEx";
            SQLiteParameter[] parms = null;
            dt = DBHelperSQLite.ExecuteQuery(sql, parms);
            return dt;
        }

        /// <summary>
        /// 查询全部员工行为控制规则
        /// </summary>
        public DataTable QueryEmps(string swhere)
        {
            DataTable dt = null;
            // swhere is appended verbatim after the table name, so the caller writes the whole
            // clause including the where keyword; for example "where eid=5" gives "select  eid
            // from EmployeeEx where eid=5", and an empty string lists every row.
            var sql = "select  eid from EmployeeEx " + swhere;
            SQLiteParameter[] parms = null;
            dt = DBHelperSQLite.ExecuteQuery(sql, parms);
            return dt;
        }

        /// <summary>
        /// 判断员工行为控制规则是否存在
        /// </summary>
        public bool QueryEmpInfo(string eid)
        {
            DataTable dt = null;

            // SQLite matches column names case-insensitively, so eid here is the same column that
            // Update and Add write as EID.
            var sql = "select ID from EmployeeEx where eid=@eid";
            SQLiteParameter[] parms = {
					new SQLiteParameter("@eid", DbType.String,36)			};
            parms[0].Value = eid;

            dt = DBHelperSQLite.ExecuteQuery(sql, parms);
            // A null table and an empty table both count as absent; one or more matching rows
            // count as present.
            if (dt != null && dt.Rows.Count > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public EmployeeEx GetModel(string eid)
        {
            StringBuilder strSql = new StringBuilder();

            // select * returns every column, which DataRowToModel needs because it indexes each
            // column by name.
            strSql.Append("select   * from EmployeeEx ");
            strSql.Append(" where eid=@eid ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@eid", DbType.String,36)			};
            parameters[0].Value = eid;

            DataTable dt = DBHelperSQLite.ExecuteQuery(strSql.ToString(), parameters);
            if (dt != null && dt.Rows.Count > 0)
            {
                // If several rows share the EID, only the first one returned is mapped.
                return DataRowToModel(dt.Rows[0]);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public static EmployeeEx DataRowToModel(DataRow row)
        {

            // A null row yields an empty model rather than null, so callers cannot tell a null row
            // from a row with all-empty columns.
            EmployeeEx model = new EmployeeEx();
            if (row != null)
            {
                // DBNull.Value.ToString() is an empty string, so each check skips both database
                // NULLs and empty text and leaves that property at its default; indexing a column
                // that is not in the table throws ArgumentException.
                if (row["ID"] != null && row["ID"].ToString() != "")
                {
                    // int.Parse throws FormatException if the stored text is not an integer, which
                    // aborts the whole mapping.
                    model.ID = int.Parse(row["ID"].ToString());
                }
                if (row["EID"] != null && row["EID"].ToString() != "")
                {
                    model.EID = int.Parse(row["EID"].ToString());
                }

                if (row["CreateTime"] != null && row["CreateTime"].ToString() != "")
                {
                    // DateTime.Parse uses the current culture, and it reads back the yyyy-MM-dd
                    // HH:mm:ss text that Add and Update store.
                    model.CreateTime = DateTime.Parse(row["CreateTime"].ToString());
                }
                if (row["UpdateTime"] != null && row["UpdateTime"].ToString() != "")
                {
                    model.UpdateTime = DateTime.Parse(row["UpdateTime"].ToString());
                }
                if (row["HardDriveTag"] != null && row["HardDriveTag"].ToString() != "")
                {
                    model.HardDriveTag = row["HardDriveTag"].ToString();
                }
                if (row["HardDriveDetail"] != null && row["HardDriveDetail"].ToString() != "")
                {
                    model.HardDriveDetail = row["HardDriveDetail"].ToString();
                }

                if (row["DiskTag"] != null && row["DiskTag"].ToString() != "")
                {
                    model.DiskTag = row["DiskTag"].ToString();
                }
                if (row["DiskDetail"] != null && row["DiskDetail"].ToString() != "")
                {
                    model.DiskDetail = row["DiskDetail"].ToString();
                }
                if (row["NetCardTag"] != null && row["NetCardTag"].ToString() != "")
                {
                    model.NetCardTag = row["NetCardTag"].ToString();
                }
                if (row["NetCardDetail"] != null && row["NetCardDetail"].ToString() != "")
                {
                    model.NetCardDetail = row["NetCardDetail"].ToString();
                }
                if (row["MainBoardTag"] != null && row["MainBoardTag"].ToString() != "")
                {
                    model.MainBoardTag = row["MainBoardTag"].ToString();
                }
                if (row["MainBoardDetail"] != null && row["MainBoardDetail"].ToString() != "")
                {
                    model.MainBoardDetail = row["MainBoardDetail"].ToString();
                }
                if (row["SoundCardTag"] != null && row["SoundCardTag"].ToString() != "")
                {
                    model.SoundCardTag = row["SoundCardTag"].ToString();
                }
                if (row["SoundCardDetail"] != null && row["SoundCardDetail"].ToString() != "")
                {
                    model.SoundCardDetail = row["SoundCardDetail"].ToString();
                }
                if (row["VedioCardTag"] != null && row["VedioCardTag"].ToString() != "")
                {
                    model.VedioCardTag = row["VedioCardTag"].ToString();
                }
                if (row["VedioCardDetail"] != null && row["VedioCardDetail"].ToString() != "")
                {
                    model.VedioCardDetail = row["VedioCardDetail"].ToString();
                }
                if (row["DisplayCardTag"] != null && row["DisplayCardTag"].ToString() != "")
                {
                    model.DisplayCardTag = row["DisplayCardTag"].ToString();
                }
                if (row["DisplayCardDetail"] != null && row["DisplayCardDetail"].ToString() != "")
                {
                    model.DisplayCardDetail = row["DisplayCardDetail"].ToString();
                }
                if (row["SharedFolderTag"] != null && row["SharedFolderTag"].ToString() != "")
                {
                    model.SharedFolderTag = row["SharedFolderTag"].ToString();
                }
                if (row["SharedFolderDetail"] != null && row["SharedFolderDetail"].ToString() != "")
                {
                    model.SharedFolderDetail = row["SharedFolderDetail"].ToString();
                }
                if (row["PatchsTag"] != null && row["PatchsTag"].ToString() != "")
                {
                    model.PatchsTag = row["PatchsTag"].ToString();
                }
                if (row["PatchsDetail"] != null && row["PatchsDetail"].ToString() != "")
                {
                    model.PatchsDetail = row["PatchsDetail"].ToString();
                }
                if (row["ProcessBlackList"] != null && row["ProcessBlackList"].ToString() != "")
                {
                    model.ProcessBlackList = row["ProcessBlackList"].ToString();
                }
                if (row["Remark"] != null && row["Remark"].ToString() != "")
                {
                    model.Remark = row["Remark"].ToString();
                }

            }
            return model;
        }

        #region 修改员工行为监控规则
        /// <summary>
        /// 更新一条数据
        /// </summary> 
        public bool Update(EmployeeEx model)
        {
            // A null model returns false without touching the database.
            if (model == null)
                return false;
            // If no row exists for this EID, the call becomes an insert through Add, which also
            // sets CreateTime.
            if (!this.QueryEmpInfo(model.EID.ToString()))
                return this.Add(model);

            StringBuilder strSql = new StringBuilder();
            // CreateTime is left out of the SET list, so an update keeps the row's original
            // creation time.
            strSql.Append("update EmployeeEx set ");
            strSql.Append("UpdateTime=@UpdateTime,");
            strSql.Append("HardDriveTag=@HardDriveTag,");
            strSql.Append("HardDriveDetail=@HardDriveDetail,");
            strSql.Append("DiskTag=@DiskTag,");
            strSql.Append("DiskDetail=@DiskDetail,");
            strSql.Append("NetCardTag=@NetCardTag,");
            strSql.Append("NetCardDetail=@NetCardDetail,");
            strSql.Append("MainBoardTag=@MainBoardTag,");
            strSql.Append("MainBoardDetail=@MainBoardDetail,");
            strSql.Append("SoundCardTag=@SoundCardTag,");
            strSql.Append("SoundCardDetail=@SoundCardDetail,");
            strSql.Append("VedioCardTag=@VedioCardTag,");
            strSql.Append("VedioCardDetail=@VedioCardDetail,");
            strSql.Append("DisplayCardTag=@DisplayCardTag,");
            strSql.Append("DisplayCardDetail=@DisplayCardDetail,");
            strSql.Append("SharedFolderTag=@SharedFolderTag,");
            strSql.Append("SharedFolderDetail=@SharedFolderDetail,");
            strSql.Append("PatchsTag=@PatchsTag,");
            strSql.Append("PatchsDetail=@PatchsDetail,");
            strSql.Append("ProcessBlackList=@ProcessBlackList,");
            strSql.Append("Remark=@Remark");
            strSql.Append(" where EID=@EID");
            // Values are assigned below by position with index++, so this array order and that
            // assignment order must stay identical; moving one parameter without the other stores
            // values under the wrong column. EID comes last because it feeds the where clause.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@UpdateTime", DbType.DateTime,30),
					new SQLiteParameter("@HardDriveTag", DbType.String,100),
					new SQLiteParameter("@HardDriveDetail", DbType.String,1000),
					new SQLiteParameter("@DiskTag", DbType.String,100),
					new SQLiteParameter("@DiskDetail", DbType.String,1000),
					new SQLiteParameter("@NetCardTag", DbType.String,100),
					new SQLiteParameter("@NetCardDetail", DbType.String,1000),
					new SQLiteParameter("@MainBoardTag", DbType.String,100),
					new SQLiteParameter("@MainBoardDetail", DbType.String,1000),
					new SQLiteParameter("@SoundCardTag", DbType.String,100),
					new SQLiteParameter("@SoundCardDetail",  DbType.String,1000),
					new SQLiteParameter("@VedioCardTag", DbType.String,100),
					new SQLiteParameter("@VedioCardDetail", DbType.String,1000),
					new SQLiteParameter("@DisplayCardTag", DbType.String,100),
					new SQLiteParameter("@DisplayCardDetail",  DbType.String,1000),
					new SQLiteParameter("@SharedFolderTag", DbType.String,100),
					new SQLiteParameter("@SharedFolderDetail",  DbType.String,1000),
					new SQLiteParameter("@PatchsTag", DbType.String,100),
					new SQLiteParameter("@PatchsDetail", DbType.String,1000),
					new SQLiteParameter("@ProcessBlackList", DbType.String,500),
					new SQLiteParameter("@Remark", DbType.String,100),
					new SQLiteParameter("@EID", DbType.Int32,4)			 };

            int index = 0;
            // UpdateTime is stored as local-time text in yyyy-MM-dd HH:mm:ss form, not as a
            // DateTime value.
            parameters[index++].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parameters[index++].Value = model.HardDriveTag;
            parameters[index++].Value = model.HardDriveDetail;
            parameters[index++].Value = model.DiskTag;
            parameters[index++].Value = model.DiskDetail;
            parameters[index++].Value = model.NetCardTag;
            parameters[index++].Value = model.NetCardDetail;
            parameters[index++].Value = model.MainBoardTag;
            parameters[index++].Value = model.MainBoardDetail;
            parameters[index++].Value = model.SoundCardTag;
            parameters[index++].Value = model.SoundCardDetail;
            parameters[index++].Value = model.VedioCardTag;
            parameters[index++].Value = model.VedioCardDetail;
            parameters[index++].Value = model.DisplayCardTag;
            parameters[index++].Value = model.DisplayCardDetail;
            parameters[index++].Value = model.SharedFolderTag;
            parameters[index++].Value = model.SharedFolderDetail;
            parameters[index++].Value = model.PatchsTag;
            parameters[index++].Value = model.PatchsDetail;
            parameters[index++].Value = model.ProcessBlackList;
            parameters[index++].Value = model.Remark;
            parameters[index++].Value = model.EID;

            int rows = DBHelperSQLite.ExecuteSql(strSql.ToString(), parameters);
            // The result is true only if at least one row changed; zero affected rows returns
            // false.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 添加员工行为监控规则

        /// <summary>
        /// 增加一条数据 
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool Add(EmployeeEx model)
        {
            // The Synchronized attribute locks this instance for the whole call, so on a shared
            // instance two Add calls cannot interleave their existence check and insert; Update is
            // not locked.
            if (model == null)
                return false;
            // An existing EID turns the insert into an update, so Add never creates a second row
            // for an EID that it can already see.
            if (QueryEmpInfo(model.EID.ToString()))
                return this.Update(model);

            StringBuilder strSql = new StringBuilder();

            strSql.Append("insert into EmployeeEx ");
            // The line breaks and spaces inside the column list are only whitespace to SQLite, and
            // the bracketed names are accepted as ordinary identifiers.
            strSql.Append("([EID]\r\n           ,[CreateTime]\r\n           ,[UpdateTime]\r\n           ,[HardDriveTag]\r\n           ,[HardDriveDetail]\r\n           ,[DiskTag]\r\n           ,[DiskDetail]\r\n           ,[NetCardTag]\r\n           ,[NetCardDetail]\r\n           ,[MainBoardTag]\r\n           ,[MainBoardDetail]\r\n           ,[SoundCardTag]\r\n           ,[SoundCardDetail]\r\n           ,[VedioCardTag]\r\n           ,[VedioCardDetail]\r\n           ,[DisplayCardTag]\r\n           ,[DisplayCardDetail]\r\n           ,[SharedFolderTag]\r\n           ,[SharedFolderDetail]\r\n           ,[PatchsTag]\r\n           ,[PatchsDetail]\r\n           ,[ProcessBlackList]\r\n           ,[Remark])");
            strSql.Append(" values (");
            // The placeholders follow the same order as the column list above; a new column needs
            // adding in both lists, in the parameter array, and in the assignments.
            strSql.Append("@EID,@CreateTime,@UpdateTime,@HardDriveTag,@HardDriveDetail,@DiskTag,@DiskDetail,@NetCardTag,@NetCardDetail,@MainBoardTag,@MainBoardDetail,@SoundCardTag,@SoundCardDetail,@VedioCardTag,@VedioCardDetail,@DisplayCardTag,@DisplayCardDetail,@SharedFolderTag,@SharedFolderDetail,@PatchsTag,@PatchsDetail,@ProcessBlackList,@Remark)");
            // EID is first here, unlike in Update, and the index++ assignments below follow this
            // order.
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@EID", DbType.Int32,4),
					new SQLiteParameter("@CreateTime", DbType.DateTime,30),
					new SQLiteParameter("@UpdateTime", DbType.DateTime,30),
					new SQLiteParameter("@HardDriveTag", DbType.String,100),
					new SQLiteParameter("@HardDriveDetail", DbType.String,1000),
					new SQLiteParameter("@DiskTag", DbType.String,100),
					new SQLiteParameter("@DiskDetail", DbType.String,1000),
					new SQLiteParameter("@NetCardTag", DbType.String,100),
					new SQLiteParameter("@NetCardDetail", DbType.String,1000),
					new SQLiteParameter("@MainBoardTag", DbType.String,100),
					new SQLiteParameter("@MainBoardDetail", DbType.String,1000),
					new SQLiteParameter("@SoundCardTag", DbType.String,100),
					new SQLiteParameter("@SoundCardDetail",  DbType.String,1000),
					new SQLiteParameter("@VedioCardTag", DbType.String,100),
					new SQLiteParameter("@VedioCardDetail", DbType.String,1000),
					new SQLiteParameter("@DisplayCardTag", DbType.String,100),
					new SQLiteParameter("@DisplayCardDetail",  DbType.String,1000),
					new SQLiteParameter("@SharedFolderTag", DbType.String,100),
					new SQLiteParameter("@SharedFolderDetail",  DbType.String,1000),
					new SQLiteParameter("@PatchsTag", DbType.String,100),
					new SQLiteParameter("@PatchsDetail", DbType.String,1000),
					new SQLiteParameter("@ProcessBlackList", DbType.String,500),
					new SQLiteParameter("@Remark", DbType.String,100)
            };

            int index = 0;
            parameters[index++].Value = model.EID;
            // CreateTime and UpdateTime both start from the current local clock, in the same text
            // format that Update writes.
            parameters[index++].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parameters[index++].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            parameters[index++].Value = model.HardDriveTag;
            parameters[index++].Value = model.HardDriveDetail;
            parameters[index++].Value = model.DiskTag;
            parameters[index++].Value = model.DiskDetail;
            parameters[index++].Value = model.NetCardTag;
            parameters[index++].Value = model.NetCardDetail;
            parameters[index++].Value = model.MainBoardTag;
            parameters[index++].Value = model.MainBoardDetail;
            parameters[index++].Value = model.SoundCardTag;
            parameters[index++].Value = model.SoundCardDetail;
            parameters[index++].Value = model.VedioCardTag;
            parameters[index++].Value = model.VedioCardDetail;
            parameters[index++].Value = model.DisplayCardTag;
            parameters[index++].Value = model.DisplayCardDetail;
            parameters[index++].Value = model.SharedFolderTag;
            parameters[index++].Value = model.SharedFolderDetail;
            parameters[index++].Value = model.PatchsTag;
            parameters[index++].Value = model.PatchsDetail;
            parameters[index++].Value = model.ProcessBlackList;
            parameters[index++].Value = model.Remark;

            int rows = DBHelperSQLite.ExecuteSql(strSql.ToString(), parameters);
            // Returns true only if the insert reported at least one affected row.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string ID)
        {

            // Removes by the row ID rather than by EID, which the other methods key on; the ID is
            // bound as a string parameter of size 36.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from EmployeeEx ");
            strSql.Append(" where ID=@ID ");
            SQLiteParameter[] parameters = {
					new SQLiteParameter("@ID", DbType.String,36)			};
            parameters[0].Value = ID;


            int rows = DBHelperSQLite.ExecuteSql(strSql.ToString(), parameters);
            // Returns false when no row has that ID.
            if (rows > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
