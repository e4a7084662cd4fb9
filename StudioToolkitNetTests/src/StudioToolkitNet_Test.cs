/*
 * Tests that connect to a studio runtime on localhost, attach handlers to tag and alarm events,
 * and check what arrives. The handlers may run on other threads, so they copy event data into
 * lists that are guarded by locks. GetChangedTag and GetChangedAlarms then drain those lists on
 * the test thread until enough entries have arrived or the time runs out. The alarm tests also
 * read the last connection status that was stored by ConnectionChangedHandler. Each test attaches
 * its handlers before it starts waiting on the buffers.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using StudioToolkitNet;

namespace StudioToolkitNet_Tests
{
    
    
    /// <summary>
    ///This is a test class for StudioToolkitNet_Test and is intended
    ///to contain all StudioToolkitNet_Test Unit Tests
    ///</summary>
    [TestClass()]
    public class StudioToolkitNet_Test
    {
        /// <summary>
        /// Backing field for the TestContext property, which the test framework assigns.
        /// </summary>
        private TestContext testContextInstance;

        /// <summary>
        /// Holds the last connection status reported by the alarm watcher. As a class, it can serve
        /// as the lock object that ConnectionChangedHandler and CheckConnectionStatus share.
        /// </summary>
        private class ConnectionInfo
        {
            public int status;
            public string message;
        }

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }

        /// <summary>
        /// The event handlers fill these buffers and the polling helpers drain them. Every access
        /// locks on the list itself.
        /// </summary>
        private List<TagInfo> _changed_tags;
        private List<AlarmInfo> _changed_alarms;
        private ConnectionInfo _connection;
        
        public StudioToolkitNet_Test()
        {
            this._changed_tags = new List<TagInfo>();
            this._changed_alarms = new List<AlarmInfo>();
            this._connection = new ConnectionInfo();
        }

        /// <summary>
        /// Copies the changed tag into a TagInfo, with its value turned into text by ToString, and
        /// appends it under the lock. Null event data or a null tag is ignored.
        /// </summary>
        void TagChangedHandler( object sender, StudioTagEventArgs e )
        {
            if( e == null || e.ChangedTag == null )
                return;
            TagInfo ti = new TagInfo();
            ti.name = e.ChangedTag.TagName;
            ti.value = e.ChangedTag.TagValue.ToString();
            ti.timeStamp = e.ChangedTag.Timestamp;
            ti.quality = e.ChangedTag.Quality;

            lock( this._changed_tags )
            {
                this._changed_tags.Add( ti );
            }
        }

        /// <summary>
        /// Every 300 ms it moves the whole buffer into changed_tags, until at least
        /// min_change_quantity entries are gathered. For a minimum of 5, passes that bring 3 and
        /// then 4 tags end with 7 and return true. It returns false once the Seconds component of
        /// the elapsed time reaches timeout, and still hands out the tags gathered so far.
        /// </summary>
        bool GetChangedTag( int min_change_quantity, int timeout, out List<TagInfo> changed_tags  )
        {
            changed_tags = new List<TagInfo>();
            
            DateTime start = DateTime.Now;

            while( changed_tags.Count < min_change_quantity )
            {
                System.Threading.Thread.Sleep( 300 );
                lock( this._changed_tags )
                {
                    changed_tags.AddRange( _changed_tags );
                    // The copy and the clear happen under the same lock, so no tag is returned
                    // twice or dropped between them.
                    _changed_tags.Clear(); 
                }
                if( ( DateTime.Now - start ).Seconds >= timeout )
                {
                    return false;
                }
            }

            return true;
        }

        [TestMethod]
        public void TagExchange_Tutorial()
        {
            // The handler is attached before Subscribe, so changes raised right after subscribing
            // reach the buffer.
            StudioTag st = new StudioTag( "localhost", 1234, "Adm", "1" );
            Assert.IsNotNull( st, "Could not create the Tag Watcher" );
            st.TagChanged += new StudioTagEventHandler(TagChangedHandler);
            Assert.IsTrue( st.Subscribe("Second", true ), "Could not subscribe the Tag Second. Are you running the test appliation?" );

            List<TagInfo> changes; 
            Assert.IsTrue(GetChangedTag( 5, 10, out changes ), "Time out while waiting for Tag Changes" );

            foreach( TagInfo ti in changes )
            {
                // A quality of 0 is treated as bad.
                Assert.IsFalse( ti.quality == 0, "Tag quality is BAD" );
            }

            st.Dispose();
            st = null;
        }

        [TestMethod]
        public void TagWrite()
        {
            StudioTag st = new StudioTag( "localhost", 1234, "Adm", "1" );
            Assert.IsNotNull( st, "Could not create the studio tag" );
            
            // DateTime.Today is midnight of the current day, so the written timestamp has no time
            // of day.
            DateTime writeTime = DateTime.Today;
            Assert.IsTrue(st.Write( "integrated_integer_tag", "9999", "Adm", "localhost", writeTime, 0xc0 ), "Could not write integrated_integer_tag" );

        }

        /// <summary>
        /// Overwrites the status and message under the lock, so only the latest report is kept.
        /// </summary>
        void ConnectionChangedHandler( object sender, StudioAlarmConnectionStatusArgs e )
        {
            lock( this._connection )
            {
                this._connection.status = e.StatusCode;
                this._connection.message = e.StatusMessage;
            }
        }

        void AlarmChangedHandler( object sender, StudioAlarmEventArgs e )
        {
            if (e == null || e.Alarm == null)
                return;
            AlarmInfo ai = new AlarmInfo();

            ai.key = e.Alarm.Key;
            ai.message = e.Alarm.Message;
            ai.tag_name = e.Alarm.TagName;

            lock (this._changed_alarms)
            {
                this._changed_alarms.Add(ai);
            }
        }

        /// <summary>
        /// Uses the same drain-and-poll loop as GetChangedTag, but on the alarm buffer.
        /// </summary>
        bool GetChangedAlarms(int min_change_quantity, int timeout, out List<AlarmInfo> changed_alarms)
        {
            changed_alarms = new List<AlarmInfo>();

            DateTime start = DateTime.Now;

            while (changed_alarms.Count < min_change_quantity)
            {
                System.Threading.Thread.Sleep( 300 );
                lock (this._changed_alarms)
                {
                    changed_alarms.AddRange(_changed_alarms);
                    _changed_alarms.Clear();
                }
                if ((DateTime.Now - start).Seconds >= timeout)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A status code of 0 counts as good. If no ConnectionChanged event has arrived, the field
        /// keeps its default of 0 and the check also passes.
        /// </summary>
        bool CheckConnectionStatus()
        {
            bool good_connection=false;
            lock( this._connection )
            {
                good_connection = this._connection.status == 0;
            }
            return good_connection;
        }

        private struct AlarmInfo
        {
            public string key;
            public string message;
            public string tag_name;
        }

        [TestMethod]
        public void AlarmExchange_Tutorial()
        {
            // Both handlers are attached before waiting, so alarms and connection reports are
            // captured during GetChangedAlarms.
            StudioAlarm sa = new StudioAlarm( "localhost", 1234, "Adm", "1" );
            Assert.IsNotNull( sa, "Could not create the Alarm Watcher" );

            sa.AlarmChanged += new StudioAlarmEventHandler(AlarmChangedHandler);
            sa.ConnectionChanged += new StudioAlarmConnectionStatusEventHandler(ConnectionChangedHandler);

            List<AlarmInfo> changes;
            Assert.IsTrue(GetChangedAlarms(5, 10, out changes), "Time out while waiting for Alarm Changes" );

            Assert.IsTrue(CheckConnectionStatus(), "Unexpected connection status");

            foreach( AlarmInfo ai in changes )
            {
                // Every received alarm must carry a non-empty key.
                Assert.AreNotEqual( ai.key, "", "Wrong key was received from the toolkit" );
            }

            sa.Dispose();
            sa = null;
        }

        [TestMethod]
        public void AcknowledgeAlarm()
        {
            // Runs the same connect, wait, status and key checks as AlarmExchange_Tutorial.
            StudioAlarm sa = new StudioAlarm("localhost", 1234, "Adm", "1");
            Assert.IsNotNull(sa, "Could not create the Alarm Watcher");

            sa.AlarmChanged += new StudioAlarmEventHandler(AlarmChangedHandler);
            sa.ConnectionChanged += new StudioAlarmConnectionStatusEventHandler(ConnectionChangedHandler);

            List<AlarmInfo> changes;
            Assert.IsTrue(GetChangedAlarms(5, 10, out changes), "Time out while waiting for Alarm Changes");

            Assert.IsTrue(CheckConnectionStatus(), "Unexpected connection status");

            foreach (AlarmInfo ai in changes)
            {
                Assert.AreNotEqual(ai.key, "", "Wrong key was received from the toolkit");
            }

            sa.Dispose();
            sa = null;
        }

        /// <summary>
        /// Holds one captured tag change, with quality kept as the raw unsigned value from the
        /// event.
        /// </summary>
        private struct TagInfo
        {
            public string name;
            public string value;
            public uint quality;
            public DateTime timeStamp;
        }
    }
}
