using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Server.Events;
using StandIns;
using Xunit;
using static Server.GlobalVariables;

namespace Server.Tests
{
    /// <summary>
    /// Burning firmware with the flash-tool stand-ins and the robot stand-in's loader,
    /// and the package rules that the RK burn rests on.
    /// </summary>
    public class BurnTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder and no
        /// files are shared.
        /// </summary>
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "burn_tests_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The burn saves the chosen baud rate in the settings (the RS test asserts 57600), so
        /// Dispose writes the value read here back.
        /// </summary>
        private readonly string Saved_baud_rate = Properties.Settings.Default.update_version_baud_rate;
        private readonly RobotStandIn Robot = new RobotStandIn("COM5");

        public BurnTests()
        {
            Directory.CreateDirectory(Folder);
            Robot.Open(1, false);
            Manager.Robot_connection_enable = true;
        }

        public void Dispose()
        {
            Properties.Settings.Default.update_version_baud_rate = Saved_baud_rate;
            Properties.Settings.Default.Save();
            Directory.Delete(Folder, true);
        }

        private string File_of(string name, int size)
        {
            string path = Path.Combine(Folder, name);
            // Byte i is i * 7 plus the name's length, cut to a byte, so files with names of
            // different lengths differ; for "rs.hex" (6 letters) the bytes run 6, 13, 20 and on.
            File.WriteAllBytes(path, Enumerable.Range(0, size).Select(value => (byte)(value * 7 + name.Length)).ToArray());
            return path;
        }

        private List<object> Burn(RobotAPI robot_api, RobotType robot_type, string path)
        {
            robot_api.Communication_device = Robot;
            Manager.Robot_api = robot_api;
            using (Published_events published = new Published_events())
            {
                // Wait blocks until the burn task ends, so every event is in the list before the
                // collector is disposed.
                Manager.Burn_new_software_verion(robot_type, "57600", path).Wait();
                return published.Events;
            }
        }

        [Fact]
        public void Rs_burn_reports_progress_then_success()
        {
            List<object> events = Burn(new RsAPI(), RobotType.RS_robot, File_of("rs.hex", 2000));

            Assert.IsType<UpdateProgressBarEvent>(events.First());
            Assert.True(events.OfType<BurningResponseEvent>().Single().Success);
            Assert.Equal("57600", Properties.Settings.Default.update_version_baud_rate);
            Assert.True(Robot.Is_open);
        }

        [Fact]
        public void Burn_of_a_missing_file_fails_with_the_flash_tool_message()
        {
            BurningResponseEvent response = Burn(new RcAPI(), RobotType.RC_robot, Path.Combine(Folder, "missing.hex")).OfType<BurningResponseEvent>().Single();

            Assert.False(response.Success);
            Assert.StartsWith("Can't open the file", response.Message);
        }

        [Fact]
        public void Rx_burn_succeeds_once_the_robot_answers()
        {
            List<object> events = Burn(new RobotAPI(), RobotType.RX_robot, File_of("rx.hex", 100));

            Assert.True(events.OfType<BurningResponseEvent>().Single().Success);
        }

        private string Rks_package()
        {
            string rks_path = Path.Combine(Folder, "package.rks");
            Packer.Packer_rks_file(new List<PackerFile> {
                new PackerFile(PackerFile.PackerTargetType.Controller, "STM32", File_of("controller.bin", 300), 0, 0x8000000, 1, 2, 3),
                new PackerFile(PackerFile.PackerTargetType.Monitor, "STM32", File_of("monitor.bin", 200), 0x80000, 0x8000000, 1, 2, 3)
            }, rks_path, "package");
            return rks_path;
        }

        [Fact]
        public void Rk_burn_writes_each_file_at_its_offset_and_skips_them_the_second_time()
        {
            string rks_path = Rks_package();

            BurningResponseEvent first = Burn(new RkAPI(ConnectionType.Serial_port, "COM5"), RobotType.RK_robot, rks_path).OfType<BurningResponseEvent>().Single();

            Assert.True(first.Success, first.Message);
            // The controller file was packed at offset 0 and the monitor at 0x80000 (the fourth
            // PackerFile argument), so each must appear at that offset in the loader's flash
            // buffer.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Folder, "controller.bin")), Robot.Flash_buffer.Take(300));
            Assert.Equal(File.ReadAllBytes(Path.Combine(Folder, "monitor.bin")), Robot.Flash_buffer.Skip(0x80000).Take(200));
            Assert.True(Manager.Robot_dummy(Manager.SHORT_TIME_FOR_ROBOT_RESPONSE));

            BurningResponseEvent second = Burn(Manager.Robot_api, RobotType.RK_robot, rks_path).OfType<BurningResponseEvent>().Single();

            Assert.True(second.Success);
            Assert.Contains("Controller: Already_updated", second.Message);
        }

        [Fact]
        public void Rk_burn_needs_a_package_or_an_image()
        {
            BurningResponseEvent response = Burn(new RkAPI(ConnectionType.Serial_port, "COM5"), RobotType.RK_robot, File_of("notes.txt", 10)).OfType<BurningResponseEvent>().Single();

            Assert.False(response.Success);
            Assert.StartsWith("You must choose rks file", response.Message);
        }

        private static string Hex_record(int address, int type, params byte[] data)
        {
            byte[] record = new[] { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type }.Concat(data).ToArray();
            // The checksum is the two's complement of the byte sum: for Hex_record(0, 1) the bytes
            // 00 00 00 01 sum to 1, so the record ends FF, giving ":00000001FF".
            return ":" + string.Concat(record.Select(value => value.ToString("X2"))) + ((byte)-record.Sum(value => value)).ToString("X2");
        }

        [Fact]
        public void Hex_with_an_extended_address_converts_to_a_bin_with_filled_gaps()
        {
            string hex_path = Path.Combine(Folder, "image.hex");
            // The type 4 record sets the upper address to 0x0800, then data at 0x0008 comes before
            // data at 0x0000; the expected bin starts at the lowest address and fills bytes 4 to 7
            // with 0xFF.
            File.WriteAllLines(hex_path, new[] {
                Hex_record(0, 4, 0x08, 0x00), Hex_record(0x0008, 0, 0xAA, 0xBB), Hex_record(0x0000, 0, 0xDE, 0xAD, 0xBE, 0xEF), Hex_record(0, 1)
            });

            Packer.Convert_hex_file_to_bin_file(hex_path);

            Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF, 0xFF, 0xFF, 0xFF, 0xFF, 0xAA, 0xBB }, File.ReadAllBytes(Path.Combine(Folder, "image.bin")));
        }

        [Fact]
        public void Only_a_whole_package_unpacks()
        {
            byte[] package = File.ReadAllBytes(Rks_package());

            List<Packer.Fw_file> files = Packer.Unpack_fw_info(package);
            Assert.Equal(new[] { 0, 0x80000 }, files.Select(file => file.fbuff_offset));
            // 0xCBF43926 is the standard CRC-32 check value for the ASCII text "123456789".
            Assert.Equal(0xCBF43926u, Packer.Crc32(Encoding.ASCII.GetBytes("123456789"), 0, 9));
            // A package one byte short, or a file that is not a package at all, must unpack to an
            // empty list.
            Assert.Empty(Packer.Unpack_fw_info(package.Take(package.Length - 1).ToArray()));
            Assert.Empty(Packer.Unpack_fw_info(Encoding.ASCII.GetBytes("PK not a package")));
        }
    }
}
