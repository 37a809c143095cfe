/*
 * Creates and handles the host protocol messages in the bratelix.pc.host namespace as raw pointers
 * laid out like protobuf's C++ objects. A message is created one of two ways. With an arena, vit
 * supplies the block and a constructor helper (xbv, xca to xcj) builds into it with that arena.
 * Without an arena, the wha to whk helpers take the block from @new and release it if construction
 * throws. Other helpers read protobuf's tagged metadata word, whose bit 0 marks that the masked
 * value points to a container, and step an iterator over 8-byte pointer slots. The remaining
 * members are casts, swaps and pass-throughs that give each message type its own typed entry
 * point.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe bratelix.pc.host.XiaoaiActionRequest* wan(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whc() : xci((bratelix.pc.host.XiaoaiActionRequest*)vit(arena, 40, 8, 0), arena, false));
    }
    /// <summary>
    /// Makes the same choice for XiaoaiActionResponse, using a 48-byte block; whb is the heap path
    /// and wef is identical.
    /// </summary>
    internal static unsafe bratelix.pc.host.XiaoaiActionResponse* wao(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whb() : xcj((bratelix.pc.host.XiaoaiActionResponse*)vit(arena, 48, 8, 0), arena, false));
    }
    /// <summary>
    /// Makes the same choice for Command, using 32 bytes, with wha on the heap and xbv as the
    /// constructor; weg repeats it.
    /// </summary>
    internal static unsafe bratelix.pc.host.Command* wap(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? wha() : xbv((bratelix.pc.host.Command*)vit(arena, 32, 8, 0), arena, false));
    }
    /// <summary>
    /// Swaps two ints through a temporary; passing the same pointer twice leaves the value
    /// unchanged.
    /// </summary>
    internal static unsafe void waq(int* _Left, int* _Right)
    {
        int temp;
        temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }
    /// <summary>
    /// 64-bit form of waq, with the same temporary-based swap.
    /// </summary>
    internal static unsafe void war(long* _Left, long* _Right)
    {
        long temp;
        temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }
    /// <summary>
    /// Exchanges the pointer values held in the two slots; the arena objects they point to are not
    /// read or changed.
    /// </summary>
    internal static unsafe void waw(google.protobuf.Arena** _Left, google.protobuf.Arena** _Right)
    {
        google.protobuf.Arena* temp;
        temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }
    /// <summary>
    /// The metadata word is a tagged pointer whose two low bits are flags. ANDing with -4 (binary
    /// ...11111100) clears them and leaves the container address, so a stored 0x1001 yields 0x1000.
    /// waz and wbo test bit 0 before treating the masked value as a container; this helper does not
    /// test it.
    /// </summary>
    internal static unsafe google.protobuf.@internal.InternalMetadata.ContainerBase* wax(google.protobuf.@internal.InternalMetadata* metadata)
    {
        return ((google.protobuf.@internal.InternalMetadata.ContainerBase*)(*(long*)metadata & -4));
    }
    /// <summary>
    /// Masks the same two low bits as wax but returns the value typed as an arena. No bit is tested
    /// here, so the caller decides how the masked value is read.
    /// </summary>
    internal static unsafe google.protobuf.Arena* way(google.protobuf.@internal.InternalMetadata* metadata)
    {
        return ((google.protobuf.Arena*)(*(long*)metadata & -4));
    }
    /// <summary>
    /// When bit 0 is set, the storage sits 8 bytes into the container: a tagged 0x1001 gives 0x1000
    /// + 8 = 0x1008. An untagged word is passed whole to wfn instead.
    /// </summary>
    internal static unsafe std.gc* waz(google.protobuf.@internal.InternalMetadata* metadata)
    {
        long tagged;
        tagged = *(long*)metadata;
        return (((tagged & 1) != 0) ? (std.gc*)((tagged & -4) + 8) : wfn(metadata));
    }
    /// <summary>
    /// Returns a pointer to the smaller value. On a tie it returns _Left, because the test is
    /// _Right &gt;= _Left: with 5 and 2 it returns _Right, with 3 and 3 it returns _Left.
    /// </summary>
    internal static unsafe int* wbb(int* _Left, int* _Right)
    {
        return ((*_Right >= *_Left) ? _Left : _Right);
    }
    /// <summary>
    /// wbd through wbk each forward their arena unchanged to one of waf through wam, giving every
    /// message type its own creation call name.
    /// </summary>
    internal static unsafe bratelix.pc.host.Buttoon* wbd(google.protobuf.Arena* arena)
    {
        return waf(arena);
    }
    internal static unsafe bratelix.pc.host.PopupWindowRequest* wbe(google.protobuf.Arena* arena)
    {
        return wag(arena);
    }
    internal static unsafe bratelix.pc.host.PopupActionRequest* wbf(google.protobuf.Arena* arena)
    {
        return wah(arena);
    }
    internal static unsafe bratelix.pc.host.PopupCloseRequest* wbg(google.protobuf.Arena* arena)
    {
        return wai(arena);
    }
    internal static unsafe bratelix.pc.host.StartRequest* wbh(google.protobuf.Arena* arena)
    {
        return waj(arena);
    }
    internal static unsafe bratelix.pc.host.StartResponse* wbi(google.protobuf.Arena* arena)
    {
        return wak(arena);
    }
    internal static unsafe bratelix.pc.host.StopRequest* wbj(google.protobuf.Arena* arena)
    {
        return wal(arena);
    }
    internal static unsafe bratelix.pc.host.StopResponse* wbk(google.protobuf.Arena* arena)
    {
        return wam(arena);
    }
    /// <summary>
    /// wbl, wbm and wbn forward to wan, wao and wap, which choose between heap and arena storage.
    /// </summary>
    internal static unsafe bratelix.pc.host.XiaoaiActionRequest* wbl(google.protobuf.Arena* arena)
    {
        return wan(arena);
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionResponse* wbm(google.protobuf.Arena* arena)
    {
        return wao(arena);
    }
    internal static unsafe bratelix.pc.host.Command* wbn(google.protobuf.Arena* arena)
    {
        return wap(arena);
    }
    /// <summary>
    /// Only a tagged source word carries a container, so an untagged other leaves metadata
    /// untouched. Otherwise the address 8 bytes past the masked container goes to xdj together with
    /// the destination metadata.
    /// </summary>
    internal static unsafe void wbo(google.protobuf.@internal.InternalMetadata* metadata, google.protobuf.@internal.InternalMetadata* other)
    {
        long tagged;
        tagged = *(long*)other;
        if ((tagged & 1) != 0)
        {
            std.gc* container;
            container = (std.gc*)((tagged & -4) + 8);
            xdj(metadata, container);
        }
    }
    /// <summary>
    /// Skips wfq when bit 0 is clear, so untagged metadata costs only one load and test.
    /// </summary>
    internal static unsafe void wbp(google.protobuf.@internal.InternalMetadata* metadata)
    {
        if ((*(long*)metadata & 1) != 0)
        {
            wfq(metadata);
        }
    }
    /// <summary>
    /// Puts the same bit-0 guard in front of xdi.
    /// </summary>
    internal static unsafe void wbq(google.protobuf.@internal.InternalMetadata* metadata)
    {
        if ((*(long*)metadata & 1) != 0)
        {
            xdi(metadata);
        }
    }
    /// <summary>
    /// Reinterprets a base message pointer as a Buttoon with no offset adjustment or type check.
    /// This works only if the object starts with its MessageLite part and really is a Buttoon; wbx
    /// to wch and the later casts rely on the same layout.
    /// </summary>
    internal static unsafe bratelix.pc.host.Buttoon* wbs(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.Buttoon*)(f));
    }
    /// <summary>
    /// The return value is marshaled as a one-byte U1 value; the check reports whether the byte at
    /// ptr is a colon.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool wbu(sbyte* ptr)
    {
        return *ptr == (byte)(':');
    }
    /// <summary>
    /// Passes vta's result for the Buttoon to vkh and returns it as an unsigned 64-bit value. wdk
    /// through wds repeat this shape with one inner call per message type.
    /// </summary>
    internal static unsafe ulong wbw(bratelix.pc.host.Buttoon* value)
    {
        return vkh(vta(value));
    }
    internal static unsafe bratelix.pc.host.PopupWindowRequest* wbx(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.PopupWindowRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.PopupActionRequest* wbz(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.PopupActionRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.PopupCloseRequest* wca(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.PopupCloseRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.StartRequest* wcb(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.StartRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.StartResponse* wcc(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.StartResponse*)(f));
    }
    /// <summary>
    /// Swaps two bools through their raw bytes. The left byte is saved as a bool, the right byte is
    /// copied raw into the left, then the saved bool is written to the right. As a result, any
    /// nonzero left byte, such as 2, lands on the right as the standard true value.
    /// </summary>
    internal static unsafe void wcd(bool* _Left, bool* _Right)
    {
        bool temp;
        temp = *((byte*)_Left) != 0;
        *((byte*)_Left) = *((byte*)_Right);
        *_Right = temp;
    }
    internal static unsafe bratelix.pc.host.StopRequest* wce(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.StopRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.StopResponse* wcf(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.StopResponse*)(f));
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionRequest* wcg(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.XiaoaiActionRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionResponse* wch(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.XiaoaiActionResponse*)(f));
    }
    /// <summary>
    /// Passes the outer arena, the submessage viewed as a MessageLite, and the submessage's own
    /// arena to xdh, then casts the result back. The cast holds only if xdh returns an object of
    /// the submessage's type; wck through wcr repeat this per type.
    /// </summary>
    internal static unsafe bratelix.pc.host.PopupWindowRequest* wcj(google.protobuf.Arena* message_arena, bratelix.pc.host.PopupWindowRequest* submessage, google.protobuf.Arena* submessage_arena)
    {
        return ((bratelix.pc.host.PopupWindowRequest*)(xdh(message_arena, (google.protobuf.MessageLite*)submessage, submessage_arena)));
    }
    internal static unsafe bratelix.pc.host.PopupActionRequest* wck(google.protobuf.Arena* message_arena, bratelix.pc.host.PopupActionRequest* submessage, google.protobuf.Arena* submessage_arena)
    {
        return ((bratelix.pc.host.PopupActionRequest*)(xdh(message_arena, (google.protobuf.MessageLite*)submessage, submessage_arena)));
    }
    internal static unsafe bratelix.pc.host.PopupCloseRequest* wcl(google.protobuf.Arena* message_arena, bratelix.pc.host.PopupCloseRequest* submessage, google.protobuf.Arena* submessage_arena)
    {
        return ((bratelix.pc.host.PopupCloseRequest*)(xdh(message_arena, (google.protobuf.MessageLite*)submessage, submessage_arena)));
    }
    internal static unsafe bratelix.pc.host.StartRequest* wcm(google.protobuf.Arena* message_arena, bratelix.pc.host.StartRequest* submessage, google.protobuf.Arena* submessage_arena)
    {
        return ((bratelix.pc.host.StartRequest*)(xdh(message_arena, (google.protobuf.MessageLite*)submessage, submessage_arena)));
    }
    internal static unsafe bratelix.pc.host.StartResponse* wcn(google.protobuf.Arena* message_arena, bratelix.pc.host.StartResponse* submessage, google.protobuf.Arena* submessage_arena)
    {
        return ((bratelix.pc.host.StartResponse*)(xdh(message_arena, (google.protobuf.MessageLite*)submessage, submessage_arena)));
    }
    internal static unsafe bratelix.pc.host.StopRequest* wco(google.protobuf.Arena* message_arena, bratelix.pc.host.StopRequest* submessage, google.protobuf.Arena* submessage_arena)
    {
        return ((bratelix.pc.host.StopRequest*)(xdh(message_arena, (google.protobuf.MessageLite*)submessage, submessage_arena)));
    }
    internal static unsafe bratelix.pc.host.StopResponse* wcp(google.protobuf.Arena* message_arena, bratelix.pc.host.StopResponse* submessage, google.protobuf.Arena* submessage_arena)
    {
        return ((bratelix.pc.host.StopResponse*)(xdh(message_arena, (google.protobuf.MessageLite*)submessage, submessage_arena)));
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionRequest* wcq(google.protobuf.Arena* message_arena, bratelix.pc.host.XiaoaiActionRequest* submessage, google.protobuf.Arena* submessage_arena)
    {
        return ((bratelix.pc.host.XiaoaiActionRequest*)(xdh(message_arena, (google.protobuf.MessageLite*)submessage, submessage_arena)));
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionResponse* wcr(google.protobuf.Arena* message_arena, bratelix.pc.host.XiaoaiActionResponse* submessage, google.protobuf.Arena* submessage_arena)
    {
        return ((bratelix.pc.host.XiaoaiActionResponse*)(xdh(message_arena, (google.protobuf.MessageLite*)submessage, submessage_arena)));
    }
    /// <summary>
    /// Same vkh wrapper as wbw, here around vtr for PopupWindowRequest.
    /// </summary>
    internal static unsafe ulong wdk(bratelix.pc.host.PopupWindowRequest* value)
    {
        return vkh(vtr(value));
    }
    internal static unsafe ulong wdl(bratelix.pc.host.PopupActionRequest* value)
    {
        return vkh(vuh(value));
    }
    internal static unsafe ulong wdm(bratelix.pc.host.PopupCloseRequest* value)
    {
        return vkh(vux(value));
    }
    internal static unsafe ulong wdn(bratelix.pc.host.StartRequest* value)
    {
        return vkh(vvn(value));
    }
    internal static unsafe ulong wdo(bratelix.pc.host.StartResponse* value)
    {
        return vkh(vwd(value));
    }
    internal static unsafe ulong wdp(bratelix.pc.host.StopRequest* value)
    {
        return vkh(vwt(value));
    }
    internal static unsafe ulong wdq(bratelix.pc.host.StopResponse* value)
    {
        return vkh(vxj(value));
    }
    internal static unsafe ulong wdr(bratelix.pc.host.XiaoaiActionRequest* value)
    {
        return vkh(vxz(value));
    }
    internal static unsafe ulong wds(bratelix.pc.host.XiaoaiActionResponse* value)
    {
        return vkh(vyp(value));
    }
    internal static unsafe bratelix.pc.host.Command* wdt(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.Command*)(f));
    }
    /// <summary>
    /// Swaps two uints through int views, keeping the bit pattern. A value above int.MaxValue, such
    /// as 0xFFFFFFFF, is read as -1 and written back with the same bits.
    /// </summary>
    internal static unsafe void wdv(uint* _Left, uint* _Right)
    {
        uint temp;
        temp = (uint)(*((int*)_Left));
        *((int*)_Left) = *((int*)_Right);
        *((int*)_Right) = (int)(temp);
    }
    /// <summary>
    /// wdw through weg repeat wan's null-arena choice: a null arena uses the heap helpers wha to
    /// whk, and any other arena gets a block from vit. Their byte counts match the heap helpers:
    /// Buttoon and XiaoaiActionRequest use 40, PopupWindowRequest 96, PopupActionRequest 56,
    /// PopupCloseRequest and XiaoaiActionResponse 48, and the rest 32.
    /// </summary>
    internal static unsafe bratelix.pc.host.Buttoon* wdw(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whk() : xca((bratelix.pc.host.Buttoon*)vit(arena, 40, 8, 0), arena, false));
    }
    internal static unsafe bratelix.pc.host.PopupWindowRequest* wdx(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whj() : xcb((bratelix.pc.host.PopupWindowRequest*)vit(arena, 96, 8, 0), arena, false));
    }
    internal static unsafe bratelix.pc.host.PopupActionRequest* wdy(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whi() : xcc((bratelix.pc.host.PopupActionRequest*)vit(arena, 56, 8, 0), arena, false));
    }
    internal static unsafe bratelix.pc.host.PopupCloseRequest* wdz(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whh() : xcd((bratelix.pc.host.PopupCloseRequest*)vit(arena, 48, 8, 0), arena, false));
    }
    internal static unsafe bratelix.pc.host.StartRequest* wea(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whg() : xce((bratelix.pc.host.StartRequest*)vit(arena, 32, 8, 0), arena, false));
    }
    internal static unsafe bratelix.pc.host.StartResponse* web(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whf() : xcf((bratelix.pc.host.StartResponse*)vit(arena, 32, 8, 0), arena, false));
    }
    internal static unsafe bratelix.pc.host.StopRequest* wec(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whe() : xcg((bratelix.pc.host.StopRequest*)vit(arena, 32, 8, 0), arena, false));
    }
    internal static unsafe bratelix.pc.host.StopResponse* wed(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whd() : xch((bratelix.pc.host.StopResponse*)vit(arena, 32, 8, 0), arena, false));
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionRequest* wee(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whc() : xci((bratelix.pc.host.XiaoaiActionRequest*)vit(arena, 40, 8, 0), arena, false));
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionResponse* wef(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? whb() : xcj((bratelix.pc.host.XiaoaiActionResponse*)vit(arena, 48, 8, 0), arena, false));
    }
    internal static unsafe bratelix.pc.host.Command* weg(google.protobuf.Arena* arena)
    {
        return ((arena == null) ? wha() : xbv((bratelix.pc.host.Command*)vit(arena, 32, 8, 0), arena, false));
    }
    /// <summary>
    /// Views the typed repeated field as its untyped base and asks wgt for the element at index;
    /// this method does no bounds check. wel does the same through wgu with index 0.
    /// </summary>
    internal static unsafe bratelix.pc.host.Buttoon* wek(google.protobuf.bfh* field, int index)
    {
        return wgt((google.protobuf.@internal.RepeatedPtrFieldBase*)field, index);
    }
    internal static unsafe bratelix.pc.host.Buttoon* wel(google.protobuf.bfh* field)
    {
        return wgu((google.protobuf.@internal.RepeatedPtrFieldBase*)field, 0);
    }
    /// <summary>
    /// wem, wen and wfc pass repeated fields to wgv, wgw and vjy as the shared RepeatedPtrFieldBase
    /// type.
    /// </summary>
    internal static unsafe void wem(google.protobuf.bfh* field)
    {
        wgv((google.protobuf.@internal.RepeatedPtrFieldBase*)field);
    }
    internal static unsafe void wen(google.protobuf.bfh* field, google.protobuf.bfh* other)
    {
        wgw((google.protobuf.@internal.RepeatedPtrFieldBase*)field, (google.protobuf.@internal.RepeatedPtrFieldBase*)other);
    }
    /// <summary>
    /// weq through wey pass a message to vjn as a MessageLite and return the result typed as an
    /// arena. The upcast is a plain pointer reinterpretation.
    /// </summary>
    internal static unsafe google.protobuf.Arena* weq(bratelix.pc.host.XiaoaiActionResponse* p)
    {
        return vjn(((google.protobuf.MessageLite*)(p)));
    }
    internal static unsafe google.protobuf.Arena* wer(bratelix.pc.host.XiaoaiActionRequest* p)
    {
        return vjn(((google.protobuf.MessageLite*)(p)));
    }
    internal static unsafe google.protobuf.Arena* wes(bratelix.pc.host.StopResponse* p)
    {
        return vjn(((google.protobuf.MessageLite*)(p)));
    }
    internal static unsafe google.protobuf.Arena* wet(bratelix.pc.host.StopRequest* p)
    {
        return vjn(((google.protobuf.MessageLite*)(p)));
    }
    internal static unsafe google.protobuf.Arena* weu(bratelix.pc.host.StartResponse* p)
    {
        return vjn(((google.protobuf.MessageLite*)(p)));
    }
    internal static unsafe google.protobuf.Arena* wev(bratelix.pc.host.StartRequest* p)
    {
        return vjn(((google.protobuf.MessageLite*)(p)));
    }
    internal static unsafe google.protobuf.Arena* wew(bratelix.pc.host.PopupCloseRequest* p)
    {
        return vjn(((google.protobuf.MessageLite*)(p)));
    }
    internal static unsafe google.protobuf.Arena* wex(bratelix.pc.host.PopupActionRequest* p)
    {
        return vjn(((google.protobuf.MessageLite*)(p)));
    }
    internal static unsafe google.protobuf.Arena* wey(bratelix.pc.host.PopupWindowRequest* p)
    {
        return vjn(((google.protobuf.MessageLite*)(p)));
    }
    /// <summary>
    /// Treats two iterators as different when their first 8 bytes, the current slot pointer,
    /// differ. It returns true on inequality, so a loop continues while wez is true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool wez(google.protobuf.@internal.bij* iterator, google.protobuf.@internal.bij* x)
    {
        return ((*(long*)iterator == *(long*)x) ? false : true);
    }
    /// <summary>
    /// Moves the iterator forward one 8-byte pointer slot, for example from 0x2000 to 0x2008. It
    /// returns the same iterator so calls can chain.
    /// </summary>
    internal static unsafe google.protobuf.@internal.bij* wfa(google.protobuf.@internal.bij* iterator)
    {
        *(long*)iterator = *(long*)iterator + 8;
        return iterator;
    }
    internal static unsafe void wfc(google.protobuf.bfh* field, google.protobuf.bfh* other)
    {
        vjy((google.protobuf.@internal.RepeatedPtrFieldBase*)field, (google.protobuf.@internal.RepeatedPtrFieldBase*)other);
    }
    /// <summary>
    /// cl holds a tagged word as well. wfd returns it as stored, while wfe first clears bit 0 with
    /// AND -2, so 0x3001 becomes 0x3000.
    /// </summary>
    internal static unsafe std.gc* wfd(google.protobuf.@internal.bdy* cl)
    {
        return (std.gc*)(*(long*)cl);
    }
    internal static unsafe std.gc* wfe(google.protobuf.@internal.bdy* cl)
    {
        return (std.gc*)(*(long*)cl & -2);
    }
    /// <summary>
    /// Stores ptr as is, so bit 0 keeps whatever ptr holds. wfg does the same for a bfk pointer and
    /// returns cl for chaining.
    /// </summary>
    internal static unsafe void wff(google.protobuf.@internal.bdy* cl, std.gc* ptr)
    {
        *(long*)cl = (long)ptr;
    }
    internal static unsafe google.protobuf.@internal.bdy* wfg(google.protobuf.@internal.bdy* cl, google.protobuf.@internal.bfk* ptr)
    {
        *(long*)cl = (long)ptr;
        return cl;
    }
    /// <summary>
    /// Reinterprets a bfk pointer as std.gc at the same address.
    /// </summary>
    internal static unsafe std.gc* wfh(google.protobuf.@internal.bfk* ptr)
    {
        return (std.gc*)ptr;
    }
    /// <summary>
    /// wfi, wfj, wfk and wfl return their argument unchanged.
    /// </summary>
    internal static unsafe int* wfi(int* _Arg)
    {
        return _Arg;
    }
    internal static unsafe long* wfj(long* _Arg)
    {
        return _Arg;
    }
    internal static unsafe google.protobuf.@internal.bdy* wfk(google.protobuf.@internal.bdy* _Arg)
    {
        return _Arg;
    }
    internal static unsafe google.protobuf.Arena** wfl(google.protobuf.Arena** _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Masks the metadata word as wax does but returns the container as the bek type.
    /// </summary>
    internal static unsafe google.protobuf.@internal.InternalMetadata.bek* wfm(google.protobuf.@internal.InternalMetadata* metadata)
    {
        return ((google.protobuf.@internal.InternalMetadata.bek*)(*(long*)metadata & -4));
    }
    internal static unsafe bratelix.pc.host.Buttoon* wfr(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.Buttoon*)(f));
    }
    internal static unsafe bratelix.pc.host.PopupWindowRequest* wfs(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.PopupWindowRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.PopupActionRequest* wfu(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.PopupActionRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.PopupCloseRequest* wfv(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.PopupCloseRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.StartRequest* wfw(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.StartRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.StartResponse* wfx(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.StartResponse*)(f));
    }
    /// <summary>
    /// Returns its argument unchanged, like wfi; wgg does the same for the action union.
    /// </summary>
    internal static unsafe bool* wfy(bool* _Arg)
    {
        return _Arg;
    }
    internal static unsafe bratelix.pc.host.StopRequest* wfz(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.StopRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.StopResponse* wga(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.StopResponse*)(f));
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionRequest* wgb(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.XiaoaiActionRequest*)(f));
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionResponse* wgc(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.XiaoaiActionResponse*)(f));
    }
    internal static unsafe bratelix.pc.host.Command* wgf(google.protobuf.MessageLite* f)
    {
        return ((bratelix.pc.host.Command*)(f));
    }
    internal static unsafe bratelix.pc.host.Command.ActionUnion* wgg(bratelix.pc.host.Command.ActionUnion* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Arena-only creation. Unlike wdw, it has no null test, so arena goes to vit exactly as given.
    /// The block sizes are the same as in wdw through weg.
    /// </summary>
    internal static unsafe bratelix.pc.host.Buttoon* wgh(google.protobuf.Arena* arena)
    {
        return xca((bratelix.pc.host.Buttoon*)vit(arena, 40, 8, 0), arena, false);
    }
    internal static unsafe bratelix.pc.host.PopupWindowRequest* wgi(google.protobuf.Arena* arena)
    {
        return xcb((bratelix.pc.host.PopupWindowRequest*)vit(arena, 96, 8, 0), arena, false);
    }
    internal static unsafe bratelix.pc.host.PopupActionRequest* wgj(google.protobuf.Arena* arena)
    {
        return xcc((bratelix.pc.host.PopupActionRequest*)vit(arena, 56, 8, 0), arena, false);
    }
    internal static unsafe bratelix.pc.host.PopupCloseRequest* wgk(google.protobuf.Arena* arena)
    {
        return xcd((bratelix.pc.host.PopupCloseRequest*)vit(arena, 48, 8, 0), arena, false);
    }
    internal static unsafe bratelix.pc.host.StartRequest* wgl(google.protobuf.Arena* arena)
    {
        return xce((bratelix.pc.host.StartRequest*)vit(arena, 32, 8, 0), arena, false);
    }
    internal static unsafe bratelix.pc.host.StartResponse* wgm(google.protobuf.Arena* arena)
    {
        return xcf((bratelix.pc.host.StartResponse*)vit(arena, 32, 8, 0), arena, false);
    }
    internal static unsafe bratelix.pc.host.StopRequest* wgn(google.protobuf.Arena* arena)
    {
        return xcg((bratelix.pc.host.StopRequest*)vit(arena, 32, 8, 0), arena, false);
    }
    internal static unsafe bratelix.pc.host.StopResponse* wgo(google.protobuf.Arena* arena)
    {
        return xch((bratelix.pc.host.StopResponse*)vit(arena, 32, 8, 0), arena, false);
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionRequest* wgp(google.protobuf.Arena* arena)
    {
        return xci((bratelix.pc.host.XiaoaiActionRequest*)vit(arena, 40, 8, 0), arena, false);
    }
    internal static unsafe bratelix.pc.host.XiaoaiActionResponse* wgq(google.protobuf.Arena* arena)
    {
        return xcj((bratelix.pc.host.XiaoaiActionResponse*)vit(arena, 48, 8, 0), arena, false);
    }
    internal static unsafe bratelix.pc.host.Command* wgr(google.protobuf.Arena* arena)
    {
        return xbv((bratelix.pc.host.Command*)vit(arena, 32, 8, 0), arena, false);
    }
    /// <summary>
    /// Copies the slot pointer from a bil position into a bij iterator and returns the iterator.
    /// </summary>
    internal static unsafe google.protobuf.@internal.bij* wgx(google.protobuf.@internal.bij* iterator, google.protobuf.@internal.bil* other)
    {
        *((long*)iterator) = *((long*)other);
        return iterator;
    }
    /// <summary>
    /// Reinterprets the bfp source as an int pointer at the same address. zuk is identical, and wgz
    /// reads the int through such a pointer.
    /// </summary>
    internal static unsafe int* wgy(std.bfp* _Source)
    {
        return (int*)_Source;
    }
    internal static unsafe int* zuk(std.bfp* _Source)
    {
        return (int*)_Source;
    }
    internal static unsafe int wgz(int* _Source)
    {
        return *_Source;
    }
    internal static unsafe bratelix.pc.host.Command* wha()
    {
        bratelix.pc.host.Command* rawBytes = (bratelix.pc.host.Command*)@new(32);
        bool constructed = false;
        bratelix.pc.host.Command* result;
        try
        {
            result = (rawBytes == null) ? null : xbv(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 32);
            }
        }
        return result;
    }
    /// <summary>
    /// XiaoaiActionResponse variant: 48 bytes built by xcj, and the same 48 must reach delete on
    /// failure.
    /// </summary>
    internal static unsafe bratelix.pc.host.XiaoaiActionResponse* whb()
    {
        bratelix.pc.host.XiaoaiActionResponse* rawBytes = (bratelix.pc.host.XiaoaiActionResponse*)@new(48);
        bool constructed = false;
        bratelix.pc.host.XiaoaiActionResponse* result;
        try
        {
            result = (rawBytes == null) ? null : xcj(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 48);
            }
        }
        return result;
    }
    /// <summary>
    /// XiaoaiActionRequest variant: 40 bytes built by xci.
    /// </summary>
    internal static unsafe bratelix.pc.host.XiaoaiActionRequest* whc()
    {
        bratelix.pc.host.XiaoaiActionRequest* rawBytes = (bratelix.pc.host.XiaoaiActionRequest*)@new(40);
        bool constructed = false;
        bratelix.pc.host.XiaoaiActionRequest* result;
        try
        {
            result = (rawBytes == null) ? null : xci(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 40);
            }
        }
        return result;
    }
    internal static unsafe bratelix.pc.host.StopResponse* whd()
    {
        bratelix.pc.host.StopResponse* rawBytes = (bratelix.pc.host.StopResponse*)@new(32);
        bool constructed = false;
        bratelix.pc.host.StopResponse* result;
        try
        {
            result = (rawBytes == null) ? null : xch(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 32);
            }
        }
        return result;
    }
    internal static unsafe bratelix.pc.host.StopRequest* whe()
    {
        bratelix.pc.host.StopRequest* rawBytes = (bratelix.pc.host.StopRequest*)@new(32);
        bool constructed = false;
        bratelix.pc.host.StopRequest* result;
        try
        {
            result = (rawBytes == null) ? null : xcg(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 32);
            }
        }
        return result;
    }
    internal static unsafe bratelix.pc.host.StartResponse* whf()
    {
        bratelix.pc.host.StartResponse* rawBytes = (bratelix.pc.host.StartResponse*)@new(32);
        bool constructed = false;
        bratelix.pc.host.StartResponse* result;
        try
        {
            result = (rawBytes == null) ? null : xcf(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 32);
            }
        }
        return result;
    }
    internal static unsafe bratelix.pc.host.StartRequest* whg()
    {
        bratelix.pc.host.StartRequest* rawBytes = (bratelix.pc.host.StartRequest*)@new(32);
        bool constructed = false;
        bratelix.pc.host.StartRequest* result;
        try
        {
            result = (rawBytes == null) ? null : xce(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 32);
            }
        }
        return result;
    }
    /// <summary>
    /// PopupCloseRequest variant: 48 bytes built by xcd.
    /// </summary>
    internal static unsafe bratelix.pc.host.PopupCloseRequest* whh()
    {
        bratelix.pc.host.PopupCloseRequest* rawBytes = (bratelix.pc.host.PopupCloseRequest*)@new(48);
        bool constructed = false;
        bratelix.pc.host.PopupCloseRequest* result;
        try
        {
            result = (rawBytes == null) ? null : xcd(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 48);
            }
        }
        return result;
    }
    /// <summary>
    /// PopupActionRequest variant: 56 bytes built by xcc.
    /// </summary>
    internal static unsafe bratelix.pc.host.PopupActionRequest* whi()
    {
        bratelix.pc.host.PopupActionRequest* rawBytes = (bratelix.pc.host.PopupActionRequest*)@new(56);
        bool constructed = false;
        bratelix.pc.host.PopupActionRequest* result;
        try
        {
            result = (rawBytes == null) ? null : xcc(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 56);
            }
        }
        return result;
    }
    internal static unsafe bratelix.pc.host.PopupWindowRequest* whj()
    {
        bratelix.pc.host.PopupWindowRequest* rawBytes = (bratelix.pc.host.PopupWindowRequest*)@new(96);
        bool constructed = false;
        bratelix.pc.host.PopupWindowRequest* result;
        try
        {
            result = (rawBytes == null) ? null : xcb(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 96);
            }
        }
        return result;
    }
    /// <summary>
    /// Buttoon variant: 40 bytes built by xca.
    /// </summary>
    internal static unsafe bratelix.pc.host.Buttoon* whk()
    {
        bratelix.pc.host.Buttoon* rawBytes = (bratelix.pc.host.Buttoon*)@new(40);
        bool constructed = false;
        bratelix.pc.host.Buttoon* result;
        try
        {
            result = (rawBytes == null) ? null : xca(rawBytes, null, false);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(rawBytes, 40);
            }
        }
        return result;
    }
    /// <summary>
    /// Stores the slot address it as the iterator's position and returns the iterator; wgx can then
    /// copy that position into a bij.
    /// </summary>
    internal static unsafe google.protobuf.@internal.bil* whl(google.protobuf.@internal.bil* iterator, void** it)
    {
        *((long*)iterator) = (long)it;
        return iterator;
    }
    /// <summary>
    /// Returns the tagged word of cl unmasked as an unsigned value, so bit 0 stays visible to the
    /// caller.
    /// </summary>
    internal static unsafe ulong whn(google.protobuf.@internal.bdy* cl)
    {
        return (ulong)(*(long*)cl);
    }
    /// <summary>
    /// Reads the message pointer stored in slot f and returns it as a MessageLite. wht, whv and whw
    /// do the same for their message types.
    /// </summary>
    internal static unsafe google.protobuf.MessageLite* whs(bratelix.pc.host.Buttoon** f)
    {
        return ((google.protobuf.MessageLite*)(*((long*)f)));
    }
    internal static unsafe google.protobuf.MessageLite* wht(bratelix.pc.host.PopupWindowRequest** f)
    {
        return ((google.protobuf.MessageLite*)(*((long*)f)));
    }
    internal static unsafe void whu(sbyte* left, sbyte* right)
    {
    }
    internal static unsafe google.protobuf.MessageLite* whv(bratelix.pc.host.PopupActionRequest** f)
    {
        return ((google.protobuf.MessageLite*)(*((long*)f)));
    }
    internal static unsafe google.protobuf.MessageLite* whw(bratelix.pc.host.PopupCloseRequest** f)
    {
        return ((google.protobuf.MessageLite*)(*((long*)f)));
    }
}
