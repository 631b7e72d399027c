namespace Remote.SMS.Tentcent.Model
{
    public enum SmsOperate
    {
        ResetPwd
    }

    public enum Region
    {
        CHINA,
        INTERNATIONAL
    }

    /// <summary>
    /// 请求发送短信验证码
    /// </summary>
    public class SendCodeModel
    {
        public SmsOperate Operate { get; set; }
        public string PhoneNumberSet { get; set; }
        public Region Region { get; set; }
        public int SendTid { get; set; }
        public int TimeSpan { get; set; }
        public string SendAccount { get; set; }
    }

    /// <summary>
    /// 服务应答，Code为"Ok"表示成功
    /// </summary>
    public class SendStatusModel
    {
        /// <summary>
        /// WebAPI.Call compares this with "Ok" exactly and case-sensitively; any other value, or
        /// null, counts as failure.
        /// </summary>
        public string Code { get; set; }
        public string Message { get; set; }
    }
}
