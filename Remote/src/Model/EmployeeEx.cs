using System;

namespace Remote.Model
{
    /// <summary>
    /// 员工行为控制规则
    /// </summary>
    public class EmployeeEx
    {
        /// <summary>
        /// ID is the row key Delete uses. EID ties the rule set to an employee and is the key Add
        /// and Update match on.
        /// </summary>
        public int ID { get; set; }
        public int EID { get; set; }
        /// <summary>
        /// Add and Update set both times themselves from the clock; the values on the model are not
        /// written.
        /// </summary>
        public DateTime CreateTime { get; set; }
        public DateTime UpdateTime { get; set; }
        /// <summary>
        /// Each area has a Tag and a Detail pair. The data layer declares parameter sizes of 100
        /// for Tag and 1000 for Detail.
        /// </summary>
        public string HardDriveTag { get; set; }
        public string HardDriveDetail { get; set; }
        public string DiskTag { get; set; }
        public string DiskDetail { get; set; }
        public string NetCardTag { get; set; }
        public string NetCardDetail { get; set; }
        public string MainBoardTag { get; set; }
        public string MainBoardDetail { get; set; }
        public string SoundCardTag { get; set; }
        public string SoundCardDetail { get; set; }
        public string VedioCardTag { get; set; }
        public string VedioCardDetail { get; set; }
        public string DisplayCardTag { get; set; }
        public string DisplayCardDetail { get; set; }
        public string SharedFolderTag { get; set; }
        public string SharedFolderDetail { get; set; }
        public string PatchsTag { get; set; }
        public string PatchsDetail { get; set; }
        public string ProcessBlackList { get; set; }
        public string Remark { get; set; }
    }
}
