namespace Remote.Model
{
    /// <summary>
    /// 员工监控设置
    /// </summary>
    public class EmployeeMonitorModel
    {
        /// <summary>
        /// EmployeeId is the key: saving replaces any existing row with the same id.
        /// </summary>
        public int EmployeeId { get; set; }
        public int ManagerId { get; set; }
        public int GroupId { get; set; }
        public string Position { get; set; }
        public string IP { get; set; }
        public string OS { get; set; }
        public string UserName { get; set; }
        public string MonitorWeekDays { get; set; }
        /// <summary>
        /// Both sub-models start non-null because building save parameters reads them without
        /// checks. Setting either to null makes saving throw.
        /// </summary>
        public EmployeeMonitorVideoModel VideoModel { get; set; } = new EmployeeMonitorVideoModel();
        public EmployeeMonitorImgModel ImgModel { get; set; } = new EmployeeMonitorImgModel();
    }

    /// <summary>
    /// 录像设置
    /// </summary>
    public class EmployeeMonitorVideoModel
    {
        public bool HasLoopVideo { get; set; }
        public bool HasVideoAlways { get; set; }
        public int VideoInDiskDays { get; set; }
        public int VideoHourFrom { get; set; }
        public int VideoHourEnd { get; set; }
        public int VideoMinuteFrom { get; set; }
        public int VideoMinuteEnd { get; set; }
        public int VideoMinute { get; set; }
        public int VideoType { get; set; }
        public int AudioType { get; set; }
    }

    /// <summary>
    /// 截图设置
    /// </summary>
    public class EmployeeMonitorImgModel
    {
        public bool HasLoopImg { get; set; }
        public int ImgInDiskDays { get; set; }
        public int ImgSecond { get; set; }
    }
}
