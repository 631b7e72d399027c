namespace Remote.Model
{
    /// <summary>
    /// EmployeeMonitor表的一行
    /// </summary>
    public class EmployeeMonitorDataModel
    {
        /// <summary>
        /// This class is the flat form of a row: property names mirror the EmployeeMonitor columns
        /// selected by EmployeeMonitorDal. Convert regroups them into the nested
        /// EmployeeMonitorModel.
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
        /// The flags and settings from here on are split by Convert into the video and image
        /// sub-models.
        /// </summary>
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
        public bool HasLoopImg { get; set; }
        public int ImgInDiskDays { get; set; }
        public int ImgSecond { get; set; }

        /// <summary>
        /// Builds new nested objects on every call, so changes to the result do not affect this row
        /// object.
        /// </summary>
        public EmployeeMonitorModel Convert()
        {
            return new EmployeeMonitorModel
            {
                EmployeeId = EmployeeId,
                ManagerId = ManagerId,
                GroupId = GroupId,
                Position = Position,
                IP = IP,
                OS = OS,
                UserName = UserName,
                MonitorWeekDays = MonitorWeekDays,
                VideoModel = new EmployeeMonitorVideoModel
                {
                    HasLoopVideo = HasLoopVideo,
                    HasVideoAlways = HasVideoAlways,
                    VideoInDiskDays = VideoInDiskDays,
                    VideoHourFrom = VideoHourFrom,
                    VideoHourEnd = VideoHourEnd,
                    VideoMinuteFrom = VideoMinuteFrom,
                    VideoMinuteEnd = VideoMinuteEnd,
                    VideoMinute = VideoMinute,
                    VideoType = VideoType,
                    AudioType = AudioType
                },
                ImgModel = new EmployeeMonitorImgModel
                {
                    HasLoopImg = HasLoopImg,
                    ImgInDiskDays = ImgInDiskDays,
                    ImgSecond = ImgSecond
                }
            };
        }
    }
}
