/*
 * Static helpers for a document class and its native-layout data. They resize raw arrays of
 * 32-byte and 4-byte elements, move 112-byte elements between memory and an archive in bounded
 * chunks, and keep wide-string concatenation inside a fixed buffer size. They also maintain a
 * small-buffer wide string and a growable array of 48-byte Replacement records, all through fixed
 * offsets. Resizable arrays keep data at +4, size at +8, capacity at +12 and grow step at +16;
 * strings keep an inline buffer or heap pointer at 0, length at +16 and reserve at +20;
 * replacement arrays keep first, last and end pointers at 0, +4 and +8. IDocumentControl objects
 * are reached through GCHandle values stored as ints in native slots.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

using WPFDocument.Base;

using studio_search;

internal partial class Module1
{
    /// <summary>
    /// Resizes the array behind b to nNewSize elements of 32 bytes. A negative size throws before
    /// any field is touched, and a nonnegative nGrowBy is stored first so that the growth logic
    /// below uses it.
    /// </summary>
    internal static unsafe void SetSize(xl* b, int nNewSize, int nGrowBy) {
        if (nNewSize < 0) {
            AfxThrowInvalidArgException();
        }
        if (nGrowBy >= 0) {
            *(int*)((nint)b + 16) = nGrowBy;
        }
        int* data = (int*)((nint)b + 4);
        int* size = (int*)((nint)b + 8);
        int* maxSize = (int*)((nint)b + 12);
        // Zero size passes the buffer to cye and resets size and capacity, so the next nonzero
        // call takes the first-allocation branch.
        if (nNewSize == 0) {
            uint oldData = (uint)*data;
            if (oldData != 0u) {
                cye((void*)oldData);
                *data = 0;
            }
            *maxSize = 0;
            *size = 0;
        } else if (*data == 0) {
            // First allocation reserves max(nNewSize, grow step) slots; e.g. grow step 10 and
            // nNewSize 3 gives capacity 10, with only 3 slots run through cyi.
            int growBy = *(int*)((nint)b + 16);
            int capacity = nNewSize <= growBy ? growBy : nNewSize;
            uint bytes = (uint)(capacity * 32);
            byte* newData = (byte*)cya(bytes);
            *data = (int)newData;
            // The whole buffer, unused capacity included, is zeroed before any element is built.
            memset((void*)newData, 0, bytes);
            for (int index = 0; index < nNewSize; index++) {
                CBCGPRect* element = (CBCGPRect*)(index * 32 + *data);
                bool constructed = false;
                // If cyi throws, constructed stays false and the finally block passes the same
                // slot address to delete before the exception leaves the loop.
                try {
                    if (element != null) {
                        cyi(element);
                    }
                    constructed = true;
                } finally {
                    if (!constructed) {
                        delete((void*)element, (void*)(*data + index * 32));
                    }
                }
            }
            *size = nNewSize;
            *maxSize = capacity;
        } else {
            // Buffer exists and nNewSize fits the capacity: growing zeroes and builds only the
            // slots from the old size up to nNewSize, while shrinking only lowers the size.
            int oldMaxSize = *maxSize;
            if (nNewSize <= oldMaxSize) {
                int oldSize = *size;
                if (nNewSize > oldSize) {
                    memset((void*)(oldSize * 32 + *data), 0, (uint)((nNewSize - oldSize) * 32));
                    // *size is written only after this loop, so here it still holds the old count
                    // and the loop covers exactly the added slots.
                    for (int index = 0; index < nNewSize - *size; index++) {
                        CBCGPRect* element = (CBCGPRect*)((*size + index) * 32 + *data);
                        bool constructed = false;
                        try {
                            if (element != null) {
                                cyi(element);
                            }
                            constructed = true;
                        } finally {
                            if (!constructed) {
                                delete((void*)element, (void*)(*data + *size * 32 + index * 32));
                            }
                        }
                    }
                }
                *size = nNewSize;
            } else {
                // Beyond capacity, a grow step of 0 becomes size/8 clamped to 4..1024; e.g. size
                // 40 gives 5, size 16 gives 4, size 10000 gives 1024.
                nGrowBy = *(int*)((nint)b + 16);
                if (nGrowBy == 0) {
                    int grow = *size / 8;
                    if (grow < 4) {
                        nGrowBy = 4;
                    } else if (grow <= 1024) {
                        nGrowBy = grow;
                    } else {
                        nGrowBy = 1024;
                    }
                }
                // New capacity is the larger of nNewSize and old capacity plus step; e.g. capacity
                // 40, step 5 and nNewSize 41 give 45, while nNewSize 60 gives 60.
                int candidate = nGrowBy + oldMaxSize;
                int newMaxSize = nNewSize >= candidate ? nNewSize : candidate;
                // A result below the old capacity can only come from int wraparound in the sum,
                // and that case throws instead of allocating.
                if (newMaxSize < oldMaxSize) {
                    AfxThrowInvalidArgException();
                }
                uint bytes = (uint)(newMaxSize * 32);
                CBCGPRect* newData = (CBCGPRect*)cya(bytes);
                // Existing elements are copied bytewise into the new buffer; AfxCrtErrorCheck
                // turns a nonzero memcpy_s result into an exception.
                AfxCrtErrorCheck(memcpy_s((void*)newData, bytes, (void*)*data, (uint)(*size * 32)));
                int oldSize = *size;
                memset((void*)(oldSize * 32 + (nint)newData), 0, (uint)((nNewSize - oldSize) * 32));
                for (int index = 0; index < nNewSize - *size; index++) {
                    CBCGPRect* element = (CBCGPRect*)((*size + index) * 32 + (nint)newData);
                    bool constructed = false;
                    try {
                        if (element != null) {
                            cyi(element);
                        }
                        constructed = true;
                    } finally {
                        if (!constructed) {
                            delete((void*)element, (void*)((nint)newData + *size * 32 + index * 32));
                        }
                    }
                }
                // The old buffer goes to cye only after its contents are copied and the new slots
                // are built; then the three fields switch to the new buffer.
                cye((void*)*data);
                *data = (int)newData;
                *size = nNewSize;
                *maxSize = newMaxSize;
            }
        }
    }

    /// <summary>
    /// Walks nCount 112-byte elements from pSrc and pairs each with the element at the same
    /// position under pDest by keeping their byte distance in offset. Each element is handled as
    /// two 56-byte halves, both passed to czg. Null pointers throw only when nCount is nonzero.
    /// </summary>
    internal static unsafe void _SwapElements(CBCGPDigit.XSegment* pDest, CBCGPDigit.XSegment* pSrc, int nCount) {
        if (nCount != 0) {
            if (pDest == null || pSrc == null) {
                AfxThrowInvalidArgException();
            }
            int offset = (int)((nint)pDest - (nint)pSrc);
            do {
                nCount--;
                czg((aij*)(offset + (nint)pSrc), (aij*)pSrc);
                czg((aij*)((nint)pSrc + offset + 56), (aij*)((nint)pSrc + 56));
                pSrc = (CBCGPDigit.XSegment*)((nint)pSrc + 112);
            } while (nCount != 0);
        }
    }

    /// <summary>
    /// Moves nCount 112-byte elements between the buffer and the archive in chunks; a zero count
    /// with a null buffer passes without error.
    /// </summary>
    internal static unsafe void _SerializeElements(CArchive* ar, CBCGPDigit.XSegment* pElements, int nCount) {
        if (nCount != 0 && pElements == null) {
            AfxThrowInvalidArgException();
        }
        uint remaining = (uint)nCount;
        CBCGPDigit.XSegment* current = pElements;
        // Bit 0 of the int at archive offset 24 picks the branch: when clear, each chunk goes to
        // cza; when set, each chunk goes to cyz and its returned byte count is checked.
        if ((*(int*)((nint)ar + 24) & 1) == 0) {
            while (remaining > 0u) {
                // 19173961 elements of 112 bytes is 2147483632 bytes, the largest whole chunk
                // below int.MaxValue, so the int cast when advancing current cannot overflow; e.g.
                // 20000000 elements go as 19173961 and then 826039.
                uint chunk = remaining >= 19173961u ? 19173961u : remaining;
                uint bytes = chunk * 112u;
                cza(ar, (void*)current, bytes);
                remaining = remaining - chunk;
                current = (CBCGPDigit.XSegment*)((int)bytes + (nint)current);
            }
        } else {
            while (remaining > 0u) {
                uint chunk = remaining >= 19173961u ? 19173961u : remaining;
                uint bytes = chunk * 112u;
                // A short count from cyz raises the archive end-of-file exception instead of
                // continuing with a partly filled chunk.
                if (cyz(ar, (void*)current, bytes) != bytes) {
                    AfxThrowArchiveException((int)CArchiveException.endOfFile, null);
                    break;
                }
                remaining = remaining - chunk;
                current = (CBCGPDigit.XSegment*)((int)bytes + (nint)current);
            }
        }
    }

    /// <summary>
    /// Appends at most count chars of source to a destination of destination_size chars. used is
    /// the current length, from wcsnlen, or from wcslen when no terminator lies within the size.
    /// When used + count reaches the size, wcsncat_s gets uint.MaxValue, the CRT truncate value, so
    /// it copies what fits instead of failing; e.g. size 261, used 255 and count 10 append 5 chars.
    /// </summary>
    internal static unsafe int _tcsncat_secure(char* destination, uint destination_size, char* source, uint count) {
        int result;
        long length = wcsnlen(destination, destination_size);
        uint used;
        if (length >= (long)destination_size) {
            used = wcslen(destination);
        } else {
            used = (uint)length;
        }
        if (used + count >= destination_size) {
            result = wcsncat_s(destination, destination_size, source, uint.MaxValue);
            *(char*)((int)(destination_size * 2u) + (nint)destination - 2) = '\0';
            return result;
        }
        // On both paths the char at index destination_size - 1 is then set to zero, so the buffer
        // ends terminated; for size 261 that is index 260.
        result = wcsncat_s(destination, destination_size, source, count);
        *(char*)((int)(destination_size * 2u) + (nint)destination - 2) = '\0';
        return result;
    }

    /// <summary>
    /// Appends all of source when it fits in destination_size chars, and otherwise only as many
    /// chars as the free slots allow. Both lengths come from wcsnlen, with wcslen as the fallback
    /// when no terminator is found within the bound.
    /// </summary>
    internal static unsafe int _tcscat_secure(char* destination, uint destination_size, char* source) {
        int result = 0;
        long size, free;
        uint used;
        long usedLength, destinationLength;
        uint sourceLength;
        long length = wcsnlen(source, uint.MaxValue);
        if (length >= 0xffffffff) {
            sourceLength = wcslen(source);
        } else {
            sourceLength = (uint)length;
        }
        destinationLength = wcsnlen(destination, destination_size);
        size = destination_size;
        uint current;
        if (destinationLength >= size) {
            current = wcslen(destination);
        } else {
            current = (uint)destinationLength;
        }
        // Not fitting: free counts the slots left after the current text and one terminator; e.g.
        // size 261 and length 250 pass 10 to _tcsncat_secure. With no free slot nothing is
        // appended and 0 is returned.
        if (current + sourceLength >= destination_size) {
            usedLength = wcsnlen(destination, destination_size);
            if (usedLength >= size) {
                used = wcslen(destination);
            } else {
                used = (uint)usedLength;
            }
            free = size - used - 1;
            if (free > 0) {
                result = _tcsncat_secure(destination, destination_size, source, (uint)free);
            }
            *(char*)((int)(destination_size * 2u) + (nint)destination - 2) = '\0';
            return result;
        }
        // The fitting case calls wcscat_s directly, and the last slot is then zeroed as in
        // _tcsncat_secure.
        result = wcscat_s(destination, destination_size, source);
        *(char*)((int)(destination_size * 2u) + (nint)destination - 2) = '\0';
        return result;
    }

    /// <summary>
    /// True exactly when czq returns nonzero for the two strings.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool str_not_equal(ATL.jq* str1, char* psz2) {
        int result;
        if (czq(str1, psz2) == 0) {
            result = 0;
        } else {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Both helpers treat the destination as a buffer of exactly 261 chars, so the caller's buffer
    /// must be at least that large.
    /// </summary>
    internal static unsafe int copy_secure(a.ht* destination, char* source) {
        return _tcscpy_secure((char*)destination, 261u, source);
    }

    internal static unsafe int cat_secure(a.ht* destination, char* source) {
        return _tcscat_secure((char*)destination, 261u, source);
    }

    /// <summary>
    /// Same resize rules and field offsets as the other SetSize, but for 4-byte elements that are
    /// only zeroed and never run through a constructor; e.g. a first allocation with grow step 0
    /// and nNewSize 5 reserves 5 slots and zeroes 20 bytes.
    /// </summary>
    internal static unsafe void SetSize(ank* b, int nNewSize, int nGrowBy) {
        if (nNewSize < 0) {
            AfxThrowInvalidArgException();
        }
        if (nGrowBy >= 0) {
            *(int*)((nint)b + 16) = nGrowBy;
        }
        if (nNewSize == 0) {
            uint oldData = (uint)(*(int*)((nint)b + 4));
            if (oldData != 0u) {
                cye((void*)oldData);
                *(int*)((nint)b + 4) = 0;
            }
            *(int*)((nint)b + 12) = 0;
            *(int*)((nint)b + 8) = 0;
        } else {
            uint oldData = (uint)(*(int*)((nint)b + 4));
            if (oldData == 0u) {
                int growBy = *(int*)((nint)b + 16);
                int capacity;
                if (nNewSize <= growBy) {
                    capacity = growBy;
                } else {
                    capacity = nNewSize;
                }
                void* newData = cya((uint)(capacity * 4));
                *(int*)((nint)b + 4) = (int)newData;
                memset(newData, 0, (uint)(capacity * 4));
                *(int*)((nint)b + 8) = nNewSize;
                *(int*)((nint)b + 12) = capacity;
            } else {
                // Within capacity only the added slots are zeroed; shrinking leaves the slots past
                // the new size as they are.
                int oldMaxSize = *(int*)((nint)b + 12);
                int oldSize;
                if (nNewSize <= oldMaxSize) {
                    oldSize = *(int*)((nint)b + 8);
                    if (nNewSize > oldSize) {
                        memset((void*)(oldSize * 4 + (int)oldData), 0, (uint)((nNewSize - oldSize) << 2));
                    }
                    *(int*)((nint)b + 8) = nNewSize;
                } else {
                    // Beyond capacity the step is size/8 clamped to 4..1024, e.g. size 800 gives
                    // 100. The capacity becomes max(nNewSize, old capacity + step), and a
                    // wraparound below the old capacity throws.
                    nGrowBy = *(int*)((nint)b + 16);
                    if (nGrowBy == 0) {
                        int grow = *(int*)((nint)b + 8) / 8;
                        int limited;
                        if (grow < 4) {
                            limited = 4;
                        } else {
                            int capped;
                            if (grow <= 1024) {
                                capped = grow;
                            } else {
                                capped = 1024;
                            }
                            limited = capped;
                        }
                        nGrowBy = limited;
                    }
                    int candidate = nGrowBy + oldMaxSize;
                    int newMaxSize;
                    if (nNewSize >= candidate) {
                        newMaxSize = nNewSize;
                    } else {
                        newMaxSize = candidate;
                    }
                    if (newMaxSize < oldMaxSize) {
                        AfxThrowInvalidArgException();
                    }
                    // Old elements are copied and the added tail zeroed; only then is the old
                    // buffer passed to cye and replaced.
                    HICON__** newData = (HICON__**)cya((uint)(newMaxSize * 4));
                    uint copyBytes = (uint)(*(int*)((nint)b + 8) << 2);
                    void* source = (void*)*(int*)((nint)b + 4);
                    AfxCrtErrorCheck(memcpy_s((void*)newData, (uint)(newMaxSize * 4), source, copyBytes));
                    oldSize = *(int*)((nint)b + 8);
                    memset((void*)(oldSize * 4 + (nint)newData), 0, (uint)((nNewSize - oldSize) << 2));
                    cye((void*)*(int*)((nint)b + 4));
                    *(int*)((nint)b + 4) = (int)newData;
                    *(int*)((nint)b + 8) = nNewSize;
                    *(int*)((nint)b + 12) = newMaxSize;
                }
            }
        }
    }

    /// <summary>
    /// Passes pszPath to APAppPathSecure as a 261-char buffer and returns its result.
    /// </summary>
    internal static unsafe char* app_path(char* pszFile, a.ht* pszPath) {
        return APAppPathSecure(pszFile, (char*)pszPath, 261);
    }

    internal static unsafe void* operator_new(uint nSize) {
        return @new(nSize);
    }

    internal static unsafe ATL.IAtlStringMgr* string_manager() {
        return AfxGetStringManager();
    }

    /// <summary>
    /// Length in chars; an empty string returns 0 without calling wcslen.
    /// </summary>
    internal static unsafe uint count(char* _First) {
        int length;
        if (*(ushort*)_First == 0) {
            length = 0;
        } else {
            length = (int)wcslen(_First);
        }
        return (uint)length;
    }

    /// <summary>
    /// _Count is in chars and is doubled to get bytes; zero returns _First1 without calling memcpy.
    /// The ranges must not overlap here; move uses memmove for overlapping ranges.
    /// </summary>
    internal static unsafe char* copy(char* _First1, char* _First2, uint _Count) {
        char* result;
        if (_Count == 0u) {
            result = _First1;
        } else {
            result = (char*)memcpy((void*)_First1, (void*)_First2, _Count << 1);
        }
        return result;
    }

    internal static unsafe char* move(char* _First1, char* _First2, uint _Count) {
        char* result;
        if (_Count == 0u) {
            result = _First1;
        } else {
            result = (char*)memmove((void*)_First1, (void*)_First2, _Count << 1);
        }
        return result;
    }

    /// <summary>
    /// Copies a single UTF-16 unit.
    /// </summary>
    internal static unsafe void _Copy(char* _Left, char* _Right) {
        *(ushort*)_Left = *(ushort*)_Right;
    }

    /// <summary>
    /// Always true; b is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool non_const(ISearchableContent* b) {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EndSelection(ISearchableContent* b) {
        return true;
    }

    /// <summary>
    /// Always false; b is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StopSearchMode(CWPFConfWrapperDoc* b) {
        return false;
    }

    internal static unsafe CObject* CreateObject() {
        CWPFConfWrapperDoc* memory = (CWPFConfWrapperDoc*)@new(232u);
        bool constructed = false;
        CWPFConfWrapperDoc* document;
        try {
            if (memory != null) {
                document = cmr(memory);
            } else {
                document = null;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&ccq), (void*)memory);
            }
        }
        return (CObject*)document;
    }

    internal static unsafe CRuntimeClass* GetRuntimeClass() {
        return daf();
    }

    /// <summary>
    /// b is not used; the result comes from cmx alone.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetMessageMap(CWPFConfWrapperDoc* b) {
        return cmx();
    }

    /// <summary>
    /// Prepares an empty small-buffer string. Length and reserve are zeroed first so that
    /// TidyString, with _Built false, frees nothing and then sets reserve 7, length 0 and a
    /// terminator at offset 0.
    /// </summary>
    internal static unsafe std.er* InitString(std.er* b) {
        *(int*)((nint)b + 16) = 0;
        *(int*)((nint)b + 20) = 0;
        TidyString(b, false, 0u);
        return b;
    }

    /// <summary>
    /// With _Built true, TidyString deletes the heap buffer when the reserve is 8 or more.
    /// </summary>
    internal static unsafe void DestroyString(std.er* b) {
        TidyString(b, true, 0u);
    }

    /// <summary>
    /// An empty source gives length 0 without calling wcslen; cnx receives the pointer and the
    /// length.
    /// </summary>
    internal static unsafe std.er* ConstructString(std.er* b, char* _Ptr) {
        uint length;
        if (*(ushort*)_Ptr == 0) {
            length = 0u;
        } else {
            length = wcslen(_Ptr);
        }
        return cnx(b, _Ptr, length);
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe anv* AllocHandle(anv* b) {
        // GCHandle.Alloc(null) creates a normal handle with no target. Its value is stored as an
        // int in b so native code can hold it, and AssignHandle sets the target later.
        IntPtr handle = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)b = (int)handle.ToPointer();
        return b;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandle(anv* b) {
        // Frees the handle and zeroes the slot. Calling this again on a zeroed slot fails in the
        // cast to GCHandle.
        IntPtr pointer = new IntPtr(*(int*)b);
        GCHandle handle = (GCHandle)pointer;
        handle.Free();
        *(int*)b = 0;
    }

    /// <summary>
    /// Reads the target of r's handle and stores it as the target of b's handle, so both handles
    /// refer to the same object; b's handle must already be allocated.
    /// </summary>
    internal static unsafe anv* AssignHandle(anv* b, anv* r) {
        IDocumentControl control = GetDocumentControl(r);
        IntPtr pointer = new IntPtr(*(int*)b);
        GCHandle handle = (GCHandle)pointer;
        handle.Target = (object)control;
        return b;
    }

    [SecuritySafeCritical]
    internal static unsafe IDocumentControl GetDocumentControl(anv* b) {
        IntPtr pointer = new IntPtr(*(int*)b);
        GCHandle handle = (GCHandle)pointer;
        return (IDocumentControl)handle.Target;
    }

    [SecuritySafeCritical]
    internal static unsafe IDocumentControl ToDocumentControl(anv* b) {
        IntPtr pointer = new IntPtr(*(int*)b);
        GCHandle handle = (GCHandle)pointer;
        return (IDocumentControl)handle.Target;
    }

    /// <summary>
    /// An empty replacement array has its first, last and end pointers all zero.
    /// </summary>
    internal static unsafe std.anw* InitReplacements(std.anw* b) {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    /// <summary>
    /// b is zeroed first so that MoveReplacements takes over _Right's pointers into an empty array.
    /// </summary>
    internal static unsafe std.anw* InitReplacements(std.anw* b, std.anw* _Right) {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        MoveReplacements(b, _Right);
        return b;
    }

    internal static unsafe void DestroyReplacements(std.anw* b) {
        cog(b);
    }

    /// <summary>
    /// Uses the same length rule as ConstructString and passes the pointer and length to cnx.
    /// </summary>
    internal static unsafe std.er* AssignString(std.er* b, char* _Ptr) {
        uint length;
        if (*(ushort*)_Ptr == 0) {
            length = 0u;
        } else {
            length = wcslen(_Ptr);
        }
        return cnx(b, _Ptr, length);
    }

    /// <summary>
    /// Length in chars, read from +16.
    /// </summary>
    internal static unsafe uint StringLength(std.er* b) {
        return (uint)(*(int*)((nint)b + 16));
    }

    /// <summary>
    /// Returns the string to its inline state. When _Built is true and the reserve is 8 or more,
    /// the text sits in a heap buffer: its first _Newsize chars are copied into the inline area at
    /// b, and the heap buffer is deleted. Then the reserve becomes 7, the length becomes _Newsize
    /// and a terminator goes at inline index _Newsize, so _Newsize must be at most 7; e.g. 3 writes
    /// zero at bytes 6 and 7.
    /// </summary>
    internal static unsafe void TidyString(std.er* b, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize) {
        if (_Built && 8u <= (uint)(*(int*)((nint)b + 20))) {
            char* oldBuffer = (char*)*(int*)b;
            if (0u < _Newsize && _Newsize != 0u) {
                memcpy((void*)b, (void*)oldBuffer, _Newsize << 1);
            }
            delete((void*)oldBuffer);
        }
        *(int*)((nint)b + 20) = 7;
        *(int*)((nint)b + 16) = (int)_Newsize;
        *(short*)((int)(_Newsize * 2u) + (nint)b) = 0;
    }

    internal static unsafe std.go* GetStringAllocator(std.go* b) {
        return b;
    }

    /// <summary>
    /// Only length and reserve are zeroed; the allocator argument is not read.
    /// </summary>
    internal static unsafe std.gp* InitStringValue(std.gp* b, std.go* A_0) {
        *(int*)((nint)b + 16) = 0;
        *(int*)((nint)b + 20) = 0;
        return b;
    }

    internal static unsafe std.gu* RebindStringAllocator(std.gp* b, std.gu* c) {
        return c;
    }

    /// <summary>
    /// czx is called on the two container bases first. Then b takes _Right's three pointers and
    /// _Right is zeroed, so the buffer has a single holder and _Right reads as empty.
    /// </summary>
    internal static unsafe void MoveReplacements(std.anw* b, std.anw* _Right) {
        czx((std._Container_base0*)b, (std._Container_base0*)_Right);
        *(int*)b = *(int*)_Right;
        *(int*)((nint)b + 4) = *(int*)((nint)_Right + 4);
        *(int*)((nint)b + 8) = *(int*)((nint)_Right + 8);
        *(int*)_Right = 0;
        *(int*)((nint)_Right + 4) = 0;
        *(int*)((nint)_Right + 8) = 0;
    }

    /// <summary>
    /// Half-open test: true for pointers from first up to but not including last, so spare capacity
    /// past last counts as outside.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInsideReplacements(std.anw* b, Replacement* _Ptr) {
        Replacement* first = (Replacement*)*(int*)b;
        Replacement* last = (Replacement*)*(int*)((nint)b + 4);
        return _Ptr < last && first <= _Ptr;
    }

    internal static unsafe void OrphanReplacements(std.anw* b, Replacement* A_0, Replacement* A_1) {
    }

    internal static unsafe std.anx* GetReplacementAllocator(std.anx* b) {
        return b;
    }

    internal static unsafe std.any* InitReplacementValue(std.any* b, std.anx* A_0) {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    internal static unsafe std.anz* RebindReplacementAllocator(std.any* b, std.anz* c) {
        return c;
    }

    /// <summary>
    /// Stores the length and writes a terminator at index _Newsize in the active buffer: the heap
    /// pointer at offset 0 when the reserve is 8 or more, else the inline area at b.
    /// </summary>
    internal static unsafe void SetStringLength(std.er* b, uint _Newsize) {
        *(int*)((nint)b + 16) = (int)_Newsize;
        char* buffer;
        if (8u <= (uint)(*(int*)((nint)b + 20))) {
            buffer = (char*)*(int*)b;
        } else {
            buffer = (char*)b;
        }
        *(short*)((int)(_Newsize * 2u) + (nint)buffer) = 0;
    }

    internal static unsafe std.gu* CopyCharAllocator(std.gu* b) {
        return b;
    }

    internal static unsafe std.gu* CopyCharAllocator(std.gu* b, std.go* _Right) {
        return b;
    }

    internal static unsafe void DeallocateChars(std.gu* b, char* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }

    internal static unsafe std.gq* InitStringStorage(std.gq* b) {
        *(int*)((nint)b + 16) = 0;
        *(int*)((nint)b + 20) = 0;
        return b;
    }

    /// <summary>
    /// All counts use 48-byte records: unused is (end - last)/48, count is (last - first)/48 and
    /// capacity is (end - first)/48; e.g. 480 bytes between first and last is 10 records.
    /// </summary>
    internal static unsafe uint UnusedReplacementCapacity(std.anw* b) {
        return (uint)((*(int*)((nint)b + 8) - *(int*)((nint)b + 4)) / 48);
    }

    internal static unsafe uint ReplacementCount(std.anw* b) {
        return (uint)((*(int*)((nint)b + 4) - *(int*)b) / 48);
    }

    /// <summary>
    /// 89478485 is the largest count whose size in 48-byte records fits in 32 bits: 89478485 * 48 =
    /// 4294967280.
    /// </summary>
    internal static unsafe uint MaxReplacementCount(std.anw* b) {
        return 89478485u;
    }

    /// <summary>
    /// The new capacity is 1.5 times the current one, unless that would pass the maximum count; in
    /// that case grown is 0 and the request wins. The larger of grown and _Count is returned; e.g.
    /// capacity 10 gives 15, and a request for 20 gives 20.
    /// </summary>
    internal static unsafe uint GrowReplacementCapacity(std.anw* b, uint _Count) {
        uint capacity = (uint)((*(int*)((nint)b + 8) - *(int*)b) / 48);
        uint half = capacity >> 1;
        uint grown;
        if (89478485u - half < capacity) {
            grown = 0u;
        } else {
            grown = half + capacity;
        }
        uint result;
        if (grown >= _Count) {
            result = grown;
        } else {
            result = _Count;
        }
        return result;
    }

    internal static unsafe std.anz* CopyReplacementAllocator(std.anz* b) {
        return b;
    }

    internal static unsafe void DeallocateReplacements(std.anz* b, Replacement* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }

    internal static unsafe std.aoc* InitReplacementStorage(std.aoc* b) {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        return b;
    }

    /// <summary>
    /// True only for a non-null pointer in [start, start + length) of the active buffer, which is
    /// chosen by the same reserve test as SetStringLength; the terminator slot counts as outside.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsInsideString(std.er* b, char* _Ptr) {
        if (_Ptr != null) {
            char* start;
            uint reserved = (uint)(*(int*)((nint)b + 20));
            if (8u <= reserved) {
                start = (char*)*(int*)b;
            } else {
                start = (char*)b;
            }
            if (_Ptr >= start) {
                char* buffer;
                if (8u <= reserved) {
                    buffer = (char*)*(int*)b;
                } else {
                    buffer = (char*)b;
                }
                if ((char*)(*(int*)((nint)b + 16) * 2 + (nint)buffer) > _Ptr) {
                    return true;
                }
            }
        }
        return false;
    }

    internal static unsafe void DeallocateChars(std.go* b, char* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    internal static unsafe uint ReplacementCapacity(std.anw* b) {
        return (uint)((*(int*)((nint)b + 8) - *(int*)b) / 48);
    }

    internal static unsafe void DeallocateReplacements(std.anx* b, Replacement* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }

    internal static unsafe Replacement* AllocateReplacements(std.anz* b, uint _Count) {
        void* memory = null;
        if (_Count != 0u) {
            if (89478485u < _Count) {
                cxj();
                return null;
            }
            memory = @new(_Count * 48u);
            if (memory == null) {
                cxj();
                return null;
            }
        }
        return (Replacement*)memory;
    }

    internal static unsafe uint MaxReplacementCount(std.anz* b) {
        return 89478485u;
    }

    /// <summary>
    /// One below the char allocation limit.
    /// </summary>
    internal static unsafe uint MaxStringLength(std.er* b) {
        return 2147483646u;
    }

    internal static unsafe Replacement* AllocateReplacements(std.anx* b, uint _Count) {
        void* memory = null;
        if (_Count != 0u) {
            if (89478485u < _Count) {
                cxj();
                return null;
            }
            memory = @new(_Count * 48u);
            if (memory == null) {
                cxj();
                return null;
            }
        }
        return (Replacement*)memory;
    }

    internal static unsafe uint MaxReplacementCount(std.anx* _Al) {
        return 89478485u;
    }

    /// <summary>
    /// Same pattern for 2-byte chars: at most 2147483647, so the doubled byte count, 4294967294,
    /// still fits in a uint.
    /// </summary>
    internal static unsafe char* AllocateChars(std.gu* b, uint _Count) {
        void* memory = null;
        if (_Count != 0u) {
            if (2147483647u < _Count) {
                cxj();
                return null;
            }
            memory = @new(_Count << 1);
            if (memory == null) {
                cxj();
                return null;
            }
        }
        return (char*)memory;
    }

    internal static unsafe uint MaxCharCount(std.gu* b) {
        return 2147483647u;
    }

    internal static unsafe uint MaxReplacementAllocation(std.anx* b) {
        return 89478485u;
    }

    internal static unsafe char* AllocateChars(std.go* b, uint _Count) {
        void* memory = null;
        if (_Count != 0u) {
            if (2147483647u < _Count) {
                cxj();
                return null;
            }
            memory = @new(_Count << 1);
            if (memory == null) {
                cxj();
                return null;
            }
        }
        return (char*)memory;
    }

    internal static unsafe uint MaxCharCount(std.go* _Al) {
        return 2147483647u;
    }

    internal static unsafe uint MaxCharAllocation(std.go* b) {
        return 2147483647u;
    }

    /// <summary>
    /// Passes pszPath to APEvreNia32INISecure as a 261-char buffer.
    /// </summary>
    internal static unsafe char* ini_path(a.ht* pszPath) {
        return APEvreNia32INISecure((char*)pszPath, 261);
    }

    internal static unsafe std.anw* ForwardReplacements(std.anw* _Arg) {
        return _Arg;
    }

    internal static unsafe Replacement* UncheckedReplacement(Replacement* _Val) {
        return _Val;
    }

    internal static unsafe Replacement* ForwardReplacement(Replacement* _Arg) {
        return _Arg;
    }

    /// <summary>
    /// Stores the pointer held in _V0 into the slot at _Ptr when that slot is not null; the finally
    /// block calls delete on the slot only if the copy throws. The matching DestroyCharPointer does
    /// nothing.
    /// </summary>
    internal static unsafe void ConstructCharPointer(std.gu* b, char** _Ptr, char** _V0) {
        char** target = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *(int*)_Ptr = *(int*)_V0;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe void DestroyCharPointer(std.gu* b, char** _Ptr) {
    }

    internal static unsafe char* ForwardChars(char* _Val) {
        return _Val;
    }

    /// <summary>
    /// Calls cnl on each 48-byte record from _First up to but not including _Last, and an empty
    /// range calls nothing. _Last must be reachable from _First in 48-byte steps, because the loop
    /// stops only on equality.
    /// </summary>
    internal static unsafe void DestroyReplacementRange(Replacement* _First, Replacement* _Last, std.anz* _Al) {
        Replacement* current = _First;
        if ((nint)_First != (nint)_Last) {
            do {
                cnl(current);
                current = (Replacement*)((nint)current + 48);
            } while ((nint)current != (nint)_Last);
        }
    }

    internal static unsafe Replacement* AllocateReplacements(uint _Count, Replacement* __unnamed001) {
        void* memory = null;
        if (_Count != 0u) {
            if (89478485u < _Count) {
                cxj();
                return null;
            }
            memory = @new(_Count * 48u);
            if (memory == null) {
                cxj();
                return null;
            }
        }
        return (Replacement*)memory;
    }

    internal static unsafe char* AllocateChars(uint _Count, char* __unnamed001) {
        void* memory = null;
        if (_Count != 0u) {
            if (2147483647u < _Count) {
                cxj();
                return null;
            }
            memory = @new(_Count << 1);
            if (memory == null) {
                cxj();
                return null;
            }
        }
        return (char*)memory;
    }

    internal static unsafe char** ForwardCharPointer(char** _Arg) {
        return _Arg;
    }

    internal static unsafe void ConstructCharPointer(std.go* _Al, char** _Ptr, char** _V0) {
        char** target = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *(int*)_Ptr = *(int*)_V0;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe void DestroyCharPointer(std.go* _Al, char** _Ptr) {
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag GetPointerCategory(Replacement* A_0, Replacement* A_1) {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe void DestroyReplacementRange(Replacement* _First, Replacement* _Last, std.anz* _Al, std._Nonscalar_ptr_iterator_tag __unnamed003) {
        if ((nint)_First != (nint)_Last) {
            do {
                cnl(_First);
                _First = (Replacement*)((nint)_First + 48);
            } while ((nint)_First != (nint)_Last);
        }
    }

    /// <summary>
    /// Forwards the range, destination and allocator to cqy with 0 and the nonscalar iterator tag.
    /// </summary>
    internal static unsafe Replacement* CopyReplacementRange(Replacement* _First, Replacement* _Last, Replacement* _Dest, std.anz* _Al) {
        return cqy(_First, _Last, _Dest, _Al, 0, default(std._Nonscalar_ptr_iterator_tag));
    }

    internal static unsafe void ConstructAllocatedCharPointer(std.go* b, char** _Ptr, char** _V0) {
        char** target = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr != null) {
                *(int*)_Ptr = *(int*)_V0;
            }
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe void DestroyAllocatedCharPointer(std.go* b, char** _Ptr) {
    }

    internal static unsafe void DestroyReplacement(std.anz* b, Replacement* _Ptr) {
        cnl(_Ptr);
    }

    internal static unsafe Replacement* NullReplacement(Replacement* A_0) {
        return null;
    }

    /// <summary>
    /// Sets b up as an empty small-buffer string the way InitString does, then passes _Right to cnx
    /// with 0 and uint.MaxValue.
    /// </summary>
    [SpecialName]
    internal static unsafe std.er* CopyString(std.er* b, std.er* _Right) {
        *(int*)((nint)b + 16) = 0;
        *(int*)((nint)b + 20) = 0;
        TidyString(b, false, 0u);
        cnx(b, _Right, 0u, uint.MaxValue);
        return b;
    }

    internal static unsafe std.gu* RebindCharAllocator(std.gu* b, std.gu* c) {
        return c;
    }

    internal static unsafe std.go* CopyStringAllocator(std.go* b, std.go* _Al) {
        return b;
    }

    internal static unsafe std.go* RebindStringAllocator(std.go* b, std.go* c) {
        return c;
    }

    internal static unsafe void DestroyReplacement(std.anx* _Al, Replacement* _Ptr) {
        cnl(_Ptr);
    }

    internal static unsafe void DestroyAllocatedReplacement(std.anx* b, Replacement* _Ptr) {
        cnl(_Ptr);
    }

    /// <summary>
    /// Runs cnl on the record, then deletes its memory only when bit 0 of A_0 is set; b is returned
    /// in both cases.
    /// </summary>
    internal static unsafe void* DeleteReplacement(Replacement* b, uint A_0) {
        cnl(b);
        if ((A_0 & 1u) != 0u) {
            delete((void*)b);
        }
        return (void*)b;
    }

    internal static unsafe void ConstructDocument(CDocument* b) {
    }

    internal static unsafe void DestroyDocument(CDocument* b) {
    }

    internal static unsafe void AssertValid(CDocument* b) {
    }

    internal static unsafe void Dump(CDocument* b) {
    }

    internal static unsafe void Serialize(CDocument* b) {
    }

    internal static unsafe void ResetDocument(CDocument* b) {
    }

    /// <summary>
    /// Returns the pointer stored at +8 of the adapter.
    /// </summary>
    internal static unsafe void* GetAdapterTarget(CDocument.CDocumentAdapter* b) {
        return (void*)*(int*)((nint)b + 8);
    }

    /// <summary>
    /// Increments the count at +4 with InterlockedIncrement and returns the new value, so
    /// concurrent callers each see a distinct result.
    /// </summary>
    internal static unsafe int InternalAddRef(ATL.IDocument* b) {
        return InterlockedIncrement((int*)((nint)b + 4));
    }

    /// <summary>
    /// Returns the address of the string field at offset 36 inside the document rather than a copy,
    /// so it is valid only while the document is.
    /// </summary>
    internal static unsafe ATL.jq* GetDocumentString(CDocument* b) {
        return (ATL.jq*)((nint)b + 36);
    }
}
