/*
 * Provides low-level helpers that work on caller-owned memory through raw pointers, for container
 * internals, Win32 critical sections, IPC setup, CRT byte I/O and logging. The allocation helpers
 * share one pattern. Each checks the element count against a bound that keeps the byte product
 * within 64 bits, multiplies by the element size, then sends requests of 4096 bytes or more to odb
 * and smaller nonzero ones to @new. Iterators here are a single pointer held in their first 8
 * bytes, so constructing, comparing, advancing and dereferencing them reads or writes that one
 * field. Critical sections must be constructed before they are locked. A locker stores its section
 * first and releases it when destroyed.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Casts self to the allocator type without moving it, so the allocator is treated as sitting
    /// at offset zero of self.
    /// </summary>
    internal static unsafe std.rv* GetAllocator(std.acq* self)
    {
        return (std.rv*)self;
    }

    /// <summary>
    /// Allocates room for _Count container proxies at 16 bytes each and returns null when _Count is
    /// zero.
    /// </summary>
    internal static unsafe std._Container_proxy* AllocateContainerProxies(std.acp* self, ulong _Count)
    {
        // 1152921504606846975 is 2^60 − 1, the largest count whose product with 16 still fits in
        // 64 bits. Larger counts are handed to npe before the multiply can wrap.
        if (_Count > 1152921504606846975ul)
            npe();
        ulong bytes = _Count * 16ul;
        void* memory = null;
        // Picks the allocator by size. For example, 256 proxies make 4096 bytes and go to odb,
        // while 255 make 4080 and go to @new. A zero byte count calls neither, so memory stays
        // null.
        if (bytes >= 4096ul)
            memory = odb(bytes);
        else if (bytes != 0ul)
            memory = @new(bytes);
        return (std._Container_proxy*)memory;
    }

    internal static unsafe std.ade* GetScaryValue(std.aca* self)
    {
        return (std.ade*)self;
    }

    /// <summary>
    /// Zeroes the object's first 8 bytes, leaving its single pointer-sized field null.
    /// </summary>
    internal static unsafe std._Container_base12* ConstructContainerBase(std._Container_base12* self)
    {
        *(long*)self = 0L;
        return self;
    }

    internal static unsafe void** AllocatePointerArray(std.acn* _Al, ulong* _Count)
    {
        // Reads the count through the pointer and defers to AllocatePointers, so the same limit
        // and size routing apply.
        return AllocatePointers(_Al, *_Count);
    }

    internal static unsafe void** ForwardPointer(void** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std._Container_proxy* ForwardContainerProxy(std._Container_proxy* _Val)
    {
        return _Val;
    }

    internal static unsafe std._Container_base12** ForwardContainerBase(std._Container_base12** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyStringPointer(std.gc** _Obj)
    {
    }

    internal static unsafe std.adx* ConstructStringPointerAllocator(std.adx* self, std.rv* other)
    {
        return self;
    }

    internal static unsafe std.gc** AllocateStringPointerArray(std.adx* _Al, ulong* _Count)
    {
        return AllocateStringPointers(_Al, *_Count);
    }

    internal static unsafe std.gc** CopyStringPointers(std.gc** _First, std.gc** _Last, std.gc** _Dest)
    {
        return CopyStringPointersTrivially(_First, _Last, _Dest);
    }

    internal static unsafe std.gc** UnwrapStringIterator(std.gc*** _It)
    {
        return *_It;
    }

    /// <summary>
    /// Subtracts the two stored addresses and shifts right by 3 to count 8-byte elements. For
    /// example, 0x1018 − 0x1000 = 24 bytes, and 24 &gt;&gt; 3 = 3. The shift is arithmetic, so a
    /// _Last before _First gives a negative count.
    /// </summary>
    internal static unsafe long StringIteratorDistance(std.gc*** _First, std.gc*** _Last)
    {
        return (*(long*)_Last - *(long*)_First) >> 3;
    }

    internal static unsafe std.gc** UnwrapStringIteratorWithOffset(std.gc*** _It, long _Off)
    {
        // The offset is not used; the stored pointer is returned unchanged.
        return *_It;
    }

    internal static unsafe void VerifyStringRange(std.gc** _First, std.gc** _Last)
    {
    }

    internal static unsafe void DestroyVectorValue(std.adu* self)
    {
    }

    internal static unsafe ulong PointerAllocatorMaxSize(std.abz* self)
    {
        // 2305843009213693951 is 2^61 − 1, the largest count of 8-byte elements whose byte size
        // fits in 64 bits, matching the guard in AllocatePointers.
        return 2305843009213693951ul;
    }

    internal static unsafe ulong ProxyAllocatorMaxSize(std.aca* self)
    {
        // 576460752303423487 is 2^59 − 1. Multiplied by 16 it gives 2^63 − 16, so the byte count
        // also fits a signed 64-bit value.
        return 576460752303423487ul;
    }

    [SpecialName]
    internal static unsafe Concurrency.details.be.__l5.aat* CopyLockHolder(Concurrency.details.be.__l5.aat* self, Concurrency.details.be.__l5.aat* other)
    {
        *(long*)self = *(long*)other;
        return self;
    }

    internal static unsafe void** ForwardPointerArgument(void** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructPointer(std.acn* allocator, void** _Ptr, void** source)
    {
        *_Ptr = *source;
    }

    internal static unsafe void AdoptStringIteratorRange(std.gc*** _First, std.gc*** _Last)
    {
    }

    internal static unsafe std.gc** CopyStringPointersTrivially(std.gc** _First, std.gc** _Last, std.gc** _Dest)
    {
        // Returns whatever qtm returns for the copied range.
        return qtm(_First, _Last, _Dest);
    }

    internal static unsafe void SeekStringIterator(std.gc*** _It, std.gc*** _UIt)
    {
        *_It = *_UIt;
    }

    internal static unsafe std.gc** UnwrapStringPointer(std.gc*** _Val)
    {
        return *_Val;
    }

    internal static unsafe ulong PointerArrayMaxSize(std.acn* allocator)
    {
        return 2305843009213693951ul;
    }

    internal static unsafe void** AllocatePointers(std.acn* self, ulong _Count)
    {
        // Same guard as PointerAllocatorMaxSize: above 2^61 − 1, multiplying by 8 would wrap.
        if (_Count > 2305843009213693951ul)
            npe();
        ulong bytes = _Count * 8ul;
        void* memory = null;
        // For example, 512 pointers make 4096 bytes and go to odb, 511 make 4088 and go to @new,
        // and 0 returns null.
        if (bytes >= 4096ul)
            memory = odb(bytes);
        else if (bytes != 0ul)
            memory = @new(bytes);
        return (void**)memory;
    }

    internal static unsafe std.gc** AllocateStringPointers(std.adx* self, ulong _Count)
    {
        // Same routine as AllocatePointers, typed for string pointers: guard at 2^61 − 1, 8 bytes
        // per element, and 4096 bytes as the odb threshold.
        if (_Count > 2305843009213693951ul)
            npe();
        ulong bytes = _Count * 8ul;
        void* memory = null;
        if (bytes >= 4096ul)
            memory = odb(bytes);
        else if (bytes != 0ul)
            memory = @new(bytes);
        return (std.gc**)memory;
    }

    internal static unsafe std.rv* GetProxyAllocator(std.aca* self)
    {
        return (std.rv*)self;
    }

    [SpecialName]
    internal static unsafe Concurrency.details.aw.__l34.abu* CopyCallbackHolder(Concurrency.details.aw.__l34.abu* self, Concurrency.details.aw.__l34.abu* other)
    {
        *(long*)self = *(long*)other;
        return self;
    }

    internal static unsafe std.gc*** ForwardStringIterator(std.gc*** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DestroyStringVectorValue(std.aeb* self)
    {
    }

    internal static unsafe std.rv* GetConstAllocator(std.acq* self)
    {
        return (std.rv*)self;
    }

    internal static unsafe std.gc*** MoveStringIterator(std.gc*** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.gc** MoveStringPointer(std.gc** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Placement form: the size and tag are ignored and no memory is obtained, so construction
    /// happens in storage the caller already owns. The other placement overloads here differ only
    /// in tag type.
    /// </summary>
    internal static unsafe void* @new(ulong size, void* _Where, i.__clr_placement_new_t placement)
    {
        return _Where;
    }

    internal static unsafe mi_ipc.IPCClient* CreateIPCClient(mi_ipc.IPCMessageHandler* MessageHandler, char* PipeName)
    {
        // Construction is entirely delegated to qtz, and its result is returned as-is.
        return qtz(MessageHandler, PipeName);
    }

    internal static unsafe void* @new(ulong size, void* _Where, y.__clr_placement_new_t placement)
    {
        return _Where;
    }

    internal static unsafe mi_ipc.CriticalSection* ConstructCriticalSection(mi_ipc.CriticalSection* self)
    {
        // A section must pass through here before any Lock, Unlock or locker uses it, as Win32
        // requires.
        InitializeCriticalSection((_RTL_CRITICAL_SECTION*)self);
        return self;
    }

    internal static unsafe void DestroyCriticalSection(mi_ipc.CriticalSection* self)
    {
        // Win32 requires that no thread still owns or waits on the section when it is deleted.
        // After this, it must be initialized again before reuse.
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    internal static unsafe void LockCriticalSection(mi_ipc.CriticalSection* self)
    {
        // Blocks until the calling thread owns the section. Win32 lets the owner re-enter, and
        // each entry needs a matching UnlockCriticalSection.
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    internal static unsafe void UnlockCriticalSection(mi_ipc.CriticalSection* self)
    {
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)self);
    }

    /// <summary>
    /// Records the section in the locker's first field before entering it, so the destructor can
    /// release the same section. The lock is held from here until DestroyCriticalSectionLocker.
    /// </summary>
    internal static unsafe mi_ipc.CriticalSectionLocker* ConstructCriticalSectionLocker(mi_ipc.CriticalSectionLocker* self, mi_ipc.CriticalSection* cs)
    {
        *(mi_ipc.CriticalSection**)self = cs;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)cs);
        return self;
    }

    internal static unsafe void DestroyCriticalSectionLocker(mi_ipc.CriticalSectionLocker* self)
    {
        // Leaves the section saved at construction rather than taking one as a parameter.
        LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)self);
    }

    internal static unsafe void DestroyKeyChangeObserver(mi_ipc.IKeyChangeObserver* self)
    {
    }

    internal static unsafe void DestroyStringSet(std.agb* self)
    {
        // Destroying the set is destroying its tree, which starts at the same address.
        DestroyStringTree((std.agd*)self);
    }

    /// <summary>
    /// Matches the thread-start shape of a void* argument and a uint result. The argument is cast
    /// to the server and run through quv, and 0 is returned whatever quv did.
    /// </summary>
    internal static unsafe uint ServerThreadProc(void* lpvPara)
    {
        quv((mi_ipc.IPCServer*)lpvPara);
        return 0u;
    }

    internal static unsafe mi_ipc.IPCServer* CreateIPCServer(mi_ipc.IPCMessageHandler* MessageHandler, char* PipeName, [MarshalAs(UnmanagedType.U1)] bool checkPeerSignature)
    {
        // checkPeerSignature crosses as a one-byte bool; all three arguments go unchanged to qup.
        return qup(MessageHandler, PipeName, checkPeerSignature);
    }

    /// <summary>
    /// Default handler: incoming messages are ignored.
    /// </summary>
    internal static unsafe void OnServerMessage(mi_ipc.IPCServerHandler* self, mi_ipc.IIPC* IPC, sbyte* szBuff, uint length)
    {
    }

    internal static unsafe mi_ipc.IPCAsync** GetAsyncConstIteratorPointer(std.afr* _It)
    {
        // The const iterator's only field is the element address, which is returned directly.
        return *(mi_ipc.IPCAsync***)_It;
    }

    internal static unsafe mi_ipc.IPCAsync** UnwrapAsyncConstIterator(std.afr* _It)
    {
        return *(mi_ipc.IPCAsync***)_It;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorNotEquals(std.afq* self, std.afq* _Right)
    {
        // Tree iterators compare by node address alone, not by key.
        return *(void**)self != *(void**)_Right;
    }

    internal static unsafe std.agc* TreeIteratorValue(std.afq* self)
    {
        // The node's value starts 32 bytes into the node. For example, a node at 0x2000 has its
        // value at 0x2020. With 72-byte nodes, at most 40 bytes follow.
        return (std.agc*)(*(byte**)self + 32);
    }

    internal static unsafe std.age* FindInStringTree(std.agd* self, std.age* result, std.gc* _Keyval)
    {
        *(long*)result = (long)qwe(self, _Keyval);
        return result;
    }

    internal static unsafe std.age* StringTreeBegin(std.agd* self, std.age* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe void DestroyStringTree(std.agd* self)
    {
        // Passes self twice, as tree data and as allocator, because both views start at the same
        // address.
        qwf((std.agh*)self, (std.agj*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AsyncIteratorNotEquals(std.afs* self, std.afs* _Right)
    {
        return *(void**)self != *(void**)_Right;
    }

    internal static unsafe std.afs* IncrementAsyncIterator(std.afs* self)
    {
        *(long*)self = *(long*)self + 8L;
        return self;
    }

    internal static unsafe mi_ipc.IPCAsync** AsyncIteratorValue(std.afs* self)
    {
        return *(mi_ipc.IPCAsync***)self;
    }

    internal static unsafe std.afs* AsyncVectorBegin(std.agf* self, std.afs* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe std.afr* AsyncVectorConstBegin(std.agf* self, std.afr* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }

    internal static unsafe void AsyncVectorPushBack(std.agf* self, mi_ipc.IPCAsync** _Val)
    {
        qwm(self, _Val);
    }

    internal static unsafe void AsyncVectorTidy(std.agf* self)
    {
        qxc(self);
    }

    internal static unsafe std.age* ConstructStringTreeIterator(std.age* self, std.agg* node, std.agh* tree)
    {
        *(std.agg**)self = node;
        return self;
    }

    internal static unsafe std.afr* ConstructAsyncConstIterator(std.afr* self, mi_ipc.IPCAsync** position, std._Container_base0* container)
    {
        *(mi_ipc.IPCAsync***)self = position;
        return self;
    }

    internal static unsafe std.afq* ConstructStringTreeConstIterator(std.afq* self, std.agg* node, std.agh* tree)
    {
        *(std.agg**)self = node;
        return self;
    }

    internal static unsafe void VerifyAsyncRange(std.afr* _First, std.afr* _Last)
    {
    }

    internal static unsafe mi_ipc.IPCAsync** FindAsync(mi_ipc.IPCAsync** _First, mi_ipc.IPCAsync** _Last, mi_ipc.IPCAsync** _Val)
    {
        // Dereferences _Val to get the IPCAsync address, then scans [_First, _Last) for that exact
        // 8-byte value, so elements match by address identity.
        ulong value = (ulong)*_Val;
        return (mi_ipc.IPCAsync**)__std_find_trivial_8((void*)_First, (void*)_Last, value);
    }

    internal static unsafe mi_ipc.IPCAsync** UnwrapAsyncPointer(mi_ipc.IPCAsync*** _Val)
    {
        return *_Val;
    }

    internal static unsafe void SeekAsyncIterator(std.afr* _It, mi_ipc.IPCAsync*** _UIt)
    {
        *(mi_ipc.IPCAsync***)_It = *_UIt;
    }

    internal static unsafe std.agl* ForwardTreeNodeValue(std.agl* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Elements are raw pointers, so nothing is destroyed and the IPCAsync objects they point to
    /// are left alone.
    /// </summary>
    internal static unsafe void DestroyAsyncRange(mi_ipc.IPCAsync** _First, mi_ipc.IPCAsync** _Last, std.agm* _Al)
    {
    }

    internal static unsafe mi_ipc.IPCAsync** CopyAsyncRange(mi_ipc.IPCAsync** _First, mi_ipc.IPCAsync** _Last, mi_ipc.IPCAsync** _Dest)
    {
        // Returns qxp's result for the copied range.
        return qxp(_First, _Last, _Dest);
    }

    internal static unsafe mi_ipc.IPCAsync** UnfancyAsyncPointer(mi_ipc.IPCAsync** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void DestroyAsyncPointer(std.agm* allocator, mi_ipc.IPCAsync** _Ptr)
    {
    }

    internal static unsafe std.agc* ForwardStringTreeValue(std.agc* _Val)
    {
        return _Val;
    }

    internal static unsafe std.afv* ConstructStringTreeUncheckedIterator(std.afv* self, std.agg* _Pnode, std.agh* _Plist)
    {
        *(std.agg**)self = _Pnode;
        return self;
    }

    internal static unsafe std.afv* UnwrapStringTreeIterator(std.afq* self, std.afv* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TreeIteratorEquals(std.afq* self, std.afq* _Right)
    {
        return *(void**)self == *(void**)_Right;
    }

    internal static unsafe std.agc* TreeIteratorConstValue(std.afq* self)
    {
        return (std.agc*)(*(byte**)self + 32);
    }

    internal static unsafe std.agh* GetStringTreeScary(std.agd* self)
    {
        return (std.agh*)self;
    }

    internal static unsafe std.agj* GetStringTreeAllocator(std.agd* self)
    {
        return (std.agj*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AsyncIteratorEquals(std.afs* self, std.afs* _Right)
    {
        return *(void**)self == *(void**)_Right;
    }

    internal static unsafe std.afs* ConstructAsyncIterator(std.afs* self, mi_ipc.IPCAsync** _Parg, std._Container_base0* _Pvector)
    {
        *(mi_ipc.IPCAsync***)self = _Parg;
        return self;
    }

    internal static unsafe mi_ipc.IPCAsync** AsyncConstIteratorValue(std.afr* self)
    {
        return *(mi_ipc.IPCAsync***)self;
    }

    internal static unsafe std.agm* GetAsyncVectorAllocator(std.agf* self)
    {
        return (std.agm*)self;
    }

    internal static unsafe void OrphanAsyncRange(std.agf* self, mi_ipc.IPCAsync** first, mi_ipc.IPCAsync** last)
    {
    }

    internal static unsafe std.afs* AsyncVectorFirst(std.agf* self, std.afs* result)
    {
        *(long*)result = *(long*)self;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CanFindTrivially(mi_ipc.IPCAsync** _Val)
    {
        // Pointer elements can always be compared as raw 8-byte values, which lets FindAsync and
        // FindAsyncValue use __std_find_trivial_8.
        return true;
    }

    internal static unsafe mi_ipc.IPCAsync** FindAsyncValue(mi_ipc.IPCAsync** _First, mi_ipc.IPCAsync** _Last, mi_ipc.IPCAsync* _Val)
    {
        // Same scan as FindAsync, but the address to look for is passed by value.
        return (mi_ipc.IPCAsync**)__std_find_trivial_8((void*)_First, (void*)_Last, (ulong)_Val);
    }

    internal static unsafe mi_ipc.IPCAsync*** ForwardAsyncIterator(mi_ipc.IPCAsync*** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void DeallocateStringTreeNode(std.agj* _Al, std.agg* _Ptr)
    {
        // Frees with a size of 72, one node as sized by AllocateTreeNodes, so only single-node
        // allocations match.
        delete((void*)_Ptr, 72ul);
    }

    internal static unsafe std.ags* ConstructStringTuple(std.ags* self, std.gc* value)
    {
        *(std.gc**)self = value;
        return self;
    }

    internal static unsafe std.gb* ConstructEmptyTuple(std.gb* self)
    {
        return self;
    }

    internal static unsafe mi_ipc.IPCAsync** ForwardAsyncPointer(mi_ipc.IPCAsync** _Arg)
    {
        return _Arg;
    }

    internal static unsafe mi_ipc.IPCAsync** MoveAsyncPointer(mi_ipc.IPCAsync** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.agc* MoveStringTreeValue(std.agc* _Val)
    {
        return _Val;
    }

    internal static unsafe std.agh* MoveStringTreeScary(std.agh* _Val)
    {
        return _Val;
    }

    internal static unsafe mi_ipc.IPCAsync** ToAsyncAddress(mi_ipc.IPCAsync** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.agl* MoveTreeNodeValue(std.agl* _Val)
    {
        return _Val;
    }

    internal static unsafe std.agj* GetNodeAllocator(std.agw* self)
    {
        return (std.agj*)self;
    }

    internal static unsafe void OrphanTreeNode(std.agh* self, std.agg* _Ptr)
    {
    }

    internal static unsafe std.agh* GetConstStringTreeScary(std.agd* self)
    {
        return (std.agh*)self;
    }

    internal static unsafe void InitializeStringTreeHead(std.agd* self)
    {
        *(long*)self = (long)qzp((std.agj*)self);
    }

    internal static unsafe std.agm* GetAsyncBufferAllocator(std.ago* self)
    {
        return (std.agm*)self;
    }

    internal static unsafe void SeekAsyncMutableIterator(std.afs* self, mi_ipc.IPCAsync** _It)
    {
        *(mi_ipc.IPCAsync***)self = _It;
    }

    internal static unsafe void CheckAsyncIteratorsCompatible(std.afs* self, std.afs* _Right)
    {
    }

    internal static unsafe std.agm* ConstructAsyncAllocator(std.agm* self)
    {
        return self;
    }

    internal static unsafe void DestroyTreeNodeGuard(std.agx* self)
    {
        // Guard cleanup is delegated to qzr through the agv view of the same address.
        qzr((std.agv*)self);
    }

    internal static unsafe std.gc* GetStringKey(std.agc* _Val)
    {
        return (std.gc*)_Val;
    }

    /// <summary>
    /// Swaps in a new node pointer and hands back the old one. For example, with *_Val = A and
    /// *_New_val = B, afterwards *_Val = B, A is returned, and *_New_val is untouched.
    /// </summary>
    internal static unsafe std.agg* ExchangeTreeNode(std.agg** _Val, std.agg** _New_val)
    {
        std.agg* previous = *_Val;
        *_Val = *_New_val;
        return previous;
    }

    internal static unsafe void DestroyTreeNodePointer(std.agg** _Obj)
    {
    }

    internal static unsafe std.agg** ForwardTreeNodePointer(std.agg** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ags* ConstructStringTupleFromArgument(std.ags* self, std.gc* _This_arg)
    {
        *(std.gc**)self = _This_arg;
        return self;
    }

    internal static unsafe std.agc* ForwardStringTreeValueConst(std.agc* _Val)
    {
        return _Val;
    }

    internal static unsafe std.piecewise_construct_t* ForwardPiecewise(std.piecewise_construct_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ags* ForwardStringTuple(std.ags* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.gb* ForwardEmptyTuple(std.gb* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructTreeNodePointer(std.agg** _Obj, std.agg** source)
    {
        *_Obj = *source;
    }

    internal static unsafe std.agg** MoveTreeNodePointer(std.agg** _Arg)
    {
        return _Arg;
    }

    internal static unsafe mi_ipc.IPCAsync*** MoveAsyncIterator(mi_ipc.IPCAsync*** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructAsyncPointerFrom(mi_ipc.IPCAsync** _Obj, mi_ipc.IPCAsync** source)
    {
        *_Obj = *source;
    }

    internal static unsafe mi_ipc.IPCAsync** AllocateAsyncArray(std.agm* _Al, ulong* _Count)
    {
        return AllocateAsyncPointers(_Al, *_Count);
    }

    internal static unsafe void ConstructAsyncPointer(std.agm* allocator, mi_ipc.IPCAsync** _Ptr, mi_ipc.IPCAsync** source)
    {
        *_Ptr = *source;
    }

    internal static unsafe mi_ipc.IPCAsync** UnwrapAsyncIterator(mi_ipc.IPCAsync*** _It)
    {
        return *_It;
    }

    internal static unsafe std.agq* ForwardStringLess(std.agq* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.agg* ExchangeTreeNodeRaw(std.agg** _Val, void** _New_val)
    {
        // Same exchange as ExchangeTreeNode, but the new value is read through a void** and cast
        // to a node pointer.
        std.agg* previous = *_Val;
        *_Val = (std.agg*)*_New_val;
        return previous;
    }

    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        // The value is saved first because the next write overwrites *_Left.
        sbyte temporary = *_Left;
        *_Left = *_Right;
        *_Right = temporary;
    }

    internal static unsafe std.agh* ForwardStringTreeScary(std.agh* _Val)
    {
        return _Val;
    }

    internal static unsafe mi_ipc.IPCAsync** UnfancyAsyncPointerConst(mi_ipc.IPCAsync** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.agq* GetStringTreeComparator(std.agd* self)
    {
        return (std.agq*)self;
    }

    internal static unsafe ulong StringTreeMaxSize(std.agd* self)
    {
        // 256204778801521550 is floor(2^64 / 72). Multiplied by 72 it gives 18446744073709551600,
        // just under 2^64, so the node byte count cannot wrap.
        return 256204778801521550ul;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareStringsLess(std.agq* self, std.gc* _Left, std.gc* _Right)
    {
        // ols returns a negative value when _Left sorts first. Equal strings give false in both
        // directions, which keeps tree ordering consistent. self is not read.
        return ols(_Left, _Right) < 0;
    }

    internal static unsafe ulong AsyncVectorMaxSize(std.agf* self)
    {
        return 2305843009213693951ul;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringLess(std.gc* _Left, std.gc* _Right)
    {
        return ols(_Left, _Right) < 0;
    }

    internal static unsafe std.ags* ConstructStringTupleExact(std.ags* self, std._Exact_args_t exactArgs, std.gc* _This_arg)
    {
        *(std.gc**)self = _This_arg;
        return self;
    }

    internal static unsafe std.agg** MoveTreeNodeValuePointer(std.agg** _Val)
    {
        return _Val;
    }

    internal static unsafe std.agg** ForwardTreeNodeArgument(std.agg** _Arg)
    {
        return _Arg;
    }

    internal static unsafe mi_ipc.IPCAsync** MoveAsyncValue(mi_ipc.IPCAsync** _Val)
    {
        return _Val;
    }

    internal static unsafe void ConstructTreeNodePointerFrom(std.agg** _Obj, std.agg** source)
    {
        *_Obj = *source;
    }

    internal static unsafe void DestroyTreeNodeHolder(std.aha* self)
    {
    }

    internal static unsafe std.agq* GetComparatorFromPair(std.agu* self)
    {
        return (std.agq*)self;
    }

    internal static unsafe ulong NodeAllocatorMaxSize(std.agj* allocator)
    {
        return 256204778801521550ul;
    }

    internal static unsafe std.agg* AllocateTreeNodes(std.agj* self, ulong _Count)
    {
        // Uses the same bound as NodeAllocatorMaxSize; above it, count × 72 would exceed 64 bits.
        if (_Count > 256204778801521550ul)
            npe();
        ulong bytes = _Count * 72ul;
        void* memory = null;
        // For example, 56 nodes make 4032 bytes and go to @new, while 57 make 4104 and go to odb.
        if (bytes >= 4096ul)
            memory = odb(bytes);
        else if (bytes != 0ul)
            memory = @new(bytes);
        return (std.agg*)memory;
    }

    internal static unsafe std.agj* ConstructNodeAllocator(std.agj* self)
    {
        return self;
    }

    internal static unsafe std.agj* GetConstStringTreeAllocator(std.agd* self)
    {
        return (std.agj*)self;
    }

    internal static unsafe ulong AsyncAllocatorMaxSize(std.agm* allocator)
    {
        return 2305843009213693951ul;
    }

    internal static unsafe std.agm* GetConstAsyncVectorAllocator(std.agf* self)
    {
        return (std.agm*)self;
    }

    internal static unsafe mi_ipc.IPCAsync** AllocateAsyncPointers(std.agm* self, ulong _Count)
    {
        if (_Count > 2305843009213693951ul)
            npe();
        ulong bytes = _Count * 8ul;
        void* memory = null;
        if (bytes >= 4096ul)
            memory = odb(bytes);
        else if (bytes != 0ul)
            memory = @new(bytes);
        return (mi_ipc.IPCAsync**)memory;
    }

    internal static unsafe std.gb* ConstructEmptyTupleExact(std.gb* self, std._Exact_args_t exactArgs)
    {
        return self;
    }

    internal static unsafe std.ahb* ConstructStringTupleLeaf(std.ahb* self, std.gc* _Arg)
    {
        *(std.gc**)self = _Arg;
        return self;
    }

    internal static unsafe std.gc* GetTupleString(std.ags* _Tuple)
    {
        // The tuple's single string pointer lives in its first field.
        return *(std.gc**)_Tuple;
    }

    internal static unsafe mi_ipc.IPCAsync** ForwardAsyncValue(mi_ipc.IPCAsync** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructAsyncPointerAt(std.agm* allocator, mi_ipc.IPCAsync** _Ptr, mi_ipc.IPCAsync** source)
    {
        *_Ptr = *source;
    }

    internal static unsafe std.agj* GetConstNodeAllocator(std.agw* self)
    {
        return (std.agj*)self;
    }

    internal static unsafe std.agm* GetConstAsyncBufferAllocator(std.ago* self)
    {
        return (std.agm*)self;
    }

    internal static unsafe std.ags* MoveStringTuple(std.ags* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void* @new(ulong size, void* _Where, g.__clr_placement_new_t placement)
    {
        return _Where;
    }

    internal static unsafe int LocalTime(tm* _Tm, long* _Time)
    {
        // _localtime64_s fills *_Tm from *_Time and returns 0 on success or an errno code on
        // failure.
        return _localtime64_s(_Tm, _Time);
    }

    internal static unsafe sbyte* strstr(sbyte* _String, sbyte* _SubString)
    {
        return zrr(_String, _SubString);
    }

    internal static unsafe void* GetDeleter(std._Ref_count_base* self, type_info* type)
    {
        // No deleter is reported for any requested type.
        return null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ReadByte(sbyte* _Byte, _iobuf* _File)
    {
        // fgetc returns the byte as an unsigned value or EOF (-1). Testing before narrowing keeps
        // byte 0xFF distinct from end of input, and on failure *_Byte is left unchanged.
        int value = fgetc(_File);
        if (value == -1)
            return false;
        *_Byte = (sbyte)value;
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WriteByte(sbyte _Byte, _iobuf* _File)
    {
        // fputc returns EOF on a write error, which becomes false here.
        return fputc(_Byte, _File) != -1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool UnreadByte(sbyte* _Byte, _iobuf* _File)
    {
        // Casting to byte first matters: sbyte −1 widened to int would equal EOF, whereas as a
        // byte it is 255 and is pushed back normally.
        return ungetc((byte)*_Byte, _File) != -1;
    }

    internal static unsafe el.@base.NoCopy* ConstructNoCopy(el.@base.NoCopy* self)
    {
        return self;
    }

    internal static uint LevelToUnderlying(el.Level level)
    {
        // Plain casts with no range check; any uint converts to a Level value, named or not.
        return (uint)level;
    }

    internal static el.Level LevelFromUnderlying(uint l)
    {
        return (el.Level)l;
    }

    /// <summary>
    /// Default callback: takes no action before rollout.
    /// </summary>
    internal static unsafe void DefaultPreRollOutCallback(sbyte* fileName, ulong size)
    {
    }

    internal static unsafe el.@base.SubsecondPrecision* ConstructSubsecondPrecision(el.@base.SubsecondPrecision* self, int width)
    {
        rkz(self, width);
        return self;
    }

    internal static unsafe el.@base.threading.@internal.NoMutex* ConstructNoMutex(el.@base.threading.@internal.NoMutex* self)
    {
        return self;
    }

    /// <summary>
    /// Empty: locking a NoMutex gives no exclusion between threads.
    /// </summary>
    internal static unsafe void LockNoMutex(el.@base.threading.@internal.NoMutex* self)
    {
    }

    internal static unsafe void UnlockNoMutex(el.@base.threading.@internal.NoMutex* self)
    {
    }

    /// <summary>
    /// These hooks are empty as well, so calls through them serialize nothing.
    /// </summary>
    internal static unsafe void AcquireLock(el.@base.threading.ThreadSafe* self)
    {
    }

    internal static unsafe void ReleaseLock(el.@base.threading.ThreadSafe* self)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDigit(sbyte character)
    {
        // Subtracting '0' and narrowing to byte makes anything below '0' wrap high. For example,
        // '5' (53) gives 5 and passes, '/' (47) gives 255 and fails, and ':' (58) gives 10 and
        // fails.
        return (byte)(character - '0') <= 9;
    }

    internal static unsafe sbyte* GetFormatSpecifier(el.CustomFormatSpecifier* self)
    {
        // The specifier text pointer is the object's first field.
        return *(sbyte**)self;
    }

    internal static unsafe void ReleaseContainer(std.ajq* self)
    {
        sok((std.aol*)self);
    }

    internal static unsafe void SetConfiguration(el.Configurations* self, el.ConfigurationType configurationType, std.gc* value)
    {
        // The fourth argument to rdm is always false on this path.
        rdm(self, configurationType, value, false);
    }

    internal static unsafe el.LogMessage* GetLogMessage(el.LogDispatchData* self)
    {
        return *(el.LogMessage**)self;
    }

    internal static unsafe void SetLogMessage(el.LogDispatchData* self, el.LogMessage* logMessage)
    {
        *(el.LogMessage**)self = logMessage;
    }

    internal static unsafe el.Level GetMessageLevel(el.LogMessage* self)
    {
        // The level is read from the message's first 4 bytes.
        return (el.Level)(*(uint*)self);
    }

    internal static unsafe el.@base.MessageBuilder* AppendMessage(el.@base.MessageBuilder* self, std.gc* msg)
    {
        // nub yields the string's character pointer, which rgr appends. The builder returned by
        // rgr allows chaining.
        sbyte* text = nub((std.iw*)msg);
        return rgr(self, text);
    }

    internal static unsafe void AbortWithReason(int status, std.gc* reason)
    {
        // status and reason are not used. abort ends the process at once, without normal exit
        // handlers.
        abort();
    }

    internal static unsafe void ForEachLevel(uint* startIndex, std.akn* fn)
    {
        // rsg is called on fn before each doubling, and the loop stops when rsg returns true.
        // Starting from 1, the value steps through 1, 2, 4 … 128, allowing at most eight calls. If
        // every call returns false, the loop leaves *startIndex at 256.
        while (!rsg((std.amh*)fn))
        {
            *startIndex <<= 1;
            if (*startIndex > 128u)
                break;
        }
    }

    internal static unsafe void DestroyLevelCallback(std.akn* self)
    {
        sgw((std.amh*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PathExists(sbyte* path, [MarshalAs(UnmanagedType.U1)] bool considerFile)
    {
        if (path == null)
            return false;
        // GetFileAttributesA returns all bits set when the path is missing or cannot be queried.
        // That case and a null path both give false.
        uint attributes = GetFileAttributesA(path);
        if (attributes == uint.MaxValue)
            return false;
        // With considerFile set, any existing entry counts, whether file or directory.
        if (considerFile)
            return true;
        // 0x10 is FILE_ATTRIBUTE_DIRECTORY, so otherwise only directories count.
        return (attributes & 0x10u) != 0u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotSpaceLeft(el.@base.utils.bs.__l2.aih* closure, sbyte c)
    {
        // The closure is unused. A character counts as non-space when isspace returns zero.
        return isspace(c) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotSpaceRight(el.@base.utils.bt.__l2.aii* closure, sbyte c)
    {
        return isspace(c) == 0;
    }

    internal static unsafe std.gc* TrimString(std.gc* str)
    {
        // rjn runs first and rjl works on its result; the returned pointer comes from rjl.
        return rjl(rjn(str));
    }

    internal static unsafe sbyte ToUpperChar(el.@base.utils.bu.__l2.aik* closure, sbyte c)
    {
        // toupper's int result is narrowed back to one byte.
        return (sbyte)toupper(c);
    }

    internal static unsafe void DestroyLoggerMap(std.ajr* self)
    {
        shr((std.amn*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotDigit(el.@base.bn.__l2.ail* closure, sbyte c)
    {
        // Inverse of IsDigit. '/' wraps to 255, above 9, giving true; '9' gives 9, giving false.
        return (byte)(c - '0') > 9;
    }

    internal static unsafe void HandleDispatch(el.LogDispatchCallback* self, el.LogDispatchData* data)
    {
    }

    internal static unsafe el.Logger* ReconfigureLogger(el.Logger* logger, el.Configurations* configurations)
    {
        // A null logger is passed through without calling rir.
        if (logger == null)
            return null;
        rir(logger, configurations);
        return logger;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFormatFlag(el.@base.FormatFlags e, uint flag)
    {
        // Bit test. For example, e = 4 with flag = 6 gives 4 & 6 = 4, so true; with flag = 3 it
        // gives 0, so false.
        return ((uint)e & flag) != 0u;
    }

    internal static unsafe void AddFormatFlag(el.@base.FormatFlags e, uint* flag)
    {
        *flag |= (uint)e;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLoggingFlag(el.LoggingFlag e, uint flag)
    {
        return ((uint)e & flag) != 0u;
    }

    internal static unsafe void AddLoggingFlag(el.LoggingFlag e, uint* flag)
    {
        *flag |= (uint)e;
    }

    internal static unsafe el.@base.DispatchAction* ForwardDispatchAction(el.@base.DispatchAction* _Arg)
    {
        return _Arg;
    }

    internal static unsafe el.@base.Storage* GetStorage(std.alt* self)
    {
        // The storage pointer is the holder's first field.
        return *(el.@base.Storage**)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsStorageNull(std.alt* _Left, void* nullValue)
    {
        // nullValue is not read; the check is whether the held pointer is zero.
        return *(long*)_Left == 0L;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringNotEquals(std.gc* _Left, sbyte* _Right)
    {
        // Defined as the negation of psb, so it stays consistent with StringEquals.
        return !psb(_Left, _Right);
    }

    internal static unsafe std.alv* InsertIntoMap(std.akf* self, std.alv* result, std.alu* _Val)
    {
        // scm writes its outcome into result, which is returned for chaining.
        scm((std.akg*)self, result, _Val);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringEquals(std.gc* _Left, sbyte* _Right)
    {
        return psb(_Left, _Right);
    }

    internal static unsafe std.alw* ConstructMapIterator(std.alw* self, std.aij* _It)
    {
        *(long*)self = *(long*)_It;
        return self;
    }

    internal static unsafe std.alw* ConstructMapConstIterator(std.alw* self, std.aij* _It)
    {
        *(long*)self = *(long*)_It;
        return self;
    }
}
