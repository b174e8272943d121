using System;

namespace SW_Version_Programmer
{
    public class FormMain
    {
        public int m_result;
        public string user_info_str = "";

        public FormMain(string[] update_version_data)
        {
            throw new NotImplementedException();
        }

        public void Start_programming()
        {
            throw new NotImplementedException();
        }

        public uint Get_received_pages_number()
        {
            throw new NotImplementedException();
        }

        public uint Get_total_pages_number()
        {
            throw new NotImplementedException();
        }
    }
}
