using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Remote.Tests
{
    /// <summary>The local database file named by App.config, removed so that each test starts empty.</summary>
    public static class LocalDb
    {
        public static void Reset()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["SQLiteDBPath"]));
        }
    }

    /// <summary>A local HTTP server that serves one PNG of the given size, as a reseller's image URL would.</summary>
    public sealed class ImageServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        public string Url { get; }

        public ImageServer(int width, int height)
        {
            int port = 18700 + new Random().Next(50);
            Url = "http://127.0.0.1:" + port + "/agent.png";
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var png = new MemoryStream();
            using (var bmp = new Bitmap(width, height)) bmp.Save(png, ImageFormat.Png);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = listener.GetContext();
                        context.Response.ContentType = "image/png";
                        context.Response.OutputStream.Write(png.ToArray(), 0, (int)png.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
        }

        public void Dispose() { listener.Close(); }
    }

    /// <summary>
    /// The server stand-in from stubs/, started once for all tests on the port of App.config's
    /// ServerUrl, with a database file of its own. Its console shows the SMS codes it "sends".
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private Process process;
        private readonly List<string> output = new List<string>();

        public StandIn()
        {
            string db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standin.db");
            File.Delete(db);
            Start();
        }

        /// <summary>Starts it (again after Stop) on the same database file.</summary>
        public void Start()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            process = Process.Start(new ProcessStartInfo("mono", "ManagementServer.exe " + new Uri(ConfigurationManager.AppSettings["ServerUrl"]).Port + " standin.db")
            {
                WorkingDirectory = dir,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            process.OutputDataReceived += (s, e) => { lock (output) output.Add(e.Data); };
            process.BeginOutputReadLine();
            Wait(() => Last("listening") != null || process.HasExited, false);
            Assert.False(process.HasExited, "the stand-in did not start");
        }

        /// <summary>Runs SQL on the stand-in's own database file, as whoever runs it may.</summary>
        public static DataTable Table(string sql)
        {
            using (var conn = new SQLiteConnection("Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "standin.db")))
            using (var adapter = new SQLiteDataAdapter(sql, conn))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        /// <summary>The code of the last SMS the stand-in "sent" to this phone.</summary>
        public string CodeSentTo(string phone)
        {
            Wait(() => Last("SMS to " + phone + ":") != null, true);
            return Regex.Match(Last("SMS to " + phone + ":"), @"code (\d+)").Groups[1].Value;
        }

        private string Last(string start)
        {
            lock (output) return output.LastOrDefault(l => l != null && l.StartsWith(start));
        }

        /// <summary>Waits until the condition holds, ten seconds at most, pumping the UI thread's messages if asked.</summary>
        public static void Wait(Func<bool> condition, bool pump)
        {
            var until = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < until)
            {
                if (pump) Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition(), "timed out");
        }

        public void Dispose()
        {
            Stop();
        }

        public void Stop()
        {
            process.Kill();
            process.WaitForExit();
            lock (output) output.Clear();
        }
    }

    [CollectionDefinition("StandIn")]
    public class StandInCollection : ICollectionFixture<StandIn> { }
}
