/*
 * Reads the serial number of a disk volume through the Windows GetVolumeInformation API, either
 * for a given drive letter or for the root of the current drive. Only the serial is requested; the
 * name buffers are passed as null and nothing else is read back.
 */
using System;
using System.Runtime.InteropServices;

namespace Elrivio.Comm
{
    public class HardDiskVal
    {
        [DllImport("kernel32.dll")]
        private static extern int GetVolumeInformation(
        string lpRootPathName,//目录的如： c:\\ 即磁盘分区中的根目录,如果为null则获取当前程序所在目录
        string lpVolumeNameBuffer,//卷 标名称的字符串
        int nVolumeNameSize,//卷 标字符串长度
        ref int lpVolumeSerialNumber,//硬盘卷标序列号
        int lpMaximumComponentLength,//根目录中定义文件的最长文件名的长度
        int lpFileSystemFlags,//所选定的根目录下的文件系统有关的参数
        string lpFileSystemNameBuffer,//存放文件系统名称的字符串，如FAT ,NTFS

        int nFileSystemNameSize//文件系统名字符串长度
        );

        /// <summary>
        /// 功能：获取硬盘卷标号
        /// </summary>
        /// <param name="drvID">指定硬盘所在的盘符</param>
        /// <returns>得到的硬盘卷标号</returns>
        public static int HDVal(string drvID)
        {
            int serialNumber = 0, re1, re2, re3 = 0;
            string re4 = null, re5 = null;
            // The drive letter gets :\ appended, so C becomes C:\. serialNumber starts at 0, so a
            // call that writes no serial returns 0.
            re1 = GetVolumeInformation(
                drvID + ":\\",
                re4,
                256,
                ref serialNumber,
                re2 = 0,
                re3 = 0,
                re5,
                256);
            // The sign is dropped, so a serial such as -1234 comes back as 1234.
            return Math.Abs(serialNumber);
        }

        public static int HDVal()
        {
            // GetFullPath on a lone backslash gives the root of the current directory's drive,
            // e.g. D:\ when the process runs from a folder on D.
            var dir = System.IO.Path.GetFullPath(@"\");
            int serialNumber = 0, re1, re2, re3 = 0;
            string re4 = null, re5 = null;
            re1 = GetVolumeInformation(
                dir,
                re4,
                256,
                ref serialNumber,
                re2 = 0,
                re3 = 0,
                re5,
                256);
            return Math.Abs(serialNumber);
        }
    }
}
