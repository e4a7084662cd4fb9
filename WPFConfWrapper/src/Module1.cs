/*
 * Static helpers that act on raw native memory through pointers. They cover C-runtime string and
 * memory calls with bounds, a growable byte buffer (CMyBuffer) that starts out on inline storage,
 * and wide strings (dl) that are held either inline or on the heap. Further helpers build and copy
 * error codes, database configuration records, dialog items and narrow strings (std.dm), and thin
 * wrappers pass Win32 and MFC calls straight through. The CMyBuffer helpers share one rule: the
 * address 20 bytes into the struct is its inline storage, and only pointers other than that one go
 * to free. Likewise, a dl string reads its text from _m_szValue when that is set and from
 * _WideStrCache otherwise.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    [SpecialName]
    internal static unsafe std.exception_ptr* CopyExceptionPtr(std.exception_ptr* self, std.exception_ptr* _Rhs)
    {
        // The copy is done by __ExceptionPtrCopy, and self is returned so calls can be chained
        // like an assignment.
        __ExceptionPtrCopy(self, _Rhs);
        return self;
    }

    internal static unsafe uint CharLength(sbyte* _First)
    {
        // A string whose first byte is 0 gives 0 without calling strlen.
        return (*_First == 0) ? 0 : ((uint) strlen(_First));
    }

    internal static unsafe sbyte* CharCopy(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        // A zero count returns the destination unchanged and never calls memcpy. This is the same
        // pointer memcpy itself would return.
        return _Count != 0 ? ((sbyte*) memcpy(_First1, _First2, _Count)) : _First1;
    }

    internal static unsafe sbyte* CharMove(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        // Uses memmove rather than memcpy, so the source and destination ranges may overlap.
        return (_Count != 0) ? ((sbyte*) memmove(_First1, _First2, _Count)) : _First1;
    }

    internal static unsafe void CharAssign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    [SpecialName]
    internal static unsafe std._Iterator_base12* CopyIteratorBase(std._Iterator_base12* self, std._Iterator_base12* _Right)
    {
        ((int*) self)[0] = 0;
        ((int*) self)[1] = 0;
        // The two leading ints are zeroed before bvn runs, so the copy starts from a cleared
        // header and not from whatever self held before.
        bvn(self, _Right);
        return self;
    }

    internal static unsafe void DestroyIteratorBase(std._Iterator_base12* self)
    {
    }

    [SpecialName]
    internal static unsafe std.dj* CopyIterator(std.dj* self, std.dj* source)
    {
        return self;
    }

    internal static unsafe uint _tcsnlen_secure(char* @string, uint max_size)
    {
        uint num = (uint) wcsnlen(@string, max_size);
        // If wcsnlen reaches max_size, the string may be longer than that, so the full length
        // comes from wcslen. For max_size 10 and a 4-character string the result is 4. For a
        // 30-character string it is 30, not 10.
        return (num < max_size) ? num : ((uint) wcslen(@string));
    }

    internal static unsafe int memmove_secure(void* destination, uint destination_size, void* source, uint count)
    {
        return memmove_s(destination, destination_size, source, count);
    }

    internal static unsafe int memcpy_secure(void* destination, uint destination_size, void* source, uint count)
    {
        return memcpy_s(destination, destination_size, source, count);
    }

    internal static unsafe int mbstowcs_secure(uint* return_value, char* unicode, uint unicode_size, sbyte* utf8, uint count)
    {
        // When count would not fit below unicode_size, uint.MaxValue is passed as the count, which
        // asks mbstowcs_s to truncate to the buffer. Otherwise count is passed as given.
        return (count < unicode_size) ? mbstowcs_s(return_value, unicode, unicode_size, utf8, count) : mbstowcs_s(return_value, unicode, unicode_size, utf8, uint.MaxValue);
    }

    internal static unsafe int wcstombs_secure(uint* return_value, sbyte* utf8, uint utf8_size, char* unicode, uint count)
    {
        // Same rule as mbstowcs_secure, in the narrowing direction: a count not below utf8_size
        // becomes uint.MaxValue so that wcstombs_s truncates.
        return (count < utf8_size) ? wcstombs_s(return_value, utf8, utf8_size, unicode, count) : wcstombs_s(return_value, utf8, utf8_size, unicode, uint.MaxValue);
    }

    internal static unsafe int _tcsncpy_secure(char* destination, uint destination_size, char* source, uint count)
    {
        int num;
        // destination_size counts characters and must be at least 1, because both branches write a
        // terminator at index destination_size - 1.
        if (count < destination_size)
        {
            num = wcsncpy_s(destination, destination_size, source, count);
            destination[destination_size - 1] = '\0';
            return num;
        }
        // A count that does not fit the buffer becomes uint.MaxValue, so wcsncpy_s copies as much
        // as fits.
        num = wcsncpy_s(destination, destination_size, source, uint.MaxValue);
        destination[destination_size - 1] = '\0';
        return num;
    }

    internal static unsafe int _tcscpy_secure(char* destination, uint destination_size, char* source)
    {
        // The source length is measured first, so that the code can choose between a full copy and
        // a truncating one.
        uint count = (uint) wcsnlen(source, uint.MaxValue);
        if (count >= uint.MaxValue)
        {
            count = (uint) wcslen(source);
        }
        // A source shorter than the buffer is copied whole with wcscpy_s.
        if (count < destination_size)
        {
            int num = wcscpy_s(destination, destination_size, source);
            destination[destination_size - 1] = '\0';
            return num;
        }
        // A source that is too long is cut to destination_size - 1 characters. For a 100-character
        // buffer and a 150-character source, 99 characters are copied and index 99 holds the
        // terminator.
        int num3 = _tcsncpy_secure(destination, destination_size, source, destination_size - 1);
        destination[destination_size - 1] = '\0';
        return num3;
    }

    internal static unsafe char* GetIndStringValue(char* psz, char* sz)
    {
        // Gives the fallback sz only when psz is null. An empty but non-null psz is returned as it
        // is.
        return (psz == null) ? sz : psz;
    }

    internal static unsafe void BufferInit(CMyBuffer* MyBuf)
    {
        // Any heap block the buffer already owns is released first. After that the buffer points
        // at its own inline storage, 20 bytes into the struct, and records 256 bytes as allocated.
        BufferFree(MyBuf);
        MyBuf->_m_dwAlloc = 0x100;
        MyBuf->_m_dwCur = 0;
        MyBuf->_m_pBuffer = (byte*) MyBuf + 20;
    }

    internal static unsafe void BufferClear(CMyBuffer* MyBuf)
    {
        // Only the used length is reset. The storage and the allocated size are kept for reuse.
        MyBuf->_m_dwCur = 0;
    }

    internal static unsafe void BufferSetFull(CMyBuffer* MyBuf)
    {
        // Marks every allocated byte as used, for instance after external code has filled the
        // whole block.
        MyBuf->_m_dwCur = MyBuf->_m_dwAlloc;
    }

    internal static unsafe uint BufferGetSize(CMyBuffer* MyBuf)
    {
        return (uint) MyBuf->_m_dwCur;
    }

    internal static unsafe uint BufferGetAllocated(CMyBuffer* MyBuf)
    {
        return (uint) MyBuf->_m_dwAlloc;
    }

    internal static unsafe uint BufferGetLength(CMyBuffer* MyBuf)
    {
        // Returns the same value as BufferGetSize: the count of bytes in use, not the allocated
        // capacity.
        return (uint) MyBuf->_m_dwCur;
    }

    internal static unsafe byte* BufferGetData(CMyBuffer* MyBuf)
    {
        return MyBuf->_m_pBuffer;
    }

    internal static unsafe CMyBuffer* BufferConstruct(CMyBuffer* MyBuf, dl* val)
    {
        // Construction is done by bwt. MyBuf is returned so the call can be used as an expression.
        bwt(MyBuf, val);
        return MyBuf;
    }

    internal static unsafe int BufferRemove(CMyBuffer* MyBuf, uint dwIndex, uint dwCount)
    {
        uint num = (uint) MyBuf->_m_dwCur;
        // An index at or past the used length, or a zero count, leaves the buffer unchanged and
        // returns 0.
        if ((dwIndex < num) && (dwCount != 0))
        {
            // The count is clipped so that the removal stops at the end of the used data. With 10
            // bytes used, index 4 and count 10 become count 6.
            if ((dwIndex + dwCount) > num)
            {
                dwCount = num - dwIndex;
            }
            // len is the number of bytes after the removed range that must slide down. With 10
            // used, index 2 and count 3, bytes 5 to 9 move to 2 to 6 and the used length becomes
            // 7.
            uint len = ((num - dwIndex) - dwCount);
            if (len > 0)
            {
                byte* start = MyBuf->_m_pBuffer + dwIndex;
                memmove(start, start + dwCount, len);
            }
            MyBuf->_m_dwCur = MyBuf->_m_dwCur - ((int) dwCount);
            return 1;
        }
        return 0;
    }

    internal static unsafe void BufferAllocate(CMyBuffer* MyBuf, uint dwSize)
    {
        // Replaces the pointer without freeing or copying what it held before. If malloc fails,
        // the capacity is recorded as 0.
        MyBuf->_m_pBuffer = (byte*) malloc(dwSize);
        if (MyBuf->_m_pBuffer != null)
        {
            MyBuf->_m_dwAlloc = (int) dwSize;
        }
        else
        {
            MyBuf->_m_dwAlloc = 0;
        }
    }

    internal static unsafe void BufferFree(CMyBuffer* MyBuf)
    {
        byte* buffer = MyBuf->_m_pBuffer;
        // The inline storage at offset 20 is part of the struct itself and must never reach free,
        // so only a different non-null pointer is freed.
        if (buffer != null && buffer != (byte*) MyBuf + 20)
        {
            free(buffer);
        }
        MyBuf->_m_pBuffer = null;
        MyBuf->_m_dwAlloc = 0;
        MyBuf->_m_dwCur = 0;
    }

    internal static unsafe int BufferReserve(CMyBuffer* MyBuf, uint dwSize)
    {
        uint newSize = dwSize;
        uint keepAlloc = (uint) MyBuf->_m_keepAlloc;
        // Sizes above _m_keepAlloc are rounded up to a multiple of it, and anything smaller gets
        // exactly _m_keepAlloc. With a keepAlloc of 256, a request of 300 gives 300 % 256 = 44 and
        // a size of 256 - 44 + 300 = 512, while a request of 100 gives 256.
        if (dwSize > keepAlloc)
        {
            uint num2 = dwSize % keepAlloc;
            if (num2 > 0)
            {
                newSize = (keepAlloc - num2) + dwSize;
            }
        }
        else
        {
            newSize = keepAlloc;
        }
        byte* pBuffer = (byte*) malloc(newSize);
        if (pBuffer == null)
        {
            // When malloc fails, the old buffer, its data and its sizes are all left as they were,
            // and 0 is returned.
            return 0;
        }
        byte* oldBuffer = MyBuf->_m_pBuffer;
        if (oldBuffer != null)
        {
            uint num = (uint) MyBuf->_m_dwCur;
            if (num > 0)
            {
                // Only the bytes in use are carried over into the new block. _m_dwCur itself is
                // not changed.
                memmove_s(pBuffer, newSize, oldBuffer, num);
            }
            // The old block is freed only if it is heap memory and not the struct's inline
            // storage.
            if (oldBuffer != (byte*) MyBuf + 20)
            {
                free(oldBuffer);
            }
        }
        MyBuf->_m_dwAlloc = (int) newSize;
        MyBuf->_m_pBuffer = pBuffer;
        return 1;
    }

    internal static unsafe void DestroyRuntimeError(std.runtime_error* self)
    {
        // The three destroy helpers for runtime_error, system_error and ios_base failure each hand
        // the object to cyf as its std.exception base.
        cyf((std.exception*) self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CategoryEquals(std.error_category* self, std.error_category* _Right)
    {
        // Categories are compared by address, so two distinct category objects are never equal,
        // even if their contents match.
        return (self == _Right);
    }

    internal static unsafe int CodeValue(std.error_code* self)
    {
        return self->m_Val;
    }

    internal static unsafe std.error_category* CodeCategory(std.error_code* self)
    {
        return self->m_Cat;
    }

    internal static unsafe std.error_condition* ConstructCondition(std.error_condition* self, int _Val, std.error_category* _Cat)
    {
        self->m_Val = _Val;
        self->m_Cat = _Cat;
        return self;
    }

    internal static unsafe int ConditionValue(std.error_condition* self)
    {
        return self->m_Val;
    }

    internal static unsafe std.error_category* ConditionCategory(std.error_condition* self)
    {
        return self->m_Cat;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConditionEquals(std.error_condition* self, std.error_condition* Right)
    {
        // Two conditions are equal only when they share the same category pointer and also have
        // the same value.
        if ((self->m_Cat == Right->m_Cat) && (self->m_Val == Right->m_Val))
        {
            return true;
        }
        return false;
    }

    internal static unsafe std.error_condition* DefaultCondition(std.error_category* category, std.error_condition* condition, int _Errval)
    {
        // Builds a condition from the category passed in and the value as given, with no mapping
        // of the value.
        condition->m_Val = _Errval;
        condition->m_Cat = category;
        return condition;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CategoryEquivalent(std.error_category* self, std.error_code* Code, int _Errval)
    {
        // True only for a code from this same category object whose value is exactly _Errval.
        if ((self == Code->m_Cat) && (Code->m_Val == _Errval))
        {
            return true;
        }
        return false;
    }

    internal static unsafe void DestroySystemError(std.system_error* self)
    {
        cyf((std.exception*) self);
    }

    internal static unsafe void DestroyFailure(std.ios_base.failure* self)
    {
        cyf((std.exception*) self);
    }

    internal static unsafe void InitEventInformation(CEventInformation* eventInfo)
    {
        // The int after the id and the 8 bytes at offset 8 are zeroed, and the maximum span starts
        // at int.MaxValue. Each of the ten dl string fields below is then put into the empty
        // inline state that ResetString produces. Unlike FreeString, no GlobalFree is called here.
        eventInfo->_m_nId = 0;
        memset((byte*) eventInfo + 8, 0, 8u);
        eventInfo->_m_nMaxSpan = 0x7fffffff;
        eventInfo->_m_event._WideStrCache[0] = '\0';
        eventInfo->_m_event._m_szValue = null;
        eventInfo->_m_event._m_nAllocated = 0;
        eventInfo->_m_ContextInfo._WideStrCache[0] = '\0';
        eventInfo->_m_ContextInfo._m_szValue = null;
        eventInfo->_m_ContextInfo._m_nAllocated = 0;
        eventInfo->_m_parameterInfo._WideStrCache[0] = '\0';
        eventInfo->_m_parameterInfo._m_szValue = null;
        eventInfo->_m_parameterInfo._m_nAllocated = 0;
        eventInfo->_m_documents._WideStrCache[0] = '\0';
        eventInfo->_m_documents._m_szValue = null;
        eventInfo->_m_documents._m_nAllocated = 0;
        eventInfo->_m_threads._WideStrCache[0] = '\0';
        eventInfo->_m_threads._m_szValue = null;
        eventInfo->_m_threads._m_nAllocated = 0;
        eventInfo->_m_frameV2._WideStrCache[0] = '\0';
        eventInfo->_m_frameV2._m_szValue = null;
        eventInfo->_m_frameV2._m_nAllocated = 0;
        eventInfo->_m_clockSync._WideStrCache[0] = '\0';
        eventInfo->_m_clockSync._m_szValue = null;
        eventInfo->_m_clockSync._m_nAllocated = 0;
        eventInfo->_m_annotations._WideStrCache[0] = '\0';
        eventInfo->_m_annotations._m_szValue = null;
        eventInfo->_m_annotations._m_nAllocated = 0;
        eventInfo->_m_description._WideStrCache[0] = '\0';
        eventInfo->_m_description._m_szValue = null;
        eventInfo->_m_description._m_nAllocated = 0;
        eventInfo->_m_stopCondition._WideStrCache[0] = '\0';
        eventInfo->_m_stopCondition._m_szValue = null;
        eventInfo->_m_stopCondition._m_nAllocated = 0;
    }

    internal static unsafe _CStADODBConf* CopyDatabaseConfig(_CStADODBConf* self, _CStADODBConf* src)
    {
        // Scalar fields are copied by value. Each dl string field goes through AssignString, which
        // hands the source's active text (heap or inline) to SetIndStringValue instead of copying
        // the pointer fields themselves.
        self->_Id = src->_Id;
        AssignString(&self->_AppName, &src->_AppName);
        AssignString(&self->_Text, &src->_Text);
        AssignString(&self->_LRIPT, &src->_LRIPT);
        self->_LPort = src->_LPort;
        AssignString(&self->_DBName, &src->_DBName);
        self->_DBType = src->_DBType;
        self->_GenerationType = src->_GenerationType;
        self->_BlockSize = src->_BlockSize;
        AssignString(&self->_InstallPath, &src->_InstallPath);
        AssignString(&self->_LogPath, &src->_LogPath);
        AssignString(&self->_BackupPath, &src->_BackupPath);
        self->_MaximumAllowedLocalPackageSize = src->_MaximumAllowedLocalPackageSize;
        self->_LogLevel = src->_LogLevel;
        self->_Blocking = src->_Blocking;
        self->_UseTerminalServicesClient = src->_UseTerminalServicesClient;
        return self;
    }

    internal static unsafe _CStADODBConfEx* CopyDatabaseConfigEx(_CStADODBConfEx* self, _CStADODBConfEx* src)
    {
        // Casting to _CStADODBConf* copies the base part, which needs the base record to sit at
        // the very start of _CStADODBConfEx. The nested backup database record is then copied with
        // the same routine.
        CopyDatabaseConfig((_CStADODBConf*) self, (_CStADODBConf*) src);
        CopyDatabaseConfig(&self->_backupDB, &src->_backupDB);
        self->_LocationBasedServices = src->_LocationBasedServices;
        self->_AppserverCommunicationTimeout = src->_AppserverCommunicationTimeout;
        return self;
    }

    internal static unsafe CDialogItem* InitDialogItem(CDialogItem* item)
    {
        // Every size, margin, name and style field starts at 0, and the control type defaults to
        // text.
        item->_controlName = 0;
        item->_windowsControlName = 0;
        item->_controlWidth = 0;
        item->_controlHeight = 0;
        item->_controlMarTop = 0;
        item->_controlMarLeft = 0;
        item->_windowsControlExStyle = 0;
        item->_controlType = CDialogItem.controltype.text;
        return item;
    }

    internal static unsafe CDialogItem* InitDialogItem(CDialogItem* item, CDialogItem.controltype cType)
    {
        // Same zeroed state as the other overload, except that the control type comes from the
        // caller.
        item->_controlType = cType;
        item->_controlName = 0;
        item->_windowsControlName = 0;
        item->_controlWidth = 0;
        item->_controlHeight = 0;
        item->_controlMarTop = 0;
        item->_controlMarLeft = 0;
        item->_windowsControlExStyle = 0;
        return item;
    }

    internal static unsafe char* GetStringValue(dl* self)
    {
        char* str = self->_m_szValue;
        // A null heap pointer means the text lives in the inline _WideStrCache.
        return (str != null) ? str : self->_WideStrCache;
    }

    internal static unsafe int GetAllocatedLength(dl* self)
    {
        // With no heap string, the reported capacity is 64, the same inline limit that
        // AssignString passes to SetIndStringValue.
        return (self->_m_szValue == null) ? 0x40 : self->_m_nAllocated;
    }

    /// <summary>
    /// Drops the heap pointer without releasing it. FreeString is the variant that frees it.
    /// </summary>
    internal static unsafe void ResetString(dl* self)
    {
        self->_WideStrCache[0] = '\0';
        self->_m_szValue = null;
        self->_m_nAllocated = 0;
    }

    internal static unsafe void FreeString(dl* self)
    {
        if (self->_m_szValue != null)
        {
            // The heap string is released with GlobalFree before the fields return to the empty
            // inline state.
            GlobalFree(self->_m_szValue);
        }
        self->_WideStrCache[0] = '\0';
        self->_m_szValue = null;
        self->_m_nAllocated = 0;
    }

    internal static unsafe dl* AssignString(dl* self, char* szNewValue)
    {
        SetIndStringValue(&self->_m_szValue, self->_WideStrCache, &self->_m_nAllocated, 0x40, szNewValue);
        return self;
    }

    internal static unsafe dl* AssignString(dl* self, dl* newValue)
    {
        // Reads the source's active text, from heap or inline storage, so that an inline-only
        // source is still assigned correctly.
        char* szNewValue = (newValue->_m_szValue != null) ? newValue->_m_szValue : newValue->_WideStrCache;
        SetIndStringValue(&self->_m_szValue, self->_WideStrCache, &self->_m_nAllocated, 0x40, szNewValue);
        return self;
    }

    internal static unsafe char* GetStringPointer(dl* self)
    {
        char* str = self->_m_szValue;
        return (str != null) ? str : self->_WideStrCache;
    }

    internal static unsafe std.dm* ConstructString(std.dm* self, sbyte* _Ptr)
    {
        // Size and reserve are zeroed so that TidyString (with _Built false) does not treat the
        // object as holding a heap block. TidyString then leaves it as an empty string with 15
        // inline characters of room.
        self->_Mysize = 0;
        self->_Myres = 0;
        TidyString(self, false, 0);
        // The length is measured here and passed to bzy together with the pointer.
        uint len = (*_Ptr == 0) ? 0 : ((uint) strlen(_Ptr));
        bzy(self, _Ptr, len);
        return self;
    }

    internal static unsafe void DestroyString(std.dm* self)
    {
        // Passing true lets TidyString release a heap block, if there is one, before resetting to
        // empty.
        TidyString(self, true, 0);
    }

    internal static unsafe char* GetStringText(dl* self)
    {
        char* str = self->_m_szValue;
        return (str == null) ? self->_WideStrCache : str;
    }

    internal static unsafe std.dm* AssignString(std.dm* self, sbyte* _Ptr)
    {
        uint len = (*_Ptr == 0) ? 0 : ((uint) strlen(_Ptr));
        return bzy(self, _Ptr, len);
    }

    internal static unsafe uint StringSize(std.dm* self)
    {
        return (uint) self->_Mysize;
    }

    internal static unsafe void TidyString(std.dm* self, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
    {
        // A reserve of 16 or more means the characters are in the heap block at _Bx._Ptr. A
        // smaller reserve means they sit inline at the start of the object.
        if (_Built && (0x10 <= self->_Myres))
        {
            sbyte* _Ptr = self->_Bx._Ptr;
            if ((0 < _Newsize) && (_Newsize != 0))
            {
                memcpy(self, _Ptr, _Newsize);
            }
            delete(_Ptr);
        }
        // Afterwards the string is always in the inline form, with a reserve of 15 and _Newsize
        // characters followed by a terminator at that index.
        self->_Myres = 15;
        self->_Mysize = (int) _Newsize;
        ((sbyte*) self)[_Newsize] = 0;
    }

    internal static unsafe std.fo* ConstructAllocator(std.fo* self)
    {
        return self;
    }

    internal static unsafe std.fp* ConstructStringValue(std.fp* self, std.fo* allocator)
    {
        self->_Mysize = 0;
        self->_Myres = 0;
        return self;
    }

    internal static unsafe std.fq* GetStringValueAllocator(std.fp* self, std.fq* allocator)
    {
        return allocator;
    }

    internal static unsafe std.fq* ConstructCharAllocator(std.fq* self)
    {
        return self;
    }

    internal static unsafe void DeallocateChars(std.fq* self, sbyte* _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    internal static unsafe std.ft* InitStringValue(std.ft* self)
    {
        self->_Mysize = 0;
        self->_Myres = 0;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringContains(std.dm* self, sbyte* _Ptr)
    {
        if (_Ptr != null)
        {
            // Uses the same rule for reserve of 16 or more as TidyString to find where the
            // characters start. The result is true only when _Ptr falls inside the used
            // characters, from start up to start + size.
            sbyte* start = (0x10 <= self->_Myres) ? self->_Bx._Ptr : (sbyte*) self;
            if (_Ptr >= start && start + self->_Mysize > _Ptr)
            {
                return true;
            }
        }
        return false;
    }

    [SpecialName]
    internal static unsafe std.fo* ConstructAllocator(std.fo* self, std.fo* source)
    {
        return self;
    }

    internal static unsafe void DeallocateAllocator(std.fo* self, sbyte* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    [SpecialName]
    internal static unsafe std.go* CopyContainer(std.go* self, std.go* source)
    {
        return self;
    }

    internal static unsafe uint StringMaxSize(std.dm* self)
    {
        // A fixed limit, one less than uint.MaxValue.
        return 4294967294u;
    }

    internal static unsafe sbyte* AllocateChars(std.fq* self, uint _Count)
    {
        void* block = null;
        // A zero count returns null without allocating. If @new returns null, cxj is called and
        // null is returned.
        if (_Count != 0 && (uint.MaxValue < _Count || (block = @new(_Count)) == null))
        {
            cxj();
            return null;
        }
        return (sbyte*) block;
    }

    internal static unsafe uint CharAllocatorMaxSize(std.fq* self)
    {
        return uint.MaxValue;
    }

    internal static unsafe sbyte* AllocateFromAllocator(std.fo* self, uint _Count)
    {
        void* block = null;
        if (_Count != 0 && (uint.MaxValue < _Count || (block = @new(_Count)) == null))
        {
            cxj();
            return null;
        }
        return (sbyte*) block;
    }

    internal static unsafe uint AllocatorTraitsMaxSize(std.fo* _Al)
    {
        return uint.MaxValue;
    }

    internal static unsafe uint AllocatorMaxSize(std.fo* self)
    {
        return uint.MaxValue;
    }

    internal static unsafe int* MaxOf(int* _Left, int* _Right)
    {
        // On a tie the left pointer is returned.
        return (*_Left < *_Right) ? _Right : _Left;
    }

    internal static unsafe int CopyToBuffer1025(a.hq* destination, char* source)
    {
        // The three CopyToBuffer helpers treat the target as a wide-character array of fixed
        // length: 1025, 100 or 1024 characters. Each inherits the terminator rule of the secure
        // copy it calls.
        return _tcscpy_secure((char*) destination, 0x401, source);
    }

    internal static unsafe int CopyToBuffer100(a.hx* destination, char* source)
    {
        return _tcscpy_secure((char*) destination, 100, source);
    }

    internal static unsafe int CopyToBuffer1024(a.hy* destination, char* source, uint count)
    {
        return _tcsncpy_secure((char*) destination, 0x400, source, count);
    }

    internal static unsafe void ConstructCharPointer(std.fq* self, sbyte** _Ptr, sbyte** _V0)
    {
        sbyte** target = _Ptr;
        bool constructed = false;
        try
        {
            // A null target slot is skipped. Otherwise the pointer value that _V0 refers to is
            // stored in it.
            if (_Ptr != null)
            {
                *_Ptr = *_V0;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    internal static unsafe void DestroyCharPointer(std.fq* self, sbyte** _Ptr)
    {
    }

    internal static unsafe sbyte* ForwardValue(sbyte* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Same allocation rule as AllocateChars. The hint is not used.
    /// </summary>
    internal static unsafe sbyte* AllocateCount(uint _Count, sbyte* hint)
    {
        void* block = null;
        if (_Count != 0 && (uint.MaxValue < _Count || (block = @new(_Count)) == null))
        {
            cxj();
            return null;
        }
        return (sbyte*) block;
    }

    internal static unsafe sbyte** ForwardPointer(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructTraitsPointer(std.fo* _Al, sbyte** _Ptr, sbyte** _V0)
    {
        sbyte** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_V0;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    internal static unsafe void DestroyTraitsPointer(std.fo* _Al, sbyte** _Ptr)
    {
    }

    [SpecialName]
    internal static unsafe std.gx* CopyStringIterator(std.gx* self, std.gx* source)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.gz* CopyWideStringIterator(std.gz* self, std.gz* source)
    {
        return self;
    }

    [SpecialName]
    internal static unsafe std.hb* CopyConstStringIterator(std.hb* self, std.hb* source)
    {
        return self;
    }

    internal static unsafe void ConstructAllocatorPointer(std.fo* self, sbyte** _Ptr, sbyte** _V0)
    {
        sbyte** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_V0;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    internal static unsafe void DestroyAllocatorPointer(std.fo* self, sbyte** _Ptr)
    {
    }

    internal static unsafe void DestroyDocumentContext(DebugData_DocumentContext* self)
    {
        // The member 4 bytes into the document context is handed to cxx, treated as an ATL.jq
        // object.
        cxx((ATL.jq*) ((byte*) self + 4));
    }

    [SpecialName]
    internal static unsafe std.gy* CopyEnvironmentEntry(std.gy* self, std.gy* source)
    {
        *(int*) self = *(int*) source;
        // The first int is copied directly. The environment data that starts 4 bytes in is then
        // handed to cca.
        cca((DebugData_Environment*) ((byte*) self + 4), (DebugData_Environment*) ((byte*) source + 4));
        return self;
    }

    [SpecialName]
    internal static unsafe std.ha* CopyStackFrameEntry(std.ha* self, std.ha* source)
    {
        *(int*) self = *(int*) source;
        // Same layout as CopyEnvironmentEntry: a leading int, then stack frame data at offset 4,
        // which is handed to ccb.
        ccb((DebugData_StackFrame*) ((byte*) self + 4), (DebugData_StackFrame*) ((byte*) source + 4));
        return self;
    }

    internal static unsafe void delete(void* pointer, void* place)
    {
    }

    internal static unsafe void* @new(uint size, void* _Where)
    {
        // Placement form: no memory is allocated, and the size is ignored. The given address is
        // returned as the object's location.
        return _Where;
    }

    internal static unsafe void DestroyExceptionLink(AFX_EXCEPTION_LINK* self)
    {
        // Leaving the exception link scope calls AfxTryCleanup.
        AfxTryCleanup();
    }

    internal static unsafe int DrawText(HDC__* hdc, char* lpchText, int cchText, tagRECT* lprc, uint format)
    {
        return DrawTextW(hdc, lpchText, cchText, lprc, format);
    }

    internal static unsafe void SetRectangle(CRect* self, int x1, int y1, int x2, int y2)
    {
        SetRect((tagRECT*) self, x1, y1, x2, y2);
    }

    internal static unsafe CPoint* InitPoint(CPoint* self, int initX, int initY)
    {
        self->x = initX;
        self->y = initY;
        return self;
    }

    internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
    {
        return MessageBoxW(hWnd, lpText, lpCaption, uType);
    }

    internal static unsafe HINSTANCE__* AfxGetResourceHandle()
    {
        // Both AfxGet...Handle helpers read from the current MFC module state, so their result can
        // vary as that state is switched.
        return AfxGetModuleState()->_m_hCurrentResourceHandle;
    }

    internal static unsafe void* GetSafeHandle(CGdiObject* self)
    {
        // Null-tolerant: a null object gives a null handle instead of a dereference.
        return (self == null) ? null : self->m_hObject;
    }

    internal static unsafe void SetFont(CWnd* self, CFont* pFont, int bRedraw)
    {
        // A null font is sent as a null handle. bRedraw is passed on as the message's last
        // argument.
        void* handle = (pFont == null) ? null : pFont->m_hObject;
        SendMessageW(self->m_hWnd, 0x30, handle, bRedraw);
    }

    internal static unsafe int CreateFontIndirect(CFont* self, tagLOGFONTW* lpLogFont)
    {
        // The GDI font is created first, and the handle is then attached to the CFont base through
        // cxp, whose return value is the result.
        return cxp((CGdiObject*) self, (void*) CreateFontIndirectW(lpLogFont));
    }

    internal static unsafe CObject* ConstructObject(CObject* self)
    {
        return self;
    }

    internal static unsafe void DestroyObject(CObject* self)
    {
    }

    internal static unsafe void DeleteObject(void* p)
    {
        delete(p);
    }

    internal static unsafe void SerializeObject(CObject* self, CArchive* ar)
    {
    }

    internal static unsafe void AssertObjectValid(CObject* self)
    {
    }

    internal static unsafe void DumpObject(CObject* self, CDumpContext* dc)
    {
    }

    internal static unsafe int GetObject(void* h, int c, void* pv)
    {
        return GetObjectW(h, c, pv);
    }

    internal static unsafe int GetLogFont(CFont* self, tagLOGFONTW* pLogFont)
    {
        // 0x5c is passed to GetObjectW as the size of the buffer that receives the font
        // description.
        return GetObjectW(self->m_hObject, 0x5c, pLogFont);
    }

    internal static unsafe HWND__* GetNextWindow(HWND__* hWnd, uint nDirection)
    {
        return GetWindow(hWnd, nDirection);
    }

    internal static unsafe HWND__* GetSafeHwnd(CWnd* self)
    {
        return (self == null) ? null : self->m_hWnd;
    }

    internal static unsafe CFont* FontFromHandle(HFONT__* hFont)
    {
        return (CFont*) cxs((void*) hFont);
    }

    internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }

    internal static unsafe CFont* GetFont(CWnd* self)
    {
        // The window is asked for its font handle with a message, and cxs maps that handle to a
        // CFont pointer.
        return (CFont*) cxs((void*) SendMessageW(self->m_hWnd, 0x31, 0, 0));
    }

    internal static unsafe void GetClientRectangle(CWnd* self, tagRECT* lpRect)
    {
        GetClientRect(self->m_hWnd, lpRect);
    }

    internal static unsafe tagRECT* ToRect(CRect* self)
    {
        // Works because CRect holds the same four ints as tagRECT, in the same order.
        return (tagRECT*) self;
    }

    internal static unsafe CRect* InitRect(CRect* self)
    {
        self->left = 0;
        self->top = 0;
        self->right = 0;
        self->bottom = 0;
        return self;
    }

    internal static unsafe int RectHeight(CRect* self)
    {
        // No normalising is done: a rectangle whose bottom is above its top gives a negative
        // height, and the same holds for RectWidth.
        return (self->bottom - self->top);
    }

    internal static unsafe int RectWidth(CRect* self)
    {
        return (self->right - self->left);
    }

    internal static unsafe CRect* InitRect(CRect* self, tagRECT* srcRect)
    {
        CopyRect((tagRECT*) self, srcRect);
        return self;
    }

    internal static unsafe CWnd* GetParentWindow(CWnd* self)
    {
        // The parent's raw handle is mapped to a CWnd pointer by cxt.
        return cxt(GetParent(self->m_hWnd));
    }

    internal static unsafe void GetWindowRectangle(CWnd* self, tagRECT* lpRect)
    {
        GetWindowRect(self->m_hWnd, lpRect);
    }

    internal static unsafe char* wcsrchr(char* _Str, [MarshalAs(UnmanagedType.U2)] char _Ch)
    {
        return dbf(_Str, _Ch);
    }

    internal static unsafe HINSTANCE__* AfxGetInstanceHandle()
    {
        return AfxGetModuleState()->_m_hCurrentInstanceHandle;
    }

    internal static int AfxCrtErrorCheck(int error)
    {
        switch (error)
        {
            // 0 and 80 come back unchanged and raise nothing. 12 goes to AfxThrowMemoryException.
            case 0:
            case 80:
                return error;

            case 12:
                AfxThrowMemoryException();
                return error;

            // 22 and 34 leave the switch and reach the AfxThrowInvalidArgException call after it.
            // Any other code calls that function inside the switch.
            case 22:
            case 34:
                break;

            default:
                AfxThrowInvalidArgException();
                break;
        }
        AfxThrowInvalidArgException();
        AfxThrowMemoryException();
        return error;
    }

    internal static void cdh(int hr)
    {
        // This one HRESULT goes to AfxThrowMemoryException. Every other value goes to
        // AfxThrowOleException with the code.
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    internal static unsafe void cdi(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        // The memcpy_s result goes through AfxCrtErrorCheck, so errors surface as MFC exception
        // calls instead of a return value.
        AfxCrtErrorCheck(memcpy_s(_S1, _S1max, _S2, _N));
    }

    internal static unsafe int TermCriticalSection(ATL.CComCriticalSection* self)
    {
        // Always returns 0, whatever the state of the section.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*) self);
        return 0;
    }

    [SpecialName]
    internal static unsafe ATL.CComBSTR* CopyBstr(ATL.CComBSTR* self, ATL.CComBSTR* src)
    {
        // The string comes from cdo(src). A null result is taken as a failure only when the source
        // actually held a string, and then cdh is called with the HRESULT it routes to
        // AfxThrowMemoryException.
        char* str = cdo(src);
        self->m_str = str;
        if ((src->m_str != null) && (str == null))
        {
            cdh(-2147024882);
        }
        return self;
    }
}
