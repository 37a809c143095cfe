/*
 * Holds low-level helpers for protobuf-style messages carried as pipe commands. These cover varint
 * sizing and writing of field tags and values, tagged-pointer accessors on string and metadata
 * fields, 8-byte rounding, and relaxed atomic access to cached sizes. Each message type gets a
 * heap factory, an arena factory and a destroy routine. The heap factory allocates a fixed byte
 * count, runs the constructor and frees the block if the constructor throws. The destroy routine
 * runs the destructor and frees the same byte count only when bit 0 of its flags is set. Copy
 * helpers clear the target and then merge, skipping self-copies.
 */
using System.Runtime.InteropServices;
using google.protobuf;
using google.protobuf.@internal;
using std;
using bratelix.pc.host;

internal partial class Module1
{
    internal static unsafe void vhc(arv* self)
    {
    }

    /// <summary>
    /// Placement form: allocates nothing and hands back the caller's buffer unchanged, ignoring the
    /// size and the tag argument.
    /// </summary>
    internal static unsafe void* @new(ulong __unnamed000, void* _Where, ag.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Counts the bytes of a UTF-8 sequence from its lead byte. The checks run from the longest
    /// pattern down, because a 0xF0 lead byte also matches the 0xE0 and 0xC0 masks. Example: 0xE4
    /// &amp; 0xF0 is 0xE0, not 0xF0, but 0xE4 &amp; 0xE0 is 0xE0, so the result is 3. ASCII and
    /// continuation bytes (0x80–0xBF) fall through to 1.
    /// </summary>
    internal static int vhl(byte first)
    {
        return ((first & 0xF0) == 240) ? 4 : (((first & 0xE0) == 224) ? 3 : (((first & 0xC0) == 192) ? 2 : 1));
    }

    /// <summary>
    /// Maps a code point to a byte count using strict less-than thresholds. Values below 127 give
    /// 1, below 2047 give 2 and below 65535 give 3. Values of 2097151 or more give 0, and anything
    /// else gives 4. Example: 20013 is not below 2047 but is below 65535, so the result is 3.
    /// </summary>
    internal static ulong vhk(uint type)
    {
        return type < 127 ? 1 : (type < 2047 ? 2 : (type < 65535 ? 3 : (ulong)((type >= 2097151) ? 0L : 4L)));
    }

    /// <summary>
    /// Reinterprets the pointer as pipe.Command and forwards to vhp, so the two layouts must agree.
    /// </summary>
    internal static unsafe void via(PipeCommand* self)
    {
        vhp((pipe.Command*)self);
    }

    /// <summary>
    /// Constant result that ignores the message contents.
    /// </summary>
    internal static unsafe int vib(PipeCommand* self)
    {
        return 1;
    }

    internal static unsafe void* @new(ulong __unnamed000, void* _Where, u.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    /// <summary>
    /// Identity conversion: the size passes through unchanged.
    /// </summary>
    internal static ulong vid(ulong size)
    {
        return size;
    }

    /// <summary>
    /// Size in bytes of a 32-bit value written as a varint, seven payload bits per byte. Example:
    /// 300 is at least 128 but below 16384, so it takes 2 bytes. Values from 2^28 up take the
    /// maximum of 5.
    /// </summary>
    internal static int vie(uint tag)
    {
        return (tag >= 128) ? ((tag >= 16384) ? ((tag >= 2097152) ? ((tag >= 268435456) ? 5 : 4) : 3) : 2) : 1;
    }

    /// <summary>
    /// The int is sign-extended to ulong before vik writes it, so negative values are written as
    /// 64-bit quantities rather than 32-bit ones. The return value is whatever vik returns.
    /// </summary>
    internal static unsafe byte* vil(int value, byte* target)
    {
        return vik((ulong)value, target);
    }

    internal static unsafe byte* vim(uint value, byte* target)
    {
        return vii(value, target);
    }

    /// <summary>
    /// Rounds up to the next multiple of 8 by adding 7 and clearing the low three bits. Example: 13
    /// becomes 20 &amp; ~7 = 16, 16 stays 16 and 0 stays 0. Inputs within 7 of ulong.MaxValue wrap
    /// around.
    /// </summary>
    internal static ulong vip(ulong n)
    {
        return (n + 7) & 18446744073709551608uL;
    }

    /// <summary>
    /// Runs the thread-safe arena teardown on the same memory, reinterpreted; nothing is freed
    /// here.
    /// </summary>
    internal static unsafe void vir(Arena* self)
    {
        xcz((ThreadSafeArena*)self);
    }

    /// <summary>
    /// Constructor-style setup: stores the default pointer itself, with no string copy, and returns
    /// self for chaining.
    /// </summary>
    internal static unsafe ArenaStringPtr* viu(ArenaStringPtr* self, bfk* default_value)
    {
        self->ptr_ = (bfk*)default_value;
        return self;
    }

    /// <summary>
    /// Bit 0 of ptr_ is used as a tag, so it is masked off to recover the real pointer. Stored
    /// pointers therefore need at least 2-byte alignment.
    /// </summary>
    internal static unsafe gc* viv(ArenaStringPtr* self)
    {
        return (gc*)((ulong)self->ptr_ & 18446744073709551614uL);
    }

    /// <summary>
    /// Stores the pointer as-is, so the tag bit reads as whatever bit 0 of default_value holds.
    /// </summary>
    internal static unsafe void vix(ArenaStringPtr* self, gc* default_value)
    {
        self->ptr_ = (bfk*)default_value;
    }

    /// <summary>
    /// Zero clears both the pointer and the tag bit in one store.
    /// </summary>
    internal static unsafe InternalMetadata* vja(InternalMetadata* self)
    {
        self->ptr_ = 0L;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vje(InternalMetadata* self)
    {
        // Tests bit 0 of the low 32 bits of ptr_; the conditional expression always evaluates to
        // mask 1.
        return ((uint)(int)self->ptr_ & (true ? 1u : 0u)) != 0;
    }

    internal static unsafe void vjf(InternalMetadata* self, InternalMetadata* other)
    {
        // Plain three-step swap through a local; when self and other are the same, the value is
        // unchanged.
        long ptr_ = self->ptr_;
        self->ptr_ = other->ptr_;
        other->ptr_ = ptr_;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vjg(InternalMetadata* self)
    {
        // Same bit-0 test as vje.
        return ((uint)(int)self->ptr_ & (true ? 1u : 0u)) != 0;
    }

    internal static unsafe void* vji(Arena* self, uint flags)
    {
        // Runs the arena teardown first. The 32-byte block is released only when bit 0 of flags is
        // set. With the bit clear, the memory stays with the caller.
        xcz((ThreadSafeArena*)self);
        if ((flags & 1) != 0)
        {
            delete(self, 32uL);
        }

        // The returned pointer may already be freed, so callers must not dereference it.
        return self;
    }

    /// <summary>
    /// Narrowing cast: sizes above int.MaxValue wrap to negative values.
    /// </summary>
    internal static int vjj(ulong size)
    {
        return (int)size;
    }

    internal static unsafe sbyte* vjm(MessageLite* self, sbyte* ptr, ParseContext* ctx)
    {
        // Returns null without reading ptr or ctx.
        return null;
    }

    internal static unsafe void* vjp(MessageLite* self)
    {
        // Returns null for any message.
        return null;
    }

    internal static unsafe void vjs(RepeatedPtrFieldBase* self)
    {
    }

    internal static unsafe Arena* vjt(RepeatedPtrFieldBase* self)
    {
        return self->arena_;
    }

    /// <summary>
    /// Builds a wire tag as field number shifted left by three, with the wire type in the low bits.
    /// Example: field 2 with wire type 2 gives 16 | 2 = 18. Field numbers above 2^28 - 1 lose high
    /// bits in the shift.
    /// </summary>
    internal static uint vjz(int field_number, WireFormatLite.WireType type)
    {
        return (uint)(field_number << 3 | (int)type);
    }

    /// <summary>
    /// Same tag as vjz, but written to target as a varint; the result comes from vii.
    /// </summary>
    internal static unsafe byte* vka(int field_number, WireFormatLite.WireType type, byte* target)
    {
        return vii((uint)(field_number << 3 | (int)type), target);
    }

    internal static unsafe byte* vkb(int value, byte* target)
    {
        return vik((ulong)value, target);
    }

    /// <summary>
    /// Encodes the bool as 0 or 1, which always fits in a single varint byte.
    /// </summary>
    internal static unsafe byte* vkc([MarshalAs(UnmanagedType.U1)] bool value, byte* target)
    {
        return vii((uint)(value ? 1 : 0), target);
    }

    internal static unsafe byte* vkd(int field_number, int value, byte* target)
    {
        // Inner call first: the tag has nothing ORed in, so its wire type is 0 (varint). The value
        // is then written sign-extended at the position vii returns. Example: field 1 gives tag 8.
        return vik((ulong)value, vii((uint)(field_number << 3), target));
    }

    internal static unsafe byte* vke(int field_number, [MarshalAs(UnmanagedType.U1)] bool value, byte* target)
    {
        // Same layout as vkd for a bool. Example: field 3 with true writes tag 24, then the value
        // 1.
        return vii((uint)(value ? 1 : 0), vii((uint)(field_number << 3), target));
    }

    internal static unsafe int vku(CachedSize* self)
    {
        // Relaxed load: the read of the size itself is atomic, but it gives no ordering with other
        // fields of the message.
        return xcv((bfj*)self, memory_order.memory_order_relaxed);
    }

    internal static unsafe void vkv(CachedSize* self, int size)
    {
        // Relaxed store, matching the relaxed load in vku.
        whm((bfj*)self, size, memory_order.memory_order_relaxed);
    }

    internal static unsafe Buttoon* vkw(Buttoon* self)
    {
        // Heap factory: self is unused. The 40-byte block size must match what vmx frees.
        Buttoon* ptr = (Buttoon*)@new(40uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                Buttoon* result = xca(ptr);
                // flag is set only after xca returns, so a throwing constructor leaves it false
                // and the finally block frees the raw block.
                flag = true;
                return result;
            }

            // A null allocation yields null; delete is not reached.
            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 40uL);
            }
        }
    }

    internal static unsafe Buttoon* vkw(Buttoon* self, Arena* arena)
    {
        // Arena overload: ignores self and defers to waf, which picks arena or heap placement.
        return waf(arena);
    }

    internal static unsafe PopupWindowRequest* vkz(PopupWindowRequest* self)
    {
        // Same guarded pattern as vkw with 96 bytes, which pairs with the 96 freed in vpf.
        PopupWindowRequest* ptr = (PopupWindowRequest*)@new(96uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                PopupWindowRequest* result = xcb(ptr);
                flag = true;
                return result;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 96uL);
            }
        }
    }

    internal static unsafe PopupWindowRequest* vkz(PopupWindowRequest* self, Arena* arena)
    {
        return wag(arena);
    }

    internal static unsafe PopupActionRequest* vlb(PopupActionRequest* self)
    {
        // 56-byte block, paired with the free in vpk.
        PopupActionRequest* ptr = (PopupActionRequest*)@new(56uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                PopupActionRequest* result = xcc(ptr);
                flag = true;
                return result;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 56uL);
            }
        }
    }

    internal static unsafe PopupActionRequest* vlb(PopupActionRequest* self, Arena* arena)
    {
        return wah(arena);
    }

    internal static unsafe PopupCloseRequest* vld(PopupCloseRequest* self)
    {
        // 48-byte block, paired with vpp.
        PopupCloseRequest* ptr = (PopupCloseRequest*)@new(48uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                PopupCloseRequest* result = xcd(ptr);
                flag = true;
                return result;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 48uL);
            }
        }
    }

    internal static unsafe PopupCloseRequest* vld(PopupCloseRequest* self, Arena* arena)
    {
        return wai(arena);
    }

    internal static unsafe StartRequest* vlf(StartRequest* self)
    {
        // 32-byte block, paired with vpu.
        StartRequest* ptr = (StartRequest*)@new(32uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                StartRequest* result = xce(ptr);
                flag = true;
                return result;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 32uL);
            }
        }
    }

    internal static unsafe StartRequest* vlf(StartRequest* self, Arena* arena)
    {
        return waj(arena);
    }

    internal static unsafe StartResponse* vlh(StartResponse* self)
    {
        // 32-byte block, paired with vpz.
        StartResponse* ptr = (StartResponse*)@new(32uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                StartResponse* result = xcf(ptr);
                flag = true;
                return result;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 32uL);
            }
        }
    }

    internal static unsafe StartResponse* vlh(StartResponse* self, Arena* arena)
    {
        return wak(arena);
    }

    internal static unsafe StopRequest* vlj(StopRequest* self)
    {
        // 32-byte block, paired with vqe.
        StopRequest* ptr = (StopRequest*)@new(32uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                StopRequest* result = xcg(ptr);
                flag = true;
                return result;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 32uL);
            }
        }
    }

    internal static unsafe StopRequest* vlj(StopRequest* self, Arena* arena)
    {
        return wal(arena);
    }

    internal static unsafe StopResponse* vll(StopResponse* self)
    {
        // 32-byte block, paired with vqj.
        StopResponse* ptr = (StopResponse*)@new(32uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                StopResponse* result = xch(ptr);
                flag = true;
                return result;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 32uL);
            }
        }
    }

    internal static unsafe StopResponse* vll(StopResponse* self, Arena* arena)
    {
        return wam(arena);
    }

    internal static unsafe XiaoaiActionRequest* vln(XiaoaiActionRequest* self)
    {
        // 40-byte block, paired with vqo.
        XiaoaiActionRequest* ptr = (XiaoaiActionRequest*)@new(40uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                XiaoaiActionRequest* result = xci(ptr);
                flag = true;
                return result;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 40uL);
            }
        }
    }

    internal static unsafe XiaoaiActionRequest* vln(XiaoaiActionRequest* self, Arena* arena)
    {
        return wan(arena);
    }

    internal static unsafe XiaoaiActionResponse* vlp(XiaoaiActionResponse* self)
    {
        // 48-byte block, paired with vqt.
        XiaoaiActionResponse* ptr = (XiaoaiActionResponse*)@new(48uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                XiaoaiActionResponse* result = xcj(ptr);
                flag = true;
                return result;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 48uL);
            }
        }
    }

    internal static unsafe XiaoaiActionResponse* vlp(XiaoaiActionResponse* self, Arena* arena)
    {
        return wao(arena);
    }

    internal static unsafe Command.ActionUnion* vlr(Command.ActionUnion* self)
    {
        // The union needs no setup, so construction just returns the same address.
        return self;
    }

    internal static unsafe Command* vls(Command* self)
    {
        // Same guarded heap pattern, with a 32-byte block constructed by xbv.
        Command* ptr = (Command*)@new(32uL);
        bool flag = false;
        try
        {
            if (ptr != null)
            {
                Command* result = xbv(ptr);
                flag = true;
                return result;
            }

            flag = true;
            return null;
        }
        finally
        {
            if (!flag)
            {
                delete(ptr, 32uL);
            }
        }
    }

    internal static unsafe Command* vls(Command* self, Arena* arena)
    {
        return wap(arena);
    }

    internal static unsafe void* vmx(Buttoon* self, uint flags)
    {
        // The destructor always runs. Freeing depends on bit 0 of flags, so a destroy with flags 0
        // leaves the memory in place for its owner.
        vss(self);
        if ((flags & 1) != 0)
        {
            delete(self, 40uL);
        }

        return self;
    }

    internal static unsafe void* vpf(PopupWindowRequest* self, uint flags)
    {
        // Same destroy pattern, freeing 96 bytes to match vkz.
        vtj(self);
        if ((flags & 1) != 0)
        {
            delete(self, 96uL);
        }

        return self;
    }

    internal static unsafe void* vpk(PopupActionRequest* self, uint flags)
    {
        // Frees 56 bytes to match vlb.
        vtz(self);
        if ((flags & 1) != 0)
        {
            delete(self, 56uL);
        }

        return self;
    }

    internal static unsafe void* vpp(PopupCloseRequest* self, uint flags)
    {
        // Frees 48 bytes to match vld.
        vup(self);
        if ((flags & 1) != 0)
        {
            delete(self, 48uL);
        }

        return self;
    }

    internal static unsafe void* vpu(StartRequest* self, uint flags)
    {
        // Frees 32 bytes to match vlf.
        vvf(self);
        if ((flags & 1) != 0)
        {
            delete(self, 32uL);
        }

        return self;
    }

    internal static unsafe void* vpz(StartResponse* self, uint flags)
    {
        // Frees 32 bytes to match vlh.
        vvv(self);
        if ((flags & 1) != 0)
        {
            delete(self, 32uL);
        }

        return self;
    }

    internal static unsafe void* vqe(StopRequest* self, uint flags)
    {
        // Frees 32 bytes to match vlj.
        vwl(self);
        if ((flags & 1) != 0)
        {
            delete(self, 32uL);
        }

        return self;
    }

    internal static unsafe void* vqj(StopResponse* self, uint flags)
    {
        // Frees 32 bytes to match vll.
        vxb(self);
        if ((flags & 1) != 0)
        {
            delete(self, 32uL);
        }

        return self;
    }

    internal static unsafe void* vqo(XiaoaiActionRequest* self, uint flags)
    {
        // Frees 40 bytes to match vln.
        vxr(self);
        if ((flags & 1) != 0)
        {
            delete(self, 40uL);
        }

        return self;
    }

    internal static unsafe void* vqt(XiaoaiActionResponse* self, uint flags)
    {
        // Frees 48 bytes to match vlp.
        vyh(self);
        if ((flags & 1) != 0)
        {
            delete(self, 48uL);
        }

        return self;
    }

    /// <summary>
    /// This and the following empty routines do nothing for the default-instance holders, so there
    /// is nothing to construct or tear down.
    /// </summary>
    internal static unsafe void vra(ButtoonDefaultTypeInternal* self)
    {
    }

    internal static void vrc()
    {
    }

    internal static unsafe void vre(PopupWindowRequestDefaultTypeInternal* self)
    {
    }

    internal static void vrg()
    {
    }

    internal static unsafe void vri(PopupActionRequestDefaultTypeInternal* self)
    {
    }

    internal static void vrk()
    {
    }

    internal static unsafe void vrm(PopupCloseRequestDefaultTypeInternal* self)
    {
    }

    internal static void vro()
    {
    }

    internal static unsafe void vrq(StartRequestDefaultTypeInternal* self)
    {
    }

    internal static void vrs()
    {
    }

    internal static unsafe void vru(StartResponseDefaultTypeInternal* self)
    {
    }

    internal static void vrw()
    {
    }

    internal static unsafe void vry(StopRequestDefaultTypeInternal* self)
    {
    }

    internal static void vsa()
    {
    }

    internal static unsafe void vsc(StopResponseDefaultTypeInternal* self)
    {
    }

    internal static void vse()
    {
    }

    internal static unsafe void vsg(XiaoaiActionRequestDefaultTypeInternal* self)
    {
    }

    internal static void vsi()
    {
    }

    internal static unsafe void vsk(XiaoaiActionResponseDefaultTypeInternal* self)
    {
    }

    internal static void vsm()
    {
    }

    internal static unsafe void vso(CommandDefaultTypeInternal* self)
    {
    }

    internal static void vsq()
    {
    }

    /// <summary>
    /// Ignores its argument and performs no work.
    /// </summary>
    internal static unsafe void vsu(void* @object)
    {
    }

    internal static unsafe void vsv(Buttoon* self, Arena* arena)
    {
    }

    internal static unsafe void vtb(Buttoon* self, MessageLite* from)
    {
        // Downcasts without any type check, so from must really point to a Buttoon.
        vtc(self, (Buttoon*)from);
    }

    internal static unsafe void vtd(Buttoon* self, Buttoon* from)
    {
        // Copying onto itself is skipped because clearing self first would wipe the source before
        // the merge.
        if (from != self)
        {
            vsx(self);
            vtc(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vte(Buttoon* self)
    {
        // No required fields are checked: every instance reports initialized.
        return true;
    }

    internal static unsafe void vtl(void* @object)
    {
    }

    internal static unsafe void vtm(PopupWindowRequest* self, Arena* arena)
    {
    }

    internal static unsafe void vts(PopupWindowRequest* self, MessageLite* from)
    {
        // Unchecked downcast, as in vtb.
        vtt(self, (PopupWindowRequest*)from);
    }

    internal static unsafe void vtu(PopupWindowRequest* self, PopupWindowRequest* from)
    {
        // The self-copy guard protects the source from the clear done by vto.
        if (from != self)
        {
            vto(self);
            vtt(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vtv(PopupWindowRequest* self)
    {
        // Always reports initialized.
        return true;
    }

    internal static unsafe void vub(void* @object)
    {
    }

    internal static unsafe void vuc(PopupActionRequest* self, Arena* arena)
    {
    }

    internal static unsafe void vui(PopupActionRequest* self, MessageLite* from)
    {
        // Unchecked downcast to PopupActionRequest.
        vuj(self, (PopupActionRequest*)from);
    }

    internal static unsafe void vuk(PopupActionRequest* self, PopupActionRequest* from)
    {
        // The clear then merge order needs from and self to be distinct.
        if (from != self)
        {
            vue(self);
            vuj(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vul(PopupActionRequest* self)
    {
        // Always reports initialized.
        return true;
    }

    internal static unsafe void vur(void* @object)
    {
    }

    internal static unsafe void vus(PopupCloseRequest* self, Arena* arena)
    {
    }

    internal static unsafe void vuy(PopupCloseRequest* self, MessageLite* from)
    {
        // Unchecked downcast to PopupCloseRequest.
        vuz(self, (PopupCloseRequest*)from);
    }

    internal static unsafe void vva(PopupCloseRequest* self, PopupCloseRequest* from)
    {
        // Clear-then-merge with the same self-copy guard.
        if (from != self)
        {
            vuu(self);
            vuz(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vvb(PopupCloseRequest* self)
    {
        return true;
    }

    internal static unsafe void vvh(void* @object)
    {
    }

    internal static unsafe void vvi(StartRequest* self, Arena* arena)
    {
    }

    internal static unsafe void vvo(StartRequest* self, MessageLite* from)
    {
        // Unchecked downcast to StartRequest.
        vvp(self, (StartRequest*)from);
    }

    internal static unsafe void vvq(StartRequest* self, StartRequest* from)
    {
        // Clear-then-merge with the same self-copy guard.
        if (from != self)
        {
            vvk(self);
            vvp(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vvr(StartRequest* self)
    {
        return true;
    }

    internal static unsafe void vvx(void* @object)
    {
    }

    internal static unsafe void vvy(StartResponse* self, Arena* arena)
    {
    }

    internal static unsafe void vwe(StartResponse* self, MessageLite* from)
    {
        // Unchecked downcast to StartResponse.
        vwf(self, (StartResponse*)from);
    }

    internal static unsafe void vwg(StartResponse* self, StartResponse* from)
    {
        // Clear-then-merge with the same self-copy guard.
        if (from != self)
        {
            vwa(self);
            vwf(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vwh(StartResponse* self)
    {
        return true;
    }

    internal static unsafe void vwn(void* @object)
    {
    }

    internal static unsafe void vwo(StopRequest* self, Arena* arena)
    {
    }

    internal static unsafe void vwu(StopRequest* self, MessageLite* from)
    {
        // Unchecked downcast to StopRequest.
        vwv(self, (StopRequest*)from);
    }

    internal static unsafe void vww(StopRequest* self, StopRequest* from)
    {
        // Clear-then-merge with the same self-copy guard.
        if (from != self)
        {
            vwq(self);
            vwv(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vwx(StopRequest* self)
    {
        return true;
    }

    internal static unsafe void vxd(void* @object)
    {
    }

    internal static unsafe void vxe(StopResponse* self, Arena* arena)
    {
    }

    internal static unsafe void vxk(StopResponse* self, MessageLite* from)
    {
        // Unchecked downcast to StopResponse.
        vxl(self, (StopResponse*)from);
    }

    internal static unsafe void vxm(StopResponse* self, StopResponse* from)
    {
        // Clear-then-merge with the same self-copy guard.
        if (from != self)
        {
            vxg(self);
            vxl(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vxn(StopResponse* self)
    {
        return true;
    }

    internal static unsafe void vxt(void* @object)
    {
    }

    internal static unsafe void vxu(XiaoaiActionRequest* self, Arena* arena)
    {
    }

    internal static unsafe void vya(XiaoaiActionRequest* self, MessageLite* from)
    {
        // Unchecked downcast to the concrete request type.
        vyb(self, (XiaoaiActionRequest*)from);
    }

    internal static unsafe void vyc(XiaoaiActionRequest* self, XiaoaiActionRequest* from)
    {
        // Clear-then-merge with the same self-copy guard.
        if (from != self)
        {
            vxw(self);
            vyb(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vyd(XiaoaiActionRequest* self)
    {
        return true;
    }

    internal static unsafe void vyj(void* @object)
    {
    }

    internal static unsafe void vyk(XiaoaiActionResponse* self, Arena* arena)
    {
    }

    internal static unsafe void vyq(XiaoaiActionResponse* self, MessageLite* from)
    {
        // Unchecked downcast to the concrete response type.
        vyr(self, (XiaoaiActionResponse*)from);
    }

    internal static unsafe void vys(XiaoaiActionResponse* self, XiaoaiActionResponse* from)
    {
        // Clear-then-merge with the same self-copy guard.
        if (from != self)
        {
            vym(self);
            vyr(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool vyt(XiaoaiActionResponse* self)
    {
        return true;
    }

    internal static unsafe void vzr(void* @object)
    {
    }

    internal static unsafe void vzs(Command* self, Arena* arena)
    {
    }

    internal static unsafe void vzz(Command* self, MessageLite* from)
    {
        // Unchecked downcast to Command.
        waa(self, (Command*)from);
    }

    internal static unsafe void wab(Command* self, Command* from)
    {
        // Clear-then-merge with the same self-copy guard.
        if (from != self)
        {
            vzv(self);
            waa(self, from);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool wac(Command* self)
    {
        // Always reports initialized.
        return true;
    }

    internal static unsafe Buttoon* waf(Arena* arena)
    {
        // With an arena, vit reserves 40 bytes at 8-byte alignment, and xca constructs in place
        // with the arena and false. A null arena routes to whk instead. The 40 matches the heap
        // factory size.
        return (arena != null) ? xca((Buttoon*)vit(arena, 40uL, 8uL, 0L), arena, false) : whk();
    }

    internal static unsafe PopupWindowRequest* wag(Arena* arena)
    {
        // Arena placement of 96 bytes; a null arena falls back to whj.
        return (arena != null) ? xcb((PopupWindowRequest*)vit(arena, 96uL, 8uL, 0L), arena, false) : whj();
    }

    internal static unsafe PopupActionRequest* wah(Arena* arena)
    {
        // Arena placement of 56 bytes; a null arena falls back to whi.
        return (arena != null) ? xcc((PopupActionRequest*)vit(arena, 56uL, 8uL, 0L), arena, false) : whi();
    }

    internal static unsafe PopupCloseRequest* wai(Arena* arena)
    {
        // Arena placement of 48 bytes; a null arena falls back to whh.
        return (arena != null) ? xcd((PopupCloseRequest*)vit(arena, 48uL, 8uL, 0L), arena, false) : whh();
    }

    internal static unsafe StartRequest* waj(Arena* arena)
    {
        // Arena placement of 32 bytes; a null arena falls back to whg.
        return (arena != null) ? xce((StartRequest*)vit(arena, 32uL, 8uL, 0L), arena, false) : whg();
    }

    internal static unsafe StartResponse* wak(Arena* arena)
    {
        // Arena placement of 32 bytes; a null arena falls back to whf.
        return (arena != null) ? xcf((StartResponse*)vit(arena, 32uL, 8uL, 0L), arena, false) : whf();
    }

    internal static unsafe StopRequest* wal(Arena* arena)
    {
        // Arena placement of 32 bytes; a null arena falls back to whe.
        return (arena != null) ? xcg((StopRequest*)vit(arena, 32uL, 8uL, 0L), arena, false) : whe();
    }

    internal static unsafe StopResponse* wam(Arena* arena)
    {
        // Arena placement of 32 bytes; a null arena falls back to whd.
        return (arena != null) ? xch((StopResponse*)vit(arena, 32uL, 8uL, 0L), arena, false) : whd();
    }
}
