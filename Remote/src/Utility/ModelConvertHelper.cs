using System;
using System.Collections.Generic;
using System.Data;

namespace Remote.Database.SQLite.Utility
{
    /// <summary>
    /// DataTable转实体列表：按列名给同名属性赋值
    /// </summary>
    public static class ModelConvertHelper<T> where T : new()
    {
        /// <summary>
        /// Read-only properties, properties with no column of the same name, and DBNull cells keep
        /// whatever new T() gave them.
        /// </summary>
        public static IList<T> ConvertToModel(DataTable dt)
        {
            var list = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                var model = new T();
                foreach (var prop in typeof(T).GetProperties())
                {
                    if (!prop.CanWrite || !dt.Columns.Contains(prop.Name) || row[prop.Name] == DBNull.Value)
                        continue;
                    var type = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                    // Convert.ChangeType cannot target a Nullable type, so an int? property is
                    // converted to int.
                    prop.SetValue(model, Convert.ChangeType(row[prop.Name], type), null);
                }
                list.Add(model);
            }
            return list;
        }
    }
}
