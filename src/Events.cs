/*
 * Data carriers that Manager.Publish hands to the front end. Each class only stores its
 * constructor's arguments in public fields of matching names and does no other work. Program's
 * Print_event lists these fields by reflection and leaves out any that are null. A field passed as
 * null therefore does not show in that output.
 */
using System.Collections.Generic;
using System.Data;
using static Server.GlobalVariables;

namespace Server.Events
{
    // What Manager.Publish sends to the front end: each event only carries what its constructor
    // was given.

    public class UpdateProgressBarEvent
    {
        public ProcesState State;
        /// <summary>
        /// Stored exactly as given; nothing here checks its range.
        /// </summary>
        public double Progress;

        public UpdateProgressBarEvent(ProcesState state, double progress)
        {
            this.State = state;
            this.Progress = progress;
        }
    }

    public class BurningResponseEvent
    {
        /// <summary>
        /// Pairs the outcome of a burn with the message text shown for it.
        /// </summary>
        public bool Success;
        public string Message;

        public BurningResponseEvent(bool success, string message)
        {
            this.Success = success;
            this.Message = message;
        }
    }

    public class UserNotificationEvent
    {
        public string Message;
        public string Title;
        public string Image_path;
        /// <summary>
        /// Button_text and Image_path may be null, and Print_event then omits them.
        /// </summary>
        public string Button_text;
        public bool Hide;
        public string Details;

        public UserNotificationEvent(string message, string title, string image_path, string button_text, bool hide, string details)
        {
            this.Message = message;
            this.Title = title;
            this.Image_path = image_path;
            this.Button_text = button_text;
            this.Hide = hide;
            this.Details = details;
        }
    }

    /// <summary>
    /// Each reference-table read fills its own position and leaves the others null.
    /// </summary>
    public class LanguageTableEvent
    {
        public DataTable Translations;
        public DataTable Translation_users;
        public DataTable New_translation_keys;
        public DataTable Stop_reasons;
        public DataTable Departure_disable_reasons;
        public DataTable Robot_messages;
        public DataTable Edge_end_reasons;
        public DataTable Edge_near_wire_end_reasons;
        public DataTable Operation_stop_states;
        public DataTable Operation_stop_event_types;

        /// <summary>
        /// The ten arguments are all DataTable, so the compiler cannot catch arguments passed out
        /// of order. They are stored in the same order as the fields.
        /// </summary>
        public LanguageTableEvent(DataTable translations, DataTable translation_users, DataTable new_translation_keys, DataTable stop_reasons, DataTable departure_disable_reasons, DataTable robot_messages, DataTable edge_end_reasons, DataTable edge_near_wire_end_reasons, DataTable operation_stop_states, DataTable operation_stop_event_types)
        {
            this.Translations = translations;
            this.Translation_users = translation_users;
            this.New_translation_keys = new_translation_keys;
            this.Stop_reasons = stop_reasons;
            this.Departure_disable_reasons = departure_disable_reasons;
            this.Robot_messages = robot_messages;
            this.Edge_end_reasons = edge_end_reasons;
            this.Edge_near_wire_end_reasons = edge_near_wire_end_reasons;
            this.Operation_stop_states = operation_stop_states;
            this.Operation_stop_event_types = operation_stop_event_types;
        }
    }

    public class ServerSettingEvent
    {
        public DataTable Software_versions;
        public DataTable Robot_models;
        public DataTable Mail_configuration;
        public DataTable Translate_users;

        /// <summary>
        /// All four arguments are DataTable and are stored in the order they are given.
        /// </summary>
        public ServerSettingEvent(DataTable software_versions, DataTable robot_models, DataTable mail_configuration, DataTable translate_users)
        {
            this.Software_versions = software_versions;
            this.Robot_models = robot_models;
            this.Mail_configuration = mail_configuration;
            this.Translate_users = translate_users;
        }
    }

    public class RobotHistoryEvent
    {
        /// <summary>
        /// Holds a reference to the DataHistoryAPI object. Its lists are those of that object at
        /// the time they are read, not a copy made when the event was built.
        /// </summary>
        public Data_History.DataHistoryAPI Data_history;
        /// <summary>
        /// Set separately from Data_history; nothing here ties the flag to the contents of the
        /// lists.
        /// </summary>
        public bool History_found;

        public RobotHistoryEvent(Data_History.DataHistoryAPI data_history, bool history_found)
        {
            this.Data_history = data_history;
            this.History_found = history_found;
        }
    }

    public class DeviceResponseEvent
    {
        /// <summary>
        /// Holds the data words of the answer, as CommunicationDevice.Store_data_words fills them;
        /// Device_type tells which device sent them.
        /// </summary>
        public ResponseInfoType Response_info;
        public DeviceType Device_type;

        public DeviceResponseEvent(ResponseInfoType response_info, DeviceType device_type)
        {
            this.Response_info = response_info;
            this.Device_type = device_type;
        }
    }

    /// <summary>
    /// One BIT or test command result, as Manager.Test_result_handler received it, with the error
    /// and warning texts found for its set bits.
    /// </summary>
    public class TestResultEvent
    {
        public int Bit_test_id;
        public List<string> Param_names;
        public List<int> Param_values;
        /// <summary>
        /// Test_errors and Test_warnings are long, so masks of up to 64 bits fit. A value of 5 sets
        /// bits 0 and 2, giving two entries to look up for message texts.
        /// </summary>
        public long Test_errors;
        public long Test_warnings;
        public bool Test_performed;
        public TestCommandType Test_command;
        /// <summary>
        /// The response time is kept as text, not as a number.
        /// </summary>
        public string Response_time;
        public TestType Test;
        public List<int> Bit_output_values;
        public List<string> Errors_messages;
        public List<string> Warnings_messages;

        public TestResultEvent(int bit_test_id, List<string> param_names, List<int> param_values, long test_errors, long test_warnings, bool test_performed, TestCommandType test_command, string response_time, TestType test, List<int> bit_output_values, List<string> errors_messages, List<string> warnings_messages)
        {
            this.Bit_test_id = bit_test_id;
            this.Param_names = param_names;
            this.Param_values = param_values;
            this.Test_errors = test_errors;
            this.Test_warnings = test_warnings;
            this.Test_performed = test_performed;
            this.Test_command = test_command;
            this.Response_time = response_time;
            this.Test = test;
            this.Bit_output_values = bit_output_values;
            this.Errors_messages = errors_messages;
            this.Warnings_messages = warnings_messages;
        }
    }
}
