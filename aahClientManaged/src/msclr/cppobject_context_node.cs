/*
 * Context nodes that own unmanaged string buffers passed to native code and release them when
 * disposed. WideCharContextNode copies a managed string into unmanaged UTF-16 memory and writes
 * that address into the caller's pointer slot, so the pointer stays usable only until Dispose.
 * Both classes release the same way whether or not they are disposing, and Dispose then suppresses
 * finalization.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr
{
	namespace interop
	{
        internal unsafe class CharContextNode : context_node_base, IDisposable
        {
            private sbyte* _ptr;

            /// <summary>
            /// Close and Free make the same Module1.adak call on _ptr, so either Dispose branch
            /// gives the same result.
            /// </summary>
            private void Close()
            {
                Module1.adak((void*)_ptr);
            }

            private void Free()
            {
                Module1.adak((void*)_ptr);
            }

            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if( disposing )
                {
                    Close();
                }
                else
                {
                    Free();
                }
            }

            public void Dispose()
            {
                Dispose( true );
                GC.SuppressFinalize( this );
            }
        }

        internal unsafe class WideCharContextNode : context_node_base, IDisposable
        {
            private IntPtr _ip;

            /// <summary>
            /// Marshal.StringToHGlobalUni returns IntPtr.Zero for a null string, so the caller's
            /// slot then receives a null pointer.
            /// </summary>
            public WideCharContextNode(char** _to_object, string _from_object)
            {
                _ip = Marshal.StringToHGlobalUni( _from_object );
                *(_to_object) = (char*)( _ip.ToPointer() );
            }

            private void Close()
            {
                Free();
            }

            private void Free()
            {
                // Skips the zero handle left by a null source string.
                if( _ip != IntPtr.Zero )
                {
                    Marshal.FreeHGlobal( _ip );
                }
            }

            [HandleProcessCorruptedStateExceptions]
            protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
                if( disposing )
                {
                    Close();
                }
                else
                {
                    Free();
                }
            }

            public void Dispose()
            {
                Dispose( true );
                GC.SuppressFinalize( this );
            }
        }
	}
}
