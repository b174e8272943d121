// Stand-in for the external STM flash tool that burns RX and RT robots (a Windows program of its
// own), which these machines lack. It reads the file named in update_version_data[1] and succeeds
// when the file is there and not empty; it fails otherwise.
using System.IO;

namespace STM_Software_Programmer
{
    public class FormMain
    {
        /// <summary>
        /// 2 done, any other value failed.
        /// </summary>
        public int m_result;
        private string[] Update_version_data;

        public void Start(bool start, string[] update_version_data)
        {
            Update_version_data = update_version_data;
        }

        public void Software_version_program_start()
        {
            string path = Update_version_data[1];
            m_result = File.Exists(path) && new FileInfo(path).Length > 0 ? 2 : 3;
        }
    }
}
