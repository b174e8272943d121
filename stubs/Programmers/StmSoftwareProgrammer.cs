using System;

namespace STM_Software_Programmer
{
    public class FormMain
    {
        public int m_result;

        public void Start(bool start, string[] update_version_data)
        {
            throw new NotImplementedException();
        }

        public void Software_version_program_start()
        {
            throw new NotImplementedException();
        }
    }
}
