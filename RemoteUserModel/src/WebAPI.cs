using System;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Remote.Base.Helper;
using Remote.SMS.Tentcent.Model;

namespace Remote.UserModel
{
    /// <summary>
    /// 账号与短信Web服务（与FrmResetPwd的/SMS/ResetPwd同一服务）
    /// </summary>
    public static class WebAPI
    {
        private const string ServiceUrl = "http://smsapi.example/";

        /// <summary>
        /// 以JSON POST model，返回应答文本
        /// </summary>
        public static string HttpPost(string url, object model)
        {
            using (var client = new WebClient())
            {
                // This encodes the request body and decodes the reply, so Chinese field values and
                // messages survive the round trip.
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // UploadString posts by default and throws WebException on an error status. Call
                // catches it.
                return client.UploadString(url, JsonConvert.SerializeObject(model));
            }
        }

        /// <summary>
        /// 发送注册验证码
        /// </summary>
        public static bool SendSmsCode(string phone, string agentID, string mID, bool isDomestic, out string msg)
        {
            // The anonymous property names become the JSON field names the service reads, so
            // renaming one changes the request.
            return Call("SMS/SendCode", new { Phone = phone, AgentID = agentID, MID = mID, IsDomestic = isDomestic }, out msg);
        }

        /// <summary>
        /// 注册免费账号
        /// </summary>
        public static bool DoRegister(string account, string password, string controlPassword, string code, string phone, bool isDomestic, int agentID, out string msg)
        {
            return Call("Account/Register", new { Account = account, Password = password, ControlPassword = controlPassword, Code = code, Phone = phone, IsDomestic = isDomestic, AgentID = agentID }, out msg);
        }

        /// <summary>
        /// 凭验证码重置登录密码和控制密码
        /// </summary>
        public static bool DoResetPassword(string account, string pwd, string controlPass, string smsCode, string mobile, bool isDomestic, out string msg)
        {
            return Call("Account/ResetPwd", new { Account = account, Password = pwd, ControlPassword = controlPass, Code = smsCode, Phone = mobile, IsDomestic = isDomestic }, out msg);
        }

        private static bool Call(string path, object model, out string msg)
        {
            try
            {
                // An empty reply deserializes to null. The access to Message below then throws and
                // is reported like a network failure.
                var status = JsonConvert.DeserializeObject<SendStatusModel>(HttpPost(ServiceUrl + path, model));
                // On success too, msg carries the service's own message.
                msg = status.Message;
                return status.Code == "Ok";
            }
            catch (Exception e)
            {
                LoggerHelper.WriteLog("WebAPI->" + path + ":" + e.Message);
                msg = "网络异常，请稍后再试！";
                return false;
            }
        }
    }
}
