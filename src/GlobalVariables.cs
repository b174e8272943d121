/*
 * Gathers the program's shared definitions in one static class: numeric codes for wire, bumper,
 * handle and charge states, byte offsets into short and long communication packets, folder, table,
 * column and stored-procedure names, and many plain record types for tests, debug captures,
 * settings, graphs and robot configuration. The static lists and dictionaries are declared without
 * initializers, so each stays null until assigned. SQLTestingTableType turns the column-name
 * constants into six DataTables shaped for table-valued parameters, which ties the data layer to
 * these strings. OutgoingPacketsQueue holds the only real behaviour. Producers Enqueue byte
 * packets with a priority under a Mutex, and an AutoResetEvent is signalled for each accepted
 * packet. Removal takes two separately locked calls, Index_get_by_priority and then
 * Dequeue(index).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading;
using Newtonsoft.Json.Serialization;
namespace Server {
  /// <summary>
  /// A static class cannot be instantiated, so outside code reaches every nested type and member
  /// through the class name, as in GlobalVariables.TestType or GlobalVariables.Zone_name.
  /// </summary>
  public static class GlobalVariables {

    /// <summary>
    /// These are const values, so each is copied into every assembly that references it at compile
    /// time, and changing one takes effect only after those assemblies are rebuilt. In these
    /// formats 'HH' is the 24-hour clock and 'mm' means minutes, while 'MM' means month. In a .NET
    /// custom format, '/' and ':' are replaced by the current culture's separators, so the output
    /// matches these literals only under a culture that uses them, such as the invariant culture.
    /// </summary>
    public const string DATE_TIME_FORMAT = "dd/MM/yyyy HH:mm";
    /// <summary>
    /// TIME_FORMAT and DATE_FORMAT are the two halves of DATE_TIME_FORMAT in reverse order. A value
    /// formatted with DATE_TIME_FORMAT can therefore be split at its single space, and each part
    /// parsed with DATE_FORMAT and TIME_FORMAT.
    /// </summary>
    public const string TIME_FORMAT = "HH:mm";
    public const string DATE_FORMAT = "dd/MM/yyyy";
    public const int DEBUG_MAX_PARAM = 150;
    /// <summary>
    /// Fixed label strings. Any code that compares stored labels with them must use exactly this
    /// spelling, including the spaces, because string equality in C# is ordinal and case-sensitive
    /// by default.
    /// </summary>
    public const string DEBUG_SAVED_USER_SELECTED_NAME = "User Selection";
    public const string DEBUG_SAVED_TIME_STAMP_NAME = "Time Stamp";
    /// <summary>
    /// Front wire states use values 0 to 3, which fit in the low two bits. Numerically,
    /// WIRE_STATE_ALL_OUTSIDE (3) equals WIRE_STATE_LEFT | WIRE_STATE_RIGHT (1 | 2), so a test of a
    /// single bit cannot tell LEFT or RIGHT from ALL_OUTSIDE; compare the whole value with ==
    /// instead.
    /// </summary>
    public const int WIRE_STATE_ALL_INSIDE = 0;
    public const int WIRE_STATE_LEFT = 1;
    public const int WIRE_STATE_RIGHT = 2;
    public const int WIRE_STATE_ALL_OUTSIDE = 3;
    /// <summary>
    /// Each rear value is the matching front value shifted left by four bits (1 &lt;&lt; 4 = 16, 2
    /// &lt;&lt; 4 = 32, 3 &lt;&lt; 4 = 48), so a rear state occupies bits 4–5 and can share one
    /// byte with a front state in bits 0–1. Example: 33 is 32 + 1, and (33 &amp; 48) gives 32, rear
    /// right, while (33 &amp; 3) gives 1, front left. Both ALL_INSIDE values are 0, so a zero byte
    /// reads as inside for both wires.
    /// </summary>
    public const int REAR_WIRE_STATE_ALL_INSIDE = 0;
    public const int REAR_WIRE_STATE_LEFT = 16;
    public const int REAR_WIRE_STATE_RIGHT = 32;
    public const int REAR_WIRE_STATE_ALL_OUTSIDE = 48;
    /// <summary>
    /// ROBOT_DEFINE_* and ROBOT_WIRE_TYPE_* reuse the numbers 0 and 1. An int holding 0 reads as
    /// LEFT or as FRONT depending only on which set the caller meant, so such values should not be
    /// mixed in one field.
    /// </summary>
    public const int ROBOT_DEFINE_LEFT = 0;
    public const int ROBOT_DEFINE_RIGHT = 1;
    public const int ROBOT_WIRE_TYPE_FRONT = 0;
    public const int ROBOT_WIRE_TYPE_REAR = 1;

    /// <summary>
    /// Shared program state declared without initializers. The reference fields start null,
    /// Received_all_robot_settings starts false and Number_of_eeproms_in_robot starts 0 until some
    /// code assigns them, so every reader must allow for the null case. As plain static fields they
    /// carry no locking of their own.
    /// </summary>
    public static List<UserSettingType> User_settings_dictionary;
    /// <summary>
    /// These three dictionaries map names to ints. Dictionary&lt;string,int&gt; compares keys
    /// ordinally and case-sensitively by default, so a lookup must use the exact stored spelling,
    /// and the indexer throws KeyNotFoundException for a missing name where TryGetValue would
    /// return false.
    /// </summary>
    public static Dictionary<string, int> Telemetry_data_dictionary;
    public static Dictionary<string, int> Eeprom_string_dictionary;
    public static Dictionary<string, int> Analog_data_dictionary;
    /// <summary>
    /// Each APIEepromParameterType starts with Parameter_value and Parameter_default_value at 0
    /// from its constructor. A 0 in this list may therefore be either a read value or the
    /// constructor's starting value.
    /// </summary>
    public static List<APIEepromParameterType> Eeprom_param_values;
    public static bool Received_all_robot_settings;
    public static int Number_of_eeproms_in_robot;
    /// <summary>
    /// ServerSettingsInfo has an empty constructor, so a freshly created instance also has
    /// Last_used_com_ports null and every string null rather than empty.
    /// </summary>
    public static ServerSettingsInfo Server_settings;
    public static List<RobotUserMessageType> Robot_user_messages;
    public static List<RobotEdgeEndReasonType> Robot_edge_end_reasons;
    public static List<BitMessagesType> Bit_messages;
    public static List<DebugInfoType> Debug_info_Table;
    /// <summary>
    /// Rows of RobotStopReasonsType. That type has no constructor, so rows built with new start
    /// with RobotType.None, zero ids and null strings.
    /// </summary>
    public static List<RobotStopReasonsType> Stop_reasons;
  #region Debug
    /// <summary>
    /// Every prefix ends with "\r\n", so text matched against an entry must keep the same
    /// carriage-return and line-feed ending. The list is a mutable static, so Add or Remove on it
    /// changes what every reader sees.
    /// </summary>
    public static List<string> DebugStringsMessages = new List<string>() {
     "debug wire:\r\n", "battery cell volt fix\r\n", "debug battery & charge:\r\n"
    };
  #endregion
    #region FrontBoard

    /*old protocol*/
    public const int API_MSG_PREAMBLE = 170; // '0XAA=170'


    /*new protocol*/
    public const int COM_PACKET_INDEX_START_BYTE = 0;
    /// <summary>
    /// Short-packet layout by byte position: start byte at 0, a single size byte at 1, type at 2,
    /// message id at 3, and two indication bytes at 4 and 5. The payload therefore begins at 6,
    /// which is why the API_MSG_TYPE_*_INDEX_* offsets below start at 6. A single size byte can
    /// state at most 255.
    /// </summary>
    public const int COM_PACKET_INDEX_MESSAGE_SIZE = 1;
    public const int COM_PACKET_INDEX_MESSAGE_TYPE = 2;
    public const int COM_PACKET_INDEX_MESSAGE_ID = 3;
    public const int COM_PACKET_INDEX_INDICATION_1 = 4;
    public const int COM_PACKET_INDEX_INDICATION_2 = 5;

    /// <summary>
    /// The long-packet layout adds a format byte at 1 and spreads the size over bytes 2 and 3.
    /// Device type follows at 4, the message id at 5, the indications at 6 and 7, and data from 8.
    /// The message id and both indications sit two positions later than in the short form (3
    /// becomes 5, and 4 and 5 become 6 and 7), so code that reads both forms must choose its offset
    /// set from the packet format first.
    /// </summary>
    public const int COM_LONG_PACKET_INDEX_START_BYTE = 0;
    public const int COM_LONG_PACKET_INDEX_MESSAGE_FORMAT = 1;
    public const int COM_LONG_PACKET_INDEX_MESSAGE_SIZE_1 = 2;
    public const int COM_LONG_PACKET_INDEX_MESSAGE_SIZE_2 = 3;
    public const int COM_LONG_PACKET_INDEX_DEVICE_TYPE = 4;
    public const int COM_LONG_PACKET_INDEX_MESSAGE_ID = 5;
    public const int COM_LONG_PACKET_INDEX_INDICATION_1 = 6;
    public const int COM_LONG_PACKET_INDEX_INDICATION_2 = 7;
    public const int COM_LONG_PACKET_INDEX_START_DATA = 8;

    /// <summary>
    /// Payload offsets in a short A2D message: the count of readings sits at 6, right after
    /// INDICATION_2, and the readings begin at 7, directly after the count byte.
    /// </summary>
    public const int API_MSG_TYPE_A2D_INDEX_A2D_READING_NUMBER = 6;
    public const int API_MSG_TYPE_A2D_INDEX_A2D_READINGS = 7;

    /// <summary>
    /// The BIT result and the EEPROM parameter value both start at 6, the first byte after the
    /// indications, so these payloads begin immediately with no count byte in front of them.
    /// </summary>
    public const int API_MSG_TYPE_BIT_INDEX_BIT_RESULT = 6;

    public const int API_MSG_TYPE_EEPROM_PARAM_GET_INDEX_PARAM_VALUE = 6;

    /// <summary>
    /// These message-type codes are declared int, while UART, MOBILE_APPLICATION and BLUETOOTH
    /// below are declared byte. Comparing a packet byte with either kind works through implicit
    /// widening, but storing one of these int codes into a byte field needs an explicit cast.
    /// </summary>
    public const int API_MSG_TYPE_REAL_TIME_GRAPH = 7;

    public const int API_MSG_TYPE_DEBUG_STR = 9;

    public const int API_MSG_TYPE_DEBUG_DATA = 10;
    /// <summary>
    /// Three consecutive byte codes, 30, 31 and 32. Being byte constants, they can be written into
    /// a byte[] packet without a cast.
    /// </summary>
    public const byte API_MSG_TYPE_UART = 30;
    public const byte API_MSG_TYPE_MOBILE_APPLICATION = 31;
    public const byte API_MSG_TYPE_BLUETOOTH = 32;

    /// <summary>
    /// Same number as the position of ROBOT_CONFIGURATION in ApiMessageIdNames when the names are
    /// counted from 1, the ordering that API_Device_To_Mainboard_Messages also follows.
    /// </summary>
    public const int API_MSG_TYPE_ROBOT_CONFIGURATION = 15;

    /*other shared commands*/
    public const int OLD_BIT_TEST_SIZE = 8;

    public const byte COMMUNICATION_CONNECTOR_KEEP_ALIVE_TIME = 60;
    public const int MAX_PORTS_SETTING_TO_SAVE = 5;
 

    #endregion
    #region language
    /// <summary>
    /// TranslationRowType is a class that does not override Equals or GetHashCode, so this
    /// dictionary compares keys by reference. A lookup succeeds only with the very instance used as
    /// the key, not with a new row holding the same text.
    /// </summary>
    public static Dictionary<TranslationRowType, string> Languages_dictionary;
    /// <summary>
    /// An enum field's default value is its 0 member, so Selected_language starts as
    /// LanguagesType.English until assigned.
    /// </summary>
    public static LanguagesType Selected_language;
    public static List<TranslationRowType> New_translation_keys;
    public const int RS_RED_2_CONFIGURATION = 3;
    public const int RC_RED_2_CONFIGURATION = 4;
  
    /// <summary>
    /// One translatable text with its layout hints. Only source_string, controller_name and
    /// max_width are required. Omitted font fields become empty strings, Font_size becomes 0 and
    /// Is_update becomes false, and Index becomes -1, which differs from any non-negative index
    /// that may be assigned later.
    /// </summary>
    public class TranslationRowType {
      public int Index;
      public string Source_string;
      public string Controller_name;
      public double Max_witdh;
      public string Font_weight;
      public string Font_family;
      public string Font_style;
      public string Font_stretch;
      public double Font_size;
      public bool Is_update;
      public TranslationRowType(string source_string, string controller_name, double max_width, string font_weight = "", string font_family = "", string font_style = "", string font_stretch = "", double font_size = 0, int index = -1, bool is_update = false) {
        this.Index = index;
        this.Source_string = source_string;
        this.Controller_name = controller_name;
        // max_width is kept in the field spelled Max_witdh, and serializers and reflection see
        // that spelling as the member name.
        this.Max_witdh = max_width;
        this.Font_weight = font_weight;
        this.Font_family = font_family;
        this.Font_style = font_style;
        this.Font_stretch = font_stretch;
        this.Font_size = font_size;
        this.Is_update = is_update;
      }

    }

    #endregion

    #region robot state
    /// <summary>
    /// Handle and bumper states are small codes. BUMPER_STATE_FRONT (3) is numerically
    /// BUMPER_STATE_LEFT | BUMPER_STATE_RIGHT, so compare a bumper value with ==; a test of bit 1
    /// alone would also match FRONT.
    /// </summary>
    public const int HANDLE_STATE_CLEAR = 0;
    public const int HANDLE_STATE_LIFT = 1;
    public const int HANDLE_STATE_PRESS = 2;
    public const int BUMPER_STATE_CLEAR = 0;
    public const int BUMPER_STATE_LEFT = 1;
    public const int BUMPER_STATE_RIGHT = 2;
    public const int BUMPER_STATE_FRONT = 3;
    /// <summary>
    /// Charge stages run from 1 to 44 with no gaps, in named blocks: 1–7 normal charging, 8–11
    /// problem, 12–30 charge protocol, 31 discharge, 32–38 current calibration and 39–44 capacity
    /// check. There is no stage 0, so a zero-initialised stage field holds no named stage, and a
    /// block can be tested as a closed range, for example 32 &lt;= stage &amp;&amp; stage &lt;= 38.
    /// </summary>
    public const int CHARGE_STAGE_INIT = 1;
    public const int CHARGE_STAGE_CHARGE_START = 2;
    public const int CHARGE_STAGE_BATTERY_DEAD = 3;
    public const int CHARGE_STAGE_CHARGE_1 = 4;
    public const int CHARGE_STAGE_CHARGE_2 = 5;
    public const int CHARGE_STAGE_CHARGE_3 = 6;
    public const int CHARGE_STAGE_CHARGE_END = 7;
    public const int CHARGE_STAGE_PROBLEM_START = 8;
    public const int CHARGE_STAGE_PROBLEM_CHARGE_VOLT = 9;
    public const int CHARGE_STAGE_PROBLEM_CHARGE_CURRENT = 10;
    public const int CHARGE_STAGE_PROBLEM_END = 11;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_START = 12;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_TRIGGER_1 = 13;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_TRIGGER_2 = 14;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_CHARGE_SOURCE_1 = 15;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_CHARGE_SOURCE_2 = 16;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_CHARGE_VOLT_ON = 17;
    /// <summary>
    /// Inside the protocol block, the receive init step (18) is followed by six numbered receive
    /// steps at 19 to 24 and then the analyze step at 25. The range 18..24 therefore covers the
    /// whole receive phase.
    /// </summary>
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_TELEMETRY_RECEIVE_INIT = 18;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_TELEMETRY_RECEIVE_1 = 19;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_TELEMETRY_RECEIVE_2 = 20;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_TELEMETRY_RECEIVE_3 = 21;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_TELEMETRY_RECEIVE_4 = 22;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_TELEMETRY_RECEIVE_5 = 23;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_TELEMETRY_RECEIVE_6 = 24;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_TELEMETRY_ANALYZE = 25;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_SUCCESS = 26;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_FAILURE = 27;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_ITERATION_1 = 28;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_ITERATION_2 = 29;
    public const int CHARGE_STAGE_CHARGE_PROTOCOL_END = 30;
    public const int CHARGE_STAGE_BATTERY_DISCHARGE = 31;
    public const int CHARGE_STAGE_BATTERY_CURRENT_CALIBRATION_START = 32;
    public const int CHARGE_STAGE_BATTERY_CURRENT_CALIBRATION_INIT = 33;
    public const int CHARGE_STAGE_BATTERY_CURRENT_CALIBRATION_WAIT_1 = 34;
    public const int CHARGE_STAGE_BATTERY_CURRENT_CALIBRATION_WAIT_2 = 35;
    public const int CHARGE_STAGE_BATTERY_CURRENT_CALIBRATION_PERFORM = 36;
    public const int CHARGE_STAGE_BATTERY_CURRENT_CALIBRATION_COMPLETE = 37;
    public const int CHARGE_STAGE_BATTERY_CURRENT_CALIBRATION_END = 38;
    public const int CHARGE_STAGE_BATTERY_CAPACITY_CHECK_START = 39;
    public const int CHARGE_STAGE_BATTERY_CAPACITY_CHECK_INIT = 40;
    public const int CHARGE_STAGE_BATTERY_CAPACITY_CHECK_WAIT = 41;
    public const int CHARGE_STAGE_BATTERY_CAPACITY_CHECK_PERFORM = 42;
    public const int CHARGE_STAGE_BATTERY_CAPACITY_CHECK_COMPLETE = 43;
    public const int CHARGE_STAGE_BATTERY_CAPACITY_CHECK_END = 44;
    /// <summary>
    /// ZONE_ALL_ZONE_NUMBER equals 3 + 4. It matches the seven entries of Zone_name and the Zones
    /// enum values 0 to 6, where indexes 0–2 are the main and separated zones and 3–6 are the
    /// subzones.
    /// </summary>
    public const int ZONE_SEPARATED_ZONE_NUMBER = 3;
    public const int ZONE_MAIN_SUBZONE_NUMBER = 4;
    public const int ZONE_ALL_ZONE_NUMBER = 7;
    /// <summary>
    /// MARKER_NUMBER equals 3 + 10 = 13. marker_name has 14 entries because index 13 holds "None",
    /// so valid markers are 0 to 12 and marker_name[MARKER_NUMBER] is that extra label.
    /// </summary>
    public const int MARKER_DS_NUMBER = 3;
    public const int MARKER_MISC_NUMBER = 10;
    public const int MARKER_NUMBER = 13;
    /// <summary>
    /// 1440 is 24 × 60. It is declared long, so products with it are computed in 64 bits; as an
    /// int, days × 1440 would overflow once days passed 1,491,308.
    /// </summary>
    public const long TIME_MINUTE_IN_DAY = 1440L;
    public const int ACTIVE_ZONE_NOT_SET_INDEX = 3;
    public const int ACTIVE_ZONE_NOT_SET_VALUE = 255;
    public const int PRGORAM_MOW_DEPARTURE_TIME_NOT_SET = 65535;

    /// <summary>
    /// Robot_sensors_state is keyed by int and starts null. StateDebug names the values 0 to 15,
    /// and a member can be cast to int to use as a key; for example, (int)StateDebug.Battery_state
    /// is 6. The dictionary still accepts any int as a key.
    /// </summary>
    public static class RobotState {
      public static Dictionary<int, double> Robot_sensors_state;
      public enum StateDebug {
        Bumper_state = 0,
        Wire_state = 1,
        Lift_state = 2,
        Lift_press_state = 3,
        Tilt_state = 4,
        Slope_state = 5,
        Battery_state = 6,
        Mow_motor_overheat_detect_left = 7,
        Mow_motor_overheat_detect_right = 8,
        local_skill_info_state_cur = 9,
        global_skill_info_state_cur = 10,
        automatic_operation_info_state_cur = 11,
        DS_search = 12,
        System_mode = 13,
        Robot_button_press_bitmap = 14,
        drive_overcurrent_type = 15
      }
    }
    #endregion

    #region json
    /// <summary>
    /// A Json.NET contract resolver that gives every type implementing IDictionary or
    /// IDictionary&lt;,&gt; an array contract. Such a dictionary is written as a list of its
    /// KeyValuePair entries, so {"a":1} becomes [{"Key":"a","Value":1}]. Keys such as the Tuple
    /// keys of TwoKeyDictionary are then written as objects instead of being turned into JSON
    /// property-name strings.
    /// </summary>
    public class DictionaryAsArrayResolver : DefaultContractResolver {
      protected override JsonContract CreateContract(Type objectType) {
        // GetInterfaces returns every interface the type implements, inherited ones included, so
        // subclasses of Dictionary<,> match as well. The generic branch compares against the open
        // definition IDictionary<,>, because a closed interface such as IDictionary<string,int> is
        // never equal to typeof(IDictionary<,>) itself.
        if (objectType.GetInterfaces().Any(i => i == typeof(System.Collections.IDictionary) ||
          (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>)))) {
          return base.CreateArrayContract(objectType);
        }
        // Any other type keeps Json.NET's normal contract choice, such as object, array or
        // primitive.
        return base.CreateContract(objectType);
      }
    }
    #endregion

    #region communications
    /// <summary>
    /// A plain holder for a server address, a message and credentials. The constructor copies the
    /// four arguments as given and checks nothing, so null or empty values pass straight through.
    /// </summary>
    public class HttpParamType {
      public string Dns_path;
      public string Message;
      public string User_name;
      public string Password;

      public HttpParamType(string dns_path, string message, string user_name, string password) {
        this.Dns_path = dns_path;
        this.Message = message;
        this.User_name = user_name;
        this.Password = password;
      }
    }
    /// <summary>
    /// Has the same four fields as HttpParamType but is a separate type, so the compiler will not
    /// accept one where the other is expected.
    /// </summary>
    public class FtpParamType {
      public string Dns_path;
      public string Message;
      public string User_name;
      public string Password;

      public FtpParamType(string dns_path, string message, string user_name, string password) {
        this.Dns_path = dns_path;
        this.Message = message;
        this.User_name = user_name;
        this.Password = password;
      }
    }
    public class SqlParamType {
      public string Dns_path;
      public string Message;
      public string User_name;
      public string Password;
      public string Port;
      public string Default_db;

      /// <summary>
      /// The default_catalog argument is stored in Default_db. Port is a string, so it is kept
      /// exactly as written, including any non-numeric text.
      /// </summary>
      public SqlParamType(string dns_path, string message, string user_name, string password, string port, string default_catalog) {
        this.Dns_path = dns_path;
        this.Message = message;
        this.User_name = user_name;
        this.Password = password;
        this.Port = port;
        this.Default_db = default_catalog;

      }
    }
    /// <summary>
    /// Pairs a database name and table name with a callback that receives a DataTable.
    /// Column_name_for_sorting defaults to null rather than an empty list, so code that sorts by it
    /// must check for null first.
    /// </summary>
    public class DbTablesType {
      public string Db_name;
      public string Table_name;
      public Action<DataTable> Save_table_function;
      public List<string> Column_name_for_sorting; // table columns for sorts - first item is priority sort order - example: sort by software release and then by test id.

      public DbTablesType(string db_name, string table_name, Action<DataTable> save_table_function, List<string> column_name_for_sorting = null) {
        this.Db_name = db_name;
        this.Table_name = table_name;
        this.Save_table_function = save_table_function;
        this.Column_name_for_sorting = column_name_for_sorting;

      }
    }

    public class FtpFileInfoType {
      public string Path;
      public DateTime Date_time;
      /// <summary>
      /// Size is a long, so file sizes above int.MaxValue (about 2 GB) fit without overflow.
      /// </summary>
      public long Size;

      public FtpFileInfoType(string path, DateTime date_time, long size) {
        this.Path = path;
        this.Date_time = date_time;
        this.Size = size;
      }
    }
    #endregion

    #region Robotools translate users
    /// <summary>
    /// A per-user permission record. The constructor sets every flag to false and every string to
    /// empty, so a new instance grants no tab or language access until fields are set one by one.
    /// </summary>
    public class RobotoolsTranslateUserType {
      public string User_name;
      public string Password;
      public bool Active;
      public bool Translate_tab; /*for access translate tab*/
      public bool Version_managemant_tab; /*for access software version tab*/
      public bool Admin_managment;
      public string Admin_name;
      public bool German;
      public bool Danish;
      public bool French;
      public bool Italian;
      public bool Norwegian;
      public bool Swedish;
      public bool Dutch;
      public bool English_validation;
      public bool Language_option;
      public bool Export_to_excel;
      public bool Controller_column;
      public bool Delete_rows;
      public bool First_validation;

      public RobotoolsTranslateUserType() {
        this.User_name = String.Empty;
        this.Password = String.Empty;
        this.Translate_tab = false;
        this.Active = false;
        this.Version_managemant_tab = false;
        this.Admin_managment = false;
        this.Admin_name = String.Empty;
        this.German = false;
        this.Danish = false;
        this.French = false;
        this.Italian = false;
        this.Norwegian = false;
        this.Swedish = false;
        this.Dutch = false;
        this.English_validation = false;
        this.Language_option = false;
        this.Export_to_excel = false;
        this.Controller_column = false;
        this.Delete_rows = false;
        this.First_validation = false;
      }


    }
    #endregion

    #region mail configuration

    /// <summary>
    /// The constructor leaves Smtp null while the other strings become empty. Mail_adresses starts
    /// as an empty list, so addresses can be added without a null check, Feedback_type starts at
    /// MailFeedbackType.None, and Port and Max_size start at 0.
    /// </summary>
    public class MailConfigurationType {
      public string Application_type;
      public MailFeedbackType Feedback_type;
      public string Source_mail;
      public string User_name;
      public string Password;
      public int Port;
      public List<string> Mail_adresses;
      public string Smtp;
      public double Max_size;

      public MailConfigurationType() {
        this.Application_type = String.Empty;
        this.Feedback_type = MailFeedbackType.None;
        this.Source_mail = String.Empty;
        this.User_name = String.Empty;
        this.Password = String.Empty;
        this.Port = 0;
        this.Mail_adresses = new List<string>();
        this.Max_size = 0;
      }

    }
    #endregion

    #region Robotests & RndTools

    /// <summary>
    /// Column names exactly as they appear in the SQL table, spaces included. The order here puts
    /// Required Loops and Required Time before the release ids, which differs from the order of the
    /// SQL_SERVER_TEST_TYPE_TABLE_COLUMN_* constants, so code that relies on position must use this
    /// list's order. A list is mutable even as a static field, so changing it changes it for every
    /// caller.
    /// </summary>
    public static class SqlServerRobotestTestTypeTableColumnNames {
      public static List<string> Column_names = new List<string> { "Test ID", "Test Name", "Robot Type", "Robot Configuration", "Required Loops", "Required Time", "Software Release ID", "Software Test ID", "Mainboard ID", "API version ID" };
    }

    /// <summary>
    /// Twenty-six names with the same text and order as the SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_*
    /// constants, Device Id last. The strings are written twice, so renaming a column means
    /// changing both places.
    /// </summary>
    public static class SqlServerTestCommandsTableColumnNames {
      public static List<string> Column_names = new List<string>
      {"Test Id","Command Id","Loop Id","Command Function Id","Command Name",
        "API Message ID","Api Message Type","Sub Api Message Type","Wait For Result","Parameters",
        "User Message","Image Path","Pass Next Command","Fail Next Command","Pass User Message" ,
        "Fail User Message" ,"Pass Image Path","Fail Image Path" ,"Ok Button Text" ,"Cancel Button Text" ,
        "Internal Command ID" ,"Internal Test ID" ,"Max Communication Retry" ,"Delay" ,"Is Cancel Button Stop Test","Device Id"
      };
    }

    /// <summary>
    /// Fifteen names already wrapped in square brackets, the SQL Server quoting for identifiers
    /// that contain spaces, so they can be placed directly into query text. They are in the same
    /// order as the SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_* constants.
    /// </summary>
    public static class SqlServerTestResultsTableColumnNames {
      public static List<string> Column_names = new List<string>
      {"[Test Id]","[Command Id]","[Result Index]","[Loop Id]","[Result Name]",
       "[Min Expected Value]","[Max Expected Value]","[Analize Function]",
       "[Sampling Time]","[Sampling Number]","[Sampling Delay]",
       "[Sampling Timeout]","[Required Value Min]","[Required Value Max]",
       "[Expected Values]"
      };
    }

    /// <summary>
    /// Six bracketed names in the same order as the SQL_SERVER_TEST_DEVICES_TABLE_COLUMN_*
    /// constants.
    /// </summary>
    public static class SqlServerTestDevicesTableColumnNames {
      public static List<string> Column_names = new List<string>
      {"[Test Id]","[Device Id]","[Device Type]","[Robot Type]",
        "[Device Name]","[Default Com]"
      };

    }

    /// <summary>
    /// Builds six empty DataTables shaped for the six table-valued parameters, plus a parameter map
    /// and an output-parameter list that both start empty. Columns.Add(name) creates string
    /// columns, so every value is held as text and must be convertible to the SQL table type's
    /// column type. When a DataTable is passed as a table-valued parameter, SQL Server matches
    /// columns by position rather than name, so the order of Add calls here must follow each table
    /// type's declared column order.
    /// </summary>
    public class SQLTestingTableType {
      public DataTable TVP_test;
      public DataTable TVP_test_device;
      public DataTable TVP_test_command;
      public DataTable TVP_test_command_params;
      public DataTable TVP_client_test_result;
      public DataTable TVP_client_test_result_details;

      public Dictionary<string, object> Proc_parameters;
      public List<string> Stored_proc_output_param;

      public SQLTestingTableType() {
        Proc_parameters = new Dictionary<string, object>();
        Stored_proc_output_param = new List<string>();
        //structure #1 TVP_test table
        TVP_test = new DataTable();
        // All six tables are created before any columns are added. Each later block only adds
        // columns, and a table without columns cannot hold row values.
        TVP_test_device = new DataTable();
        TVP_test_command = new DataTable();
        TVP_test_command_params = new DataTable();
        TVP_client_test_result = new DataTable();
        TVP_client_test_result_details = new DataTable();

        // Nine columns and no TestID. Literals such as "TestName" hold the same text as the
        // matching SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_* constants, so mixing literals and
        // constants gives one consistent schema.
        TVP_test.Columns.Add("TestName");
        TVP_test.Columns.Add("RobotType");
        TVP_test.Columns.Add("RobotConfiguration");
        TVP_test.Columns.Add(SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_REQUIRED_LOOPS);
        TVP_test.Columns.Add(SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_REQUIRED_TIME);
        TVP_test.Columns.Add("SoftwareReleaseID");
        TVP_test.Columns.Add("SoftwareTestID");
        TVP_test.Columns.Add("MainboardID");
        TVP_test.Columns.Add("APIVersionID");

        //structure #3 TVP_test_device table
        TVP_test_device.Columns.Add("TestID");
        // Six columns in this order: TestID, TestDeviceID, DeviceType, RobotType, DeviceName and
        // DefaultCOM.
        TVP_test_device.Columns.Add("TestDeviceID");
        TVP_test_device.Columns.Add(SQL_SERVER_TEST_DEVICE_TESTING_TABLE_COLUMN_DEVICE_TYPE);
        TVP_test_device.Columns.Add("RobotType");
        TVP_test_device.Columns.Add(SQL_SERVER_TEST_DEVICE_TESTING_TABLE_COLUMN_DEVICE_NAME);
        TVP_test_device.Columns.Add(SQL_SERVER_TEST_DEVICE_TESTING_TABLE_COLUMN_DEFAULT_COM);

        //structure #2 TVP_test_command table
        TVP_test_command.Columns.Add("TestID");
        // Twenty-six columns in all. TestDeviceID is fourth, right after LoopID, while in
        // SqlServerTestCommandsTableColumnNames Device Id comes last; for the parameter binding,
        // only the position in this table counts. The parameter and delay columns are named
        // CommandParameters and CommandDelay, not Parameters and Delay.
        TVP_test_command.Columns.Add("CommandID");
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_LOOP_ID);
        TVP_test_command.Columns.Add("TestDeviceID");
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_COMMAND_FUNCTION_ID);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_COMMAND_NAME);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_API_MESSAGE_ID);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_API_MESSAGE_TYPE);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_SUB_API_MESSAGE_TYPE);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_WAIT_FOR_RESULT);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_PARAMETERS);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_USER_MESSAGE);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_IMAGE_PATH);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_PASS_NEXT_COMMAND);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_FAIL_NEXT_COMMAND);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_PASS_USER_MESSAGE);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_FAIL_USER_MESSAGE);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_PASS_IMAGE_PATH);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_FAIL_IMAGE_PATH);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_OK_BUTTON_TEXT);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_CANCEL_BUTTON_TEXT);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_INTERNAL_COMMAND_ID);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_INTERNAL_TEST_ID);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_MAX_COMMUNICATION_RETRY);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_DELAY);
        TVP_test_command.Columns.Add(SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_CANCEL_BUTTON_STOP_TEST);

        //structure #4 TVP_test_command_params table
        TVP_test_command_params.Columns.Add("TestID");
        // Sixteen columns with no LoopID. Result index and result name are stored under ParamIndex
        // and ParamName, and InputMask and MaxRetry follow ExpectedValues, matching the last two
        // fields of TestCommandParamType.
        TVP_test_command_params.Columns.Add("CommandID");
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_RESULT_INDEX);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_RESULT_NAME);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_MIN_EXPECTED_VALUE);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_MAX_EXPECTED_VALUE);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_ANALIZE_FUNCTION);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_SAMPLING_TIME);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_SAMPLING_NUMBER);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_SAMPLING_DELAY);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_SAMPLING_TIMEOUT);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_REQUIRED_VALUE_MIN);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_REQUIRED_VALUE_MAX);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_EXPECTED_VALUES);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_INPUT_MASK);
        TVP_test_command_params.Columns.Add(SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_MAX_RETRY);

        //structure #5 TVP_client_test_result table
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_CLIENT_ID);
        // Twenty-one columns, beginning with ClientID and TestID. Several of them carry values
        // that TestType also holds: station name, ambient temperature, battery voltage, model and
        // brand ids, serial numbers, and the release, monitor, UI and BLE version ids.
        TVP_client_test_result.Columns.Add("TestID");
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_RESULT_DATE);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_RESULT);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_CLIENT_VERSION);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_STATION_NAME);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_CONNECTION_TYPE);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_AMBIENT_TEMPERATURE);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_BATTERY_VOLTAGE);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_ROBOT_TYPE);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_ROBOT_MODEL_ID);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_ROBOT_BRAND_ID);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_ROBOT_CONFIGURATION);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_ROBOT_SERIAL_NUMBER);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_MAINBOARD_SERIAL);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_SOFTWARE_VERSION_RELEASE);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_SOFTWARE_VERSION_TEST);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_MONITOR_SOFTWARE_VERSION_RELEASE);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_MONITOR_SOFTWARE_VERSION_TEST);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_UI_SOFTWARE_VERSION);
        TVP_client_test_result.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_BLE_SOFTWARE_VERSION);

        //structure #6 TVP_client_test_result_details table
        TVP_client_test_result_details.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_DETAILS_TESTING_TABLE_COLUMN_CLIENT_TEST_RESULT_ID);
        // Three columns, each row tying one measured value to a client test result and, through
        // TestCommandParamsID, to one command parameter row.
        TVP_client_test_result_details.Columns.Add("TestCommandParamsID");
        TVP_client_test_result_details.Columns.Add(SQL_SERVER_CLIENT_TEST_RESULT_DETAILS_TESTING_TABLE_COLUMN_MEASURED_RESULT);


      }
    }

    /// <summary>
    /// One test definition together with its run-time state. The constructor gives every list an
    /// empty instance except Robot_configuration, which stays null, and creates a fresh
    /// Current_command, which in turn creates its own TestDeviceType. Sub_tests starts as an empty
    /// list, so building one TestType never builds nested tests. Test_state starts at Unknown,
    /// while a new command's states start at Init.
    /// </summary>
    public class TestType {
      public int Test_id; //#
      public string Test_name; //#
      public int Robot_type; //#
      public List<int> Robot_configuration; //#
      public int Current_robot_configuration; //#
      public int Software_release_id;  //#
      public int Software_test_id;  //#

      public int Monitor_release_id;  //#
      public int Monitor_test_id;  //#
      public int UI_release_id;  //#
      public int BLE_release_id;  //#
      public int Mainboard_id; //#
      public int Api_version_id; //#

      public string Station_name; //#
      public string Robot_serial_number; //#
      public string Mainboard_serial_number; //#

      public int Robot_model_id;//#
      public int Robot_brand_id;//#
      public string Button_text; //#
      public string Button_image_path; //#
      public bool Show_in_tests; //#
      public bool Show_in_calibrations; //#
      public bool Show_in_bit_test; //#
      public bool Show_in_bit_calibration; //#

      public string Test_image_path; //#
      public string Test_message; //#
      public bool Show_on_debug_mode; //#
      public bool Show_on_beta_version; //#
      public bool Show_on_release_version; //#
      public bool Show_on_dev_version; //#

      public int Required_loops; //#
      /// <summary>
      /// new TimeSpan() is zero, so a Required_time of zero together with a Required_loops of 0 are
      /// the untouched constructor defaults.
      /// </summary>
      public TimeSpan Required_time; //#
      public int Indication_id; //#
      public string Test_description; //#
      public string When_to_run; //#
      public int Ambient_temperature;
      public int Battery_voltage;

      public TestState Test_state;

      /// <summary>
      /// At construction, Current_command is a separate instance from anything in Test_commands.
      /// Once it is set to an element of that list, both names refer to one object, and changes
      /// made through either are visible through both.
      /// </summary>
      public TestCommandType Current_command;
      public List<TestCommandType> Test_commands;

      public List<TestTreeType> Test_tree;

      public List<TestDeviceType> Devices;

      /// <summary>
      /// Each sub-test is a full TestType with its own commands, devices and tree, so the structure
      /// can nest to any depth that the data supplies.
      /// </summary>
      public List<TestType> Sub_tests;

      public TestType() {
        this.Current_command = new TestCommandType();
        this.Test_id = 0; //#
        this.Test_name = String.Empty; //#
        this.Robot_type = 0; //#
        this.Robot_configuration = null; //#
        this.Current_robot_configuration = 0;//#
        this.Monitor_release_id = 0;  //#
        this.Monitor_test_id = 0;  //#
        this.UI_release_id = 0;  //#
        this.BLE_release_id = 0;  //#
        this.Robot_serial_number = String.Empty; //#
        this.Mainboard_serial_number = String.Empty; //#
        this.Station_name = String.Empty; //#
        this.Robot_model_id = 0;//#
        this.Robot_brand_id = 0;//#
        this.Software_release_id = 0;  //#
        this.Software_test_id = 0;  //#
        this.Mainboard_id = 0; //#
        this.Api_version_id = 0; //#
        this.Button_text = String.Empty; //#
        this.Button_image_path = String.Empty; //#
        this.Show_in_tests = false; //#
        this.Show_in_calibrations = false; //#
        this.Show_in_bit_test = false; //#
        this.Show_in_bit_calibration = false; //#
        this.Show_on_debug_mode = false; //#
        this.Show_on_beta_version = false; //#
        this.Show_on_release_version = false; //#
        this.Show_on_dev_version = false; //#
        this.Test_image_path = String.Empty; //#
        this.Test_message = String.Empty; //#
        this.Required_loops = 0; //#
        this.Required_time = new TimeSpan(); //#
        this.Indication_id = 0; //#
        this.Test_description = String.Empty; //#
        this.When_to_run = String.Empty; //#
        this.Ambient_temperature = 0;
        this.Battery_voltage = 0;
        this.Test_commands = new List<TestCommandType>();
        this.Test_state = TestState.Unknown;
        this.Test_tree = new List<TestTreeType>();
        this.Devices = new List<TestDeviceType>();
        this.Sub_tests = new List<TestType>();

      }
    }

    /// <summary>
    /// One step of a test: its flow to the next pass or fail command, dialog texts and retry
    /// settings, followed by run-time fields. The defaults are Loop_id 1, Max_communication_retry
    /// 1, Command_function Sub_test (the enum's 0 value), both buttons None, and both state fields
    /// Init.
    /// </summary>
    public class TestCommandType {

      public int Test_command_id; //#
      public int Test_id; //#
      public int Command_id; //#
      public int Loop_id; //#
      public CommandFunctions Command_function; //#
      public string Command_name; //#
      public int Device_id; //#
      public int Api_message_id; //#
      public int Api_message_type; //#
      public byte Sub_api_message_type; //#
      public bool Wait_for_result; //#
      public int Internal_test_id; //#
      public int Internal_command_id; //#
      public string Parameters; //#
      public string User_message; //#
      public string Image_path; //#
      /// <summary>
      /// Pass_next_command is an int while Fail_next_command is a string, so values read from a
      /// table for these two need different conversions.
      /// </summary>
      public int Pass_next_command; //#
      public string Fail_next_command; //#
      public string Pass_user_message; //#
      public string Pass_Image_Path; //#
      public string Fail_user_message; //#
      public string Fail_Image_Path; //#
      public DialogsUserButton Ok_button_text; //#
      public DialogsUserButton Cancel_button_text; //#
      public int Max_communication_retry; //#
      public int Delay; //#
      public bool Is_cancel_button_stop_test; //#

      public bool Command_performed;
      public List<TestCommandParamType> Test_Results;
      public TestDeviceType Device_type;
      public TestState Internal_test_result;
      public TestState Command_state;
      public Object Command_View;
      public TestCommandType() {
        this.Test_command_id = 0; //#
        this.Test_id = 0; //#
        this.Command_id = 0; //#
        this.Loop_id = 1; //#
        this.Command_function = CommandFunctions.Sub_test; //#
        this.Command_name = String.Empty; //#
        this.Device_id = 0; //#
        this.Api_message_id = 0; //#
        this.Api_message_type = 0; //#
        this.Sub_api_message_type = 0; //#
        this.Wait_for_result = false; //#
        this.Internal_command_id = 0; //#
        this.Internal_test_id = 0; //#
        this.Parameters = String.Empty; //#
        this.User_message = String.Empty; //#
        this.Image_path = String.Empty; //#
        this.Pass_next_command = 0; //#
        this.Fail_next_command = String.Empty; //#
        this.Pass_user_message = String.Empty; //#
        this.Pass_Image_Path = String.Empty; //#
        this.Fail_user_message = String.Empty; //#
        this.Fail_Image_Path = String.Empty; //#
        this.Ok_button_text = DialogsUserButton.None; //#
        this.Cancel_button_text = DialogsUserButton.None; //#
        this.Max_communication_retry = 1; //#
        this.Delay = 0; //#
        this.Is_cancel_button_stop_test = false; //#

        this.Command_performed = false;
        // Each new command owns an empty result list and its own TestDeviceType, so commands never
        // share these objects unless code assigns them.
        this.Test_Results = new List<TestCommandParamType>();
        this.Device_type = new TestDeviceType();
        this.Internal_test_result = TestState.Init;
        this.Command_state = TestState.Init;
      }


    }

    /// <summary>
    /// Limits and sampling settings for one result of a command, plus the values measured. The
    /// nullable bounds start null, so 'no limit' stays distinct from a limit of 0. Expected_values
    /// and BIT_output_values start empty and Result_values starts null. Analize_function defaults
    /// to Recived_value and Result_function to Between_Thresholds, each the 0 member of its enum.
    /// </summary>
    public class TestCommandParamType {
      public int TestCommandParamID;
      public int Test_id;  //#
      public int Command_id;  //#
      public string Result_name;  //#
      public int Loop_id;  //#
      public int Result_index;  //#
      /// <summary>
      /// The expected bounds are double? while the required bounds below are int?, so only the
      /// expected pair can hold a fractional limit. For example, 3.5 fits Min_expected_value but
      /// not Required_value_min.
      /// </summary>
      public double? Min_expected_value;  //#
      public double? Max_expected_value;  //#
      public List<int> Expected_values;  //#
      public int? Required_value_min;  //#
      public int? Required_value_max;  //#
      public ResultAnalizeFunction Analize_function;  //#
      public int Sampling_time;  //#
      public int Sampling_number;  //#
      public int Sampling_delay;  //#
      /// <summary>
      /// Sampling_timeout is nullable while the other sampling settings are plain ints starting at
      /// 0, so only the timeout can be marked as not given.
      /// </summary>
      public int? Sampling_timeout;  //#
      public String Input_mask;  //#
      public int Max_retry;  //#

      public Object Result_values;
      public TestState Result_state;
      public TestResultFunctions Result_function;
      public string Response_time;
      public List<int> BIT_output_values;
      public TestCommandParamType() {
        this.TestCommandParamID = 0;
        this.Test_id = 0;  //#
        this.Command_id = 0;  //#
        this.Result_name = String.Empty;  //#
        this.Result_index = 0;  //#
        this.Loop_id = 1;  //#
        this.Min_expected_value = null;  //#
        this.Max_expected_value = null;  //#
        this.Expected_values = new List<int>();  //#
        this.Result_values = null;
        this.Analize_function = ResultAnalizeFunction.Recived_value;  //#
        this.Sampling_time = 0;  //#
        this.Sampling_number = 0;  //#
        this.Sampling_delay = 0;  //#
        this.Sampling_timeout = null;  //#
        this.Required_value_min = null;  //#
        this.Required_value_max = null;  //#
        this.Input_mask = String.Empty;  //#
        this.Max_retry = 0;  //#
        this.Result_state = TestState.Init;
        this.Result_function = TestResultFunctions.Between_Thresholds;
        this.Response_time = "";
        this.BIT_output_values = new List<int>();
      }
    }

    /// <summary>
    /// Every default here is the 0 member of its enum: No_connection, Robot and None. A new
    /// instance therefore looks the same as one whose fields were never set, apart from the empty
    /// strings.
    /// </summary>
    public class TestDeviceType {
      public int Test_id;
      public int Test_device_id;
      public ConnectionType Connection_type; //#
      public DeviceType Device_type; //#
      public RobotType Robot_type; //#
      public string Device_name; //#
      public string Default_com; //#

      public TestDeviceType() {
        this.Test_id = 0;
        this.Test_device_id = 0;
        Connection_type = ConnectionType.No_connection; //#
        Device_type = DeviceType.Robot; //#
        Robot_type = RobotType.None; //#
        Device_name = String.Empty; //#
        Default_com = String.Empty; //#
      }
    }

    /// <summary>
    /// A flat row for showing one result under its test and command. Min and max are optional and
    /// stay null when omitted, and Response_time always starts as an empty string. Values are
    /// stored as strings, so numbers must be formatted before they are placed here.
    /// </summary>
    public class TestTreeType {
      public string Test_Name;
      public string Command_Name;
      public string Result_Name;
      public string Result_value;
      public string Result_min_value;
      public string Result_max_value;
      public int Test_id;
      public int Command_id;
      public int Result_index;
      public TestState Result_status;
      public string Response_time;
      public TestTreeType(int test_id, int command_id, int result_index, TestState result_status, string test_name, string command_name, string result_name, string result_value, string result_min_value = null, string result_max_value = null) {
        this.Test_id = test_id;
        this.Command_id = command_id;
        this.Result_index = result_index;
        this.Result_status = result_status;
        Test_Name = test_name;
        Command_Name = command_name;
        Result_Name = result_name;
        Result_value = result_value;
        Result_min_value = result_min_value;
        Result_max_value = result_max_value;
        Response_time = "";
      }

    }

    #endregion

    #region SD card
    /// <summary>
    /// Datetime and ColorSet are not set in the constructor, so they keep default(DateTime) and
    /// null. Unlike most types here, the members are auto-properties, which reflection-based
    /// consumers such as WPF data binding can read, whereas public fields are not seen by them.
    /// </summary>
    public class SdFileType {
      public int Id { get; set; }
      public string Name { get; set; }
      public double Size { get; set; }
      public string Content { get; set; }
      public DateTime Datetime { get; set; }
      public bool Is_read { get; set; }
      public string ColorSet { get; set; }

      public SdFileType(bool is_read = false) {
        this.Id = 0;
        this.Name = String.Empty;
        this.Size = 0;
        this.Content = String.Empty;
        this.Is_read = is_read;
      }

    }

    #endregion

    #region Production test procedures
    /// <summary>
    /// Starts with type None and an empty message and result. ProductionProceduresType offers only
    /// None (0) and Set_robot_params (1).
    /// </summary>
    public class ProductionProcedures {
      public ProductionProceduresType Production_procedures_type;
      public string user_message;
      public string result;
      public ProductionProcedures() {
        Production_procedures_type = ProductionProceduresType.None;
        this.user_message = String.Empty;
        this.result = String.Empty;
      }
    }
    public enum ProductionProceduresType {
      None = 0,
      Set_robot_params = 1 // Test #1117
    }
    #endregion
    #region graphs
    public class DateTimeStringPair {
      public DateTime DateTime;
      public string String;

      /// <summary>
      /// Copies both arguments unchanged. A null string is kept as null.
      /// </summary>
      public DateTimeStringPair(DateTime dateTime, string _string) {
        this.DateTime = dateTime;
        this.String = _string;
      }
    }

    /// <summary>
    /// A chart: a title, optional x-axis labels (null when not given) and one or more Graph series,
    /// each a list of Parameter points. The lists are stored by reference, so later changes to the
    /// caller's lists show through in the chart.
    /// </summary>
    public class GraphType {
      public string Title;
      public List<string> X_axis_names;
      public List<Graph> Graphs;

      public GraphType(string title, List<Graph> graphs, List<string> x_axes_name = null) {
        this.Title = title;
        this.Graphs = graphs;
        this.X_axis_names = x_axes_name;
      }

      public class Graph {
        public List<Parameter> Parameters;
        public Graph(List<Parameter> parameters) {
          this.Parameters = parameters;
        }
      }

      public class Parameter {

        public DateTime X_value_date_time;
        public string X_value_string;
        public double Y_value;
        public string Tooltip;
        public Type X_axis_type;
        public string Date_time_format;

        /// <summary>
        /// X_axis_type records the argument's runtime type, typeof(DateTime) here and
        /// typeof(string) in the other constructor, so readers can tell which X field holds the
        /// value. The unused X field keeps its default, DateTime.MinValue here and null in the
        /// other constructor.
        /// </summary>
        public Parameter(DateTime x_value, double y_value, string date_time_format, string tooltip = "") {
          this.X_axis_type = x_value.GetType();
          this.X_value_date_time = x_value;
          this.Y_value = y_value;
          this.Tooltip = tooltip;
          this.Date_time_format = date_time_format;
        }

        /// <summary>
        /// x_value.GetType() throws NullReferenceException when x_value is null, so a string point
        /// needs non-null text. Tooltip defaults to null here but to an empty string in the
        /// DateTime constructor, and Date_time_format stays null.
        /// </summary>
        public Parameter(string x_value, double y_value, string tooltip = null) {
          this.X_axis_type = x_value.GetType();
          this.X_value_string = x_value;
          this.Y_value = y_value;
          this.Tooltip = tooltip;
        }
      }

    }
    #endregion
    #region TwoKeyDictionary
    /// <summary>
    /// A Dictionary keyed by Tuple&lt;TKey1,TKey2&gt;. Tuple compares its items by value, so d[1,
    /// "a"] and a later lookup with Tuple.Create(1, "a") reach the same entry. As with Dictionary,
    /// the getter throws KeyNotFoundException for a missing pair, the setter adds or overwrites,
    /// and Add throws ArgumentException when the pair already exists.
    /// </summary>
    public class TwoKeyDictionary<TKey1, TKey2, TValue> : Dictionary<Tuple<TKey1, TKey2>, TValue> {
      public TValue this[TKey1 key1, TKey2 key2] {
        get {
          return this[Tuple.Create(key1, key2)];
        }
        set {
          this[Tuple.Create(key1, key2)] = value;
        }
      }

      public void Add(TKey1 key1, TKey2 key2, TValue value) {
        base.Add(Tuple.Create(key1, key2), value);
      }

      public bool ContainsKey(TKey1 key1, TKey2 key2) {
        // The single Tuple argument cannot match this two-argument method, so the call resolves to
        // the inherited ContainsKey(Tuple) and does not recurse.
        return this.ContainsKey(Tuple.Create(key1, key2));
      }
    }
    #endregion
    #region history data
    /// <summary>
    /// These history types have no constructors, so new instances start with RobotType.None, zero
    /// ids and null strings.
    /// </summary>
    public class HistoryDataNearWireEndReasonsType {

      public RobotType Robot_type;
      public string Description_binary;
      public int End_reason_id;
      public string Description;
    }

    public class HistoryDataDepartureDisableReasonsType {
      public RobotType Robot_type;
      public int Disable_reason_id;
      public string Disable_reason_description;
      public string Disable_reason_short_description;
    }
    #endregion
    #region stop history data
    /// <summary>
    /// The row type stored in Stop_reasons. Without a constructor, the ids and Stop_alert start at
    /// 0 and the strings start null.
    /// </summary>
    public class RobotStopReasonsType {
      public RobotType Robot_type;
      public int Stop_reason_id;
      public string Stop_reason_descripition;
      public int Operation_status_id;
      public string User_message;
      public int Stop_alert;
    }


    #endregion

    #region zones
    /// <summary>
    /// The area values are strings while the min and max limits are ints, so comparing an area with
    /// a limit first needs a parse of the string.
    /// </summary>
    public class ZonesAreaType {
      public int Zones_id;
      public string Area_square_meter;
      public string Area_square_feet;
      public int Min_area_square_meter;
      public int Min_area_square_feet;
      public int Max_area_square_meter;
      public int Max_area_square_feet;
    }
    /// <summary>
    /// The member order matches Zone_name, so Zone_name[(int)Zones.Zone_B] is "Separated B" and
    /// Zone_name[(int)Zones.Subzone_4] is "SubZone 4".
    /// </summary>
    public enum Zones {
      Main_Zone = 0,
      Zone_A = 1,
      Zone_B = 2,
      Subzone_1 = 3,
      Subzone_2 = 4,
      Subzone_3 = 5,
      Subzone_4 = 6
    }

    #endregion
    #region api message
    /// <summary>
    /// Describes one API message: its name, id, the names of its result values, its parameter
    /// layout and optional sub-commands. Sub_api_command is null when omitted, and through it
    /// messages form a tree. The lists are stored by reference, not copied.
    /// </summary>
    public class ApiMessageCommandType {
      public string Name;
      public int Api_message_id;
      public List<string> Result_Values;
      public List<ApiMessageParameterType> Parameters;
      public List<ApiMessageCommandType> Sub_api_command;

      public ApiMessageCommandType(string name, int api_message_id, List<string> result_Values, List<ApiMessageParameterType> parameters, List<ApiMessageCommandType> sub_api_command = null) {
        this.Name = name;
        this.Api_message_id = api_message_id;
        this.Parameters = parameters;
        this.Result_Values = result_Values;
        this.Sub_api_command = sub_api_command;
      }
    }

    public class ApiMessageParameterType {
      public enum ParameterType {
        Byte = 0,
        Short = 1,
        Long = 2
      }
      public enum ParameterOptions {
        Value = 0,
        List = 1,
        Bool = 2,
        Bitmap = 3,
        TimeSpan = 4,
        Table = 5
      }
      public string Name;
      public ParameterType Type;
      public ParameterOptions Parameter_value_type;
      public Dictionary<string, int> Values;
      /// <summary>
      /// Max_value is long? while Min_value is int?, so an upper limit above int.MaxValue can be
      /// stated, for example 4294967295. A null in any of the three means no value was given.
      /// </summary>
      public int? Default_value;
      public int? Min_value;
      public long? Max_value;
      //internal use
      public int Calculated_value;
      /// <summary>
      /// Save_only_changes starts true and extend_this_values starts false for every parameter,
      /// whatever arguments were passed.
      /// </summary>
      public bool Save_only_changes;
      public bool extend_this_values;

      public ApiMessageParameterType(string name, ParameterType type, ParameterOptions parameter_value_type = ParameterOptions.Value,
        List<string> parameters_name = null, List<int> parameters_value = null, int? default_value = null, int? min_value = null, long? max_value = null) {
        this.Name = name;
        this.Type = type;
        this.Parameter_value_type = parameter_value_type;
        // Values is built only when both lists are given, pairing them by index: names
        // ["Off","On"] with values [0,1] give {"Off":0,"On":1}. A value list shorter than the name
        // list throws ArgumentOutOfRangeException, extra values are ignored, and a repeated name
        // makes ToDictionary throw ArgumentException. With either list null, Values stays null.
        if (parameters_name != null && parameters_value != null)
          this.Values = parameters_name.Select((k, i) => new {
            k,
            v = parameters_value[i]
          }).ToDictionary(x => x.k, x => x.v);
        this.Default_value = default_value;
        this.Min_value = min_value;
        this.Max_value = max_value;
        this.Calculated_value = 0;
        this.Save_only_changes = true;
        this.extend_this_values = false;
      }
    }

    public enum ImageType {
      Operation_status = 0,
      Active_zone = 1,
      Data_history_schema_charging_status = 2,
      Data_history_schema_depart = 3,
      Data_history_schema_operation_starting_mode = 4,
      Data_history_schema_wire_distance = 5
    }

    #endregion
    #region Robot User Messages

    /// <summary>
    /// The defaults are RobotType.None and RobotMessageType.User_message (both 0 members), id 0 and
    /// an empty message.
    /// </summary>
    public class RobotUserMessageType {
      public RobotType Robot_type;
      public RobotMessageType Message_type;
      public int Message_id;
      public string Message;

      public RobotUserMessageType() {
        this.Robot_type = RobotType.None;
        this.Message_type = RobotMessageType.User_message;
        this.Message_id = 0;
        Message = string.Empty;
      }
    }

    public enum RobotMessageType {
      User_message = 0,
      System_failure = 1, //0xAB
      Stop_reason = 2 //0x92
    }

    #region message boxes
    /// <summary>
    /// A message box definition for a test. Both buttons start at DialogsUserButton.None and the
    /// text and image path start empty.
    /// </summary>
    public class BitMessagesType {
      public RobotType Robot_type;
      public int Test_id;
      public int Message_id;
      public string Message;
      public string Image_path;
      public DialogsUserButton Ok_button_text;
      public DialogsUserButton Cancel_button_text;
      public BitMessagesType() {
        this.Robot_type = RobotType.None;
        this.Test_id = 0;
        this.Message_id = 0;
        Message = string.Empty;
        Image_path = string.Empty;
        Ok_button_text = DialogsUserButton.None;
        Cancel_button_text = DialogsUserButton.None;
      }
    }
    /// <summary>
    /// None (0) is the default for both button fields on commands and message boxes. The members
    /// are numbered 0 to 9 in declaration order.
    /// </summary>
    public enum DialogsUserButton {
      None = 0,
      Ok = 1,
      Cancel = 2,
      Yes = 3,
      No = 4,
      Skip = 5,
      Retry = 6,
      Continue = 7,
      Reselect = 8,
      TimeOut = 9
    }


    #endregion






    #endregion
    #region edge end resons
    /// <summary>
    /// Without a constructor, Id starts at 0 and Edge_end_reason starts null.
    /// </summary>
    public class RobotEdgeEndReasonType {
      public int Id;
      public string Edge_end_reason;
    }
    #endregion
    #region user settings
    public class UserSettingType {
      public int Param_index;
      public string Param_name;
      public long Param_value;

      /// <summary>
      /// Param_value is a long, so settings wider than 32 bits keep their full value. The
      /// constructor copies all three arguments unchanged.
      /// </summary>
      public UserSettingType(int param_index, string param_name, long param_value) {
        this.Param_index = param_index;
        this.Param_name = param_name;
        this.Param_value = param_value;
      }
    }
    #endregion
    #region Dealer info

    public class DealerInfoType {
      public string Logo_image_path;
      public string Company_name;
      public string State;
      /// <summary>
      /// All three strings start empty rather than null, so they can be concatenated or measured
      /// without a null check.
      /// </summary>
      public DealerInfoType() {
        this.Logo_image_path = String.Empty;
        this.Company_name = String.Empty;
        this.State = String.Empty;
      }
    }

    public enum DealerDetails {
      logo_path = 0
    }
    #endregion
    #region debugger




    /// <summary>
    /// A saved debug capture: a name and, for each parameter, a series of timestamped values. Both
    /// this constructor and DebugFileParamType's start with empty strings and empty lists.
    /// </summary>
    public class DebugFileDataType {
      public string Debug_name;
      public List<DebugFileParamType> Debug_parameters;
      public DebugFileDataType() {
        this.Debug_name = String.Empty;
        this.Debug_parameters = new List<DebugFileParamType>();
      }
    }
    public class DebugFileParamType {
      public string Name;
      public string Row_id;
      /// <summary>
      /// Param_id is a double while Row_id is a string, so the two identifiers need different
      /// parsing when read from text.
      /// </summary>
      public double Param_id;
      public List<DebugFileParamvaluesType> Values;

      public DebugFileParamType() {
        this.Name = String.Empty;
        this.Row_id = String.Empty;
        this.Param_id = 0;
        this.Values = new List<DebugFileParamvaluesType>();
      }
    }

    public class DebugFileParamvaluesType {
      public DateTime Timestamp;
      public double Value;
      public string Value_string;
      public DebugFileParamvaluesType() {
        // new DateTime() is DateTime.MinValue. Each value point holds both a number and a text
        // form, starting at 0 and empty.
        this.Timestamp = new DateTime();
        this.Value = 0;
        this.Value_string = String.Empty;
      }
    }

    //#2
    public class DebugInfoType {
      /// <summary>
      /// The row type stored in Debug_info_Table. The constructor sets every string to empty, every
      /// count to 0 and Debug_data to an empty list, so a new row needs no null checks.
      /// </summary>
      public RobotType Robot_type;
      public int Debug_id;
      public string Debug_name;
      public List<DebugParametersType> Debug_data;
      public string Row_prefix;
      public int Debug_row_number;
      public int Debug_row_param_count;
      public string Debug_string;
      public string Debug_gruop_name;
      public string Time_stamp;
      public int Debug_row_count;

      public DebugInfoType() {
        this.Robot_type = RobotType.None;
        this.Debug_id = 0;
        this.Debug_name = String.Empty;
        this.Debug_data = new List<DebugParametersType>();
        this.Row_prefix = String.Empty;
        this.Debug_row_number = 0;
        this.Debug_row_param_count = 0;
        this.Debug_string = String.Empty;
        this.Debug_gruop_name = string.Empty;
        this.Time_stamp = string.Empty;
        this.Debug_row_count = 0;
      }
      /// <summary>
      /// One parameter of a debug row. Show_param and Is_duplicated both start false, so a new
      /// parameter is hidden and unmarked until set.
      /// </summary>
      public class DebugParametersType {
        public bool Show_param;
        public string Name;
        public string Value;
        public bool Is_duplicated;
        public DebugParametersType() {
          this.Show_param = false;
          this.Name = String.Empty;
          this.Value = String.Empty;
          this.Is_duplicated = false;
        }
      }
    }

    /// <summary>
    /// Pairs a parameter name with a single timestamped value. A series is made of many such
    /// objects, not of a list inside one.
    /// </summary>
    public class DebugGraphParameterType {
      public string Parameter_name;
      public GraphValueType Graph_Value;

      public DebugGraphParameterType(string parameter_name, GraphValueType graph_Value) {
        Parameter_name = parameter_name;
        Graph_Value = graph_Value;
      }

      public class GraphValueType {

        public DateTime Timestamp { get; set; }
        public double Value { get; set; }
        public GraphValueType(DateTime timestamp, double value) {
          Timestamp = timestamp;
          Value = value;
        }
      }

    }

    /// <summary>
    /// A named debug capture as a list of rows, each row with its own timestamp and parameters, and
    /// each parameter with an Is_selected flag. The constructors store the lists by reference.
    /// </summary>
    public class DebugSaveType {
      public int Debug_id;
      public string Debug_name;
      public List<RowType> Debug_rows;
      public DebugSaveType(int debug_id, string debug_name, List<RowType> debug_rows) {
        this.Debug_id = debug_id;
        this.Debug_name = debug_name;
        this.Debug_rows = debug_rows;
      }
      public class RowType {
        public string Row_name;
        public List<Parameter> Parameters;
        public DateTime Time_stamp;
        public RowType(string debug_row_name, List<Parameter> parameters, DateTime timestamp) {
          Row_name = debug_row_name;
          Parameters = parameters;
          Time_stamp = timestamp;
        }
        public class Parameter {
          public string Name;
          public string Value;
          public bool Is_selected;
          public Parameter(string name, string value, bool is_selected) {
            Name = name;
            Value = value;
            Is_selected = is_selected;
          }
        }

      }

    }

    /// <summary>
    /// Stores a reference to the DataTable, not a copy, so later edits to that table are also seen
    /// through this backup object.
    /// </summary>
    public class LocalDatabaseBackupType {
      public string Database_initial_catalog;
      public string Table_name;
      public DataTable Table;
      public DateTime Last_modify;

      public LocalDatabaseBackupType(string database_initial_catalog, string table_name, DataTable table, DateTime last_modify) {
        this.Database_initial_catalog = database_initial_catalog;
        this.Table_name = table_name;
        this.Table = table;
        this.Last_modify = last_modify;
      }
    }
    #endregion




    #region Other
    /// <summary>
    /// Preallocates 600 APIParametersType objects, each a separate instance, so
    /// api_parameters[i].parameter can be written without a null check or allocation. packet_id
    /// holds two ints starting at 0. An index of 600 or more throws IndexOutOfRangeException.
    /// </summary>
    public class ResponseInfoType {
      public int[] packet_id;
      public int api_message_id;
      public APIParametersType[] api_parameters;
      public ResponseInfoType() {
        packet_id = new int[2];
        api_message_id = 0;
        api_parameters = new APIParametersType[600];
        // Count() on an array returns its Length, here 600. The loop is needed because new
        // APIParametersType[600] alone leaves every element null.
        for (int x = 0; x < api_parameters.Count(); x++) {
          api_parameters[x] = new APIParametersType();
        }
      }
    }


    public class APIParametersType {
      public long parameter;
      public string parameter_string;
      /// <summary>
      /// Each response slot starts as number 0 and an empty string, so an unused slot reads as zero
      /// and empty text.
      /// </summary>
      public APIParametersType() {
        parameter = 0;
        parameter_string = String.Empty;
      }
    }

    public class APIEepromParameterType {
      public string Parameter_name;
      public int Parameter_id;
      public long Parameter_value;
      public long Parameter_default_value;

      /// <summary>
      /// Value and default both start at 0. Only the name and id come from the arguments.
      /// </summary>
      public APIEepromParameterType(string name, int id) {
        this.Parameter_name = name;
        this.Parameter_id = id;
        this.Parameter_value = 0;
        this.Parameter_default_value = 0;
      }
    }
    /// <summary>
    /// Without a constructor, Robot_configuration stays null and the ids start at 0. Robot_type
    /// here is the RobotType enum, while the other BIT types below use a plain int robot_type.
    /// </summary>
    public class BitType {
      public int Test_id; //#
      public RobotType Robot_type;
      public int Bit_id;
      public string Test_name; //#
      public List<int> Robot_configuration; //#
      public int software_release_id; //#
      public int software_test_id; //#
      public int mainboard_id; //#
      public int api_version_id; //#
    }

    /// <summary>
    /// The constructor zeroes the ids and empties the message, so a new error message holds bit
    /// number 0 until set.
    /// </summary>
    public class BitTestErrorMessage {
      public int Test_id; //#
      public int robot_type; //#
      public int Bit_id; //#
      public int error_bit_number; //#
      public string message; //#

      public BitTestErrorMessage() {
        this.Test_id = 0;
        this.robot_type = 0;
        this.Bit_id = 0;
        this.error_bit_number = 0;
        this.message = String.Empty;
      }
    }
    /// <summary>
    /// output_param_names starts as an empty list, so names can be appended right away.
    /// </summary>
    public class BitTestOutputParam {
      public int Test_id; //#
      public int robot_type; //#
      public int Bit_id; //#
      public string test_name; //#
      public List<string> output_param_names; //#

      public BitTestOutputParam() {
        this.Test_id = 0;
        this.robot_type = 0;
        this.Bit_id = 0;
        this.test_name = String.Empty;
        this.output_param_names = new List<string>();
      }
    }
    /// <summary>
    /// All ids start at 0 and input_params starts empty. Each InputParam stores its name and value
    /// exactly as passed.
    /// </summary>
    public class BitTestInputParam {
      public int Test_id; //#
      public int robot_type; //#
      public int Bit_id; //#
      public string test_name; //#
      public int software_release_id; //#
      public int software_test_id; //#
      public int mainboard_id; //#
      public int api_version_id; //#
      public List<InputParam> input_params; //#
      public BitTestInputParam() {
        this.Test_id = 0;
        this.robot_type = 0;
        this.Bit_id = 0;
        this.test_name = String.Empty;
        this.software_release_id = 0;
        this.software_test_id = 0;
        this.mainboard_id = 0;
        this.api_version_id = 0;
        this.input_params = new List<InputParam>();
      }

      public class InputParam {
        public string param_name;
        public int param_value;
        public InputParam(string name, int value) {
          param_name = name;
          param_value = value;
        }
      }
    }

    /// <summary>
    /// Two integer lists, both created empty in the constructor, so callers can add to either
    /// without a null check.
    /// </summary>
    public class DBComplexStringParse {
      public List<int> range1;
      public List<int> range2;
      public DBComplexStringParse() {
        range1 = new List<int>();
        range2 = new List<int>();
      }

    }
    #endregion
    #region Robot configurations
    public class RobotModel {
      public int robot_type;
      public int model_id;
      public string model_name;
      public string product_line_name;
      /// <summary>
      /// The constructor only sets the two strings to empty; robot_type and model_id keep the int
      /// default of 0.
      /// </summary>
      public RobotModel() {
        this.model_name = String.Empty;
        this.product_line_name = string.Empty;
      }

    }
    /// <summary>
    /// Rom_crc null means that no CRC was given, which is distinct from a CRC of 0. cpu_memory_size
    /// defaults to M512KB (value 1), not to the enum's 0 member, M384KB.
    /// </summary>
    public class SoftwareVerions {
      public int Robot_type;
      public int Configuration;
      public List<int> Mainboard_versions;
      public string Software_version_path;
      public int software_version_release_id;
      public int software_version_test_id;
      public List<string> esb;
      public string comments;
      public int? Rom_crc;
      public RobotCpuMemorySize cpu_memory_size;
      public SoftwareVerions() {
        this.Robot_type = 0;
        this.Configuration = 0;
        this.Mainboard_versions = new List<int>();
        this.Software_version_path = String.Empty;
        this.software_version_release_id = 0;
        this.software_version_test_id = 0;
        this.esb = new List<string>();
        this.comments = String.Empty;
        this.Rom_crc = null;
        this.cpu_memory_size = RobotCpuMemorySize.M512KB;
      }

    }
    public class RobotConfigurationInfo {
      public RobotType Robot_type;
      public int Software_configuration_id;
      public int Robot_configuration;
      public int Software_release_id;
      public int Software_test_id;
      public int Monitor_release_id;
      public int Monitor_test_id;
      public int BLE_software_id;
      public int UI_software_id;
      public int Mainboard_version;
      public string Robot_serial_number;
      public string Mainboard_serial_number;
      public string Mainboard_version_name;
      public bool Is_connected;
      public string Software_update_version_path;
      public int? Api_version;
      public int Model_id;
      public int Brand_id;
      public int Wire_signal_type;
      //Circumventing the receiving of some messages from sub boards, to prevent backround thread stuck #2893
      public bool Robot_configuration_recived;

      public int? Rom_crc;
      public RobotCpuMemorySize Cpu_memory_size;
      /// <summary>
      /// The defaults are RobotType.None, zeroed ids and empty strings. Api_version and Rom_crc are
      /// null, meaning not known, Is_connected and Robot_configuration_recived are false, and
      /// Cpu_memory_size is M512KB.
      /// </summary>
      public RobotConfigurationInfo() {
        this.Robot_type = RobotType.None;
        this.Software_configuration_id = 0;
        this.Robot_configuration = 0;
        this.Software_release_id = 0;
        this.Software_test_id = 0;
        this.Monitor_release_id = 0;
        this.Monitor_test_id = 0;
        this.BLE_software_id = 0;
        this.UI_software_id = 0;
        this.Mainboard_version = 0;
        this.Wire_signal_type = 0;
        this.Robot_serial_number = String.Empty;
        this.Mainboard_serial_number = String.Empty;
        this.Mainboard_version_name = String.Empty;
        this.Is_connected = false;
        this.Software_update_version_path = string.Empty;
        this.Api_version = null;
        this.Model_id = 0;
        this.Brand_id = 0;
        this.Rom_crc = null;
        this.Robot_configuration_recived = false;
        this.Cpu_memory_size = RobotCpuMemorySize.M512KB;
      }
    }
    #endregion
    #region robot settings

    /// <summary>
    /// The field initializers give each instance its own arrays, 7 day flags and 8 zone flags, all
    /// false. The four TimeSpan fields start at zero, and both inactive-time switches start false.
    /// </summary>
    public class LawnOptionsInfo {
      public bool program_enable;
      public bool show_program_enable;
      public bool incative_time1_enable; //Does inactive time 1 is used or not
      public bool incative_time2_enable; //Does inactive time 2 is used or not
      public TimeSpan inactive_hour_from_1; //inactive hours
      public TimeSpan inactive_hour_to_1;
      public TimeSpan inactive_hour_from_2; //inactive hours
      public TimeSpan inactive_hour_to_2;
      public bool[] inactive_days = new bool[7]; //inactive days - based on start day 0 = sunday , 6 = Saturday
      public bool[] program_zones_enabled = new bool[8]; //zones - based on zone type - main zone 0 , zone A 1 , zone B 2
    }

    /// <summary>
    /// Five per-day arrays of length 7, indexed by Days (Sunday 0 to Saturday 6). This is the same
    /// numbering as System.DayOfWeek, so (int)DateTime.Now.DayOfWeek indexes them directly.
    /// mow_time_required starts as seven nulls, not empty strings.
    /// </summary>
    public class LawnOptionsAlternativeInfo {
      public bool program_schedule_on_off; //departure enable
      public bool[] active_days = new bool[7]; //Active Days -based on start day 0 = sunday , 6 = Saturday
      public TimeSpan[] departure_time = new TimeSpan[7]; //hours to depart -based on start day 0 = sunday , 6 = Saturday
      public string[] mow_time_required = new string[7]; //mow time in minoutus -based on start day 0 = sunday , 6 = Saturday
      public int[] active_zones = new int[7]; //Active zones -based on start day 0 = sunday , 6 = Saturday
    }

    #endregion
    #region Server setting
    /// <summary>
    /// The empty constructor leaves every string and the port list null and both format flags
    /// false.
    /// </summary>
    public class ServerSettingsInfo {
      public string update_version_baud_rate;
      public List<string> Last_used_com_ports;
      public bool distance_format_feet;
      public bool time_format_twelve_hours;
      public string Dealer_logo_image_path;
      public ServerSettingsInfo() { }
    }
    /// <summary>
    /// A priority queue of outgoing byte packets shared between threads. m_items is guarded by a
    /// Mutex, and the AutoResetEvent is set once for each accepted packet. Removing the best packet
    /// takes two calls, Index_get_by_priority and then Dequeue(index), each locking on its own;
    /// Dequeue re-checks the index and returns null when it no longer fits the list.
    /// </summary>
    public class OutgoingPacketsQueue {
      public List<OutgoingPacketsQueueItem> m_items = new List<OutgoingPacketsQueueItem>();
      /// <summary>
      /// Created unsignalled (false), so a thread that waits on it blocks until the first accepted
      /// Enqueue.
      /// </summary>
      public AutoResetEvent m_outgoing_communication_auto_reset_event = new AutoResetEvent(false);
      /// <summary>
      /// A Mutex belongs to the thread that acquired it and may be taken again by that thread.
      /// Every WaitOne must be matched by one ReleaseMutex on the same thread; ReleaseMutex from a
      /// thread that does not own it throws ApplicationException.
      /// </summary>
      private Mutex mutex = new Mutex();
      public int Count {
        get {
          // A null list counts as 0, so loops bounded by Count do not run when m_items has been
          // set to null.
          if (m_items == null)
            return 0;
          else
            return m_items.Count;
        }
      }

      public class OutgoingPacketsQueueItem {
        private const int PRIORITY_VALUE_MAX = 10;
        private const int PRIORITY_VALUE_MIN = 0;
        public byte[] Values;
        public int Priority;
        public DateTime End_time = new DateTime();
        public Object Communication;
        /// <summary>
        /// The priority is clamped to 0..10, so 15 is stored as 10 and -3 as 0. The communication
        /// object arrives by ref but is only read, never reassigned.
        /// </summary>
        public OutgoingPacketsQueueItem(byte[] new_value, ref object new_communication, int new_priority, DateTime new_end_time) {
          this.Values = new_value;
          this.Priority = new_priority;
          this.Communication = new_communication;
          this.End_time = new_end_time;
          if (Priority > PRIORITY_VALUE_MAX)
            Priority = PRIORITY_VALUE_MAX;
          if (Priority < PRIORITY_VALUE_MIN)
            Priority = PRIORITY_VALUE_MIN;
        }
      }

      public void Enqueue(byte[] new_value, ref object communication, int new_priority, int new_timeout = -1) {
        DateTime new_end_time = new DateTime();
        // new_timeout is in seconds: 5 sets End_time five seconds after the call. With the default
        // -1, or with 0, End_time stays at the default DateTime, which is earlier than any current
        // time that Item_is_timeout compares it with.
        if (new_timeout > 0) {
          new_end_time = DateTime.Now.AddSeconds(new_timeout);
        }
        // The mutex is held from the duplicate check to the add, so no other thread can add the
        // same bytes in between; its owner may take it again inside Packet_exist.
        mutex.WaitOne();
        // A packet equal byte for byte to one already queued is dropped, whatever its priority or
        // timeout, and the event is not set. The mutex is released before the early return, so
        // WaitOne and ReleaseMutex calls stay balanced.
        if (Packet_exist(new_value) == true) {
          mutex.ReleaseMutex();
          return;
        }
        OutgoingPacketsQueueItem queue_item = new OutgoingPacketsQueueItem(new_value, ref communication, new_priority, new_end_time);

        m_items.Add(queue_item);
        // The event is set after the item is in the list, so a thread it wakes finds the item. An
        // AutoResetEvent stays set until one waiter passes, so several Enqueue calls made before
        // anyone waits wake only one waiter, once.
        m_outgoing_communication_auto_reset_event.Set();
        mutex.ReleaseMutex();

      }

      /// <summary>
      /// Scans the list for the highest Priority and returns its index, or -1 when the list is
      /// empty. The strict &lt; keeps the first of equal priorities, so priorities [3, 7, 7] give
      /// index 1; since Enqueue appends to the end, the oldest packet of the top priority is
      /// chosen.
      /// </summary>
      public int Index_get_by_priority() {
        int index = -1;
        int highest_priority = 0;
        mutex.WaitOne();
        try {
          if (m_items != null && Count > 0) {
            // Seeding with item 0 instead of with priority 0 means that a queue whose packets all
            // have priority 0 still returns index 0.
            highest_priority = m_items[0].Priority;
            index = 0;
          }
          for (int i = 1; i < Count; i++) {
            int priority = m_items[i].Priority;
            if (highest_priority < priority) {
              highest_priority = priority;
              index = i;
            }
          }
        } catch (Exception ex) {
          Manager.Catch_exception(ex, nameof(Index_get_by_priority));
        }
        // This release follows the try/catch, so it runs even after an exception. The index found
        // before any failure is returned.
        mutex.ReleaseMutex();
        return index;
      }

      /// <summary>
      /// Removes and returns the item at index under the mutex. An index outside 0..Count-1, such
      /// as the -1 returned for an empty queue, gives null and leaves the list unchanged. RemoveAt
      /// shifts later items down by one, so indexes read before this call no longer point at the
      /// same items.
      /// </summary>
      public OutgoingPacketsQueueItem Dequeue(int index) {
        OutgoingPacketsQueueItem item = null;

        mutex.WaitOne();
        try {
          if (Count > index && index >= 0) {

            item = m_items[index];
            m_items.RemoveAt(index);
          }
        } catch (Exception ex) {
          Manager.Catch_exception(ex, nameof(Dequeue));
        }
        mutex.ReleaseMutex();

        return item;
      }

      /// <summary>
      /// Compares each queued packet with new_value using SequenceEqual, which requires equal
      /// length and equal bytes in the same order. The mutex is released on the match path before
      /// returning, or otherwise after the loop, so each call balances its own WaitOne. When the
      /// queue holds items, a null new_value makes SequenceEqual throw ArgumentNullException, which
      /// is passed to Manager.Catch_exception before false is returned.
      /// </summary>
      private bool Packet_exist(byte[] new_value) {
        mutex.WaitOne();
        try {
          for (int x = 0; x < Count; x++) {
            byte[] compare_packet = m_items[x].Values;
            if (compare_packet.SequenceEqual(new_value)) {
              mutex.ReleaseMutex();
              return true;
            }

          }
        } catch (Exception ex) {
          Manager.Catch_exception(ex, nameof(Packet_exist));
        }
        mutex.ReleaseMutex();
        return false;
      }

      /// <summary>
      /// Returns true only when index is within 0..Count-1 and that item's End_time is earlier than
      /// DateTime.Now. An out-of-range index, including -1, gives false.
      /// </summary>
      public bool Item_is_timeout(int index) {
        bool output = false;
        if (Count > index && index >= 0) {
          OutgoingPacketsQueueItem compare_item = m_items[index];
          if (compare_item.End_time < DateTime.Now) {
            output = true;
          }
        }
        return output;
      }
    }

    #endregion
    #region Packer
    public class PackerFile {
      public enum PackerTargetType {
        Controller = 0,
        Monitor = 1,
        UI_loader = 2,
        UI_app = 3
      }

      public PackerTargetType Target;
      public string Mcu;
      public string Bin_file;
      public int Fbuff_offset;
      public int Target_offset;
      public int Version_major;
      public int Version_minor;
      public int Version_patch;

      /// <summary>
      /// The constructor copies every argument unchanged and checks no offset or version number.
      /// </summary>
      public PackerFile(PackerTargetType target, string mcu, string bin_file, int fbuff_offset, int target_offset, int version_major, int version_minor, int version_patch) {
        this.Target = target;
        this.Mcu = mcu;
        this.Bin_file = bin_file;
        this.Fbuff_offset = fbuff_offset;
        this.Target_offset = target_offset;
        this.Version_major = version_major;
        this.Version_minor = version_minor;
        this.Version_patch = version_patch;
      }

    }

    #endregion
    #region general

    /// <summary>
    /// Process steps numbered 0 to 4 in declaration order, from init to finish.
    /// </summary>
    public enum ProcesState {
      init = 0,
      in_process = 1,
      file_download = 2,
      burn = 3,
      finish = 4
    }

    public enum FakeButtons {
      go = 0,
      cancel = 1,
      up = 2,
      down = 3,
      stop = 4
    }
    public enum AllDevices {
      None = 0,
      RS_robot = 1,
      RC_robot = 2,
      RX_robot = 3,
      RK_Robot = 4,
      RT_Robot = 5,
      Ate = 5,
      Docking_station = 6,
      Mulitimeter = 7,
      Gsm = 8,

    }

    /// <summary>
    /// Steps numbered 0 to 13 in declaration order, so (int)state + 1 names the next declared step,
    /// up to Finish at 13.
    /// </summary>
    public enum BackgroundThreadState {
      Start = 0,
      Search_robot_configuration = 1,
      Download_files = 2,
      Get_settings = 3,
      Renew_network_connection = 4,
      Insert_new_traslations = 5,
      Download_files_tamlates = 6,
      Download_loacl_db = 7,
      Download_stm_files = 8,
      Install_ble_drivers = 9,
      Install_dongle_drivers = 10,
      Save_debug_param = 11,
      Build_api_message = 12,
      Finish = 13
    }

    /// <summary>
    /// Numbering starts at 1, so default(ProjectType), which is 0, matches no named member, and an
    /// unset ProjectType field prints as "0".
    /// </summary>
    public enum ProjectType {
      Robotools = 1,
      Robotest = 2,
      Devtools = 3
    }

    public enum SignalTypes {
      A = 0,
      B = 1,
      C = 2
    }

    /// <summary>
    /// None (0) is the default, so an unset command field holds no file operation.
    /// </summary>
    public enum SdCardCommand {
      None = 0,
      Get_files_name = 1,
      Get_file_content = 2,
      Delete_file = 3,
      Delete_all_files = 4
    }

    /// <summary>
    /// English is 0, the default, which is why Selected_language starts as English.
    /// </summary>
    public enum LanguagesType {
      English = 0,
      German = 1,
      Dutch = 2,
      French = 3,
      Swedish = 4,
      Danish = 5,
      Italian = 6
    }


    #region mail feedback

    public enum MailFeedbackType {
      None = 0,
      Comments = 1,
      Bug_report = 2,
      Questions = 3
    }
    #endregion


    /// <summary>
    /// Unknown (0) is the default of any TestState field left unset. The constructors set
    /// TestType.Test_state to Unknown, but command and result states to Init.
    /// </summary>
    public enum TestState {
      Unknown = 0,
      Init = 1,
      InProgress = 2,
      Pass = 3,
      Fail = 4,
      Finish_Success = 5,
      Finish_Fail = 6,
      Canceled = 7,
      TimeOut = 8
    }

    public enum ResultType {
      Numeric = 0,//result_values is Array
      String = 1,
      Object = 2,
      Test_result = 3,
      Selected_button = 4
    }

    /// <summary>
    /// Sub_test is 0, and TestCommandType's constructor sets Command_function to it, so a new
    /// command counts as a sub-test step until changed.
    /// </summary>
    public enum CommandFunctions {
      Sub_test = 0,
      User_message = 1,
      User_question = 2,
      Api = 3,
      Save_configuration_parameter = 4,
      Read_configuration_parameter = 5,
      Production_procedures = 6
    }

    /// <summary>
    /// Recived_value (0) is the default set by TestCommandParamType's constructor.
    /// </summary>
    public enum ResultAnalizeFunction {
      Recived_value = 0,
      Min_value = 1,
      Max_value = 2,
      Avg_value = 3,
      Delta = 4,
      Added_value = 5
    }

    /// <summary>
    /// Between_Thresholds (0) is the default Result_function of a new TestCommandParamType.
    /// </summary>
    public enum TestResultFunctions {
      Between_Thresholds = 0,
      Wait_for_value = 1,
      Equal_to_value = 2
    }
    public enum TestRestAnalizeFunctions {
      Get_value = 0,
      Get_Min_value = 1,
      Get_Max_value = 2
    }

    /// <summary>
    /// Each member carries a System.ComponentModel.DescriptionAttribute, which is read through
    /// reflection on the enum field, so the display text can change without renaming the member.
    /// The attribute does not affect the numbers 0 to 2.
    /// </summary>
    public enum NextCommandType {
      [System.ComponentModel.Description("Go To Next Command")]
      Next = 0,
      [System.ComponentModel.Description("Finish Test")]
      End = 1,
      [System.ComponentModel.Description("Select Next Command By Id")]
      Custom = 2
    }

    /// <summary>
    /// No_connection (0) is the default set for TestDeviceType.Connection_type.
    /// </summary>
    public enum ConnectionType {
      No_connection = 0,
      Serial_port = 1,
      Ble = 2,
      Http_client = 3,
      Usb = 4
    }
    /// <summary>
    /// Robot (0) is the default set for TestDeviceType.Device_type.
    /// </summary>
    public enum DeviceType {
      Robot = 0,
      Ate = 1,
      Docking_station = 2,
      Mulitimeter = 3,
      Gsm = 4
    }

    public enum UserType {
      Dealer = 0,
      Beta = 1,
      Dev = 2
    }

    /// <summary>
    /// The numbering matches System.DayOfWeek (Sunday 0 to Saturday 6), so the two can be cast to
    /// each other through int, and day values can index the 7-element arrays of the lawn option
    /// types.
    /// </summary>
    public enum Days {
      Sunday = 0,
      Monday = 1,
      Tuesday = 2,
      Wednesday = 3,
      Thursday = 4,
      Friday = 5,
      Saturday = 6
    }

    /// <summary>
    /// None (0) is the default robot type used throughout the constructors in this class.
    /// </summary>
    public enum RobotType {
      None = 0,
      RS_robot = 1,
      RC_robot = 2,
      RX_robot = 3,
      RK_robot = 4,
      RT_robot = 5
    }

    /// <summary>
    /// Only none is given a number. singel_port and all_ports take 1 and 2 in declaration order.
    /// </summary>
    public enum SearchRobotComPortMode {
      none = 0, singel_port, all_ports
    }

    /// <summary>
    /// M512KB and NONE take 1 and 2 implicitly. The constructors above default to M512KB, not to
    /// the 0 member, M384KB.
    /// </summary>
    public enum RobotCpuMemorySize {
      M384KB = 0,
      M512KB,
      NONE
    }
    public enum EepromStringIdType {
      eeprom_string_index = 255, fixed_eeprom_string_id = 254
    }

    #endregion

    #region Other
    /// <summary>
    /// Message names as const strings. The first group is capitalised and the later group is lower
    /// case, and C# string equality is case-sensitive by default, so "drive_motor" and
    /// "Drive_motor" are different keys. Counted from 1 in declaration order, ROBOT_CONFIGURATION
    /// is the 15th name and ROM_MEMORY_TEST the 34th, so inserting a name moves every name after
    /// it.
    /// </summary>
    public static class ApiMessageIdNames {
      public const string A2D = "A2d";
      public const string TELEMETRY = "Telemetry";
      public const string BIT = "Bit";
      public const string ACKNOWLEDGE = "Acknowledge";

      public const string DUMMY = "Dummy";
      public const string EEPROM_PARAM_GET = "Eeprom_param_get";
      public const string EEPROM_PARAM_SET = "Eeprom_param_set";
      public const string FACTORY_DEFAULT = "Factory_default";
      public const string EEPROM_STRING_GET = "Eeprom_string_get";
      public const string MENU_PLACE_SET = "Menu_place_set";
      public const string FAKE_BUTTON_PRESS = "Fake_button_press";

      public const string EEPROM_PARAM_GET_DEFAULT = "Eeprom_param_get_default";
      public const string FINAL_TEST_ENABLE = "Final_test_enable";
      public const string RESET = "Reset";
      public const string ROBOT_CONFIGURATION = "Robot_configuration";

      public const string SLEEP = "Sleep";
      public const string CHARGE_PREPARE = "Charge_prepare";
      public const string CHARGE_EXIT = "Charge_exit";
      public const string MOW_MOTOR = "Mow_motor";
      public const string DRIVE_NAVIGATION = "Drive_navigation";
      public const string AUTOMATIC_OPERATION = "Automatic_operation";
      public const string MISCELLANEOUS = "Miscellaneous";

      public const string EEPROM_STRING_SET = "eeprom_string_set";
      public const string DRIVE_MOTOR = "drive_motor";
      public const string EEPROM_PARAMS_GET = "eeprom_params_get";
      public const string REMOTE_CONTROL = "remote_control";
      public const string USER_MESSAGE = "user_message";
      public const string SPECIAL_INFORMATION = "special_information";
      public const string EXTERNAL_DATA = "external_data";
      public const string EEPROM_DEFAULT_PARAMS_GET = "eeprom_default_params_get";
      public const string EEPROM_PARAMS_SET = "eeprom_params_set";
      public const string EEPROM_PARAMS_GET_1 = "eeprom_params_get_1";
      public const string ROBOT_OPERATION_INFORMATION_GET = "robot_operation_information_get";
      public const string ROM_MEMORY_TEST = "rom_memory_test";
    }
    /// <summary>
    /// Message ids sent to the mainboard. They follow the order of ApiMessageIdNames counted from
    /// 1; Software_Version_Burn is the first id after the named ones.
    /// </summary>
    public enum API_Device_To_Mainboard_Messages {
      /// <summary>
      /// Checked against the order: TELEMETRY is the 2nd name, BIT the 3rd, DUMMY the 5th and
      /// EEPROM_STRING_GET the 9th. With 34 names, Software_Version_Burn comes out as 35.
      /// </summary>
      Telemetry = 2,
      Bit = 3,
      Dummy = 5,
      Eeprom_string_get = 9,
      Software_Version_Burn = 35
    }
    #endregion
    /// <summary>
    /// Six labels for indexes 0 to 5. readonly fixes only the array reference; its elements can
    /// still be reassigned.
    /// </summary>
    public static readonly string[] Operation_stop_reason_type_name = new string[] {
        "None",
        "No Start",
        "Operation Stop",
        "Operation Halt",
        "Go To DS",
        "Charge Problem"
    };
    /// <summary>
    /// Indexed by the Zones enum. Its seven entries match ZONE_ALL_ZONE_NUMBER.
    /// </summary>
    public static readonly string[] Zone_name = new string[] { "Zone Main", "Separated A", "Separated B", "SubZone 1", "SubZone 2", "SubZone 3", "SubZone 4" };
    /// <summary>
    /// Fourteen entries: 3 zone markers, then 10 misc markers, then "None" at index 13, which
    /// equals MARKER_NUMBER.
    /// </summary>
    public static readonly string[] marker_name = new string[] { "DS Zone Main", "DS Zone A", "DS Zone B", "Misc 1", "Misc 2", "Misc 3", "Misc 4", "Misc 5", "Misc 6", "Misc 7", "Misc 8", "Misc 9", "Misc 10", "None" };


    #region Robotools Stuff

    /// <summary>
    /// Absolute local roots for the three applications, each ending in a backslash. The folder
    /// names below end in one too, so plain concatenation such as ROBOTOOLS_LOCAL_FOLDER +
    /// LOGS_FOLDER_NAME gives a folder path with no separator handling. The @ prefix makes each
    /// backslash literal.
    /// </summary>
    public const string ROBOTOOLS_LOCAL_FOLDER = @"C:\RenbeLio\Robotools\Project\Files\";
    public const string ROBOTESTS_LOCAL_FOLDER = @"C:\RenbeLio\Robotests\Project\Files\";
    public const string RNDTOOLS_LOCAL_FOLDER = @"C:\RenbeLio\RndTools\Project\Files\";
    public const string SETTINGS_FOLDER_NAME = @"Robot Settings\";
    public const string COMPANY_SETTING = @"Company Settings\";
    public const string SOFTWARE_VERSIONS_FOLDER_NAME = @"Software Versions\";
    public const string TESTS_IMAGES_FOLDER_NAME = @"Test Images\";
    public const string BUTTONS_ICON_FOLDER_NAME = @"Buttons Icon\";
    public const string BETA_FOLDER_NAME = @"Beta\";
    public const string DEBUG_FILES_FOLDER_NAME = @"Debug Files\";
    public const string TEMP_FOLDER_NAME = @"Temp\";
    public const string LOGS_FOLDER_NAME = @"Logs\";
    public const string LOCAL_DB_FOLDER_NAME = @"Local DB\";
    public const string USER_SETTINGS_FOLDER_NAME = @"User Settings\";
    public const string BLE_FOLDER_NAME = @"Robotools Ble\";
    /// <summary>
    /// A root of its own, outside the three project file folders, also ending in a backslash.
    /// </summary>
    public const string SOFTWARE_PROGRAMER_FOLDER = @"C:\RenbeLio\STM Software Programmer\";

    //File transfer stuff 
    public const string SQL_SERVER_TABLE_NAME_TESTING_TEST_RESULTS = "TestResults";
    /// <summary>
    /// Table names in the testing database. They have no spaces, so they are used without brackets.
    /// </summary>
    public const string SQL_SERVER_TABLE_NAME_TESTING_COMMAND_RESULTS = "CommandResults";
    public const string SQL_SERVER_TABLE_NAME_TESTING_TEST = "Test";
    public const string SQL_SERVER_TABLE_NAME_TESTING_TEST_COMMAND = "TestCommand";
    public const string SQL_SERVER_TABLE_NAME_TESTING_TEST_COMMAND_PARAMS = "TestCommandParams";
    public const string SQL_SERVER_TABLE_NAME_TESTING_TEST_DEVICE = "TestDevice";

    public const string SQL_SERVER_TABLE_NAME_TESTING_BIT = "BIT";
    public const string SQL_SERVER_TABLE_NAME_TESTING_BIT_INPUT_PARAM = "BITInputParam";
    public const string SQL_SERVER_TABLE_NAME_TESTING_BIT_OUTPUT_PARAM = "BITOutputParams";
    public const string SQL_SERVER_TABLE_NAME_TESTING_BIT_ERROR_MESSAGES = "BITErrorMessages";

    /// <summary>
    /// Procedure names qualified with the dbo schema, ready to be used as a SqlCommand text with
    /// CommandType.StoredProcedure.
    /// </summary>
    public const string SQL_SERVER_STORED_PROCEDURES_BUILD_TEST = "dbo.usp_BuildTest";
    public const string SQL_SERVER_STORED_PROCEDURES_INSERT_CLIENT_TEST_RESULT = "dbo.usp_InsertClientTestResult";
    public const string SQL_SERVER_STORED_PROCEDURES_GET_TEST = "dbo.usp_GetTest";

    /// <summary>
    /// Names starting with '@' are SQL parameter names. They must match the procedure's declared
    /// parameter names exactly, and the output ones are read back after execution.
    /// </summary>
    public const string SQL_SERVER_STORED_PROCEDURES_INPUT_PARAM_CLIENT_ID = "@ClientID";
    public const string SQL_SERVER_STORED_PROCEDURES_OUTPUT_PARAM_TEST_ID = "@TestID";
    public const string SQL_SERVER_STORED_PROCEDURES_OUTPUT_PARAM_TEST_DEVICE_ID = "@TestDeviceID";
    public const string SQL_SERVER_STORED_PROCEDURES_OUTPUT_PARAM_TEST_COMMAND_ID = "@TestCommandID";
    public const string SQL_SERVER_STORED_PROCEDURES_OUTPUT_PARAM_CLIENT_TEST_RESULT_ID = "@ClientTestResultID";
    public const string SQL_SERVER_STORED_PROCEDURES_OUTPUT_PARAM_CLIENT_TEST_RESULT_DETAILS_ID = "@ClientTestResultDetailID";

    public const string SQL_SERVER_USER_TABLE_TYPE_TEST = "@TVP_Test";
    public const string SQL_SERVER_USER_TABLE_TYPE_TEST_DEVICE = "@TVP_TestDevice";
    public const string SQL_SERVER_USER_TABLE_TYPE_TEST_COMMAND = "@TVP_TestCommand";
    public const string SQL_SERVER_USER_TABLE_TYPE_TEST_COMMAND_PARAMS = "@TVP_TestCommandParams";
    public const string SQL_SERVER_USER_TABLE_TYPE_TEST_RESULT = "@TVP_ClientTestResult";
    public const string SQL_SERVER_USER_TABLE_TYPE_TEST_RESULT_DETAILS = "@TVP_ClientTestResultDetails";
    /// <summary>
    /// Column names without spaces or brackets, used as DataTable column names in
    /// SQLTestingTableType. Several different constants hold the same text, such as "TestID" and
    /// "RobotType".
    /// </summary>
    public const string SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_TEST_ID = "TestID";
    public const string SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_TEST_NAME = "TestName";
    public const string SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_ROBOT_TYPE = "RobotType";
    public const string SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_ROBOT_CONFIGURATION = "RobotConfiguration";
    public const string SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_REQUIRED_LOOPS = "RequiredLoops";
    public const string SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_REQUIRED_TIME = "RequiredTime";
    public const string SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_SOFTWARE_RELEASE_ID = "SoftwareReleaseID";
    public const string SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_SOFTWARE_TEST_ID = "SoftwareTestID";
    public const string SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_MAINBOARD_ID = "MainboardID";
    public const string SQL_SERVER_TEST_TYPE_TESTING_TABLE_COLUMN_API_VERSION_ID = "APIVersionID";

    /// <summary>
    /// The parameters and delay columns are stored as "CommandParameters" and "CommandDelay", which
    /// differ from the TestCommandType field names Parameters and Delay.
    /// </summary>
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_TEST_COMMAND_ID = "TestCommandID";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_TEST_ID = "TestID";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_COMMAND_ID = "CommandID";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_LOOP_ID = "LoopID";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_TEST_DEVICE_ID = "TestDeviceID";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_COMMAND_FUNCTION_ID = "CommandFunctionID";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_COMMAND_NAME = "CommandName";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_API_MESSAGE_ID = "APIMessageID";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_API_MESSAGE_TYPE = "APIMessageType";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_SUB_API_MESSAGE_TYPE = "SubAPIMessageType";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_WAIT_FOR_RESULT = "WaitForResult";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_PARAMETERS = "CommandParameters";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_USER_MESSAGE = "UserMessage";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_IMAGE_PATH = "ImagePath";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_PASS_NEXT_COMMAND = "PassNextCommand";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_FAIL_NEXT_COMMAND = "FailNextCommand";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_PASS_USER_MESSAGE = "PassUserMessage";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_FAIL_USER_MESSAGE = "FailUserMessage";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_PASS_IMAGE_PATH = "PassImagePath";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_FAIL_IMAGE_PATH = "FailImagePath";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_OK_BUTTON_TEXT = "OkButtonText";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_CANCEL_BUTTON_TEXT = "CancelButtonText";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_INTERNAL_COMMAND_ID = "InternalCommandID";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_INTERNAL_TEST_ID = "InternalTestID";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_MAX_COMMUNICATION_RETRY = "MaxCommunicationRetry";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_DELAY = "CommandDelay";
    public const string SQL_SERVER_TEST_COMMANDS_TESTING_TABLE_COLUMN_CANCEL_BUTTON_STOP_TEST = "IsCancelButtonStopTest";

    /// <summary>
    /// Result index and result name map to the columns "ParamIndex" and "ParamName".
    /// </summary>
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_TEST_COMMAND_PARAM_ID = "TestCommandParamsID";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_TEST_ID = "TestID";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_COMMAND_ID = "CommandID";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_RESULT_INDEX = "ParamIndex";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_RESULT_NAME = "ParamName";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_MIN_EXPECTED_VALUE = "MinExpectedValue";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_MAX_EXPECTED_VALUE = "MaxExpectedValue";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_ANALIZE_FUNCTION = "AnalizeFunction";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_SAMPLING_TIME = "SamplingTime";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_SAMPLING_NUMBER = "SamplingNumber";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_SAMPLING_DELAY = "SamplingDelay";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_SAMPLING_TIMEOUT = "SamplingTimeout";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_REQUIRED_VALUE_MIN = "RequiredValueMin";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_REQUIRED_VALUE_MAX = "RequiredValueMax";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_EXPECTED_VALUES = "ExpectedValues";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_INPUT_MASK = "InputMask";
    public const string SQL_SERVER_TEST_COMMANDS_PARAMS_TESTING_TABLE_COLUMN_MAX_RETRY = "MaxRetry";

    public const string SQL_SERVER_TEST_DEVICE_TESTING_TABLE_COLUMN_TEST_DEVICE_ID = "TestDeviceID";
    public const string SQL_SERVER_TEST_DEVICE_TESTING_TABLE_COLUMN_TEST_ID = "TestID";
    public const string SQL_SERVER_TEST_DEVICE_TESTING_TABLE_COLUMN_DEVICE_TYPE = "DeviceType";
    public const string SQL_SERVER_TEST_DEVICE_TESTING_TABLE_COLUMN_ROBOT_TYPE = "RobotType";
    public const string SQL_SERVER_TEST_DEVICE_TESTING_TABLE_COLUMN_CONNECTION_TYPE_ID = "ConnectionTypeID";
    public const string SQL_SERVER_TEST_DEVICE_TESTING_TABLE_COLUMN_DEVICE_NAME = "DeviceName";
    public const string SQL_SERVER_TEST_DEVICE_TESTING_TABLE_COLUMN_DEFAULT_COM = "DefaultCOM";

    /// <summary>
    /// These names match the 21 columns added to TVP_client_test_result, in the same order.
    /// </summary>
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_CLIENT_ID = "ClientID";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_TEST_ID = "TestID";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_RESULT_DATE = "ResultDate";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_RESULT = "Result";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_CLIENT_VERSION = "ClientVersion";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_STATION_NAME = "StationName";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_CONNECTION_TYPE = "ConnectionType";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_AMBIENT_TEMPERATURE = "AmbientTemperature";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_BATTERY_VOLTAGE = "BatteryVoltage";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_ROBOT_TYPE = "RobotType";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_ROBOT_MODEL_ID = "RobotModelID";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_ROBOT_BRAND_ID = "RobotBrandID";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_ROBOT_CONFIGURATION = "RobotConfiguration";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_ROBOT_SERIAL_NUMBER = "RobotSerialNumber";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_MAINBOARD_SERIAL = "MainboardSerial";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_SOFTWARE_VERSION_RELEASE = "SoftwareVersionRelease";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_SOFTWARE_VERSION_TEST = "SoftwareVersionTest";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_MONITOR_SOFTWARE_VERSION_RELEASE = "MonitorSoftwareVersionRelease";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_MONITOR_SOFTWARE_VERSION_TEST = "MonitorSoftwareVersionTest";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_UI_SOFTWARE_VERSION = "UISoftwareVersion";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_TESTING_TABLE_COLUMN_BLE_SOFTWARE_VERSION = "BLESoftwareVersion";

    /// <summary>
    /// The three column names of the result details table.
    /// </summary>
    public const string SQL_SERVER_CLIENT_TEST_RESULT_DETAILS_TESTING_TABLE_COLUMN_CLIENT_TEST_RESULT_ID = "ClientTestResultID";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_DETAILS_TESTING_TABLE_COLUMN_TEST_COMMAND_PARAMS_ID = "TestCommandParamsID";
    public const string SQL_SERVER_CLIENT_TEST_RESULT_DETAILS_TESTING_TABLE_COLUMN_MEASURED_RESULT = "MeasuredResult";

    /// <summary>
    /// BIT table columns. The BIT id column is "BITID", all in capitals.
    /// </summary>
    public const string SQL_SERVER_BIT_TESTING_TABLE_COLUMN_TEST_ID = "TestID";
    public const string SQL_SERVER_BIT_TESTING_TABLE_COLUMN_ROBOT_TYPE = "RobotType";
    public const string SQL_SERVER_BIT_TESTING_TABLE_COLUMN_ROBOT_CONFIGURATION = "RobotConfiguration";
    public const string SQL_SERVER_BIT_TESTING_TABLE_COLUMN_BIT_ID = "BITID";
    public const string SQL_SERVER_BIT_TESTING_TABLE_COLUMN_TEST_NAME = "TestName";
    public const string SQL_SERVER_BIT_TESTING_TABLE_COLUMN_SOFTWARE_RELEASE_ID = "SoftwareReleaseID";
    public const string SQL_SERVER_BIT_TESTING_TABLE_COLUMN_SOFTWARE_TEST_ID = "SoftwareTestID";
    public const string SQL_SERVER_BIT_TESTING_TABLE_COLUMN_MAINBOARD_ID = "MainboardID";
    public const string SQL_SERVER_BIT_TESTING_TABLE_COLUMN_API_VERSION_ID = "APIVersionID";

    public const string SQL_SERVER_BIT_INPUT_PARAM_TESTING_TABLE_COLUMN_TEST_ID = "TestID";
    public const string SQL_SERVER_BIT_OUTPUT_PARAM_TESTING_TABLE_COLUMN_TEST_ID = "TestID";
    public const string SQL_SERVER_BIT_ERROR_MESSAGES_TESTING_TABLE_COLUMN_TEST_ID = "TestID";
    public const string SQL_SERVER_BIT_ERROR_MESSAGES_TESTING_TABLE_COLUMN_ERROR_ID = "ErrorID";
    public const string SQL_SERVER_BIT_ERROR_MESSAGES_TESTING_TABLE_COLUMN_MESSAGE = "Message";



    /// <summary>
    /// The same folder as the local root plus LOCAL_DB_FOLDER_NAME, but without the trailing
    /// backslash, so appending a file name here needs an explicit separator.
    /// </summary>
    public const string LOCAL_ROBOTOOLS_SQL_SERVER_PATH = @"C:\RenbeLio\Robotools\Project\Files\Local DB";
    public const string LOCAL_ROBOTESTS_SQL_SERVER_PATH = @"C:\RenbeLio\Robotests\Project\Files\Local DB";
    public const string LOCAL_RNDTOOLS_SQL_SERVER_PATH = @"C:\RenbeLio\RndTools\Project\Files\Local DB";

    public const string SQL_SERVER_DNS_MAIN = "sql-main.example";
    public const string SQL_SERVER_DNS_BACKUP1 = "sql-backup1.example";
    public const string SQL_SERVER_DNS_BACKUP2 = "sql-backup2.example";
    public const string SQL_SERVER_PORT = @"\DMZ-SQL,1010";
    public const string SQL_CLIENT_USERNAME = @"RoboTools";
    public const string SQL_CLIENT_PASSWORD = @"<SQL_PASSWORD>";

    /// <summary>
    /// Database (catalog) names, separate from the table names that follow.
    /// </summary>
    public const string SQL_SERVER_PRODUCT_LINE_DATABASE = "SW_PRODUCT_LINE";
    public const string SQL_SERVER_SMART_BITS = "SW_ROBOT_BIT_TESTS";
    public const string SQL_SERVER_GENERAL = "SW_DATA_GENERAL";
    public const string SQL_SERVER_ROBOTOOLS = "SW_ROBOTOOLS";
    public const string SQL_SERVER_ROBOTESTS = "SW_ROBOTESTS";
    public const string SQL_SERVER_RNDTOOLS = "SW_RNDTOOLS";
    public const string SQL_SERVER_TESTING = "SW_TESTING";

    /// <summary>
    /// Names that contain spaces are already wrapped in square brackets, so they can go straight
    /// into query text; "Model" has no spaces and no brackets.
    /// </summary>
    public const string SQL_SERVER_TABLE_NAME_MODEL = "Model";
    public const string SQL_SERVER_TABLE_NAME_SOFTWARE_VERSIONS = "[Software Versions]";
    public const string SQL_SERVER_TABLE_NAME_SOFTWARE_VERSIONS_BETA = "[Software Versions Beta]";
    public const string SQL_SERVER_TABLE_NAME_TEST_INPUT_PARAM = "[Test Input Param]";
    public const string SQL_SERVER_TABLE_NAME_TEST_OUTPUT_PARAM = "[Test Output Param]";
    public const string SQL_SERVER_TABLE_NAME_OUTPUT_PARAM_NAME = "[Output Param Name]";
    public const string SQL_SERVER_TABLE_NAME_TEST_ERROR_MESSAGES = "[Tests Error Messages]";
    public const string SQL_SERVER_TABLE_NAME_TEST_COMMANDS = "[Test Commands]";
    public const string SQL_SERVER_TABLE_NAME_TEST_TYPES = "[Test Types]";
    public const string SQL_SERVER_TABLE_NAME_TEST_RESULTS = "[Test Results]";
    public const string SQL_SERVER_TABLE_NAME_BIT_MESSAGES = "[Bit Messages]";
    public const string SQL_SERVER_TABLE_NAME_TEST_PARAMETERS = "[Test Parameters]";
    public const string SQL_SERVER_TABLE_NAME_DEBUG_PARAMETERS = "[Debug Parameters]";
    public const string SQL_SERVER_TABLE_NAME_ROBOT_MESSAGES = "[Robot Messages]";
    public const string SQL_SERVER_TABLE_NAME_MAIL_CONFIGURATION = "[Mail Configuration]";

    // here every tab will have access to different columns
    public const string SQL_SERVER_TABLE_NAME_ROBOTOOLS_TRANSLATE_USERS = "[Robotools Translate Users]";

    public const string SQL_SERVER_TABLE_NAME_EDGE_END_REASONS = "[Edge End Reasons]";


    /// <summary>
    /// Column names that contain spaces but no brackets, so they must be bracketed before use as
    /// identifiers in query text. Their text matches SqlServerRobotestTestTypeTableColumnNames
    /// where the two overlap.
    /// </summary>
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_TEST_ID = "Test ID";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_TEST_NAME = "Test Name";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_ROBOT_TYPE = "Robot Type";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_ROBOT_CONFIGURATION = "Robot Configuration";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_SOFTWARE_RELEASE_ID = "Software Release ID";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_SOFTWARE_TEST_ID = "Software Test ID";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_MAINBOARD_ID = "Mainboard ID";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_API_VERSION_ID = "API version ID";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_BUTTON_TEXT = "Button Text";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_BUTTON_IMAGE_PATH = "Button Image Path";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_SHOW_IN_TESTS = "Show In Tests";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_SHOW_IN_CALIBRATIONS = "Show In Calibrations";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_SHOW_IN_BIT_TESTS = "Show In Bit Tests";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_SHOW_IN_BIT_CALIBRATIONS = "Show In Bit Calibration";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_TEST_IMAGE_PATH = "Test Image Path";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_TEST_MESSAGE = "Test Message";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_SHOW_ON_DEBUG_MODE = "Show On Debug Mode";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_REQUIRED_LOOPS = "Required Loops";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_REQUIRED_TIME = "Required Time";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_SHOW_ON_BETA_VERSION = "Show On Beta Version";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_SHOW_ON_RELEASE_VERSION = "Show On Release Version";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_SHOW_ON_DEV_VERSION = "Show On Dev Version";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_INDICATION_ID = "Indication Id";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_TEST_DESCRIPTION = "Test Description";
    public const string SQL_SERVER_TEST_TYPE_TABLE_COLUMN_WHEN_TO_RUN = "When To Run";

    /// <summary>
    /// The same 26 texts, in the same order, as SqlServerTestCommandsTableColumnNames.Column_names.
    /// </summary>
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_TEST_ID = "Test Id";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_COMMAND_ID = "Command Id";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_LOOP_ID = "Loop Id";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_COMMAND_FUNCTION_ID = "Command Function Id";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_COMMAND_NAME = "Command Name";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_API_MESSAGE_ID = "API Message ID";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_API_MESSAGE_TYPE = "Api Message Type";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_SUB_API_MESSAGE_TYPE = "Sub Api Message Type";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_WAIT_FOR_RESULT = "Wait For Result";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_PARAMETERS = "Parameters";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_USER_MESSAGE = "User Message";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_IMAGE_PATH = "Image Path";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_PASS_NEXT_COMMAND = "Pass Next Command";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_FAIL_NEXT_COMMAND = "Fail Next Command";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_PASS_USER_MESSAGE = "Pass User Message";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_FAIL_USER_MESSAGE = "Fail User Message";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_PASS_IMAGE_PATH = "Pass Image Path";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_FAIL_IMAGE_PATH = "Fail Image Path";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_OK_BUTTON_TEXT = "Ok Button Text";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_CANCEL_BUTTON_TEXT = "Cancel Button Text";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_INTERNAL_COMMAND_ID = "Internal Command ID";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_INTERNAL_TEST_ID = "Internal Test ID";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_MAX_COMMUNICATION_RETRY = "Max Communication Retry";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_DELAY = "Delay";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_CANCEL_BUTTON_STOP_TEST = "Is Cancel Button Stop Test";
    public const string SQL_SERVER_TEST_COMMANDS_TABLE_COLUMN_DEVICE_ID = "Device Id";

    /// <summary>
    /// Bracketed, the same texts as SqlServerTestResultsTableColumnNames.Column_names.
    /// </summary>
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_TEST_ID = "[Test Id]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_COMMAND_ID = "[Command Id]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_RESULT_INDEX = "[Result Index]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_LOOP_ID = "[Loop Id]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_RESULT_NAME = "[Result Name]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_MIN_EXPECTED_VALUE = "[Min Expected Value]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_MAX_EXPECTED_VALUE = "[Max Expected Value]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_ANALIZE_FUNCTION = "[Analize Function]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_SAMPLING_TIME = "[Sampling Time]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_SAMPLING_NUMBER = "[Sampling Number]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_SAMPLING_DELAY = "[Sampling Delay]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_SAMPLING_TIMEOUT = "[Sampling Timeout]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_REQUIRED_VALUE_MIN = "[Required Value Min]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_REQUIRED_VALUE_MAX = "[Required Value Max]";
    public const string SQL_SERVER_TEST_RESULTS_TABLE_COLUMN_EXPECTED_VALUES = "[Expected Values]";

    /// <summary>
    /// Bracketed, the same texts as SqlServerTestDevicesTableColumnNames.Column_names.
    /// </summary>
    public const string SQL_SERVER_TEST_DEVICES_TABLE_COLUMN_TEST_ID = "[Test Id]";
    public const string SQL_SERVER_TEST_DEVICES_TABLE_COLUMN_DEVICE_ID = "[Device Id]";
    public const string SQL_SERVER_TEST_DEVICES_TABLE_COLUMN_DEVICE_TYPE = "[Device Type]";
    public const string SQL_SERVER_TEST_DEVICES_TABLE_COLUMN_ROBOT_TYPE = "[Robot Type]";
    public const string SQL_SERVER_TEST_DEVICES_TABLE_COLUMN_DEVICE_NAME = "[Device Name]";
    public const string SQL_SERVER_TEST_DEVICES_TABLE_COLUMN_DEFAULT_COM = "[Default Com]";

    public const string HTTP_SERVER_DNS_MAIN = "http://files-main.example";
    public const string HTTP_SERVER_DNS_BACKUP1 = "http://files-backup1.example";
    public const string HTTP_SERVER_DNS_BACKUP2 = "http://files-backup2.example";
    public const string HTTP_CLIENT_PASSWORD = "<HTTP_PASSWORD>";
    public const string HTTP_CLIENT_USERNAME = "RoboTools";
    /// <summary>
    /// Despite the PORT in their names, these hold URL path segments that begin and end with '/'.
    /// The folder names below also end with '/', so concatenation yields a complete folder path.
    /// </summary>
    public const string HTTP_SERVER_PORT_ROBOTOOLS = "/rt/Files/";
    public const string HTTP_SERVER_PORT_ROBOTESTS = "/rtst/Files/";
    public const string HTTP_SERVER_PORT_RNDTOOLS = "/rndt/Files/";
    public const string HTTP_BUTTONS_ICON_FOLDER_NAME = "Buttons Icon/";
    public const string HTTP_TESTS_IMAGES_FOLDER_NAME = "Test Images/";
    public const string HTTP_LOCAL_DB_FOLDER_NAME = "Local DB/";
    public const string HTTP_SOFTWARE_VERSIONS_FOLDER_NAME = "Software Versions/";
    /// <summary>
    /// Plain archive file names with no folder part. Each is combined with a folder by the code
    /// that uses it.
    /// </summary>
    public const string LOCAL_ZIP_FILE_NAME_ROBOTOOLS_BLE = "Robotools Ble.zip";
    public const string LOCAL_ZIP_FILE_NAME_LOCAL_DB_TAMPLATE = "Local DB Tamplate.zip";
    public const string LOCAL_ZIP_FILE_NAME_STM_PROGRAMER = "STM Software Programmer.zip";

    public const string FTP_SERVER_DNS_MAIN = "ftp://files-main.example:2120/Files/";
    public const string FTP_SERVER_DNS_BACKUP1 = "ftp://files-backup1.example:2120/Files/";
    public const string FTP_SERVER_DNS_BACKUP2 = "ftp://files-backup2.example:2120/Files/";
    public const string FTP_ROBOTOOLS_CLIENT_USERNAME = "RoboTools";
    public const string FTP_ROBOTESTS_CLIENT_USERNAME = "RoboTests";
    public const string FTP_RNDTOOLS_CLIENT_USERNAME = "RndTools";
    public const string FTP_ROBOTOOLS_CLIENT_PASSWORD = "<FTP_PASSWORD>";
    public const string FTP_ROBOTESTS_CLIENT_PASSWORD = "<FTP_PASSWORD>";
    public const string FTP_RNDTOOLS_CLIENT_PASSWORD = "<FTP_PASSWORD>";
    /// <summary>
    /// The number 2120 also appears inside each FTP_SERVER_DNS_* string, so changing the port means
    /// changing both.
    /// </summary>
    public const int FTP_SERVER_PORT = 2120;
    /// <summary>
    /// These have the same text as the HTTP folder names, with forward slashes, as both URL schemes
    /// expect.
    /// </summary>
    public const string FTP_TESTS_IMAGES_FOLDER_NAME = "Test Images/";
    public const string FTP_BUTTONS_ICON_FOLDER_NAME = "Buttons Icon/";
    public const string FTP_LOCAL_DB_FOLDER_NAME = "Local DB/";
    public const string FTP_SOFTWARE_VERSIONS_FOLDER_NAME = "Software Versions/";

    /// <summary>
    /// Caps of 50 input and 100 output parameters. Being const values, they are fixed at compile
    /// time in every assembly that uses them.
    /// </summary>
    public const int SMART_TEST_MAX_INPUT_PARAM = 50;
    public const int SMART_TEST_MAX_OUTPUT_PARAM = 100;

    /// <summary>
    /// BIT and configuration tables declared without initializers. Each stays null until assigned,
    /// so readers must check for null before iterating.
    /// </summary>
    public static List<BitType> Bit_table;
    public static List<BitTestInputParam> Bit_input_params_table;
    public static List<BitTestOutputParam> Bit_output_params_table;
    public static List<BitTestErrorMessage> Bit_error_messages_table;
    public static List<int> Bit_test_errors_bit;
    public static List<string> Bit_errors_messages;
    public static List<string> Bit_warnings_messages;
    public static List<RobotModel> Robot_models_table;
    public static List<SoftwareVerions> Software_version_table;
    public static List<TestType> Tests_type_table;

    #endregion

    #region SDcard
    /// <summary>
    /// Declared without an initializer, so it is null until a file list is assigned.
    /// </summary>
    public static List<SdFileType> Sd_files;
    #endregion
  }
}
