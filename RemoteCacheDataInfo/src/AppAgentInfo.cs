/*
 * Keeps per-agent custom values in shared static state and uses them to replace displayed text and
 * images while an agent is logged in. SetAgentItemDetailList fills the shared list.
 * ToAgentTextValue, GetAgentValue and ToAgentImageValue then search it by CommonID or
 * OriginalValue, and fall back to the source text, an empty string or null when nothing matches.
 * Image values are treated as URLs and downloaded by GetImage. ConvertToIcon wraps any image as
 * PNG data inside a one-entry icon.
 */
using Remote.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;

namespace Remote.CacheData.Info
{
    /// <summary>
    /// 代理商控件自定义信息
    /// </summary>
    public static class AppAgentInfo
    {
        /// <summary>
        /// 是否代理商登录
        /// </summary>
        public static bool IsAppAgent
        {
            get
            {
                // Any positive ID counts as an agent login; zero and negative IDs do not.
                if (ManagerAgentID > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// 代理商登录ID
        /// </summary>
        public static int ManagerAgentID { get; set; }
        /// <summary>
        /// 门店ID
        /// </summary>
        public static int ManagerMID { get; set; }

        /// <summary>
        /// Stays null until SetAgentItemDetailList runs, which is why each lookup checks for null
        /// before searching.
        /// </summary>
        private static List<AgentItemExt> AgentItemDetailList { get; set; }

        /// <summary>
        /// set agent custom data
        /// </summary>
        /// <param name="itemList"></param>
        public static void SetAgentItemDetailList(List<AgentItemExt> itemList)
        {

            // A null argument becomes an empty list, so after any call the list is non-null and
            // lookups simply return their fallbacks.
            if (itemList != null)
            {
                AgentItemDetailList = itemList;
            }
            else
            {
                AgentItemDetailList = new List<AgentItemExt>();
            }
        }

        /// <summary>
        /// 预览时转换文本
        /// </summary>
        /// <param name="sourceText"></param>
        /// <returns></returns>
        public static string ToAgentTextValue(string sourceText, string changeValue,string contorlName="")
        {
            try
            {
                // Text passes through unchanged when the agent ID is exactly 0 or there are no
                // items to search.
                if (ManagerAgentID == 0 || AgentItemDetailList == null || AgentItemDetailList.Count == 0)
                {
                    return sourceText;
                }
                AgentItemExt item = null;

                // A control name takes priority and matches on CommonID; without one, the item
                // whose OriginalValue equals changeValue is used. Only the first match counts, so
                // later duplicates are ignored.
                if (!string.IsNullOrEmpty(contorlName))
                {
                    item = (from c in AgentItemDetailList
                            where c.CommonID == contorlName
                            select c).FirstOrDefault();
                }
                else
                {
                    item = (from c in AgentItemDetailList
                            where c.OriginalValue == changeValue
                            select c).FirstOrDefault();
                }

                if (item != null)
                {
                    // An item with a null AgentValue yields null here, not the original text.
                    sourceText = item.AgentValue;
                }
            }
            catch (Exception)
            {
            }
            // Any exception during the lookup is swallowed and the text is returned as it stood at
            // that point.
            return sourceText;

        }

        /// <summary>
        /// 根据comomid 获取代理商值
        /// </summary>
        /// <param name="commonID"></param>
        /// <returns></returns>
        public static string GetAgentValue(string commonID)
        {
            try
            {
                // This lookup does not check ManagerAgentID, so it returns values whenever the
                // list has items, logged in or not.
                if (AgentItemDetailList == null || AgentItemDetailList.Count == 0)
                {
                    return string.Empty;
                }
                AgentItemExt item = null;
               
                item= (from c in AgentItemDetailList
                            where c.CommonID == commonID
                            select c).FirstOrDefault();
                

                if (item != null)
                {
                    return item.AgentValue;
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }


        /// <summary>
        /// 预览图片
        /// </summary>
        /// <param name="commonId"></param>
        /// <returns></returns>
        public static Image ToAgentImageValue(string commonId)
        {
            try
            {
                // With no agent or no items there is no replacement image, and callers get null.
                if (ManagerAgentID == 0 || AgentItemDetailList == null || AgentItemDetailList.Count == 0)
                {
                    return null;
                }
                AgentItemExt item = null;

                if (!string.IsNullOrEmpty(commonId))
                {
                    item = (from c in AgentItemDetailList
                            where c.CommonID == commonId
                            select c).FirstOrDefault();
                }

                if (item != null)
                {
                    // AgentValue is used as an image URL and downloaded on every call; no result
                    // is cached.
                    string imgurl = item.AgentValue;
                    if (!string.IsNullOrEmpty(imgurl))
                    {
                        return GetImage(imgurl);
                    }
                }
            }
            catch (Exception)
            {
            }
            return null;

        }

        public static Image GetImage(string url)
        {
            try
            {
                // Any failure, such as a malformed URL, a network error or data that cannot be
                // decoded, is caught below and returns null.
                var httpWebRequest = WebRequest.Create(url);
                using (var httpWebResponse = httpWebRequest.GetResponse())
                {
                    // check content type - should not begin with "text" 
                    if (httpWebResponse.ContentType.IndexOf("text") != -1)
                    {
                        // this is a text response - no image!!! 
                        var stream = httpWebResponse.GetResponseStream();
                        // A response whose content type contains "text" is read to its end and
                        // discarded, and null is returned instead of an image.
                        var streamReader = new StreamReader(stream, Encoding.UTF8);
                        streamReader.ReadToEnd();
                        return null;
                    }
                    // An image needs its stream for as long as it lives, and the response's stream
                    // closes with the response, so the image is read from a copy in memory.
                    var memoryStream = new MemoryStream();
                    httpWebResponse.GetResponseStream().CopyTo(memoryStream);
                    return Image.FromStream(memoryStream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary> 
        /// Convert an Image to an Icon by embedding it as PNG data
        /// </summary> 
        /// <param name="image"></param> 
        /// <param name="nullTonull">When image is null,receive null ,otherwise thorws ArgumentNullExecption</param> 
        /// <returns></returns> 
        public static Icon ConvertToIcon(Image image, bool nullTonull = false)
        {

            // A null image either returns null or throws, depending on nullTonull.
            if (image == null)
            {
                if (nullTonull)
                {
                    return null;
                }
                throw new ArgumentNullException("image");
            }

            using (var msImg = new MemoryStream())
            using (var msIco = new MemoryStream())
            {
                image.Save(msImg, System.Drawing.Imaging.ImageFormat.Png);
                using (System.IO.BinaryWriter writer = new System.IO.BinaryWriter(msIco))
                {
                    // ICO header: reserved 0, type 1 (icon), and a count of 1 image.
                    writer.Write((short)0); writer.Write((short)1); writer.Write((short)1);

                    // Directory entry: width and height are cast to byte, so 256 becomes 0, which
                    // the ICO format reads as 256, while 300 becomes 44. Next come a colour count
                    // of 0 and a reserved 0.
                    writer.Write((byte)image.Width); writer.Write((byte)image.Height); writer.Write((byte)0);
                    // Colour planes are 0 and bits per pixel are 32.
                    writer.Write((byte)0); writer.Write((short)0); writer.Write((short)32);
                    // The entry records the PNG size and its offset, 22, which is the 6-byte
                    // header plus the 16-byte entry. The PNG bytes follow directly.
                    writer.Write((int)msImg.Length); writer.Write((int)(6 + 16)); writer.Write(msImg.ToArray());
                    writer.Flush();
                    // Rewinds the stream so the Icon reads from the header; the icon is built
                    // before the writer and streams are disposed.
                    writer.Seek(0, SeekOrigin.Begin);
                    return new Icon(msIco);
                }
            }
        }


      
    }

   
}
