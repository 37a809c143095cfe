// Opaque declarations of the native types Module1 reaches only through pointers (and the few enums it takes by value),
// in the form 008_MidaNor/src/est.cs uses. Size is the one the code shows (element stride, new/delete byte count);
// where it shows none, one 8-byte word stands for the type, and 1 byte for the empty tags passed by value
// (_RTL_CRITICAL_SECTION has its Win32 x64 size).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using google.protobuf;
using google.protobuf.@internal;

/// <summary>
/// The type sits outside every namespace, so code anywhere in the assembly can name it without a
/// using directive. Size = 8 equals the width of its one long field, so no padding is added and
/// sizeof(PipeCommand) is 8. Moving a PipeCommand* by one therefore steps exactly 8 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct PipeCommand { private long data; }
/// <summary>
/// Size = 40 pads the single 8-byte field out to 40 bytes, so sizeof returns 40 and two values
/// placed back to back span 80 bytes. A Size below 8 would not shrink the struct, because the
/// runtime never makes a struct narrower than its fields.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct _RTL_CRITICAL_SECTION { private long data; }
/// <summary>
/// The long field is private and no member exposes it, so C# code cannot read the contents by name.
/// A value of this struct is useful only as something whose address is passed along, and each
/// pointer step moves 8 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _iobuf { private long data; }

namespace Concurrency.details.aw.__l34
{
    /// <summary>
    /// Size = 8 matches the long field exactly, so copying a value moves 8 bytes and nothing more.
    /// The name abu is unique in its namespace, and code elsewhere must qualify it with the full
    /// namespace path.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct abu { private long data; }
}

namespace Concurrency.details.be.__l5
{
    /// <summary>
    /// This struct lives in a different namespace from abu and is a separate type, even though both
    /// layouts are identical at 8 bytes. A pointer to one converts to a pointer to the other only
    /// through an explicit cast.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aat { private long data; }
}

namespace ag
{
    /// <summary>
    /// Size = 1 with a single byte field gives the smallest layout a struct can take, so passing it
    /// by value copies one byte. The same type name is declared again in the namespaces g, i, u and
    /// y. Each of those is a distinct type, so any code that has more than one of them in scope
    /// must qualify the name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct __clr_placement_new_t { private byte data; }
}

