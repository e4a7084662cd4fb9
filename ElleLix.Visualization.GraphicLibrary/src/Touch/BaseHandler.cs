/*
 * Gives each handler its own native interaction context and routes the context's recognized
 * gestures into ProcessEvent. The constructor pins an InteractionOutput with a GCHandle and
 * registers one static callback with that handle's IntPtr as client data. The callback turns the
 * client data back into the InteractionOutput and copies the native output into its Data. It then
 * calls ProcessEvent directly, or posts the call to the synchronization context captured at
 * construction. Dispose clears Alive before destroying the context and freeing the handle, so
 * outputs queued before disposal are dropped.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Threading;

    /// <summary>
    /// A touch gesture handler over an interaction context of its own. The context's output
    /// callback hands each recognized gesture to ProcessEvent, on the thread (synchronization
    /// context) that created the handler, until the handler is disposed.
    /// </summary>
    public abstract class BaseHandler : IInteractionHandler, IDisposable
    {
        /// <summary>
        /// Held in a static field so the delegate handed to native code stays reachable for as long
        /// as any context may call it.
        /// </summary>
        private static readonly Win32Touch.INTERACTION_CONTEXT_OUTPUT_CALLBACK s_outputCallback = OnInteractionOutput;

        private IntPtr m_context;
        private readonly InteractionOutput m_output;
        /// <summary>
        /// Keeps m_output reachable while native code holds its IntPtr; Dispose frees it exactly
        /// once.
        /// </summary>
        private GCHandle m_outputHandle;
        private readonly List<int> m_activePointers = new List<int>();

        protected BaseHandler()
        {
            // On a failure HRESULT the constructor throws before any handle is allocated.
            Marshal.ThrowExceptionForHR(Win32Touch.CreateInteractionContext(out m_context));
            // Current is null on a thread without a synchronization context; outputs are then
            // handled on whichever thread invokes the callback.
            m_output = new InteractionOutput(m_context, this, SynchronizationContext.Current);
            // Must come before registration, because the handle's IntPtr is the client data passed
            // to it.
            m_outputHandle = GCHandle.Alloc(m_output);
            Marshal.ThrowExceptionForHR(Win32Touch.RegisterOutputCallbackInteractionContext(m_context, s_outputCallback, GCHandle.ToIntPtr(m_outputHandle)));
        }

        internal IntPtr Context
        {
            get { return m_context; }
        }

        /// <summary>
        /// The pointers (fingers) down on the context.
        /// </summary>
        internal List<int> ActivePointers
        {
            get { return m_activePointers; }
        }

        internal abstract void ProcessEvent(InteractionOutput output);

        void IInteractionHandler.ProcessEvent(InteractionOutput output)
        {
            ProcessEvent(output);
        }

        public virtual void Dispose()
        {
            // A zero context marks a disposed handler, so a second Dispose does nothing and the
            // handle is not freed twice.
            if (m_context == IntPtr.Zero)
                return;
            // Cleared first, so posted calls that run after disposal find Alive false.
            m_output.Alive = false;
            Win32Touch.DestroyInteractionContext(m_context);
            m_context = IntPtr.Zero;
            m_outputHandle.Free();
        }

        private static void OnInteractionOutput(IntPtr clientData, IntPtr output)
        {
            // clientData is the IntPtr of m_outputHandle given at registration.
            InteractionOutput interactionOutput = (InteractionOutput)GCHandle.FromIntPtr(clientData).Target;
            if (!interactionOutput.Alive)
                return;
            // One InteractionOutput serves every output, so a posted ProcessEvent reads whatever
            // Data holds when it runs.
            interactionOutput.Data = (Win32Touch.INTERACTION_CONTEXT_OUTPUT)Marshal.PtrToStructure(output, typeof(Win32Touch.INTERACTION_CONTEXT_OUTPUT));
            if (interactionOutput.SyncContext == null)
                interactionOutput.InteractionHandler.ProcessEvent(interactionOutput);
            else
                interactionOutput.SyncContext.Post(state =>
                {
                    // Checked again because Dispose may run between Post and the call.
                    if (interactionOutput.Alive)
                        interactionOutput.InteractionHandler.ProcessEvent(interactionOutput);
                }, null);
        }
    }
}
