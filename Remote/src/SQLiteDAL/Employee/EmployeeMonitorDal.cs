/*
 * Stores per-employee monitoring settings in the EmployeeMonitor table: monitored weekdays, video
 * options and image options, together with the employee's manager, group, IP, OS and user name.
 * The shared cols and vals strings fix the column list for both the insert and the select.
 * GetSQLiteParameters fills one named parameter per placeholder from the model and its VideoModel
 * and ImgModel parts. AddOrUpdate replaces a row by deleting on EmployeeId and then inserting, and
 * GetList reads rows back through ModelConvertHelper into EmployeeMonitorDataModel and converts
 * each one to EmployeeMonitorModel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using Remote.Database.SQLite.Helper;
using Remote.Database.SQLite.Utility;
using Remote.Model;

namespace Remote.SQLiteDAL.Employee
{
    public class EmployeeMonitorDal
    {
        /// <summary>
        /// cols and vals must list the same names in the same order, since the insert pairs them by
        /// position; a new column must also get a parameter in GetSQLiteParameters.
        /// </summary>
        private static readonly string cols = " EmployeeId,ManagerId,GroupId,Position,IP,OS,UserName,MonitorWeekDays,HasLoopVideo,HasVideoAlways,VideoInDiskDays,VideoHourFrom,VideoHourEnd,VideoMinuteFrom,VideoMinuteEnd,VideoMinute,VideoType,AudioType,HasLoopImg,ImgInDiskDays,ImgSecond ";
        private static readonly string vals = " @EmployeeId,@ManagerId,@GroupId,@Position,@IP,@OS,@UserName,@MonitorWeekDays,@HasLoopVideo,@HasVideoAlways,@VideoInDiskDays,@VideoHourFrom,@VideoHourEnd,@VideoMinuteFrom,@VideoMinuteEnd,@VideoMinute,@VideoType,@AudioType,@HasLoopImg,@ImgInDiskDays,@ImgSecond ";
        private static readonly string primary = " EmployeeId = @EmployeeId ";

        /// <summary>
        /// Each parameter carries its own name and is matched to its placeholder by that name, so
        /// listing ManagerId last here does not shift any value. model.VideoModel and
        /// model.ImgModel must be non-null, or building the array throws.
        /// </summary>
        private static SQLiteParameter[] GetSQLiteParameters(EmployeeMonitorModel model)
        {
            SQLiteParameter[] strUpPara =
            {
                new SQLiteParameter{ParameterName="@EmployeeId",Value=model.EmployeeId,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@GroupId",Value=model.GroupId,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@Position",Value=model.Position,DbType=DbType.String},
                new SQLiteParameter{ParameterName="@IP",Value=model.IP,DbType=DbType.String},
                new SQLiteParameter{ParameterName="@OS",Value=model.OS,DbType=DbType.String},
                new SQLiteParameter{ParameterName="@UserName",Value=model.UserName,DbType=DbType.String},
                new SQLiteParameter{ParameterName="@MonitorWeekDays",Value=model.MonitorWeekDays,DbType=DbType.String},
                new SQLiteParameter{ParameterName="@HasLoopVideo",Value=model.VideoModel.HasLoopVideo,DbType=DbType.Boolean},
                new SQLiteParameter{ParameterName="@HasVideoAlways",Value=model.VideoModel.HasVideoAlways,DbType=DbType.Boolean},
                new SQLiteParameter{ParameterName="@VideoInDiskDays",Value=model.VideoModel.VideoInDiskDays,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@VideoHourFrom",Value=model.VideoModel.VideoHourFrom,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@VideoHourEnd",Value=model.VideoModel.VideoHourEnd,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@VideoMinuteFrom",Value=model.VideoModel.VideoMinuteFrom,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@VideoMinuteEnd",Value=model.VideoModel.VideoMinuteEnd,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@VideoMinute",Value=model.VideoModel.VideoMinute,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@VideoType",Value=model.VideoModel.VideoType,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@AudioType",Value=model.VideoModel.AudioType,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@HasLoopImg",Value=model.ImgModel.HasLoopImg,DbType=DbType.Boolean},
                new SQLiteParameter{ParameterName="@ImgInDiskDays",Value=model.ImgModel.ImgInDiskDays,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@ImgSecond",Value=model.ImgModel.ImgSecond,DbType=DbType.Int32},
                new SQLiteParameter{ParameterName="@ManagerId",Value=model.ManagerId,DbType=DbType.Int32}
            };
            return strUpPara;
        }

        public static bool AddOrUpdate(EmployeeMonitorModel model)
        {
            // The result of Delete is ignored, so new and existing employees take the same
            // delete-then-insert path; the two run as separate statements.
            Delete(model.EmployeeId);

            string strSql = "insert into EmployeeMonitor (" + cols + ") values (" + vals + ")";
            int i = DBHelperSQLite.ExecuteSql(strSql, GetSQLiteParameters(model));
            // Only -1 counts as failure; any other return value, including 0, reports success.
            if (i == -1)
            {
                return false;
            }
            return true;
        }

        public static bool AddOrUpdateList(IList<EmployeeMonitorModel> model)
        {
            // Starts at true and ANDs in each result, so one failure makes the whole call false
            // while later items are still written; an empty list returns true.
            bool result = true;
            foreach (var employeeMonitorModel in model)
            {
                result &= AddOrUpdate(employeeMonitorModel);
            }
            return result;
        }

        public static EmployeeMonitorModel Get(int employeeId)
        {
            // employeeId is an int, so it is formatted straight into the where clause; when no row
            // matches, FirstOrDefault returns the type's default.
            return GetList(" where EmployeeId = " + employeeId).FirstOrDefault();
        }

        public static List<EmployeeMonitorModel> GetList(string sqlWhere)
        {
            string strSql = "select " + cols + " from EmployeeMonitor ";
            // sqlWhere is appended as-is, so it must begin with "where", unlike
            // OperateTypeDal.GetList; null or empty text lists every row.
            if (!string.IsNullOrEmpty(sqlWhere))
            {
                strSql += sqlWhere;
            }

            DataTable dt = DBHelperSQLite.Query(strSql);

            // Each row becomes an EmployeeMonitorDataModel, and Convert then maps it to the
            // EmployeeMonitorModel that is returned.
            var employeeMonitorModelList = ModelConvertHelper<EmployeeMonitorDataModel>.ConvertToModel(dt) as List<EmployeeMonitorDataModel>;
            return employeeMonitorModelList.Select(p => p.Convert()).ToList();
        }

        public static bool Delete(int employeeId)
        {
            // Removes every row with this EmployeeId. It returns true unless the helper reports
            // -1, so deleting an employee who has no row still counts as success.
            string strSql = "delete from EmployeeMonitor where " + primary;
            var strDelPara = new SQLiteParameter { ParameterName = "@EmployeeId", DbType = DbType.Int32, Value = employeeId };
            int i = DBHelperSQLite.ExecuteSql(strSql, new[] { strDelPara });
            return i != -1;
        }
    }
}
