// Stand-in for the external flash tool that burns RS and RC robots (a Windows program of its own),
// which these machines lack. It reads the file named in update_version_data[1], counts its pages
// and reports them as burned one by one in the background; a missing file fails with a message.
using System;
using System.IO;
using System.Threading;

namespace SW_Version_Programmer
{
    public class FormMain
    {
        private const int PAGE_SIZE = 256;
        private const int PAGE_TIME = 50;

        /// <summary>
        /// 1 while programming, 2 done, any other value failed.
        /// </summary>
        public int m_result;
        public string user_info_str = "";
        private readonly string[] Update_version_data;
        private uint Received_pages;
        private uint Total_pages;

        public FormMain(string[] update_version_data)
        {
            Update_version_data = update_version_data;
        }

        public void Start_programming()
        {
            string path = Update_version_data[1];
            if (!File.Exists(path))
            {
                user_info_str = "Can't open the file " + path;
                m_result = 3;
                return;
            }
            Total_pages = (uint)((new FileInfo(path).Length + PAGE_SIZE - 1) / PAGE_SIZE);
            Received_pages = 0;
            m_result = 1;
            new Thread(() =>
            {
                for (; Received_pages < Total_pages; Received_pages++)
                    Thread.Sleep(PAGE_TIME);
                m_result = 2;
            }) { IsBackground = true }.Start();
        }

        public uint Get_received_pages_number()
        {
            return Received_pages;
        }

        public uint Get_total_pages_number()
        {
            return Total_pages;
        }
    }
}
