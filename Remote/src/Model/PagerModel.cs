namespace Remote.Model
{
    /// <summary>
    /// 向服务端分页查询的条件与结果
    /// </summary>
    public class PagerModel
    {
        /// <summary>
        /// One object carries both the request (Filter and the index range) and the reply (DS and
        /// TotalCount).
        /// </summary>
        public string Filter { get; set; }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        /// <summary>
        /// 结果DataSet（压缩后，见DSHelper）
        /// </summary>
        public byte[] DS { get; set; }
        public int TotalCount { get; set; }
    }
}
