/*
 * Returns a course image as an Image and caches it as a .png-named file in a per-user folder under
 * the dataPath app setting. GetClassImage reuses the cached file when it exists. Otherwise it
 * calls SaveClassImage to download the image from its URL and write it to disk. Both methods log
 * any exception and return null.
 */
using Elrivio.Comm;
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Net;

namespace Elrivio.Comm
{
    public class ClassImage
    {
        private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(ClassImage));
        private static Image SaveClassImage(string saveImgPath, string classImgPath)
        {
            try
            {
                WebRequest request = WebRequest.Create(classImgPath);
                WebResponse response = request.GetResponse();
                using (Stream stream = response.GetResponseStream())
                {
                    // The downloaded image is both saved and returned, so the first call needs no
                    // second read from the file.
                    Image classImg = Image.FromStream(stream);
                    classImg.Save(saveImgPath);
                    return classImg;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        public static Image GetClassImage(string userName, string imgName, string classClassImage)
        {
            try
            {
                string folderPath = ConfigurationManager.AppSettings["dataPath"] + @"\" + userName + @"\";
                FileInfo fi = new FileInfo(folderPath);
                //判断文件夹是否存在，不存在则创建文件夹
                if (!Directory.Exists(fi.DirectoryName))//文件夹不存在，创建文件夹
                {
                    Directory.CreateDirectory(fi.DirectoryName);
                }

                string imgPath = folderPath + @"\" + imgName + ".png";
                Image classImg;
                // Only file existence is checked, so once cached the file is not fetched from the
                // URL again.
                if (!File.Exists(imgPath))//如果图片未下载下来则下载并保存
                {
                    classImg = SaveClassImage(imgPath, classClassImage);
                }
                else
                {
                    classImg = new Bitmap(imgPath);
                }
                return classImg;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }
    }
}