namespace bratelix.pc.host
{
    /// <summary>
    /// Size = 40 pads the 8-byte field, so stepping a Buttoon* by one moves 40 bytes. For example,
    /// p + 3 lands 120 bytes past p. The spelling of the name must match exactly wherever the type
    /// is referenced.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct Buttoon { private long data; }
    /// <summary>
    /// This companion keeps the plain 8-byte width, while its namesake is 40 bytes. The two sizes
    /// are set independently, and neither one is computed from the other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ButtoonDefaultTypeInternal { private long data; }
    /// <summary>
    /// Size = 32 pads the struct to 32 bytes. The nested ActionUnion below adds nothing to that
    /// figure, because a nested type declaration takes no storage in the enclosing struct. The bare
    /// name Command is also used in the pipe namespace.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass] internal struct Command { private long data;
        /// <summary>
        /// Code outside Command refers to this type as Command.ActionUnion. It is 8 bytes on its
        /// own, and it appears in Command's layout only if a field of this type is declared there.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ActionUnion { private long data; }
    }
    /// <summary>
    /// At 8 bytes this struct is a quarter the width of the 32-byte Command, so a buffer sized for
    /// one cannot hold the other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CommandDefaultTypeInternal { private long data; }
    /// <summary>
    /// Size = 56 pads the single long field, so an array of four of these occupies 224 bytes.
    /// Pointer arithmetic on a PopupActionRequest* advances 56 bytes per element.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56), NativeCppClass] internal struct PopupActionRequest { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct PopupActionRequestDefaultTypeInternal { private long data; }
    /// <summary>
    /// At 48 bytes this struct is 8 bytes narrower than PopupActionRequest. A buffer allocated with
    /// sizeof(PopupCloseRequest) is therefore too small for a PopupActionRequest.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 48), NativeCppClass] internal struct PopupCloseRequest { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct PopupCloseRequestDefaultTypeInternal { private long data; }
    /// <summary>
    /// At 96 bytes this is the widest struct in its namespace. Stepping a pointer by two moves 192
    /// bytes, and new/delete byte counts computed with sizeof scale from 96.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 96), NativeCppClass] internal struct PopupWindowRequest { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct PopupWindowRequestDefaultTypeInternal { private long data; }
    /// <summary>
    /// Size = 32 pads the struct, giving the same width as Command and StartResponse.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass] internal struct StartRequest { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct StartRequestDefaultTypeInternal { private long data; }
    /// <summary>
    /// This struct is the same 32 bytes as StartRequest but is a distinct type. A StartRequest*
    /// converts to it only through an explicit cast, even though the two strides match.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass] internal struct StartResponse { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct StartResponseDefaultTypeInternal { private long data; }
    /// <summary>
    /// Like the other request and response pairs of 32 bytes, sizeof yields 32. A pointer step of
    /// one moves 32 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass] internal struct StopRequest { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct StopRequestDefaultTypeInternal { private long data; }
    /// <summary>
    /// This struct has the same 32-byte width as StopRequest. The pair share a size, but each type
    /// keeps its own identity for overloads and pointer types.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass] internal struct StopResponse { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct StopResponseDefaultTypeInternal { private long data; }
    /// <summary>
    /// This request is 40 bytes and its response below is 48. A buffer sized for the request is 8
    /// bytes short for the response, which matters wherever sizeof drives an allocation.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 40), NativeCppClass] internal struct XiaoaiActionRequest { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct XiaoaiActionRequestDefaultTypeInternal { private long data; }
    /// <summary>
    /// At 48 bytes this struct is padded from its 8-byte field. An array of two therefore spans 96
    /// bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 48), NativeCppClass] internal struct XiaoaiActionResponse { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct XiaoaiActionResponseDefaultTypeInternal { private long data; }
}

namespace el
{
    /// <summary>
    /// Size = 8 matches the long field, so a value of this type is exactly one 64-bit word whether
    /// copied or pointed to.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Configuration { private long data; }
    /// <summary>
    /// The enum declares uint as its underlying type and has no named members. Any uint can be cast
    /// into it, and its default value is 0. ToString on such a value prints its digits, because no
    /// name matches: ((ConfigurationType)3).ToString() gives "3".
    /// </summary>
    internal enum ConfigurationType : uint { }
    /// <summary>
    /// Both this struct and Configuration are 8 bytes. They are separate types despite the shared
    /// stem of the name.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Configurations { private long data; }
    /// <summary>
    /// Size = 72 pads the struct, so a pointer step moves 72 bytes and two adjacent values span
    /// 144.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 72), NativeCppClass] internal struct CustomFormatSpecifier { private long data; }
    /// <summary>
    /// Because the underlying type is uint, comparisons between values are unsigned.
    /// (Level)0x80000000 therefore compares greater than (Level)1, with no sign flip. With no named
    /// members, every value has to be written as a cast.
    /// </summary>
    internal enum Level : uint { }
    /// <summary>
    /// The struct holds one long and nothing else. Its 8-byte size is fixed by that field together
    /// with Size = 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LogBuilder { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LogDispatchCallback { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LogDispatchData { private long data; }
    /// <summary>
    /// Like the other structs here, its only field is private. C# code can copy the struct or take
    /// its address, but it cannot inspect the content.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct LogMessage { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Logger { private long data; }
    /// <summary>
    /// The enum has no [Flags] attribute. Combining values with | still compiles for any enum, but
    /// ToString then prints the combined number, not a list of names. The uint base keeps bit 31
    /// usable without producing negative values.
    /// </summary>
    internal enum LoggingFlag : uint { }
}

