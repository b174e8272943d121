/*
 * These tests check the outgoing packet queue, the JSON resolver for dictionaries, the two-key
 * dictionary and Manager.Get_object_value. For the queue, they cover dequeuing by priority,
 * dropping duplicate packets, signalling on enqueue and timing out by index. The resolver must
 * write a dictionary with a non-string key as an array of Key/Value objects and read it back. The
 * dictionary tests cover adding, setting through the indexer, and the exceptions for a duplicate
 * add or a missing pair. Get_object_value should convert a database value into the destination's
 * type, and leave the destination alone when the value is DBNull or cannot be converted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using Newtonsoft.Json;
using Xunit;
using static Server.GlobalVariables;

namespace Server.Tests
{
    /// <summary>
    /// The shared types: the queue, the JSON resolver, the two-key dictionary and the database value
    /// conversion.
    /// </summary>
    public class SharedTypesTests
    {
        [Fact]
        public void Queue_hands_out_the_highest_priority_first_and_skips_duplicates()
        {
            OutgoingPacketsQueue queue = new OutgoingPacketsQueue();
            object link = new object();
            queue.Enqueue(new byte[] { 1 }, ref link, 3);
            queue.Enqueue(new byte[] { 2 }, ref link, 7);
            queue.Enqueue(new byte[] { 3 }, ref link, 15);
            // Equal bytes are enqueued again under a different priority, and the queue is expected
            // to add nothing, so Count stays 3.
            queue.Enqueue(new byte[] { 2 }, ref link, 9);

            Assert.Equal(3, queue.Count);
            // WaitOne(0) returns at once, and true shows that an enqueue set the event.
            Assert.True(queue.m_outgoing_communication_auto_reset_event.WaitOne(0));
            Assert.Equal(new byte[] { 3 }, queue.Dequeue(queue.Index_get_by_priority()).Values);
            Assert.Equal(new byte[] { 2 }, queue.Dequeue(queue.Index_get_by_priority()).Values);
            Assert.Equal(new byte[] { 1 }, queue.Dequeue(queue.Index_get_by_priority()).Values);
            // An empty queue gives index -1, and Dequeue(-1) returns null.
            Assert.Equal(-1, queue.Index_get_by_priority());
            Assert.Null(queue.Dequeue(-1));
        }

        [Fact]
        public void Queue_items_time_out_only_past_their_end_time()
        {
            OutgoingPacketsQueue queue = new OutgoingPacketsQueue();
            object link = new object();
            queue.Enqueue(new byte[] { 1 }, ref link, 1);
            // Only the second item gets the fourth argument, 60. The first item, without it, is
            // expected to count as timed out already. Index 2 is past the end and also gives
            // false.
            queue.Enqueue(new byte[] { 2 }, ref link, 1, 60);

            Assert.True(queue.Item_is_timeout(0));
            Assert.False(queue.Item_is_timeout(1));
            Assert.False(queue.Item_is_timeout(2));
        }

        [Fact]
        public void Dictionary_with_a_non_string_key_goes_to_json_as_an_array()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new DictionaryAsArrayResolver() };
            Dictionary<RobotType, int> counts = new Dictionary<RobotType, int> { { RobotType.RS_robot, 2 } };

            string json = JsonConvert.SerializeObject(counts, settings);

            // The enum key is written as its number, 1.
            Assert.Equal("[{\"Key\":1,\"Value\":2}]", json);
            Assert.Equal(2, JsonConvert.DeserializeObject<Dictionary<RobotType, int>>(json, settings)[RobotType.RS_robot]);
        }

        [Fact]
        public void Two_key_dictionary_finds_a_value_by_both_keys()
        {
            TwoKeyDictionary<int, string, string> messages = new TwoKeyDictionary<int, string, string>();
            messages.Add(1, "en", "Stop");
            // Setting through the indexer adds the new pair, while Add with a pair already present
            // throws below.
            messages[1, "de"] = "Halt";

            Assert.Equal("Halt", messages[1, "de"]);
            Assert.True(messages.ContainsKey(1, "en"));
            Assert.False(messages.ContainsKey(2, "en"));
            Assert.Throws<ArgumentException>(() => messages.Add(1, "en", "Again"));
            Assert.Throws<KeyNotFoundException>(() => messages[2, "en"]);
        }

        [Fact]
        public void Database_values_convert_or_leave_the_destination()
        {
            int? nullable = null;
            // A long 5 becomes int? 5. DBNull and unparsable text both leave number at 3, and int
            // 12 becomes the string "12".
            Manager.Get_object_value(ref nullable, 5L);
            int number = 3;
            Manager.Get_object_value(ref number, DBNull.Value);
            Manager.Get_object_value(ref number, "not a number");
            string text = null;
            Manager.Get_object_value(ref text, 12);

            Assert.Equal(5, nullable);
            Assert.Equal(3, number);
            Assert.Equal("12", text);
        }
    }
}
