/*
 * Small unsafe helpers on the partial Module1 class that treat node, iterator, allocator and guard
 * structures as raw 64-bit words. Several allocators check an element count against a fixed limit
 * and multiply it by a fixed element size. They request blocks under 4096 bytes from @new and
 * larger ones from odb, and return null for zero bytes. Iterator-style helpers store, compare,
 * copy or offset the address held in the first word of their argument, and accessors return a
 * pointer 16 bytes past that address. The rest are pointer exchange and copy helpers, fixed-value
 * getters, clear guards, float readers, casts, and methods that do nothing or return their
 * argument.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe std.ajd* uap(std.avy* c, ulong _Count)
    {
      var p = _Count;
      if (p > 2305843009213693951UL)
      {
        // Counts whose byte size would exceed 64 bits are passed to npe before any memory is
        // requested.
        npe();
      }
      {
        ulong count = (ulong)(_Count * 8L);
        // A size of zero yields a null pointer instead of a zero-size block, so callers get null
        // back for an empty request. 4096 bytes is the split between the @new and odb routes, and
        // 4096 itself goes to odb.
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.ajd*)p_1;
      }
    }
    
    /// <summary>
    /// Reinterprets the same address as std.aso*; the pointer value does not change.
    /// </summary>
    internal static unsafe std.aso* uaq(std.ayc* c)
    {
        return (std.aso*)c;
    }
    
    /// <summary>
    /// Two iterator-like values compare equal exactly when their first 64-bit words match, that is,
    /// when they hold the same address. No other byte of either struct is compared. The U1
    /// attribute marshals the bool as a single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool uar(std.ajc* c, std.ajc* _Right)
    {
        return ((long*)c)[(int)(0u)] == ((long*)_Right)[(int)(0u)];
    }

    internal static unsafe std.ann* uat(std.ajc* c)
    {
        // Reads the address stored in c's first word and adds 16, so the result points into the
        // block that address refers to, not into c. For example, a stored 0x1000 yields 0x1010,
        // and a stored null yields 0x10.
        return (std.ann*)((*((long*)c)) + 0x10);
    }
    
    internal static unsafe std.aso* zsr(std.ano* c)
    {
        return (std.aso*)c;
    }
    
    /// <summary>
    /// Returns a fixed value and ignores c. It equals the limit uqm checks before multiplying a
    /// count by 24.
    /// </summary>
    internal static unsafe ulong uax(std.ano* c)
    {
        return 768614336404564650UL;
    }

    internal static unsafe float ubb(std.akg* c)
    {
      // Reads the first four bytes at c as a float; c must point to at least four readable bytes.
      return *((float*)c);
    }

    internal static unsafe std.azf* ubg(std.azf* c)
    {
        // Returns its argument unchanged.
        return c;
    }
    internal static unsafe std.ats* ubh(std.ayd* c)
    {
        return (std.ats*)c;
    }
    /// <summary>
    /// Makes c refer to the slot _It by writing that address into c's first 8 bytes; nothing else
    /// in c is touched.
    /// </summary>
    internal static unsafe void ubi(std.aiv* c, el.@base.HitCounter** _It)
    {
        ((long*)c)[(int)(0u)] = ((long)_It);
    }
    /// <summary>
    /// The body is empty, so neither c nor _Right is changed by this call.
    /// </summary>
    internal static unsafe void ubj(std.aiv* c, std.aiv* _Right)
    {
    }

    /// <summary>
    /// Uses the same 8-byte-per-entry path as uap, differing only in the returned pointer type.
    /// </summary>
    internal static unsafe std.aje* ubm(std.awc* c, ulong _Count)
    {
      var p = _Count;
      if (p > 2305843009213693951UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 8L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.aje*)p_1;
      }
    }

    internal static unsafe std.atv* ubn(std.aye* c)
    {
        return (std.atv*)c;
    }
    /// <summary>
    /// Points c at _Pnode by writing its address into the first word, then returns c so the call
    /// can be chained. _Plist is accepted but never stored, so c keeps no reference to a list.
    /// </summary>
    internal static unsafe std.azg* ubo(std.azg* c, std.atu* _Pnode, std.awx* _Plist)
    {
        *((long*)c) = (long)_Pnode;
        return c;
    }

    /// <summary>
    /// Another 8-byte-per-entry allocator with the same limit, the same 4096-byte split and a null
    /// result for zero.
    /// </summary>
    internal static unsafe std.ajf* ubw(std.awf* c, ulong _Count)
    {
      var p = _Count;
      if (p > 2305843009213693951UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 8L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.ajf*)p_1;
      }
    }

    internal static unsafe std.atb* ubx(std.ayf* c)
    {
        return (std.atb*)c;
    }

    /// <summary>
    /// Same pattern as ubo: stores _Pnode's address, ignores _Plist and returns c.
    /// </summary>
    internal static unsafe std.azi* uby(std.azi* c, std.atx* _Pnode, std.awy* _Plist)
    {
        *((long*)c) = (long)_Pnode;
        return c;
    }
    /// <summary>
    /// Follows the address in c's first word and returns it plus 16, as uat does for its own types.
    /// </summary>
    internal static unsafe std.aqz* ubz(std.aqx* c)
    {
        return (std.aqz*)((*((long*)c)) + 0x10);
    }
    /// <summary>
    /// Returns a fixed constant; c is not read.
    /// </summary>
    internal static unsafe ulong ucc(std.aoa* c)
    {
        return 461168601842738790UL;
    }
    /// <summary>
    /// Reads the first four bytes at c as a float.
    /// </summary>
    internal static unsafe float ucf(std.akc* c)
    {
        return *((float*)c);
    }
    /// <summary>
    /// Uses the same 8-byte allocation path as uap, typed as std.ajg*.
    /// </summary>
    internal static unsafe std.ajg* uci(std.awh* c, ulong _Count)
    {
      var p = _Count;
      if (p > 2305843009213693951UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 8L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.ajg*)p_1;
      }
    }
    internal static unsafe std.atz* ucj(std.ayg* c)
    {
        return (std.atz*)c;
    }
    /// <summary>
    /// Writes _Pnode's address into c and returns c; _Plist is unused.
    /// </summary>
    internal static unsafe std.azj* uck(std.azj* c, std.aty* _Pnode, std.awz* _Plist)
    {
        *((long*)c) = (long)_Pnode;
        return c;
    }
    /// <summary>
    /// Returns the address held in c's first word plus 16.
    /// </summary>
    internal static unsafe std.ard* ucl(std.arb* c)
    {
        return (std.ard*)((*((long*)c)) + 0x10);
    }
    /// <summary>
    /// Uses the same 8-byte allocation path as uap, typed as std.ajh*.
    /// </summary>
    internal static unsafe std.ajh* uct(std.awk* c, ulong _Count)
    {
      var p = _Count;
      if (p > 2305843009213693951UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 8L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.ajh*)p_1;
      }
    }
    internal static unsafe std.auc* ucu(std.ayh* c)
    {
        return (std.auc*)c;
    }
    /// <summary>
    /// Writes _Pnode's address into c and returns c; _Plist is unused.
    /// </summary>
    internal static unsafe std.azl* ucv(std.azl* c, std.aub* _Pnode, std.axa* _Plist)
    {
        *((long*)c) = (long)_Pnode;
        return c;
    }
    internal static unsafe std.arh* ucw(std.arf* c)
    {
        return (std.arh*)((*((long*)c)) + 0x10);
    }
    /// <summary>
    /// Uses the same 8-byte allocation path as uap, typed as std.aji*.
    /// </summary>
    internal static unsafe std.aji* ude(std.awn* c, ulong _Count)
    {
      var p = _Count;
      if (p > 2305843009213693951UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 8L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.aji*)p_1;
      }
    }
    internal static unsafe std.asy* udf(std.ayi* c)
    {
        return (std.asy*)c;
    }
    /// <summary>
    /// Writes _Pnode's address into c and returns c; _Plist is unused.
    /// </summary>
    internal static unsafe std.azn* udg(std.azn* c, std.aue* _Pnode, std.axb* _Plist)
    {
        *((long*)c) = (long)_Pnode;
        return c;
    }
    internal static unsafe std.arl* udh(std.arj* c)
    {
        return (std.arl*)((*((long*)c)) + 0x10);
    }
    /// <summary>
    /// Returns a fixed value equal to the limit uor checks before multiplying by 56; c is not read.
    /// </summary>
    internal static unsafe ulong udk(std.aog* c)
    {
        return 329406144173384850UL;
    }
    internal static unsafe float udn(std.ajz* c)
    {
        return *((float*)c);
    }
    /// <summary>
    /// Uses the same 8-byte allocation path as uap, typed as std.ajj*.
    /// </summary>
    internal static unsafe std.ajj* udq(std.awp* c, ulong _Count)
    {
      var p = _Count;
      if (p > 2305843009213693951UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 8L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.ajj*)p_1;
      }
    }
    internal static unsafe std.aug* udr(std.ayj* c)
    {
        return (std.aug*)c;
    }
    /// <summary>
    /// Writes _Pnode's address into c and returns c; _Plist is unused.
    /// </summary>
    internal static unsafe std.azo* uds(std.azo* c, std.auf* _Pnode, std.axc* _Plist)
    {
        *((long*)c) = (long)_Pnode;
        return c;
    }
    internal static unsafe std.arp* udt(std.arn* c)
    {
        return (std.arp*)((*((long*)c)) + 0x10);
    }
    /// <summary>
    /// Writes _Where's address into d's first word and returns d. c is never read, so the result
    /// depends only on _Where.
    /// </summary>
    internal static unsafe std.arn* udw(std.aoi* c, std.arn* d, std.auf* _Where)
    {
        *((long*)d) = (long)_Where;
        return (std.arn*)d;
    }
    /// <summary>
    /// Copies c's first word into d, so d holds the same address as c, then returns d.
    /// </summary>
    internal static unsafe std.arn* tkh(std.aoi* c, std.arn* d)
    {
        *((long*)d) = (long)((long*)c)[(int)(0u)];
        return (std.arn*)d;
    }
    internal static unsafe std.azq* udx(std.axd* c)
    {
        return (std.azq*)c;
    }
    /// <summary>
    /// Returns c's address viewed as float*; unlike ubb, it reads nothing.
    /// </summary>
    internal static unsafe float* uec(std.apo* c)
    {
        return ((float*)c);
    }
    /// <summary>
    /// Compares two Level values by their first four bytes read as an int; c is unused. Two values
    /// with equal leading ints are equal here even if later bytes differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ued(std.azq* c, el.Level* _Left, el.Level* _Right)
    {
        return *((int*)_Left) == *((int*)_Right);
    }
    internal static unsafe std.auj* uee(std.apt* c)
    {
        return (std.auj*)c;
    }
    /// <summary>
    /// Stores the address _It in c's first word, in the same way ubi does for HitCounter slots.
    /// </summary>
    internal static unsafe void uef(std.aiw* c, el.Configuration** _It)
    {
        ((long*)c)[(int)(0u)] = ((long)_It);
    }

    /// <summary>
    /// Returns the same limit the 8-byte allocators check; c is not read.
    /// </summary>
    internal static unsafe ulong uek(std.aok* c)
    {
        return 2305843009213693951UL;
    }

    /// <summary>
    /// Uses the same 8-byte allocation path as uap, typed as std.ajk*.
    /// </summary>
    internal static unsafe std.ajk* uen(std.aws* c, ulong _Count)
    {
      var p = _Count;
      if (p > 2305843009213693951UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 8L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.ajk*)p_1;
      }
    }
    internal static unsafe std.asu* ueo(std.ayk* c)
    {
        return (std.asu*)c;
    }

    /// <summary>
    /// Returns a fixed constant; c is not read.
    /// </summary>
    internal static unsafe ulong uer(std.aop* c)
    {
        return 230584300921369395UL;
    }

    internal static unsafe float ueu(std.ajp* c)
    {
        return *((float*)c);
    }

    /// <summary>
    /// Returns c as float* without reading through it.
    /// </summary>
    internal static unsafe float* uev(std.apl* c)
    {
        return ((float*)c);
    }
    /// <summary>
    /// Adds _Off to the address held in c's first word and returns c. The offset is applied in raw
    /// bytes, not scaled by any element size: a stored 0x2000 with _Off = 24 becomes 0x2018.
    /// </summary>
    internal static unsafe std.es* uex(std.es* c, long _Off)
    {
        *((long*)c) = *((long*)c) + _Off;
        return c;
    }
    /// <summary>
    /// The body is empty; c is not touched.
    /// </summary>
    internal static unsafe void uff(std.ayo* c)
    {
    }
    /// <summary>
    /// Stores A_0's address in c's first word and returns c; A_1 is accepted but not stored.
    /// </summary>
    internal static unsafe std.avm* ufg(std.avm* c, std.aru* A_0, std.arv* A_1)
    {
        *((long*)c) = (long)A_0;
        return c;
    }

    /// <summary>
    /// Same as ufg for std.avl: keeps A_0, ignores A_1 and returns c.
    /// </summary>
    internal static unsafe std.avl* ufm(std.avl* c, std.aru* A_0, std.arv* A_1)
    {
        *((long*)c) = (long)A_0;
        return c;
    }
    /// <summary>
    /// Each method from uft through ugs ignores A_0 and returns c unchanged, so none of them writes
    /// anything into c.
    /// </summary>
    internal static unsafe std.avh* uft(std.avh* c, std.aqg* A_0)
    {
        return c;
    }
    internal static unsafe std.avk* ufu(std.avk* c, std.aqh* A_0)
    {
        return c;
    }
    internal static unsafe std.avp* ufv(std.avp* c, std.aqk* A_0)
    {
        return c;
    }
    internal static unsafe std.avs* ufw(std.avs* c, std.aql* A_0)
    {
        return c;
    }
    internal static unsafe std.avv* ufx(std.avv* c, std.aqm* A_0)
    {
        return c;
    }
    internal static unsafe std.avy* ufy(std.avy* c, std.aqq* A_0)
    {
        return c;
    }
    internal static unsafe std.awc* ufz(std.awc* c, std.aqw* A_0)
    {
        return c;
    }
    internal static unsafe std.awf* uga(std.awf* c, std.ara* A_0)
    {
        return c;
    }
    internal static unsafe std.awh* ugb(std.awh* c, std.are* A_0)
    {
        return c;
    }
    internal static unsafe std.awk* ugc(std.awk* c, std.ari* A_0)
    {
        return c;
    }
    internal static unsafe std.awn* ugd(std.awn* c, std.arm* A_0)
    {
        return c;
    }
    internal static unsafe std.awp* uge(std.awp* c, std.arq* A_0)
    {
        return c;
    }
    internal static unsafe std.aws* ugf(std.aws* c, std.ars* A_0)
    {
        return c;
    }
    internal static unsafe std.ato* ugg(std.ato* c, std.aqg* A_0)
    {
        return c;
    }
    internal static unsafe std.atp* ugh(std.atp* c, std.aqh* A_0)
    {
        return c;
    }
    internal static unsafe std.atj* ugi(std.atj* c, std.aqk* A_0)
    {
        return c;
    }
    internal static unsafe std.atq* ugj(std.atq* c, std.aql* A_0)
    {
        return c;
    }
    internal static unsafe std.atf* ugk(std.atf* c, std.aqm* A_0)
    {
        return c;
    }
    internal static unsafe std.aso* ugl(std.aso* c, std.aqq* A_0)
    {
        return c;
    }
    internal static unsafe std.atv* ugm(std.atv* c, std.aqw* A_0)
    {
        return c;
    }
    internal static unsafe std.atb* ugn(std.atb* c, std.ara* A_0)
    {
        return c;
    }
    internal static unsafe std.atz* ugo(std.atz* c, std.are* A_0)
    {
        return c;
    }
    internal static unsafe std.auc* ugp(std.auc* c, std.ari* A_0)
    {
        return c;
    }
    internal static unsafe std.asy* ugq(std.asy* c, std.arm* A_0)
    {
        return c;
    }
    internal static unsafe std.aug* ugr(std.aug* c, std.arq* A_0)
    {
        return c;
    }
    internal static unsafe std.asu* ugs(std.asu* c, std.ars* A_0)
    {
        return c;
    }
    /// <summary>
    /// Each method from ugt through ugz returns its argument unchanged.
    /// </summary>
    internal static unsafe std.aro* ugt(std.aro* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.arg* ugv(std.arg* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.arc* ugx(std.arc* _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.aqv* ugz(std.aqv* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reinterprets _Val as std.gc* at the same address.
    /// </summary>
    internal static unsafe std.gc* uhe(std.ame* _Val)
    {
      return (std.gc*)_Val;
    }

    internal static unsafe el.CustomFormatSpecifier* uhf(el.CustomFormatSpecifier* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Forwards _Ptr and c to zuh; the first argument is not read.
    /// </summary>
    internal static unsafe void uhg(std.apj* __unnamed000, el.CustomFormatSpecifier* _Ptr, el.CustomFormatSpecifier* c)
    {
        zuh(_Ptr, c);
    }
    internal static unsafe std.ane* uhh(std.ane* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Returns the given pointer unchanged.
    /// </summary>
    internal static unsafe el.Configuration** uhj(el.Configuration** _Val)
    {
        return _Val;
    }
    internal static unsafe std.azv* uhl(std.azv* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Passes _Ptr to uuz with 0 as the second argument; the first parameter is not read.
    /// </summary>
    internal static unsafe void uhm(std.ato* __unnamed000, std.azv* _Ptr)
    {
        uuz(_Ptr, 0u);
    }
    internal static unsafe std.ame* uhn(std.ame* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Passes _Ptr to uva with 0 as the second argument; the first parameter is not read.
    /// </summary>
    internal static unsafe void uho(std.atp* __unnamed000, std.ame* _Ptr)
    {
        uva(_Ptr, 0u);
    }
    internal static unsafe std.amc* uhp(std.amc* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Passes _Ptr to uvb with 0 as the second argument; the first parameter is not read.
    /// </summary>
    internal static unsafe void uhq(std.atq* __unnamed000, std.amc* _Ptr)
    {
        uvb(_Ptr, 0u);
    }
    /// <summary>
    /// Exchanges a pointer slot: saves the old *_Val, overwrites it with *_New_val and returns the
    /// saved value. The read has to come first, because after the write the old pointer would be
    /// lost. If both arguments name the same slot, the value is left as it was and returned.
    /// </summary>
    internal static unsafe std.app* uhs(std.app** _Val, std.app** _New_val)
    {
      std.app* _Result = (std.app*)((long*)_Val)[(int)(0u)];
      ((long*)_Val)[(int)(0u)] = (long)((long*)_New_val)[(int)(0u)];
      return _Result;
    }
    /// <summary>
    /// Copies the pointer stored at c into the slot at _Obj; both arguments must be non-null.
    /// </summary>
    internal static unsafe void uht(std.app** _Obj, std.app** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe el.@base.HitCounter*** uhv(el.@base.HitCounter*** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the HitCounter pointer held at c into _Obj.
    /// </summary>
    internal static unsafe void uhx(el.@base.HitCounter** _Obj, el.@base.HitCounter** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    /// <summary>
    /// Dereferences _Count and passes that value with _Al to vac, returning vac's result; _Count
    /// must not be null.
    /// </summary>
    internal static unsafe el.@base.HitCounter** uhy(std.ats* _Al, ulong* _Count)
    {
        return vac(_Al, *((ulong*)_Count));
    }
    /// <summary>
    /// Writes the pointer held at c into the slot _Ptr; the first parameter is not used.
    /// </summary>
    internal static unsafe void uhz(std.ats* __unnamed000, el.@base.HitCounter** _Ptr, el.@base.HitCounter** c)
    {
        ((long*)_Ptr)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    /// <summary>
    /// Reads and returns the HitCounter** stored at _It, one level of indirection below the
    /// argument.
    /// </summary>
    internal static unsafe el.@base.HitCounter** uib(el.@base.HitCounter*** _It)
    {
      return (el.@base.HitCounter**)((long*)_It)[(int)(0u)];
    }
    /// <summary>
    /// The bodies of uic, uid and uif are empty, so neither argument is affected.
    /// </summary>
    internal static unsafe void uic(std.atv* __unnamed000, std.aqu* _Ptr)
    {
    }
    internal static unsafe void uid(std.atz* __unnamed000, std.ard* _Ptr)
    {
    }
    internal static unsafe void uif(std.aug* __unnamed000, std.arp* _Ptr)
    {
    }
    /// <summary>
    /// Each method from uig through uin returns its argument unchanged.
    /// </summary>
    internal static unsafe el.Configuration*** uig(el.Configuration*** _Arg)
    {
        return _Arg;
    }
    internal static unsafe el.bj.__l2.akw* uii(el.bj.__l2.akw* _Arg)
    {
        return _Arg;
    }
    internal static unsafe el.bi.__l2.akv* uij(el.bi.__l2.akv* _Arg)
    {
        return _Arg;
    }
    internal static unsafe el.bg.__l2.akt* uik(el.bg.__l2.akt* _Arg)
    {
        return _Arg;
    }
    internal static unsafe el.bl.__l2.akr* uil(el.bl.__l2.akr* _Arg)
    {
        return _Arg;
    }
    internal static unsafe el.bk.__l2.akq* uim(el.bk.__l2.akq* _Arg)
    {
        return _Arg;
    }
    internal static unsafe el.bh.__l2.ako* uin(el.bh.__l2.ako* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Methods like this one take a _First/_Last pair but have empty bodies, so nothing in that
    /// range is visited or changed.
    /// </summary>
    internal static unsafe void uiq(std.aix** _First, std.aix** _Last)
    {
    }

    internal static unsafe void uis(std.aiy** _First, std.aiy** _Last)
    {
    }
    /// <summary>
    /// Each of these paired methods returns the pointer it is given without change.
    /// </summary>
    internal static unsafe std.aqj** uiv(std.aqj** _Val)
    {
        return _Val;
    }
    internal static unsafe std.aqj** uiw(std.aqj** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void uix(std.aja** _First, std.aja** _Last)
    {
    }

    internal static unsafe void uiz(std.ajb** _First, std.ajb** _Last)
    {
    }
    internal static unsafe std.apm** ujb(std.apm** _Val)
    {
        return _Val;
    }
    internal static unsafe std.apm** ujc(std.apm** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The body is empty; _Obj is not touched.
    /// </summary>
    internal static unsafe void uje(std.asa** _Obj)
    {
    }
    internal static unsafe el.LogBuilder** ujf(el.LogBuilder** _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.app** ujh(std.app** _Val)
    {
        return _Val;
    }
    internal static unsafe std.app** uji(std.app** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ujj(std.aje** _First, std.aje** _Last)
    {
    }

    internal static unsafe void ujl(std.ajf** _First, std.ajf** _Last)
    {
    }
    internal static unsafe std.atx** ujn(std.atx** _Val)
    {
        return _Val;
    }
    internal static unsafe std.atx** ujo(std.atx** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ujp(std.ajg** _First, std.ajg** _Last)
    {
    }

    internal static unsafe void ujr(std.ajh** _First, std.ajh** _Last)
    {
    }

    internal static unsafe void ujt(std.aji** _First, std.aji** _Last)
    {
    }
    internal static unsafe std.aue** ujv(std.aue** _Val)
    {
        return _Val;
    }
    internal static unsafe std.aue** ujw(std.aue** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ujx(std.ajj** _First, std.ajj** _Last)
    {
    }
    internal static unsafe std.apu** uka(std.apu** _Val)
    {
        return _Val;
    }
    internal static unsafe std.apu** ukb(std.apu** _Arg)
    {
        return _Arg;
    }
    internal static unsafe std.arp* ukc(std.arp* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Copies the pointer at c into _Obj, like uht.
    /// </summary>
    internal static unsafe void ukd(std.app** _Obj, std.app** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    /// <summary>
    /// Exchange with the same order as uhs: read old, write new, return old.
    /// </summary>
    internal static unsafe std.app* uke(std.app** _Val, std.app** _New_val)
    {
      std.app* _Result = (std.app*)((long*)_Val)[(int)(0u)];
      ((long*)_Val)[(int)(0u)] = (long)((long*)_New_val)[(int)(0u)];
      return _Result;
    }

    /// <summary>
    /// Exchange whose new value arrives as void**; the stored word is copied as-is with no type
    /// check, and the previous std.asa* is returned.
    /// </summary>
    internal static unsafe std.asa* ukf(std.asa** _Val, void** _New_val)
    {
      std.asa* _Result = (std.asa*)((long*)_Val)[(int)(0u)];
      ((long*)_Val)[(int)(0u)] = (long)((long*)_New_val)[(int)(0u)];
      return _Result;
    }

    /// <summary>
    /// Each of ukh, uki, ukj and ukk follows the same read-old, write-new, return-old order for its
    /// own node pointer type.
    /// </summary>
    internal static unsafe std.atu* ukh(std.atu** _Val, void** _New_val)
    {
      std.atu* _Result = (std.atu*)((long*)_Val)[(int)(0u)];
      ((long*)_Val)[(int)(0u)] = (long)((long*)_New_val)[(int)(0u)];
      return _Result;
    }

    internal static unsafe std.aty* uki(std.aty** _Val, void** _New_val)
    {
      std.aty* _Result = (std.aty*)((long*)_Val)[(int)(0u)];
      ((long*)_Val)[(int)(0u)] = (long)((long*)_New_val)[(int)(0u)];
      return _Result;
    }

    internal static unsafe std.aub* ukj(std.aub** _Val, void** _New_val)
    {
      std.aub* _Result = (std.aub*)((long*)_Val)[(int)(0u)];
      ((long*)_Val)[(int)(0u)] = (long)((long*)_New_val)[(int)(0u)];
      return _Result;
    }

    internal static unsafe std.auf* ukk(std.auf** _Val, void** _New_val)
    {
      std.auf* _Result = (std.auf*)((long*)_Val)[(int)(0u)];
      ((long*)_Val)[(int)(0u)] = (long)((long*)_New_val)[(int)(0u)];
      return _Result;
    }

    /// <summary>
    /// Each of the following two-argument methods with _Obj and c copies the first word at c into
    /// _Obj, for its own pointer type.
    /// </summary>
    internal static unsafe void ukl(std.atn** _Obj, std.atn** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void ukm(std.aru** _Obj, std.aru** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }
    /// <summary>
    /// Returns _Val unchanged; uko does the same.
    /// </summary>
    internal static unsafe std.arv* ukn(std.arv* _Val)
    {
        return _Val;
    }
    internal static unsafe std.arv* uko(std.arv* _Val)
    {
        return _Val;
    }

    internal static unsafe void ukp(std.aqj** _Obj, std.aqj** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void ukq(std.arx** _Obj, std.arx** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void ukr(std.apm** _Obj, std.apm** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void uks(std.asa** _Obj, std.asa** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    /// <summary>
    /// The body is empty; the range is not visited.
    /// </summary>
    internal static unsafe void uku(std.ajm* _First, std.ajm* _Last)
    {
    }

    /// <summary>
    /// Releases _Ptr through delete with a fixed size of 56 bytes; _Al is not read, so the size
    /// does not depend on the allocator.
    /// </summary>
    internal static unsafe void ukw(std.baj* _Al, std.apq* _Ptr)
    {
      delete((void*)_Ptr, 56UL);
    }

    /// <summary>
    /// Returns _Ptr with the same type and address.
    /// </summary>
    internal static unsafe el.@base.HitCounter** uky(el.@base.HitCounter** _Ptr)
    {
      return (el.@base.HitCounter**)_Ptr;
    }

    internal static unsafe void ukz(std.atu** _Obj, std.atu** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void ula(std.atu** _Obj, std.atu** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }
    internal static unsafe void ulb(std.atx** _Obj, std.atx** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void ulc(std.aty** _Obj, std.aty** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void uld(std.aty** _Obj, std.aty** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void ule(std.aub** _Obj, std.aub** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void ulf(std.aub** _Obj, std.aub** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void ulg(std.aue** _Obj, std.aue** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void ulh(std.auf** _Obj, std.auf** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    internal static unsafe void uli(std.auf** _Obj, std.auf** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    /// <summary>
    /// Returns _Ptr unchanged.
    /// </summary>
    internal static unsafe el.Configuration** ulj(el.Configuration** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void ulk(std.apu** _Obj, std.apu** c)
    {
        ((long*)_Obj)[(int)(0u)] = (long)((long*)c)[(int)(0u)];
    }

    /// <summary>
    /// Every single-argument method from ulm through umz has an empty body and leaves c unchanged.
    /// </summary>
    internal static unsafe void ulm(std.bai* c)
    {
    }
    internal static unsafe void ulp(std.bah* c)
    {
    }
    internal static unsafe void uls(std.bag* c)
    {
    }
    internal static unsafe void ulv(std.baf* c)
    {
    }
    internal static unsafe void uly(std.bae* c)
    {
    }
    internal static unsafe void umb(std.bad* c)
    {
    }
    internal static unsafe void ume(std.bac* c)
    {
    }
    internal static unsafe void umh(std.bab* c)
    {
    }
    internal static unsafe void umk(std.baa* c)
    {
    }
    internal static unsafe void umn(std.azz* c)
    {
    }
    internal static unsafe void umq(std.azy* c)
    {
    }
    internal static unsafe void umt(std.azx* c)
    {
    }
    internal static unsafe void umw(std.azw* c)
    {
    }
    internal static unsafe void umz(std.azu* c)
    {
    }
    /// <summary>
    /// Reinterprets _Val as std.gc* at the same address.
    /// </summary>
    internal static unsafe std.gc* unc(std.alp* _Val)
    {
        return (std.gc*)_Val;
    }

    internal static unsafe std.atn* unv(std.ato* c, ulong _Count)
    {
      var p = _Count;
      if (p > 288230376151711743UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 64L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.atn*)p_1;
      }
    }

    /// <summary>
    /// Uses the same 64-byte-per-entry path as unv, typed as std.aru*.
    /// </summary>
    internal static unsafe std.aru* uny(std.atp* c, ulong _Count)
    {
      var p = _Count;
      if (p > 288230376151711743UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 64L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.aru*)p_1;
      }
    }

    /// <summary>
    /// Returns the same limit the 8-byte allocators check; c is not read.
    /// </summary>
    internal static unsafe ulong uoe(std.amo* c)
    {
        return 2305843009213693951UL;
    }

    /// <summary>
    /// Guard cleanup: reads the first word as an address and passes it to rtj only when it is
    /// nonzero. Zeroing that word beforehand skips the call, and a guard armed with a null target
    /// does nothing.
    /// </summary>
    internal static unsafe void uof(std.alh._Clear_guard* c)
    {
        ulong count = (ulong)((long*)c)[(int)(0u)];
        if (count != 0UL)
        {
            rtj(count);
        }
    }

    /// <summary>
    /// Arms the guard by storing _Target_'s address in its first word; uof is the cleanup that
    /// later acts on that stored address.
    /// </summary>
    internal static unsafe std.alh._Clear_guard* uog(std.alh._Clear_guard* c, std.alh* _Target_)
    {
        ((long*)c)[(int)(0u)] = ((long)_Target_);
        return c;
    }

    /// <summary>
    /// Negation of uoi: true when the two first words hold different addresses.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool uoh(std.avq* c, std.avq* _Right)
    {
        return !(((long*)c)[(int)(0u)] == ((long*)_Right)[(int)(0u)]);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool uoi(std.avq* c, std.avq* _Right)
    {
        return ((long*)c)[(int)(0u)] == ((long*)_Right)[(int)(0u)];
    }

    /// <summary>
    /// Returns the address in c's first word plus 16, the same offset that uon uses for std.aiz.
    /// </summary>
    internal static unsafe std.amr* uol(std.avq* c)
    {
        return (std.amr*)((*((long*)c)) + 0x10);
    }
    internal static unsafe std.amr* uon(std.aiz* c)
    {
        return (std.amr*)((*((long*)c)) + 0x10);
    }

    /// <summary>
    /// Returns the limit that uor checks for the same std.atj allocator type; A_0 is not read.
    /// </summary>
    internal static unsafe ulong uoq(std.atj* A_0)
    {
        return 329406144173384850UL;
    }

    internal static unsafe std.aqj* uor(std.atj* c, ulong _Count)
    {
      var p = _Count;
      if (p > 329406144173384850UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 56L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.aqj*)p_1;
      }
    }

    /// <summary>
    /// Reinterprets c as std.atj* at the same address.
    /// </summary>
    internal static unsafe std.atj* zsl(std.ams* c)
    {
        return (std.atj*)c;
    }
    
    internal static unsafe float* zsm(std.alh* c)
    {
        return ((float*)c);
    }

    /// <summary>
    /// Uses the same 64-byte-per-entry path as unv, typed as std.arx*.
    /// </summary>
    internal static unsafe std.arx* uox(std.atq* c, ulong _Count)
    {
      var p = _Count;
      if (p > 288230376151711743UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 64L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.arx*)p_1;
      }
    }
    internal static unsafe ulong uoz(std.amx* c)
    {
        return 2305843009213693951UL;
    }
    /// <summary>
    /// Same guard cleanup as uof for std.akk, calling uzh when the stored address is nonzero.
    /// </summary>
    internal static unsafe void upa(std.akk._Clear_guard* c)
    {
        ulong count = (ulong)((long*)c)[(int)(0u)];
        if (count != 0UL)
        {
            uzh(count);
        }
    }
    /// <summary>
    /// Arms the std.akk guard with _Target_'s address for upa to act on.
    /// </summary>
    internal static unsafe std.akk._Clear_guard* upb(std.akk._Clear_guard* c, std.akk* _Target_)
    {
        ((long*)c)[(int)(0u)] = ((long)_Target_);
        return c;
    }
    /// <summary>
    /// True when the first words differ; upd is its negation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool upc(std.avw* c, std.avw* _Right)
    {
        return !(((long*)c)[(int)(0u)] == ((long*)_Right)[(int)(0u)]);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool upd(std.avw* c, std.avw* _Right)
    {
        return ((long*)c)[(int)(0u)] == ((long*)_Right)[(int)(0u)];
    }
    /// <summary>
    /// Returns the address in c's first word plus 16; upi does the same for std.ajb.
    /// </summary>
    internal static unsafe std.ana* upg(std.avw* c)
    {
        return (std.ana*)((*((long*)c)) + 0x10);
    }
    internal static unsafe std.ana* upi(std.ajb* c)
    {
        return (std.ana*)((*((long*)c)) + 0x10);
    }
    /// <summary>
    /// Returns the limit upm enforces for the same std.atf type; A_0 is not read.
    /// </summary>
    internal static unsafe ulong upl(std.atf* A_0)
    {
        return 288230376151711743UL;
    }

    /// <summary>
    /// Uses the 64-byte-per-entry path with the limit from upl; a count of 64 reaches 4096 bytes
    /// and switches to odb.
    /// </summary>
    internal static unsafe std.apm* upm(std.atf* c, ulong _Count)
    {
      var p = _Count;
      if (p > 288230376151711743UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 64L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.apm*)p_1;
      }
    }

    internal static unsafe std.atf* zso(std.anb* c)
    {
        return (std.atf*)c;
    }
    
    internal static unsafe float* zsp(std.akk* c)
    {
        return ((float*)c);
    }
    internal static unsafe std.axs* upt(std.bar* c)
    {
        return (std.axs*)c;
    }
    /// <summary>
    /// The body is empty, so _Ptr is neither read nor released.
    /// </summary>
    internal static unsafe void upu(std.asb* c, std.asa* _Ptr)
    {
    }
    /// <summary>
    /// Returns the same value as uor's limit; c is not read.
    /// </summary>
    internal static unsafe ulong upw(std.aqp* c)
    {
        return 329406144173384850UL;
    }

    /// <summary>
    /// upy returns the address of c's leading float, and uqb below reads its value.
    /// </summary>
    internal static unsafe float* upy(std.ang* c)
    {
        return ((float*)c);
    }

    internal static unsafe float uqb(std.ang* c)
    {
        return *((float*)c);
    }

    internal static unsafe ulong uqe(std.ank* c)
    {
        return 2305843009213693951UL;
    }

    internal static unsafe std.aso* ztv(std.ayc* c)
    {
        return (std.aso*)c;
    }

    /// <summary>
    /// True when the two first words hold different addresses; the negation of uar.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool uqf(std.ajc* c, std.ajc* _Right)
    {
        return !(((long*)c)[(int)(0u)] == ((long*)_Right)[(int)(0u)]);
    }
    internal static unsafe std.ann* uqi(std.ajd* c)
    {
        return (std.ann*)((*((long*)c)) + 0x10);
    }
    internal static unsafe ulong uql(std.aso* A_0)
    {
        return 768614336404564650UL;
    }

    internal static unsafe std.app* uqm(std.aso* c, ulong _Count)
    {
      var p = _Count;
      if (p > 768614336404564650UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 24L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.app*)p_1;
      }
    }

    internal static unsafe float* zss(std.akg* c)
    {
        return ((float*)c);
    }
    internal static unsafe std.bau* uqr(std.bat* c)
    {
        return (std.bau*)c;
    }
    internal static unsafe std.baj* uqv(std.aqs* c)
    {
        return (std.baj*)c;
    }
    /// <summary>
    /// Copies c's first word into d and returns d, leaving c untouched.
    /// </summary>
    internal static unsafe std.ajm* uqw(std.aqs* c, std.ajm* d)
    {
        *((long*)d) = (long)((long*)c)[(int)(0u)];
        return (std.ajm*)d;
    }
    internal static unsafe float* uqy(std.ans* c)
    {
        return ((float*)c);
    }

    internal static unsafe ulong urf(std.anw* c)
    {
        return 2305843009213693951UL;
    }

    internal static unsafe std.ats* urg(std.ats* c)
    {
        return c;
    }

    internal static unsafe std.atu* urj(std.atv* c, ulong _Count)
    {
      var p = _Count;
      if (p > 576460752303423487UL)
      {
        npe();
      }
      {
        ulong count = (ulong)(_Count * 32L);
        void* p_1 = (count == 0UL) ? default(void*) : ((count < 4096UL) ? @new(count) : odb(count));
        return (std.atu*)p_1;
      }
    }

    /// <summary>
    /// Returns the same value as urj's limit; c is not read.
    /// </summary>
    internal static unsafe ulong urk(std.any* c)
    {
        return 576460752303423487UL;
    }

    /// <summary>
    /// Reads the first four bytes at c as a float.
    /// </summary>
    internal static unsafe float uro(std.akd* c)
    {
        return *((float*)c);
    }

    internal static unsafe ulong urr(std.anz* c)
    {
        return 2305843009213693951UL;
    }

    /// <summary>
    /// Same guard cleanup as uof for std.akc, calling vax only when the stored address is nonzero.
    /// </summary>
    internal static unsafe void urs(std.akc._Clear_guard* c)
    {
        ulong count = (ulong)((long*)c)[(int)(0u)];
        if (count != 0UL)
        {
            vax(count);
        }
    }

    /// <summary>
    /// Arms the std.akc guard by storing _Target_'s address for urs.
    /// </summary>
    internal static unsafe std.akc._Clear_guard* urt(std.akc._Clear_guard* c, std.akc* _Target_)
    {
        ((long*)c)[(int)(0u)] = ((long)_Target_);
        return c;
    }
    /// <summary>
    /// True when the two first words differ; urv is its negation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool uru(std.azi* c, std.azi* _Right)
    {
        return !(((long*)c)[(int)(0u)] == ((long*)_Right)[(int)(0u)]);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool urv(std.azi* c, std.azi* _Right)
    {
        return ((long*)c)[(int)(0u)] == ((long*)_Right)[(int)(0u)];
    }

    /// <summary>
    /// Returns the address in c's first word plus 16; usa applies the same offset for std.ajf.
    /// </summary>
    internal static unsafe std.aqz* ury(std.azi* c)
    {
        return (std.aqz*)((*((long*)c)) + 0x10);
    }
    internal static unsafe std.aqz* usa(std.ajf* c)
    {
        return (std.aqz*)((*((long*)c)) + 0x10);
    }

    /// <summary>
    /// Returns a fixed constant; A_0 is not read.
    /// </summary>
    internal static unsafe ulong usd(std.atb* A_0)
    {
        return 461168601842738790UL;
    }
}