namespace el.@base
{
    /// <summary>
    /// The namespace is written el.@base because base is a C# keyword. The @ is not part of the
    /// name, so the namespace recorded for this type is el.base.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct DefaultLogDispatchCallback { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct DispatchAction { private long data; }
    /// <summary>
    /// This uint enum has no members, like the enums in el. Its values exist only as casts from
    /// numbers, and 0 is the default.
    /// </summary>
    internal enum FormatFlags : uint { }
    /// <summary>
    /// This struct has a fixed 8-byte width set by its long field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct HitCounter { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct MessageBuilder { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NoCopy { private long data; }
    /// <summary>
    /// This struct is one 64-bit word in size. Its private field leaves C# code only the choice of
    /// copying it or passing its address.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Storage { private long data; }
    /// <summary>
    /// This struct is 8 bytes wide. Any arithmetic on a pointer to it moves in 8-byte steps.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct SubsecondPrecision { private long data; }
}

namespace el.@base.bn.__l2
{
    /// <summary>
    /// This struct is nested three namespace levels under el.@base. It is unrelated to the
    /// same-sized structs in the sibling namespaces, so pointers between them need explicit casts.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ail { private long data; }
}

namespace el.@base.threading
{
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ThreadSafe { private long data; }
}

namespace el.@base.threading.@internal
{
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct NoMutex { private long data; }
}

namespace el.@base.utils.bs.__l2
{
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aih { private long data; }
}

namespace el.@base.utils.bt.__l2
{
    /// <summary>
    /// This struct has the same layout as aih, but because it sits in a different namespace the two
    /// are not interchangeable without a cast.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aii { private long data; }
}

namespace el.@base.utils.bu.__l2
{
    /// <summary>
    /// This struct is 8 bytes, matching its long field. Its full name includes the namespace path,
    /// which is needed to tell it apart from aih and aii.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aik { private long data; }
}

namespace el.bg.__l2
{
    /// <summary>
    /// This is the first of six 8-byte structs, each in its own namespace directly under el. None
    /// of them carries padding beyond its field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akt { private long data; }
}

namespace el.bh.__l2
{
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ako { private long data; }
}

namespace el.bi.__l2
{
    /// <summary>
    /// Size and field width agree at 8 bytes, so sizeof(akv) is 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akv { private long data; }
}

namespace el.bj.__l2
{
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akw { private long data; }
}

namespace el.bk.__l2
{
    /// <summary>
    /// This struct is an 8-byte layout in its own namespace. Any code that names it must match the
    /// namespace path exactly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akq { private long data; }
}

namespace el.bl.__l2
{
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akr { private long data; }
}

namespace g
{
    /// <summary>
    /// This struct has the same one-byte layout and name as the one in ag, but it lives in
    /// namespace g and is a distinct type. Passing it by value copies a single byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct __clr_placement_new_t { private byte data; }
}

namespace google.protobuf
{
    /// <summary>
    /// Size = 32 makes sizeof(Arena) 32. Because RepeatedPtrFieldBase holds an Arena*, indexing
    /// that pointer uses this stride: arena_[1] refers to memory 32 bytes past arena_.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass] internal struct Arena { private long data; }
    /// <summary>
    /// This struct is 8 bytes. It is declared in google.protobuf, so code inside
    /// google.protobuf.@internal finds it unqualified through the enclosing namespace.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct MessageLite { private long data; }
    /// <summary>
    /// This is an 8-byte struct in the google.protobuf namespace, with no members beyond its
    /// private field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bfh { private long data; }
}

