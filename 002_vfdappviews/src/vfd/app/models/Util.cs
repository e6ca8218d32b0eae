/*
 * Static helpers shared across the application. Two of them work the desktop: hiding or showing
 * the Windows taskbar through user32, and opening a document with the system's handler. Others
 * turn hex strings into colours and build bitmaps, either loaded at a fixed size or filled with
 * one colour. The rest manage the per-user folder under APPDATA. Install creates that folder and
 * has the shared VFD service change the database password, and UnInstall deletes it with
 * everything inside.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Security;
using System.Drawing.Drawing2D;
using Newtonsoft.Json;

using VFD_API;
using vfd.app.views;
using vfd.app.models;

namespace vfd.app.models
{
    public class Util
    {
        [DllImport("user32.dll")]
        private static extern int FindWindow(string className, string windowText);
        [DllImport("user32.dll")]
        private static extern int ShowWindow(int hwnd, int command);

        private const int SW_HIDE = 0;
        private const int SW_SHOW = 1;
        private const string AppFolderName = "VFD";
        private const string DBFileName = "VFD.db";
        private const string USERFileName = "USERDATA.db";

        private static string sFolder = "";

        /// <summary>
        /// 顯示工作列
        /// </summary>
        /// <param name="i_bShow">true:顯示/false:隱藏</param>
        public static void ShowTaskBar(bool i_bShow)
        {
           // Finds the taskbar by its window class, Shell_TrayWnd, and shows or hides it; this
           // rests on user32 and so works only on Windows.
           int iHwnd = FindWindow("Shell_TrayWnd", "");
           int icommand = i_bShow? SW_SHOW : SW_HIDE;
           ShowWindow(iHwnd, icommand);
        }

        /// <summary>
        /// 將亮色轉為暗色
        /// </summary>
        /// <param name="i_sColorString"></param>
        /// <returns></returns>
        public static string ToDarkColor(string i_sColorString)
        {
            string sResult = "";
            // Only uppercase F becomes 9 and every other character is kept. So "#FFCC00" gives
            // "#99CC00", while lowercase "#ffcc00" comes back unchanged.
            foreach (char c in i_sColorString)
            {
                if ('F' == c)
                    sResult += '9';
                else
                    sResult += c;
            }

            return sResult;
        }

        

        /// <summary>
        /// 解析顏色
        /// </summary>
        /// <param name="i_sColorString">要解析的字串</param>
        /// <returns>結果顏色</returns>
        /// <remarks>ARGB 或 RGB (#或不需#)</remarks>
        public static Color ParseColor(string i_sColorString)
        {
            string sColor = i_sColorString.StartsWith("#")? i_sColorString.Substring(1):i_sColorString;
            int A = 255;
            int R = 0;
            int G = 0;
            int B = 0;
            try
            {
                // Eight digits are read as AARRGGBB, and six as RRGGBB with alpha 255. For
                // example, "#80FF0000" gives alpha 128 and red 255. Any other length leaves opaque
                // black.
                if (8 == sColor.Length)
                {
                    A = Convert.ToInt32(sColor.Substring(0,2), 16);
                    R = Convert.ToInt32(sColor.Substring(2,2), 16);
                    G = Convert.ToInt32(sColor.Substring(4, 2), 16);
                    B = Convert.ToInt32(sColor.Substring(6, 2), 16);
                }
                else if (6 == sColor.Length)
                {
                    R = Convert.ToInt32(sColor.Substring(0, 2), 16);
                    G = Convert.ToInt32(sColor.Substring(2, 2), 16);
                    B = Convert.ToInt32(sColor.Substring(4, 2), 16);
                }
            }
            catch (Exception e) 
            { }
            // A bad hex digit stops parsing without an error; channels already read keep their
            // values, and the rest stay at their defaults.
            return Color.FromArgb(A, R, G, B);
        }

        /// <summary>
        /// 載入指定尺寸圖檔(避免增加image dpi)
        /// </summary>
        /// <param name="i_sPath">圖檔路徑</param>
        /// <param name="i_nWidth">寬度</param>
        /// <param name="i_nHeight">高度</param>
        /// <returns></returns>
        public static Image LoadImageWithSize(string i_sPath,int i_nWidth,int i_nHeight)
        {
            // The result always has the requested pixel size, with the whole source stretched to
            // fill it. A 400×200 file asked for at 100×100 is shrunk four times across and twice
            // down. The caller owns the returned bitmap.
            Bitmap bk = new Bitmap(i_nWidth, i_nHeight);
            // The image loaded from file is let go once drawn, so the file is not held open.
            using (Image img = Image.FromFile(i_sPath))
            using (Graphics g = Graphics.FromImage(bk))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.DrawImage(img, new RectangleF(0, 0, bk.Width, bk.Height), new RectangleF(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
            }
            return bk;
        }

        /// <summary>
        /// Opens a document with the desktop's handler. Mono's shell execute never reaches its
        /// xdg-open fallback (Mono 6.8), so where it fails the opener is started directly.
        /// </summary>
        public static void OpenDocument(string i_sFile)
        {
            try
            {
                System.Diagnostics.Process.Start(i_sFile);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                System.Diagnostics.Process.Start("xdg-open", i_sFile);
            }
        }

        /// <summary>
        /// 取得輸出目錄路徑
        /// </summary>
        /// <returns>輸出目錄路徑</returns>
        public static string GetOutputPath()
        {
                // The folder is the APPDATA environment variable joined with VFD, so it follows
                // whatever that variable holds for the running process.
                return System.IO.Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), AppFolderName);
        }

        /// <summary>
        /// 取得資料庫路徑
        /// </summary>
        /// <returns>資料庫路徑</returns>
        public static string GetDBPath()
        {
            return System.IO.Path.Combine(GetOutputPath(), DBFileName);
        }

        /// <summary>
        /// 安裝整個應用程式架構檔
        /// </summary>
        public static void Install()
        {
            // The path is kept in sFolder. The folder is created only when missing, so repeated
            // installs leave existing files in place.
            sFolder = GetOutputPath();
            if (!Directory.Exists(sFolder))
            {
                Directory.CreateDirectory(sFolder);
            }

            ChangeDbPassword();
        }

        /// <summary>
        /// 移除整個應用程式架構檔
        /// </summary>
        public static void UnInstall()
        {
            string folder = GetOutputPath();
            //Delete Folder
            if (Directory.Exists(folder))
            {
                // The recursive delete removes the database and anything else in the folder.
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// 製作指定顏色的圖
        /// </summary>
        /// <param name="i_nWidth">寬</param>
        /// <param name="i_nHeight">高</param>
        /// <param name="i_cBk">顏色</param>
        /// <returns></returns>
        public static Image MakeImage(int i_nWidth, int i_nHeight, Color i_cBk)
        {
            // Returns a new bitmap filled with one colour; the Graphics is released here, but the
            // bitmap belongs to the caller.
            Bitmap anImage = new Bitmap(i_nWidth, i_nHeight);
            using (Graphics gFx = Graphics.FromImage(anImage))
                gFx.Clear(i_cBk);
            return anImage;
        }

        /// <summary>
        /// 改變資料庫密碼
        /// </summary>
        public static void ChangeDbPassword()
        {
            // Delegates to the shared VFDService singleton, creating it if nothing has used it
            // yet.
            VFDAPIService.GetInst().ChangeDbPassword();
        }
    }
}
