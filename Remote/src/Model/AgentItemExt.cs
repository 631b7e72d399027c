namespace Remote.Model
{
    /// <summary>
    /// 代理商控件自定义项
    /// </summary>
    public class AgentItemExt
    {
        /// <summary>
        /// All three values are plain text; no type or format is enforced here.
        /// </summary>
        public string CommonID { get; set; }
        public string OriginalValue { get; set; }
        public string AgentValue { get; set; }
    }
}