namespace google.protobuf.@internal
{
    /// <summary>
    /// No Size is given, so the width equals one pointer: 8 bytes in a 64-bit process and 4 in a
    /// 32-bit one. The bfk* field requires an unsafe context to use. Because bfk is 8 bytes, ptr_ +
    /// 1 moves 8 bytes. The field is internal, so any code in the assembly can read or overwrite
    /// it, and its default value is null.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), NativeCppClass] internal unsafe struct ArenaStringPtr { internal bfk* ptr_; }
    /// <summary>
    /// This struct is 8 bytes wide with a private field, unlike the two neighbouring structs that
    /// expose theirs as internal.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CachedSize { private long data; }
    /// <summary>
    /// The field is declared as long rather than a pointer, so this struct stays 8 bytes in both
    /// 32-bit and 64-bit processes, unlike ArenaStringPtr. Reaching memory through ptr_ requires a
    /// cast such as (void*)ptr_. The nested types below add nothing to the struct's 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), NativeCppClass] internal unsafe struct InternalMetadata { internal long ptr_;
        /// <summary>
        /// Code outside the struct refers to this type as InternalMetadata.ContainerBase. Its 8
        /// bytes belong to values of this nested type, not to InternalMetadata.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ContainerBase { private long data; }
        /// <summary>
        /// This second nested type of InternalMetadata is 8 bytes and distinct from ContainerBase.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bek { private long data; }
    }
    /// <summary>
    /// This struct is 8 bytes, with one private long field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ParseContext { private long data; }
    /// <summary>
    /// The only field is a typed Arena*, so the struct is pointer-wide with no Size set, and arena_
    /// is null in a default value. The field is internal, so any code in the assembly can assign
    /// it. Indexing it steps in units of 32 bytes, the Size set on Arena.
    /// </summary>
    [StructLayout(LayoutKind.Sequential), NativeCppClass] internal unsafe struct RepeatedPtrFieldBase { internal Arena* arena_; }
    /// <summary>
    /// This struct is 8 bytes, while the Arena declared in google.protobuf is 32, so the two differ
    /// in width as well as in type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ThreadSafeArena { private long data; }
    /// <summary>
    /// The struct is 8 bytes. WireType nested inside it is an enum and adds nothing to that width.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct WireFormatLite { private long data;
        /// <summary>
        /// No underlying type is given, so the enum is based on int. It has no members, so every
        /// value, such as (WireFormatLite.WireType)2, comes from a cast, and the default is 0.
        /// </summary>
        internal enum WireType { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bdy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bfj { private long data; }
    /// <summary>
    /// ArenaStringPtr.ptr_ points to this type, so its Size = 8 is the stride used when ptr_ is
    /// advanced. Changing this Size would change where ptr_ + 1 lands.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bfk { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bij { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bil { private long data; }
}

namespace i
{
    /// <summary>
    /// This is the third one-byte struct with the same name. Declaring it in namespace i keeps it
    /// separate from the ones in ag, g, u and y.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct __clr_placement_new_t { private byte data; }
}

namespace mi_ipc
{
    /// <summary>
    /// This struct is 8 bytes, while _RTL_CRITICAL_SECTION in the global namespace is 40. They are
    /// unrelated types, and a pointer to one does not convert to the other without a cast.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CriticalSection { private long data; }
    /// <summary>
    /// This struct is 8 bytes wide with no exposed field, so it can only be copied or addressed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct CriticalSectionLocker { private long data; }
    /// <summary>
    /// Although the name starts with I, the type is declared as a struct, not an interface. C#
    /// classes cannot implement it, and it carries one 8-byte field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct IIPC { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct IKeyChangeObserver { private long data; }
    /// <summary>
    /// This struct has a fixed 8-byte width from its long field and Size = 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct IPCAsync { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct IPCClient { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct IPCMessageHandler { private long data; }
    /// <summary>
    /// This struct is the same 8 bytes as IPCClient, but because the types are distinct, overloads
    /// and pointer types keep them apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct IPCServer { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct IPCServerHandler { private long data; }
}

namespace pipe
{
    /// <summary>
    /// The struct shares the bare name Command with the 32-byte struct in bratelix.pc.host, but
    /// this one is 8 bytes. If both namespaces are imported, the name must be qualified, and
    /// picking the wrong one silently changes sizeof from 32 to 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct Command { private long data; }
}

