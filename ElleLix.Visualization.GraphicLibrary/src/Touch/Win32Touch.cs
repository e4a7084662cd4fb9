/*
 * Declares the ninput.dll interaction-context functions and the enums and structures they
 * exchange, laid out for marshaling. BaseHandler creates a context, registers an
 * INTERACTION_CONTEXT_OUTPUT_CALLBACK and destroys the context on disposal. The callback's output
 * pointer is read as INTERACTION_CONTEXT_OUTPUT, so the field order of these structures must match
 * the native layout.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Windows interaction context (ninput.dll) that turns touch pointer frames into
    /// gestures, with the structures it reports them in.
    /// </summary>
    internal static class Win32Touch
    {
        /// <summary>
        /// Names which gesture an output reports; the values match the native INTERACTION_ID
        /// constants.
        /// </summary>
        internal enum INTERACTION
        {
            NONE = 0x00000000,
            MANIPULATION = 0x00000001,
            TAP = 0x00000002,
            SECONDARY_TAP = 0x00000003,
            HOLD = 0x00000004,
            DRAG = 0x00000005,
            CROSS_SLIDE = 0x00000006
        }

        /// <summary>
        /// The bits combine; for example, 0x9 reads as BEGIN | INERTIA.
        /// </summary>
        [Flags]
        internal enum INTERACTION_FLAGS
        {
            NONE = 0x00000000,
            BEGIN = 0x00000001,
            END = 0x00000002,
            CANCEL = 0x00000004,
            INERTIA = 0x00000008
        }

        /// <summary>
        /// MANIPULATION turns manipulation on, and the other bits pick its parts; for example,
        /// MANIPULATION | MANIPULATION_SCALING is 0x11.
        /// </summary>
        [Flags]
        internal enum INTERACTION_CONFIGURATION_FLAGS
        {
            NONE = 0x00000000,
            MANIPULATION = 0x00000001,
            MANIPULATION_TRANSLATION_X = 0x00000002,
            MANIPULATION_TRANSLATION_Y = 0x00000004,
            MANIPULATION_ROTATION = 0x00000008,
            MANIPULATION_SCALING = 0x00000010,
            MANIPULATION_TRANSLATION_INERTIA = 0x00000020,
            MANIPULATION_ROTATION_INERTIA = 0x00000040,
            MANIPULATION_SCALING_INERTIA = 0x00000080
        }

        /// <summary>
        /// One entry per gesture in the array given to
        /// SetInteractionConfigurationInteractionContext.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct INTERACTION_CONTEXT_CONFIGURATION
        {
            internal INTERACTION InteractionId;
            internal INTERACTION_CONFIGURATION_FLAGS Enable;

            internal INTERACTION_CONTEXT_CONFIGURATION(INTERACTION interactionId, INTERACTION_CONFIGURATION_FLAGS enable)
            {
                InteractionId = interactionId;
                Enable = enable;
            }
        }

        /// <summary>
        /// One step of a manipulation: the pan, the scale factor, the expansion and the rotation.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct MANIPULATION_TRANSFORM
        {
            internal float TranslationX;
            internal float TranslationY;
            internal float Scale;
            internal float Expansion;
            internal float Rotation;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct MANIPULATION_VELOCITY
        {
            internal float VelocityX;
            internal float VelocityY;
            internal float VelocityExpansion;
            internal float VelocityAngular;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct INTERACTION_ARGUMENTS_MANIPULATION
        {
            /// <summary>
            /// The change since the previous output.
            /// </summary>
            internal MANIPULATION_TRANSFORM Delta;
            /// <summary>
            /// The total since the manipulation began.
            /// </summary>
            internal MANIPULATION_TRANSFORM Cumulative;
            internal MANIPULATION_VELOCITY Velocity;
            /// <summary>
            /// Kept as a plain int; nothing in this code reads it.
            /// </summary>
            internal int RailsState;
        }

        /// <summary>
        /// What the context recognized, where (screen coordinates), and for a manipulation its
        /// step.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct INTERACTION_CONTEXT_OUTPUT
        {
            /// <summary>
            /// Field order and sizes must stay as they are: PtrToStructure reads them in sequence,
            /// and a change would shift X, Y and Manipulation.
            /// </summary>
            internal INTERACTION Interaction;
            internal INTERACTION_FLAGS InteractionFlags;
            internal int InputType;
            /// <summary>
            /// X and Y are screen coordinates; ISupportTouch.ScreenPointToClient converts such
            /// points to client coordinates.
            /// </summary>
            internal float X;
            internal float Y;
            internal INTERACTION_ARGUMENTS_MANIPULATION Manipulation;
        }

        /// <summary>
        /// StdCall matches the native callback convention; the first argument gives back the client
        /// data passed at registration.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        internal delegate void INTERACTION_CONTEXT_OUTPUT_CALLBACK(IntPtr clientData, IntPtr output);

        /// <summary>
        /// Each function returns an HRESULT as an int; BaseHandler passes creation and registration
        /// results to Marshal.ThrowExceptionForHR.
        /// </summary>
        [DllImport("ninput.dll")]
        internal static extern int CreateInteractionContext(out IntPtr interactionContext);

        /// <summary>
        /// BaseHandler ignores this result.
        /// </summary>
        [DllImport("ninput.dll")]
        internal static extern int DestroyInteractionContext(IntPtr interactionContext);

        [DllImport("ninput.dll")]
        internal static extern int RegisterOutputCallbackInteractionContext(IntPtr interactionContext,
            INTERACTION_CONTEXT_OUTPUT_CALLBACK outputCallback, IntPtr clientData);

        /// <summary>
        /// configurationCount tells native code how many entries to read from the array, so it must
        /// not exceed the array's length; [In] marshals the array to native code only.
        /// </summary>
        [DllImport("ninput.dll")]
        internal static extern int SetInteractionConfigurationInteractionContext(IntPtr interactionContext,
            int configurationCount, [In] INTERACTION_CONTEXT_CONFIGURATION[] configuration);
    }
}
