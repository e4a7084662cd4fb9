/*
 * Watches expressions on a server through a shared dispatcher. Subscribe registers an expression
 * and returns its ID, and changes come back through NotifyExpressionChanged, which keeps the
 * latest value per ID and raises ExpressionChanged. Callers either handle the event or poll
 * GetChangedExpressions for everything changed since the previous poll. Writes and one-off
 * expressions go straight to the dispatcher, and Dispose unregisters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StudioToolkitWrapper;

namespace StudioToolkitNet
{
    public class StudioExpressionEventArgs : EventArgs
    {
        public ExprInfo ChangedExpression;

        public StudioExpressionEventArgs(ExprInfo changedExpression)
        {
            ChangedExpression = changedExpression;
        }
    }

    public class StudioExpression : IDisposable
    {
        private StudioDispatcherThread _dispatcher;
        
        /// <summary>
        /// Latest change per expression ID since the last poll, guarded by _object_lock; it is
        /// replaced rather than cleared on each poll.
        /// </summary>
        Dictionary<object, ExprInfo> _changedExpressions = new Dictionary<object, ExprInfo>();
        List<object> _subscribedExpressions = new List<object>();

        public event StudioExpressionEventHandler ExpressionChanged;

        private object _object_lock = new object();

        internal void NotifyExpressionChanged(ExprInfo changedExpression)
        {
            lock (_object_lock)
            {
                // Only the latest change since the last read is kept for an ID, but the event still
                // fires for every change.
                _changedExpressions[changedExpression.Id] = changedExpression;
            }

            // Raised outside the lock, so a slow handler doesn't hold up polling from other
            // threads.
            if (ExpressionChanged != null)
            {
                StudioExpressionEventArgs e = new StudioExpressionEventArgs(changedExpression);
                ExpressionChanged(this, e);
            }
        }

        /// <summary>
        /// Takes the current map's values and swaps in a new map, so later changes never enter the
        /// returned collection. For example, changes for IDs 5, 5 and 7 yield two entries, with the
        /// second change for 5 being kept.
        /// </summary>
        public Dictionary<Object, ExprInfo>.ValueCollection GetChangedExpressions()
        {
            lock (_object_lock)
            {
                Dictionary<Object, ExprInfo>.ValueCollection changedExpressions = _changedExpressions.Values;
                _changedExpressions = new Dictionary<object, ExprInfo>();
                return changedExpressions;
            }
        }

        public StudioExpression(String server, int port, String user, String password)
            : this(server, port, false, user, password)
        {

        }

        public StudioExpression(String server, int port, bool secureChannel, String user, String password)
        {
            if (server == null || port == 0)
                throw new ArgumentException("Invalid argument, server cannot be null and port must be different from 0");

            _dispatcher = StudioDispatcherThread.AddExpressionWatcher(server, port, secureChannel, user, password, this);

        }

        /// <summary>
        /// The dispatcher assigns the ID, which is also recorded in _subscribedExpressions.
        /// </summary>
        public uint Subscribe(String expression, ExprType exprType, bool enable)
        {
            UInt32 exprId = _dispatcher.Subscribe(expression, this, exprType, enable);
            _subscribedExpressions.Add(exprId);
            return exprId;
        }

        /// <summary>
        /// Returns true regardless, and nothing from the dispatcher's write is passed back.
        /// </summary>
        public bool Write(String tag, String value, String user, String station, DateTime timeStamp, uint quality)
        {
            _dispatcher.WriteTag(tag, value, user, station, timeStamp, quality);
            return true;
        }

        public void ExecuteExpression(String expression)
        {
            _dispatcher.ExecuteExpression(expression);
        }

        public void SetPublishRate(int period_ms)
        {
            _dispatcher.SetPublishRate(period_ms, (int)StudioToolkitEvent.STUDIO_TOOLKIT_EVENT_EXPRESSION);
        }

        public void Dispose()
        {
            if (_dispatcher != null)
            {
                _dispatcher.RemoveExpressionWatcher(this);
                _dispatcher = null;
            }
        }
    }

}