namespace std
{
    /// <summary>
    /// This struct is 8 bytes. The std namespace here is an ordinary C# namespace declared in this
    /// file.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Container_base0 { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Container_base12 { private long data; }
    /// <summary>
    /// Size = 16 pads the struct to two 64-bit words, so an array of three spans 48 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16), NativeCppClass] internal struct _Container_proxy { private long data; }
    /// <summary>
    /// This is a one-byte layout, the same as the other empty-tag structs. A by-value argument of
    /// this type copies a single byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct _Exact_args_t { private byte data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Ref_count_base { private long data; }
    /// <summary>
    /// This struct is one byte wide. It has the same layout as _Exact_args_t but is a different
    /// type, so overloads can tell them apart.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct _Zero_then_variadic_args_t { private byte data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct abz { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aca { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct acn { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct acp { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct acq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ade { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct adu { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct adx { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aeb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct afq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct afr { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct afs { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct afv { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agd { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct age { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agf { private long data; }
    /// <summary>
    /// Size = 72 pads the struct, so a pointer step moves 72 bytes, the same stride as avm and
    /// CustomFormatSpecifier.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 72), NativeCppClass] internal struct agg { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agh { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agj { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agl { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agm { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ago { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ags { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agu { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agv { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agw { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct agx { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aha { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ahb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aij { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ait { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aiv { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aiw { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aix { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aiy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aiz { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aja { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajd { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aje { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajg { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajh { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aji { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajj { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajk { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajl { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajm { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajn { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajp { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajr { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ajz { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aka { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akb { private long data; }
    /// <summary>
    /// The nested _Clear_guard is referred to as akc._Clear_guard. It is distinct from the
    /// identically named nested types in akk and alh, and it adds nothing to akc's 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akc { private long data;
        [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long data; }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akd { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akg { private long data; }
    /// <summary>
    /// This struct also contains a nested _Clear_guard. akk._Clear_guard and akc._Clear_guard have
    /// the same layout but are separate types.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akk { private long data;
        [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long data; }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct akn { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ald { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ale { private long data; }
    /// <summary>
    /// This is the third struct with its own _Clear_guard. Code outside alh must write
    /// alh._Clear_guard to reach that nested type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct alh { private long data;
        [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct _Clear_guard { private long data; }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct alp { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct alt { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct alu { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct alv { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct alw { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aly { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct amc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ame { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct amh { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct amm { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct amn { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct amo { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct amq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct amr { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ams { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct amx { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct amz { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ana { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct anb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct anc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ane { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct anf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ang { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ank { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct anm { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ann { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ano { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct anr { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ans { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct anw { private long data; }
    /// <summary>
    /// The name any is not reserved in C#, so it needs no @, unlike base and internal in the
    /// namespace names.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct any { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct anz { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aoa { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aoc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aoe { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aog { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aoi { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aok { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aol { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aoo { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aop { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aoq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aou { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aox { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aoy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct apa { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct apd { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct apf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct apj { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct apk { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct apl { private long data; }
    /// <summary>
    /// Size = 64 pads the struct to eight 64-bit words. p + 2 therefore lands 128 bytes past p.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass] internal struct apm { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct apo { private long data; }
    /// <summary>
    /// This struct is 24 bytes, so a pointer step moves three 64-bit words.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct app { private long data; }
    /// <summary>
    /// At 56 bytes this struct matches aqj and asa in width. They remain distinct types, so their
    /// pointers do not convert implicitly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56), NativeCppClass] internal struct apq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct apt { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct apu { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqg { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqh { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqi { private long data; }
    /// <summary>
    /// Size = 56 pads the struct, so an array of two spans 112 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56), NativeCppClass] internal struct aqj { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqk { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aql { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqm { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqp { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqs { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqt { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqu { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqv { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqw { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqx { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aqz { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ara { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ard { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct are { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arf { private long data; }
    /// <summary>
    /// The name arg is an ordinary identifier, so no @ is needed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arg { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arh { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ari { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arj { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ark { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arl { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arm { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arn { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aro { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arp { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ars { private long data; }
    /// <summary>
    /// This is a 64-byte layout, the same width as apm, arx and atn.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass] internal struct aru { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arv { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arw { private long data; }
    /// <summary>
    /// Size = 64 pads the struct, so sizeof(arx) is 64 and each pointer step moves that far.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass] internal struct arx { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct arz { private long data; }
    /// <summary>
    /// This struct is 56 bytes. Three of them back to back span 168 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56), NativeCppClass] internal struct asa { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct asb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct asc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ase { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aso { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct asu { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct asy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct atb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct atf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct atj { private long data; }
    /// <summary>
    /// This struct is 64 bytes, padded from its single 8-byte field.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64), NativeCppClass] internal struct atn { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ato { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct atp { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct atq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ats { private long data; }
    /// <summary>
    /// This struct is 32 bytes, four 64-bit words, the same as aty.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass] internal struct atu { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct atv { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct atx { private long data; }
    /// <summary>
    /// Size = 32 gives the same stride as atu and the 32-byte request and response structs, but
    /// there is no type relationship among them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32), NativeCppClass] internal struct aty { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct atz { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aub { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct auc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aue { private long data; }
    /// <summary>
    /// This struct is 24 bytes, matching app. A pointer step moves 24 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24), NativeCppClass] internal struct auf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aug { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct auh { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct auj { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aul { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct avh { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct avk { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct avl { private long data; }
    /// <summary>
    /// At 72 bytes, this struct shares the widest size in std with agg.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 72), NativeCppClass] internal struct avm { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct avp { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct avq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct avs { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct avv { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct avw { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct avx { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct avy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awg { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awh { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awj { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awk { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awm { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awn { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awo { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awp { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awr { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aws { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awt { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awu { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aww { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awx { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct awz { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axa { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axd { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axe { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axi { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axk { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axl { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axs { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axv { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axx { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct axz { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aya { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayd { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aye { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayg { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayh { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayi { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayj { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayk { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayo { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayp { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ays { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayw { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ayy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azd { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct aze { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azg { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azi { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azj { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azl { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azn { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azo { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azq { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azu { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azv { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azw { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azx { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct azz { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct baa { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bab { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bac { private long data; }
    /// <summary>
    /// The name bad is an ordinary identifier.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bad { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bae { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct baf { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bag { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bah { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bai { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct baj { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bar { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bat { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bau { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct bfp { private long data; }
    /// <summary>
    /// The layout is one private long with Size = 8, so the struct is exactly 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct es { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct gb { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct gc { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct iw { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ix { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct ko { private long data; }
    /// <summary>
    /// No underlying type is given, so the enum is based on int. Its only member,
    /// memory_order_relaxed, is 0, which is also default(memory_order). Any other int cast into it
    /// yields an unnamed value.
    /// </summary>
    internal enum memory_order { memory_order_relaxed }
    /// <summary>
    /// Size = 1 with a byte field makes this a one-byte value, so passing it by value copies a
    /// single byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct piecewise_construct_t { private byte data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct qy { private long data; }
    [StructLayout(LayoutKind.Sequential, Size = 8), NativeCppClass] internal struct rv { private long data; }
}

namespace u
{
    /// <summary>
    /// This one-byte struct in namespace u is yet another separate type with the shared name
    /// __clr_placement_new_t.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct __clr_placement_new_t { private byte data; }
}

namespace y
{
    /// <summary>
    /// This is the last of the five same-named one-byte structs. Namespace y keeps it distinct, and
    /// it is 1 byte whether copied or addressed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1), NativeCppClass] internal struct __clr_placement_new_t { private byte data; }
}
