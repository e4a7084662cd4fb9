/*
 * Undo unit that swaps a connector's connection type. Do applies the stored type, then registers a
 * new command that holds the type it replaced, so applying that command later swaps back; undo and
 * redo alternate this way with a fresh command each time. The connector's property change events
 * are paused across the swap.
 */
using System;

namespace ElleLix.Visualization.GraphicLibrary
{
    internal class aaConnectionTypeCommand : aaBaseUndoUnit
    {
        /// <summary>
        /// Held as object and cast in Do; for an object that is not an aaConnector, Do does nothing
        /// and still returns true.
        /// </summary>
        private object connectorElement;
        private aaConnectionType originalConnectionType;

        internal aaConnectionTypeCommand(object connectorElement, aaConnectionType originalConnectionType, string description)
            : base(description)
        {
            if (connectorElement == null)
            {
                throw new ArgumentException("connector cannot be null");
            }

            this.connectorElement = connectorElement;
            this.originalConnectionType = originalConnectionType;
        }

        ~aaConnectionTypeCommand()
        {
            aaVisLogger.LogDisposeError(GetType());
        }

        public override void Dispose()
        {
            this.originalConnectionType = aaConnectionType.Angled;
            connectorElement = null;
            base.Dispose();
        }

        public override bool Do(aaUndoManager pUndoManager)
        {
            if (connectorElement != null)
            {
                aaConnector connection = connectorElement as aaConnector;
                if (connection != null)
                {
                    connection.SuspendPropertyChangeEvents();
                    // The current type is read before the assignment, so the inverse command can
                    // restore it.
                    aaConnectionType currentConnectionType = connection.ConnectionType;
                    connection.ConnectionType = this.originalConnectionType;
                    if (pUndoManager != null)
                    {
                        aaConnectionTypeCommand command = new aaConnectionTypeCommand(connectorElement, currentConnectionType, m_description);
                        if (command != null)
                        {
                            if (pUndoManager.Add(command) == false)
                            {
                                command.Dispose();
                            }
                            command = null;
                        }

                    }
                    connection.ResumePropertyChangeEvents();
                    connection = null;
                }
            }

            return true;
        }
    }

}
