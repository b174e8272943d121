using System;
using System.Collections.Generic;
using static Server.GlobalVariables;

namespace Server
{
    /// <summary>
    /// Writes the files of an .rks package into the RK robot's flash buffer through its loader.
    /// </summary>
    public class RkSoftwareProgrammer
    {
        /// <summary>
        /// Every result above Success is a failure.
        /// </summary>
        public enum RkSoftwareProgrammerResultType
        {
            Already_updated,
            Success,
            No_response,
            Write_failed,
            Verify_failed
        }

        public CommunicationDevice Communication_device;

        public RkSoftwareProgrammer(ref CommunicationDevice communication_device)
        {
            throw new NotImplementedException();
        }

        public bool Start_dfu()
        {
            throw new NotImplementedException();
        }

        public RkSoftwareProgrammerResultType Download_to_flash_buffer(Packer.Fw_file fw_file, byte[] rks_data, bool force, bool verify)
        {
            throw new NotImplementedException();
        }

        public bool Finish_dfu()
        {
            throw new NotImplementedException();
        }

        public string Prepare_user_result_info(Dictionary<PackerFile.PackerTargetType, RkSoftwareProgrammerResultType> results)
        {
            throw new NotImplementedException();
        }
    }
}
