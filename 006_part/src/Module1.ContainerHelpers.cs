/*
 * Helpers over native container memory handled through raw pointers. They recast one pointer type
 * as another at the same address, and they build iterator-like values by writing a node address
 * into the first 8 bytes of a destination. Others read or exchange pointer words, or allocate
 * element storage after checking that the byte count cannot overflow. Many helpers return the
 * pointer they were given or wrote to, so calls can be chained, and many take a leading argument
 * they never read. No state is kept between calls: each helper touches only the memory its
 * arguments point to, so callers must pass valid storage.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

internal partial class Module1
{
	/// <summary>
	/// Copies the 8-byte word at the start of c into the start of d and returns d. Only that first
	/// word moves, so anything in d past its first 8 bytes is left as it was.
	/// </summary>
	internal unsafe static std.aqy* thy(std.aoa* c, std.aqy* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	/// <summary>
	/// Reinterprets c as a float pointer with no offset, so the result points at the float in c's
	/// first 4 bytes.
	/// </summary>
	internal unsafe static float* tia(std.akc* c)
	{
		return (float*)c;
	}

	internal unsafe static std.awh* tig(std.awg* c)
	{
		return (std.awh*)c;
	}

	/// <summary>
	/// Loads the 8-byte address stored at the start of c and returns that address plus 16 bytes.
	/// For example, a stored value of 0x1000 yields 0x1010. Nothing checks the stored address
	/// first, so a null or stale value there gives a pointer into invalid memory.
	/// </summary>
	internal unsafe static std.ard* tik(std.arc* c)
	{
		return (std.ard*)(*(long*)c + 16L);
	}

	internal unsafe static std.atz* til(std.aoc* c)
	{
		return (std.atz*)c;
	}

	/// <summary>
	/// Writes the _Where pointer into d's first 8 bytes and returns d. c is never read, so the
	/// result depends only on _Where.
	/// </summary>
	internal unsafe static std.arc* tio(std.aoc* c, std.arc* d, std.aty* _Where)
	{
		*(long*)d = (long)_Where;
		return d;
	}

	internal unsafe static std.ajg* tip(std.aoc* c, std.ajg* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	/// <summary>
	/// Same word copy as tip, but typed for a different destination; the value is copied, not the
	/// object it addresses.
	/// </summary>
	internal unsafe static std.arc* tiq(std.aoc* c, std.arc* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	internal unsafe static float* tis(std.akb* c)
	{
		return (float*)c;
	}

	internal unsafe static std.awk* tiu(std.awj* c)
	{
		return (std.awk*)c;
	}

	/// <summary>
	/// Same plus-16 step as tik: the offset is applied to the address held inside c, not to c
	/// itself.
	/// </summary>
	internal unsafe static std.arh* tiy(std.arg* c)
	{
		return (std.arh*)(*(long*)c + 16L);
	}

	internal unsafe static std.auc* tiz(std.aoe* c)
	{
		return (std.auc*)c;
	}

	/// <summary>
	/// Same pattern as tio: only _Where is stored, and c is ignored.
	/// </summary>
	internal unsafe static std.arg* tjb(std.aoe* c, std.arg* d, std.aub* _Where)
	{
		*(long*)d = (long)_Where;
		return d;
	}

	internal unsafe static std.ajh* tjc(std.aoe* c, std.ajh* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	internal unsafe static std.arg* tjd(std.aoe* c, std.arg* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	internal unsafe static float* tjf(std.aka* c)
	{
		return (float*)c;
	}

	internal unsafe static std.awn* tjh(std.awm* c)
	{
		return (std.awn*)c;
	}

	/// <summary>
	/// Reads c's first word and adds 16 bytes, exactly as tik and tiy do.
	/// </summary>
	internal unsafe static std.arl* tjl(std.ark* c)
	{
		return (std.arl*)(*(long*)c + 16L);
	}

	internal unsafe static std.asy* tjm(std.aog* c)
	{
		return (std.asy*)c;
	}

	/// <summary>
	/// Stores _Where into d and returns d for chaining; the container argument c is unused.
	/// </summary>
	internal unsafe static std.ark* tjn(std.aog* c, std.ark* d, std.aue* _Where)
	{
		*(long*)d = (long)_Where;
		return d;
	}

	internal unsafe static std.aji* tjo(std.aog* c, std.aji* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	internal unsafe static std.ark* tjp(std.aog* c, std.ark* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	internal unsafe static float* tjr(std.ajz* c)
	{
		return (float*)c;
	}

	internal unsafe static std.awp* tjx(std.awo* c)
	{
		return (std.awp*)c;
	}

	/// <summary>
	/// tkb and tkc below apply the same plus-16 step to two different source types and return the
	/// same result type.
	/// </summary>
	internal unsafe static std.arp* tkb(std.arn* c)
	{
		return (std.arp*)(*(long*)c + 16L);
	}

	internal unsafe static std.arp* tkc(std.aro* c)
	{
		return (std.arp*)(*(long*)c + 16L);
	}

	internal unsafe static std.aug* tkd(std.aoi* c)
	{
		return (std.aug*)c;
	}

	/// <summary>
	/// Writes _Where into the first 8 bytes of d; c is not consulted.
	/// </summary>
	internal unsafe static std.aro* tkf(std.aoi* c, std.aro* d, std.auf* _Where)
	{
		*(long*)d = (long)_Where;
		return d;
	}

	internal unsafe static std.ajj* tkg(std.aoi* c, std.ajj* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	/// <summary>
	/// Copies c's leading pointer word into d, the same as tkg but for another destination type.
	/// </summary>
	internal unsafe static std.aro* tkh(std.aoi* c, std.aro* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	internal unsafe static std.ajn* tkj(std.auh* c)
	{
		return (std.ajn*)c;
	}

	internal unsafe static float* tkk(std.ajy* c)
	{
		return (float*)c;
	}

	/// <summary>
	/// The body is empty: neither argument is read or written, so the call has no effect on either
	/// object.
	/// </summary>
	internal unsafe static void tkm(std.aiw* c, std.aiw* _Right)
	{
	}

	/// <summary>
	/// Dereferences c once and returns the 8-byte value found there as a pointer into a
	/// Configuration pointer sequence. A null c faults at this read.
	/// </summary>
	internal unsafe static el.Configuration** tkn(std.ait* c)
	{
		return (el.Configuration**)(*(long*)c);
	}

	internal unsafe static std.auj* tkp(std.aok* c)
	{
		return (std.auj*)c;
	}

	/// <summary>
	/// The body is empty: both Configuration pointer arguments and c are left untouched.
	/// </summary>
	internal unsafe static void tkq(std.aok* c, el.Configuration** A_0, el.Configuration** A_1)
	{
	}

	internal unsafe static std.auj* tkt(std.auj* c)
	{
		return c;
	}

	/// <summary>
	/// Skips the work when both pointers name the same object, so sok is never run on the object
	/// that uel is about to read from. Otherwise sok is applied to c first and then uel copies from
	/// _Right. Either way c is returned for chaining.
	/// </summary>
	internal unsafe static std.ajq* tkw(std.ajq* c, std.ajq* _Right)
	{
		if ((nint)c != (nint)_Right)
		{
			sok((std.aol*)c);
			uel((std.aol*)c, (std.aol*)_Right);
		}
		return c;
	}

	/// <summary>
	/// Stores the address of _It in c's first 8 bytes. Unlike most neighbours it returns nothing.
	/// </summary>
	internal unsafe static void tkx(std.qy* c, std.gc* _It)
	{
		*(long*)c = (long)_It;
	}

	internal unsafe static std.aws* tkz(std.awr* c)
	{
		return (std.aws*)c;
	}

	/// <summary>
	/// Only _Pnode is stored. _Plist is accepted but never written, so the resulting value carries
	/// no reference to its list.
	/// </summary>
	internal unsafe static std.awt* tlg(std.awt* c, std.apu* _Pnode, std.ase* _Plist)
	{
		*(long*)c = (long)_Pnode;
		return c;
	}

	internal unsafe static void tlh(std.ase* c)
	{
	}

	internal unsafe static std.asu* tli(std.aop* c)
	{
		return (std.asu*)c;
	}

	internal unsafe static std.ajk* tlj(std.aop* c, std.ajk* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	internal unsafe static std.awu* tll(std.aul* c)
	{
		return (std.awu*)c;
	}

	/// <summary>
	/// Forwards the key pointer to uew and returns its 64-bit result unchanged.
	/// </summary>
	internal unsafe static ulong tlm(std.gc* _Keyval)
	{
		return uew(_Keyval);
	}

	internal unsafe static float* tln(std.ajp* c)
	{
		return (float*)c;
	}

	/// <summary>
	/// Adds _Off to the 8-byte value stored in c as a raw number, not scaled by any element size.
	/// For example, a stored 0x2000 plus an _Off of 24 gives 0x2018. A negative _Off moves the
	/// value backward.
	/// </summary>
	internal unsafe static std.ko* tly(std.ko* c, long _Off)
	{
		*(long*)c = *(long*)c + _Off;
		return c;
	}

	internal unsafe static std.ix* tlz(std.gc* c, std.ix* d)
	{
		return d;
	}

	/// <summary>
	/// Maps bits of _Mode to a different set of result bits. If bit 1 is clear, the result gets 4.
	/// If bit 2 is clear, it gets 2. Bit 8 is copied through as 8, and bit 4 becomes 0x10. For
	/// example, _Mode 0 gives 6, _Mode 3 gives 0, and _Mode 12 gives 4|2|8|0x10 = 30.
	/// </summary>
	internal static int tma(int _Mode)
	{
		int result = 0;
		if ((_Mode & 1) == 0)
		{
			result = 4;
		}
		if ((_Mode & 2) == 0)
		{
			result = result | 2;
		}
		if ((_Mode & 8) != 0)
		{
			result = result | 8;
		}
		if ((_Mode & 4) != 0)
		{
			result = result | 0x10;
		}
		return result;
	}

	internal unsafe static std.aqi* tmd(std.aqi* c)
	{
		return c;
	}

	internal unsafe static std.aqf* tme(std.aqf* c)
	{
		return c;
	}

	/// <summary>
	/// Each constructor from here through tnd follows one pattern: A_0 goes into c's first 8 bytes,
	/// A_1 is ignored, and c is returned.
	/// </summary>
	internal unsafe static std.aix* tmf(std.aix* c, std.atn* A_0, std.aww* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.aiz* tmg(std.aiz* c, std.aqj* A_0, std.arw* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.ajb* tmh(std.ajb* c, std.apm* A_0, std.arz* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.ajl* tmi(std.ajl* c, std.asa* A_0, std.asb* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.ajd* tmj(std.ajd* c, std.app* A_0, std.asc* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.aqt* tml(std.aqt* c, std.atu* A_0, std.awx* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.aqv* tmm(std.aqv* c, std.atu* A_0, std.awx* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.aje* tmn(std.aje* c, std.atu* A_0, std.awx* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.aqy* tmo(std.aqy* c, std.atx* A_0, std.awy* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.ajf* tmp(std.ajf* c, std.atx* A_0, std.awy* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.arc* tmq(std.arc* c, std.aty* A_0, std.awz* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.ajg* tmr(std.ajg* c, std.aty* A_0, std.awz* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.arg* tms(std.arg* c, std.aub* A_0, std.axa* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.ajh* tmt(std.ajh* c, std.aub* A_0, std.axa* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.ark* tmu(std.ark* c, std.aue* A_0, std.axb* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.aji* tmv(std.aji* c, std.aue* A_0, std.axb* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.aro* tmw(std.aro* c, std.auf* A_0, std.axc* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.ajj* tmx(std.ajj* c, std.auf* A_0, std.axc* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	/// <summary>
	/// Same store-first-argument pattern, here pairing the node type apu with the list type ase;
	/// the list pointer is not kept.
	/// </summary>
	internal unsafe static std.ajk* tmy(std.ajk* c, std.apu* A_0, std.ase* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.aqx* tmz(std.aqx* c, std.atx* A_0, std.awy* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.arb* tna(std.arb* c, std.aty* A_0, std.awz* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.arf* tnb(std.arf* c, std.aub* A_0, std.axa* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.arj* tnc(std.arj* c, std.aue* A_0, std.axb* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	internal unsafe static std.arn* tnd(std.arn* c, std.auf* A_0, std.axc* A_1)
	{
		*(long*)c = (long)A_0;
		return c;
	}

	/// <summary>
	/// Returns the negation of psb applied to the two keys; c is not used. The U1 marshalling makes
	/// the result a one-byte boolean at the native boundary.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool tne(std.apl* c, std.gc* _Keyval1, std.gc* _Keyval2)
	{
		return !psb(_Keyval1, _Keyval2);
	}

	/// <summary>
	/// Copies the float at d into c's first 4 bytes. The tag parameter only selects this overload
	/// and carries no data; tng below does the same for another type.
	/// </summary>
	internal unsafe static std.axd* tnf(std.axd* c, std._Zero_then_variadic_args_t __unnamed000, float* d)
	{
		*(float*)c = *d;
		return c;
	}

	internal unsafe static std.axe* tng(std.axe* c, std._Zero_then_variadic_args_t __unnamed000, float* d)
	{
		*(float*)c = *d;
		return c;
	}

	/// <summary>
	/// Returns _Arg unchanged. Like the many other single-argument pass-throughs in this file, it
	/// reads and copies nothing.
	/// </summary>
	internal unsafe static el.Configuration*** tni(el.Configuration*** _Arg)
	{
		return _Arg;
	}

	internal unsafe static el.@base.HitCounter*** tnj(el.@base.HitCounter*** _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.anm* tnk(std.anm* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.aoq* tnm(std.aoq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.aoo* tnn(std.aoo* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Reinterprets _Val as a Level pointer at the same address, so the Level read through the
	/// result is whatever sits at offset zero of _Val. tnu, tnx and toa do the same for other
	/// source types.
	/// </summary>
	internal unsafe static el.Level* tnr(std.arp* _Val)
	{
		return (el.Level*)_Val;
	}

	internal unsafe static el.Level* tnu(std.arh* _Val)
	{
		return (el.Level*)_Val;
	}

	internal unsafe static el.Level* tnx(std.ard* _Val)
	{
		return (el.Level*)_Val;
	}

	internal unsafe static el.Level* toa(std.aqu* _Val)
	{
		return (el.Level*)_Val;
	}

	internal unsafe static std.ark* tob(std.ark* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.arl* toc(std.arl* _Val)
	{
		return _Val;
	}

	internal unsafe static std.aqy* toe(std.aqy* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.aqz* tof(std.aqz* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Forwards the pointer and c to ufq; the leading argument is never read.
	/// </summary>
	internal unsafe static void tog(std.atb* __unnamed000, std.aqz* _Ptr, std.ald* c)
	{
		ufq(_Ptr, c);
	}

	internal unsafe static std.amz* toh(std.amz* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Forwards to ufr in the same way, ignoring the leading argument.
	/// </summary>
	internal unsafe static void toi(std.atf* __unnamed000, std.ana* _Ptr, std.ale* c)
	{
		ufr(_Ptr, c);
	}

	internal unsafe static std.amq* toj(std.amq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.aou* tom(std.aou* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.alp* too(std.alp* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.gc* tou(std.anf* _Val)
	{
		return (std.gc*)_Val;
	}

	internal unsafe static std.gc* tov(std.anr* _Val)
	{
		return (std.gc*)_Val;
	}

	/// <summary>
	/// Copies one pointer-sized word from c into _Obj. The Configuration object itself is not
	/// duplicated, only the pointer to it.
	/// </summary>
	internal unsafe static void tow(el.Configuration** _Obj, el.Configuration** c)
	{
		*(long*)_Obj = *(long*)c;
	}

	/// <summary>
	/// Reads the count as an 8-byte value and passes it to uue along with _Al, returning uue's
	/// pointer.
	/// </summary>
	internal unsafe static el.Configuration** tox(std.auj* _Al, ulong* _Count)
	{
		return uue(_Al, (ulong)(*(long*)_Count));
	}

	/// <summary>
	/// Stores the pointer held at c into _Ptr, the same as tow; the first argument is unused.
	/// </summary>
	internal unsafe static void toy(std.auj* __unnamed000, el.Configuration** _Ptr, el.Configuration** c)
	{
		*(long*)_Ptr = *(long*)c;
	}

	/// <summary>
	/// Dereferences _It once and returns the pointer it holds; the iterator itself is not advanced.
	/// </summary>
	internal unsafe static el.Configuration** tpa(el.Configuration*** _It)
	{
		return (el.Configuration**)(*(long*)_It);
	}

	internal unsafe static std.apu** tpb(std.apu** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void tpd(std.atn** _Obj)
	{
	}

	internal unsafe static std.aqg* tpe(std.aqg* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void tph(std.aru** _Obj)
	{
	}

	internal unsafe static std.aqh* tpi(std.aqh* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void tpl(std.aqj** _Obj)
	{
	}

	internal unsafe static std.aqk* tpm(std.aqk* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void tpp(std.arx** _Obj)
	{
	}

	internal unsafe static std.aql* tpq(std.aql* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void tpt(std.apm** _Obj)
	{
	}

	internal unsafe static std.aqm* tpu(std.aqm* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void tpw(std.ajl** _First, std.ajl** _Last)
	{
	}

	/// <summary>
	/// Frees _Ptr with delete and a fixed byte count of 24. _Al is not used, so the size does not
	/// depend on the allocator argument.
	/// </summary>
	internal unsafe static void tpx(std.aso* _Al, std.app* _Ptr)
	{
		delete(_Ptr, 24uL);
	}

	internal unsafe static void tpy(std.app** _Obj)
	{
	}

	/// <summary>
	/// Loads the first 8-byte word of _List_data and passes it to uhu together with c and
	/// _List_data. _List_data must therefore be readable before the call.
	/// </summary>
	internal unsafe static void tqa(std.axv* c, std.asc* _List_data)
	{
		uhu(c, _List_data, *(long*)_List_data);
	}

	internal unsafe static std.aqq* tqc(std.aqq* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the HitCounter pointer stored at _Val, one level of indirection down.
	/// </summary>
	internal unsafe static el.@base.HitCounter** tqf(el.@base.HitCounter*** _Val)
	{
		return (el.@base.HitCounter**)(*(long*)_Val);
	}

	internal unsafe static el.@base.HitCounter** tqg(el.@base.HitCounter** _Arg)
	{
		return _Arg;
	}

	internal unsafe static el.@base.HitCounter** tqh(el.@base.HitCounter** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Frees _Ptr through delete with a fixed size of 32 bytes; _Al is ignored.
	/// </summary>
	internal unsafe static void tqk(std.atv* _Al, std.atu* _Ptr)
	{
		delete(_Ptr, 32uL);
	}

	internal unsafe static void tql(std.atu** _Obj)
	{
	}

	internal unsafe static std.aqw* tqm(std.aqw* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void tqp(std.atx** _Obj)
	{
	}

	internal unsafe static std.ara* tqq(std.ara* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same fixed 32-byte delete as tqk, for a different node type.
	/// </summary>
	internal unsafe static void tqs(std.atz* _Al, std.aty* _Ptr)
	{
		delete(_Ptr, 32uL);
	}

	internal unsafe static void tqt(std.aty** _Obj)
	{
	}

	internal unsafe static std.are* tqu(std.are* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void tqx(std.aub** _Obj)
	{
	}

	internal unsafe static std.ari* tqy(std.ari* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void trb(std.aue** _Obj)
	{
	}

	internal unsafe static std.arm* trc(std.arm* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Fixed 24-byte delete; _Al plays no part in the call.
	/// </summary>
	internal unsafe static void tre(std.aug* _Al, std.auf* _Ptr)
	{
		delete(_Ptr, 24uL);
	}

	internal unsafe static void trf(std.auf** _Obj)
	{
	}

	internal unsafe static std.arq* trg(std.arq* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns the Configuration pointer word held at _Val without changing _Val.
	/// </summary>
	internal unsafe static el.Configuration** trj(el.Configuration*** _Val)
	{
		return (el.Configuration**)(*(long*)_Val);
	}

	internal unsafe static el.Configuration** trk(el.Configuration** _Arg)
	{
		return _Arg;
	}

	internal unsafe static void trm(std.apu** _Obj)
	{
	}

	internal unsafe static std.ars* trn(std.ars* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.arp* trq(std.arp* _Val)
	{
		return _Val;
	}

	internal unsafe static std.arh* trr(std.arh* _Val)
	{
		return _Val;
	}

	internal unsafe static std.ard* trs(std.ard* _Val)
	{
		return _Val;
	}

	internal unsafe static std.aqu* trt(std.aqu* _Val)
	{
		return _Val;
	}

	internal unsafe static std.aqu* tru(std.aqu* _Val)
	{
		return _Val;
	}

	internal unsafe static std.anf* trv(std.anf* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Exchanges in one step. It saves the pointer at _Val, overwrites it with the word at
	/// _New_val, and returns the saved value. For example, _Val holding A and _New_val holding B
	/// leaves B in _Val and returns A. The read must precede the write, or A would be lost.
	/// </summary>
	internal unsafe static std.aqj* trw(std.aqj** _Val, void** _New_val)
	{
		long result = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.aqj*)result;
	}

	internal unsafe static std.apm* trz(std.apm** _Val, void** _New_val)
	{
		long result = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.apm*)result;
	}

	/// <summary>
	/// Calls ufa on _Ptr with a constant second argument of 0; the leading argument is unused.
	/// </summary>
	internal unsafe static void tsa(std.atf* __unnamed000, std.ana* _Ptr)
	{
		ufa(_Ptr, 0u);
	}

	internal unsafe static std.atx* tsb(std.atx** _Val, void** _New_val)
	{
		long result = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.atx*)result;
	}

	internal unsafe static std.aue* tsd(std.aue** _Val, void** _New_val)
	{
		long result = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.aue*)result;
	}

	internal unsafe static std.apu* tsf(std.apu** _Val, void** _New_val)
	{
		long result = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.apu*)result;
	}

	internal unsafe static el.bj.__l2.akw* tsi(el.bj.__l2.akw* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Returns whatever rjb reports for _Obj, marshalled as a one-byte boolean.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool tsj(el.bj.__l2.akw* _Obj)
	{
		return rjb(_Obj);
	}

	internal unsafe static el.bj.__l2.akw* tsk(el.bj.__l2.akw* _Arg)
	{
		return _Arg;
	}

	internal unsafe static el.bi.__l2.akv* tsm(el.bi.__l2.akv* _Val)
	{
		return _Val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool tsn(el.bi.__l2.akv* _Obj)
	{
		return riy(_Obj);
	}

	internal unsafe static el.bi.__l2.akv* tso(el.bi.__l2.akv* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.app* tsq(std.app** _Val, void** _New_val)
	{
		long result = *(long*)_Val;
		*(long*)_Val = *(long*)_New_val;
		return (std.app*)result;
	}

	/// <summary>
	/// The body is empty: _Ptr is neither read nor released here.
	/// </summary>
	internal unsafe static void tsr(std.aso* __unnamed000, std.ann* _Ptr)
	{
	}

	internal unsafe static el.bg.__l2.akt* tss(el.bg.__l2.akt* _Val)
	{
		return _Val;
	}

	internal unsafe static el.bg.__l2.akt* tsu(el.bg.__l2.akt* _Arg)
	{
		return _Arg;
	}

	internal unsafe static el.bl.__l2.akr* tsw(el.bl.__l2.akr* _Val)
	{
		return _Val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool tsx(el.bl.__l2.akr* _Obj)
	{
		return rij(_Obj);
	}

	internal unsafe static el.bl.__l2.akr* tsy(el.bl.__l2.akr* _Arg)
	{
		return _Arg;
	}

	internal unsafe static el.bk.__l2.akq* tta(el.bk.__l2.akq* _Val)
	{
		return _Val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ttb(el.bk.__l2.akq* _Obj)
	{
		return rig(_Obj);
	}

	internal unsafe static el.bk.__l2.akq* ttc(el.bk.__l2.akq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static el.bh.__l2.ako* tte(el.bh.__l2.ako* _Val)
	{
		return _Val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ttf(el.bh.__l2.ako* _Obj)
	{
		return rhp(_Obj);
	}

	internal unsafe static el.bh.__l2.ako* ttg(el.bh.__l2.ako* _Arg)
	{
		return _Arg;
	}

	internal unsafe static el.CustomFormatSpecifier* ttn(el.CustomFormatSpecifier* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Loads and returns the element pointer stored at _It; the iterator value is not modified.
	/// </summary>
	internal unsafe static std.aix* ttp(std.aix** _It)
	{
		return (std.aix*)(*(long*)_It);
	}

	internal unsafe static std.aiy* ttt(std.aiy** _It)
	{
		return (std.aiy*)(*(long*)_It);
	}

	internal unsafe static std.arw* tty(std.arw* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Copies the pointer word at c into _Obj; c keeps its value, so both now hold the same
	/// address.
	/// </summary>
	internal unsafe static void tua(std.aqj** _Obj, std.aqj** c)
	{
		*(long*)_Obj = *(long*)c;
	}

	internal unsafe static std.aja* tuc(std.aja** _It)
	{
		return (std.aja*)(*(long*)_It);
	}

	internal unsafe static std.ajb* tug(std.ajb** _It)
	{
		return (std.ajb*)(*(long*)_It);
	}

	internal unsafe static void tuj(std.apm** _Obj, std.apm** c)
	{
		*(long*)_Obj = *(long*)c;
	}

	internal unsafe static void tuk(std.ajl* _First, std.ajl* _Last)
	{
	}

	/// <summary>
	/// Frees _Ptr through delete with a fixed size of 56 bytes; _Al is not read.
	/// </summary>
	internal unsafe static void tum(std.axs* _Al, std.asa* _Ptr)
	{
		delete(_Ptr, 56uL);
	}

	internal unsafe static std.asb* tun(std.asb* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Swaps the two LogBuilder pointers. The left value is saved in obj before _Left is
	/// overwritten, then written into _Right. For example, Left=A, Right=B becomes Left=B, Right=A.
	/// No object is copied or freed.
	/// </summary>
	internal unsafe static void tuo(el.LogBuilder** _Left, el.LogBuilder** _Right)
	{
		el.LogBuilder* obj = (el.LogBuilder*)(*(long*)_Left);
		*(long*)_Left = *(long*)_Right;
		*(long*)_Right = (long)obj;
	}

	internal unsafe static void tur(std.app** _Obj, std.app** c)
	{
		*(long*)_Obj = *(long*)c;
	}

	/// <summary>
	/// tus and tut have empty bodies, so neither argument pair is exchanged.
	/// </summary>
	internal unsafe static void tus(std.aso* _Left, std.aso* _Right)
	{
	}

	internal unsafe static void tut(std.avy* _Left, std.avy* _Right)
	{
	}

	internal unsafe static std.aje* tuw(std.aje** _It)
	{
		return (std.aje*)(*(long*)_It);
	}

	internal unsafe static std.awx* tuy(std.awx* _Val)
	{
		return _Val;
	}

	internal unsafe static std.awx* tuz(std.awx* _Val)
	{
		return _Val;
	}

	internal unsafe static std.ajf* tvc(std.ajf** _It)
	{
		return (std.ajf*)(*(long*)_It);
	}

	internal unsafe static std.awy* tve(std.awy* _Val)
	{
		return _Val;
	}

	internal unsafe static std.awy* tvf(std.awy* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Pointer-word copy from c into _Obj; the pointed-to object is shared, not duplicated.
	/// </summary>
	internal unsafe static void tvh(std.atx** _Obj, std.atx** c)
	{
		*(long*)_Obj = *(long*)c;
	}

	internal unsafe static std.ajg* tvj(std.ajg** _It)
	{
		return (std.ajg*)(*(long*)_It);
	}

	internal unsafe static std.awz* tvl(std.awz* _Val)
	{
		return _Val;
	}

	internal unsafe static std.awz* tvm(std.awz* _Val)
	{
		return _Val;
	}

	internal unsafe static std.ajh* tvp(std.ajh** _It)
	{
		return (std.ajh*)(*(long*)_It);
	}

	internal unsafe static std.axa* tvr(std.axa* _Val)
	{
		return _Val;
	}

	internal unsafe static std.axa* tvs(std.axa* _Val)
	{
		return _Val;
	}

	internal unsafe static std.aji* tvv(std.aji** _It)
	{
		return (std.aji*)(*(long*)_It);
	}

	internal unsafe static std.axb* tvx(std.axb* _Val)
	{
		return _Val;
	}

	internal unsafe static std.axb* tvy(std.axb* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Same pointer-word copy as tvh, for the aue node type.
	/// </summary>
	internal unsafe static void twa(std.aue** _Obj, std.aue** c)
	{
		*(long*)_Obj = *(long*)c;
	}

	internal unsafe static std.ajj* twc(std.ajj** _It)
	{
		return (std.ajj*)(*(long*)_It);
	}

	internal unsafe static std.axc* twe(std.axc* _Val)
	{
		return _Val;
	}

	internal unsafe static std.axc* twf(std.axc* _Val)
	{
		return _Val;
	}

	internal unsafe static std.aly* twh(std.aly* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.ajq* twj(std.ajq* _Val)
	{
		return _Val;
	}

	internal unsafe static std.ajq* twk(std.ajq* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.gc* twl(std.gc* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Copies the apu pointer at c into _Obj, leaving c unchanged.
	/// </summary>
	internal unsafe static void two(std.apu** _Obj, std.apu** c)
	{
		*(long*)_Obj = *(long*)c;
	}

	internal unsafe static std.arp* twp(std.arp* _Val)
	{
		return _Val;
	}

	internal unsafe static std.gc* twt(std.aoy* _Val)
	{
		return (std.gc*)_Val;
	}

	/// <summary>
	/// Stores the callback pointer in c's first 8 bytes and returns c; no reference count or copy
	/// is taken here.
	/// </summary>
	internal unsafe static std.ayp* txc(std.ayp* c, el.@base.DefaultLogDispatchCallback* _Ptr_)
	{
		*(long*)c = (long)_Ptr_;
		return c;
	}

	internal unsafe static el.Level* txe(std.apf* _Val)
	{
		return (el.Level*)_Val;
	}

	/// <summary>
	/// Reinterprets c as the type unh expects and calls it, returning nothing. txi and txo below
	/// follow the same pattern with unk and unq.
	/// </summary>
	internal unsafe static void txf(std.axl* c)
	{
		unh((std.ayq*)c);
	}

	internal unsafe static el.Level* txh(std.apd* _Val)
	{
		return (el.Level*)_Val;
	}

	internal unsafe static void txi(std.axk* c)
	{
		unk((std.ays*)c);
	}

	internal unsafe static el.Level* txk(std.aox* _Val)
	{
		return (el.Level*)_Val;
	}

	internal unsafe static el.Level* txn(std.apa* _Val)
	{
		return (el.Level*)_Val;
	}

	internal unsafe static void txo(std.axi* c)
	{
		unq((std.ayw*)c);
	}

	internal unsafe static std.apj* zsg(std.apk* c)
	{
		return (std.apj*)c;
	}

	internal unsafe static std.aix* tyl(std.avh* c, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			npe();
		}
		ulong num = _Count * 8;
		if (num == 0L)
		{
			return null;
		}
		if (num >= 4096)
		{
			return (std.aix*)odb(num);
		}
		return (std.aix*)@new(num);
	}

	internal unsafe static std.ato* tym(std.axx* c)
	{
		return (std.ato*)c;
	}

	internal unsafe static std.ayy* tyn(std.ayy* c, std.atn* _Pnode, std.aww* _Plist)
	{
		*(long*)c = (long)_Pnode;
		return c;
	}

	/// <summary>
	/// Same checked 8-byte-element allocation as tyl, returning the aiy element type.
	/// </summary>
	internal unsafe static std.aiy* tyr(std.avk* c, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			npe();
		}
		ulong num = _Count * 8;
		if (num == 0L)
		{
			return null;
		}
		if (num >= 4096)
		{
			return (std.aiy*)odb(num);
		}
		return (std.aiy*)@new(num);
	}

	internal unsafe static std.atp* tys(std.axy* c)
	{
		return (std.atp*)c;
	}

	internal unsafe static std.avm* tyv(std.amm* c, std.avm* d, std.aru* _Where)
	{
		*(long*)d = (long)_Where;
		return d;
	}

	internal unsafe static std.avm* tyw(std.amm* c, std.avm* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	internal unsafe static el.CustomFormatSpecifier* tyy(std.apj* c, ulong _Count)
	{
		if (_Count > 256204778801521550uL)
		{
			npe();
		}
		ulong num = _Count * 72;
		if (num == 0L)
		{
			return null;
		}
		if (num >= 4096)
		{
			return (el.CustomFormatSpecifier*)odb(num);
		}
		return (el.CustomFormatSpecifier*)@new(num);
	}

	internal unsafe static std.aiz* tza(std.avp* c, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			npe();
		}
		ulong num = _Count * 8;
		if (num == 0L)
		{
			return null;
		}
		if (num >= 4096)
		{
			return (std.aiz*)odb(num);
		}
		return (std.aiz*)@new(num);
	}

	internal unsafe static std.atj* tzb(std.axz* c)
	{
		return (std.atj*)c;
	}

	/// <summary>
	/// Returns the same fixed constant whatever c is; the argument is never read.
	/// </summary>
	internal unsafe static ulong tze(std.ams* c)
	{
		return 329406144173384850uL;
	}

	/// <summary>
	/// Reads and returns the float stored in c's first 4 bytes; tzv does the same for another type.
	/// </summary>
	internal unsafe static float tzh(std.alh* c)
	{
		return *(float*)c;
	}

	/// <summary>
	/// tzj and tzo repeat the checked 8-byte allocation, differing only in the returned element
	/// type.
	/// </summary>
	internal unsafe static std.aja* tzj(std.avs* c, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			npe();
		}
		ulong num = _Count * 8;
		if (num == 0L)
		{
			return null;
		}
		if (num >= 4096)
		{
			return (std.aja*)odb(num);
		}
		return (std.aja*)@new(num);
	}

	internal unsafe static std.atq* tzk(std.aya* c)
	{
		return (std.atq*)c;
	}

	internal unsafe static std.ajb* tzo(std.avv* c, ulong _Count)
	{
		if (_Count > 2305843009213693951uL)
		{
			npe();
		}
		ulong num = _Count * 8;
		if (num == 0L)
		{
			return null;
		}
		if (num >= 4096)
		{
			return (std.ajb*)odb(num);
		}
		return (std.ajb*)@new(num);
	}

	internal unsafe static std.atf* tzp(std.ayb* c)
	{
		return (std.atf*)c;
	}

	/// <summary>
	/// Returns a fixed constant and ignores c.
	/// </summary>
	internal unsafe static ulong tzs(std.anb* c)
	{
		return 288230376151711743uL;
	}

	internal unsafe static float tzv(std.akk* c)
	{
		return *(float*)c;
	}

	internal unsafe static std.azd* tzx(std.azc* c)
	{
		return (std.azd*)c;
	}

	internal unsafe static void uad(std.asb* c)
	{
	}

	internal unsafe static std.axs* uae(std.aqp* c)
	{
		return (std.axs*)c;
	}

	/// <summary>
	/// Copies c's leading 8-byte word into d and returns d.
	/// </summary>
	internal unsafe static std.anc* sjo(std.aqp* c, std.anc* d)
	{
		*(long*)d = *(long*)c;
		return d;
	}

	internal unsafe static std.aze* uan(std.aze* c)
	{
		return c;
	}

	/// <summary>
	/// Reinterprets c as the avy type at the same address, with no offset applied.
	/// </summary>
	internal unsafe static std.avy* zsq(std.avx* c)
	{
		return (std.avy*)c;
	}
}
