// STAND-IN, not the real thing: the management server (M2S calls of RemoteCommLog) and the
// account / SMS web service (RemoteUserModel) cannot be had here. This one small program plays
// both on 127.0.0.1:<port>. It keeps what it is sent in its own SQLite file and answers every query
// from it; an SMS it "sends" is written to its console.
// Start: mono ManagementServer.exe <port> [database file]
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ManagementServer
{
    public static class Program
    {
        const string Schema = @"
create table if not exists EmployeeLogInfo (ID integer primary key autoincrement, EID integer, IPAddress text, LoginTime datetime, LogOutTime datetime);
create table if not exists ManagerLogInfo (ID integer primary key autoincrement, LoginName text, IPAddress text, Remark text, LoginTime datetime, LogOutTime datetime);
create table if not exists OperateRecord (ID integer primary key autoincrement, Code text, ManagerCode text, EmployeeCode text, OperateTypeCode text, Comment text, OperateTime datetime, IsGD text);
create table if not exists ManagerOperateLog (ID integer primary key autoincrement, mid integer, IPAddress text, Remark text, CreateTime datetime, IsGD boolean);
create table if not exists LogRecord (ID integer primary key autoincrement, EmployeeCode text, LogType text, Content text, LogTime datetime);
create table if not exists Account (Account text primary key, Password text, ControlPassword text, Phone text, AgentID integer);
create table if not exists SmsCode (Phone text primary key, Code text);";

        static SQLiteConnection db;
        static readonly Random random = new Random();
        static readonly Dictionary<string, Func<JObject, object>> routes = new Dictionary<string, Func<JObject, object>>
        {
            ["/Send_Manager_InsertEmployeeLog"] = b => Insert("EmployeeLogInfo", b),
            ["/Send_Manager_UpdateEmployeeLog"] = b => Execute("update EmployeeLogInfo set LogOutTime=@LogOutTime where ID=(select max(ID) from EmployeeLogInfo where EID=@EID)", b) > 0,
            ["/Send_Manager_InsertManagerLogInfo"] = b => Insert("ManagerLogInfo", b),
            ["/Send_Manager_UpdateManagerLogInfo"] = b => Execute("update ManagerLogInfo set LogOutTime=@LogOutTime where ID=(select max(ID) from ManagerLogInfo where LoginName=@LoginName)", b) > 0,
            ["/Send_Manager_InsertOperateRecord"] = b => Insert("OperateRecord", b),
            ["/Send_Manager_InsertOperateRecordBat"] = InsertBatch,
            ["/Send_Manager_InsertManagerOpLog"] = b => Insert("ManagerOperateLog", b),
            ["/Query_Employee_OnLineRecord"] = b => Page("EmployeeLogInfo", "LoginTime desc", b, false),
            ["/Query_Manager_OnLineRecord"] = b => Page("ManagerLogInfo", "LoginTime desc", b, false),
            ["/Query_Manager_OpRecord"] = b => Page("OperateRecord", "OperateTime desc", b, false),
            ["/Query_Manager_LogRecord"] = b => Page("LogRecord", "LogTime desc", b, true),
            ["/Query_Manager_LogStat"] = LogStat,
            ["/SMS/SendCode"] = b => SendCode((string)b["Phone"]),
            ["/SMS/ResetPwd"] = SendResetCode,
            ["/Account/Register"] = Register,
            ["/Account/ResetPwd"] = ResetPassword,
        };

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            db = new SQLiteConnection("Data Source=" + (args.Length > 1 ? args[1] : "ManagementServer.db"));
            db.Open();
            new SQLiteCommand(Schema, db).ExecuteNonQuery();
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                ThreadPool.QueueUserWorkItem(_ => Serve(client));
            }
        }

        /// <summary>One request per connection: POST with a JSON body, the reply is JSON.</summary>
        static void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                var head = new StringBuilder();
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    int b = stream.ReadByte();
                    if (b < 0) return;
                    head.Append((char)b);
                }
                var lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                var headers = lines.Skip(1).Select(l => l.Split(new[] { ':' }, 2))
                    .ToDictionary(p => p[0].Trim().ToLowerInvariant(), p => p[1].Trim());
                if (headers.TryGetValue("expect", out var expect) && expect.StartsWith("100"))
                    Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                var body = new byte[headers.TryGetValue("content-length", out var length) ? int.Parse(length) : 0];
                for (int read = 0; read < body.Length;)
                    read += stream.Read(body, read, body.Length - read);

                // A proxied request names the whole URL (http://smsapi.example/...), a direct one the path.
                string target = lines[0].Split(' ')[1];
                string path = target.StartsWith("http") ? new Uri(target).AbsolutePath : target;
                string status = "200 OK", reply;
                try
                {
                    var json = body.Length == 0 ? new JObject() : JObject.Parse(Encoding.UTF8.GetString(body));
                    lock (db)
                    {
                        reply = routes.TryGetValue(path, out var route)
                            ? JsonConvert.SerializeObject(route(json))
                            : (status = "404 Not Found");
                    }
                }
                catch (Exception e)
                {
                    status = "500 Internal Server Error";
                    reply = e.Message;
                }
                var bytes = Encoding.UTF8.GetBytes(reply);
                Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                    + bytes.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        static void Write(Stream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        static SQLiteCommand Command(string sql, JObject values)
        {
            var cmd = new SQLiteCommand(sql, db);
            foreach (var p in values.Properties())
                cmd.Parameters.AddWithValue("@" + p.Name, (p.Value as JValue)?.Value);
            return cmd;
        }

        static int Execute(string sql, JObject values)
        {
            using (var cmd = Command(sql, values))
                return cmd.ExecuteNonQuery();
        }

        static DataTable Select(string sql, JObject values)
        {
            var table = new DataTable("Table");
            using (var cmd = Command(sql, values))
            using (var adapter = new SQLiteDataAdapter(cmd))
                adapter.Fill(table);
            return table;
        }

        /// <summary>Stores the posted object's fields in the table's columns of the same names.</summary>
        static bool Insert(string table, JObject values)
        {
            var names = values.Properties().Select(p => p.Name).ToList();
            return Execute("insert into " + table + " (" + string.Join(",", names) + ") values (@"
                + string.Join(",@", names) + ")", values) > 0;
        }

        /// <summary>One operation record for each employee code in ECodes.</summary>
        static object InsertBatch(JObject batch)
        {
            foreach (var code in ((string)batch["ECodes"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                Insert("OperateRecord", JObject.FromObject(new
                {
                    Code = Guid.NewGuid().ToString(),
                    ManagerCode = (string)batch["MCode"],
                    EmployeeCode = code,
                    OperateTypeCode = (string)batch["OperateTypeCode"],
                    Comment = (string)batch["Comment"],
                    OperateTime = DateTime.Now,
                    IsGD = "0"
                }));
            return true;
        }

        static string Where(JObject pager)
        {
            string filter = (string)pager["Filter"];
            return string.IsNullOrWhiteSpace(filter) ? "" : " where " + filter;
        }

        /// <summary>
        /// Matching rows newest first, cut to StartIndex..EndIndex: row numbers from 1 with EndIndex
        /// past the page, or, for the monitoring log, offsets from 0 with EndIndex on the page's last row.
        /// </summary>
        static object Page(string table, string orderBy, JObject pager, bool fromZero)
        {
            int start = (int)pager["StartIndex"], end = (int)pager["EndIndex"];
            var window = new JObject
            {
                ["offset"] = fromZero ? start : start - 1,
                ["count"] = fromZero ? end - start + 1 : end - start
            };
            int total = Convert.ToInt32(Select("select count(*) from " + table + Where(pager), new JObject()).Rows[0][0]);
            var rows = Select("select * from " + table + Where(pager) + " order by " + orderBy + " limit @count offset @offset", window);
            return Reply(pager, rows, total);
        }

        static object LogStat(JObject pager)
        {
            var rows = Select("select LogType, count(*) as Total from LogRecord" + Where(pager) + " group by LogType order by LogType", new JObject());
            return Reply(pager, rows, rows.Rows.Count);
        }

        /// <summary>The PagerModel sent back: DS is the DataSet as XML with its schema, GZip-compressed.</summary>
        static object Reply(JObject pager, DataTable rows, int total)
        {
            var ds = new DataSet();
            ds.Tables.Add(rows);
            var buffer = new MemoryStream();
            using (var zip = new GZipStream(buffer, CompressionMode.Compress))
                ds.WriteXml(zip, XmlWriteMode.WriteSchema);
            pager["DS"] = buffer.ToArray();
            pager["TotalCount"] = total;
            return pager;
        }

        static object Status(string code, string message)
        {
            return new { Code = code, Message = message };
        }

        /// <summary>Domestic numbers may come with +86 in front.</summary>
        static string Phone(string phone)
        {
            return phone != null && phone.StartsWith("+86") ? phone.Substring(3) : phone;
        }

        static object SendCode(string phone)
        {
            string code = random.Next(100000, 1000000).ToString();
            Execute("insert or replace into SmsCode (Phone, Code) values (@Phone, @Code)", JObject.FromObject(new { Phone = Phone(phone), Code = code }));
            Console.WriteLine("SMS to " + Phone(phone) + ": code " + code);
            return Status("Ok", "验证码已发送");
        }

        static DataRow FindAccount(string account)
        {
            var rows = Select("select * from Account where Account=@Account", JObject.FromObject(new { Account = account })).Rows;
            return rows.Count == 0 ? null : rows[0];
        }

        static object SendResetCode(JObject model)
        {
            var account = FindAccount((string)model["SendAccount"]);
            if (account == null) return Status("NoAccount", "账号不存在");
            if ((string)account["Phone"] != Phone((string)model["PhoneNumberSet"])) return Status("PhoneMismatch", "手机号码与该账号绑定的号码不一致");
            return SendCode((string)model["PhoneNumberSet"]);
        }

        /// <summary>A code is good once, for the phone it was sent to.</summary>
        static bool TakeCode(JObject body)
        {
            var values = JObject.FromObject(new { Phone = Phone((string)body["Phone"]), Code = (string)body["Code"] });
            return Execute("delete from SmsCode where Phone=@Phone and Code=@Code", values) > 0;
        }

        static object Register(JObject body)
        {
            if (FindAccount((string)body["Account"]) != null) return Status("AccountExists", "该账号已被注册");
            if (!TakeCode(body)) return Status("CodeError", "验证码错误");
            body["Phone"] = Phone((string)body["Phone"]);
            Execute("insert into Account (Account, Password, ControlPassword, Phone, AgentID) values (@Account, @Password, @ControlPassword, @Phone, @AgentID)", body);
            return Status("Ok", "注册成功");
        }

        static object ResetPassword(JObject body)
        {
            var account = FindAccount((string)body["Account"]);
            if (account == null) return Status("NoAccount", "账号不存在");
            if ((string)account["Phone"] != Phone((string)body["Phone"])) return Status("PhoneMismatch", "手机号码与该账号绑定的号码不一致");
            if (!TakeCode(body)) return Status("CodeError", "验证码错误");
            Execute("update Account set Password=@Password, ControlPassword=@ControlPassword where Account=@Account", body);
            return Status("Ok", "密码重置成功");
        }
    }
}
