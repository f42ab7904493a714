/*
 * Holds shared static state and the native entry points the program calls. Every field is a static
 * marked FixedAddressValueType, so it stays at one address for its whole lifetime, starts zeroed
 * or null, and is shared by all threads with no locking implied. Every method is an extern
 * P/Invoke bound on first call to a C runtime, C++ support, kernel32, Winsock, WinINet, shell,
 * sound or clipboard export. Callers must keep each API's order: startup before sockets and
 * cleanup after, open-connect-request-send-read-close for web requests, open-enumerate-close for
 * the clipboard, and first-next-close for folder searches.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static at one address that never moves while the field
	/// exists, so a pointer taken to it stays valid, including one handed to native code for the
	/// length of a call or longer. Every field below carries the same attribute for that reason.
	/// Like any static it starts at zero, and nothing here makes reads or writes atomic or ordered
	/// across threads.
	/// </summary>
	[FixedAddressValueType]
	internal static int atu;

	[FixedAddressValueType]
	internal static double atx;

	/// <summary>
	/// Four fields share the b.Progress.State type (atz, aug, aul, auo); each is its own static
	/// slot, so assigning one leaves the other three as they were.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State atz;

	[FixedAddressValueType]
	internal static double aub;

	[FixedAddressValueType]
	internal static bool auc;

	[FixedAddressValueType]
	internal static b.Progress.State aug;

	[FixedAddressValueType]
	internal static int aui;

	[FixedAddressValueType]
	internal static b.Progress.State aul;

	[FixedAddressValueType]
	internal static b.Progress.State auo;

	/// <summary>
	/// Unsigned 32-bit, so it can never hold a negative value; subtracting 1 from 0 wraps to
	/// 4294967295 instead of going below zero.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static b.i auq;

	/// <summary>
	/// A pointer to delegate*&lt;void&gt; slots, unmanaged function pointers taking and returning
	/// nothing. Calling through a slot jumps straight to the target with no delegate object, and
	/// the garbage collector neither tracks nor keeps alive whatever the slots point at.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Same pointer type as __onexitbegin_app_domain; since both are pointers to
	/// delegate*&lt;void&gt;, subtracting one from the other in unsafe code yields a count of
	/// slots, not of bytes.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal static k aut;

	/// <summary>
	/// Many fields below share the struct types _s__RTTICompleteObjectLocator,
	/// _s__RTTIClassHierarchyDescriptor, _s__RTTIBaseClassDescriptor2, _s__CatchableType and
	/// _s__ThrowInfo. Each is a separate fixed-address static, so two of them compare unequal by
	/// address even when their contents match.
	/// </summary>
	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator auv;

	[FixedAddressValueType]
	internal static a.l aux;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor auy;

	[FixedAddressValueType]
	internal static m ava;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 avd;

	[FixedAddressValueType]
	internal static __type_info_node __type_info_root_node;

	[FixedAddressValueType]
	internal static _s__CatchableType avk;

	[FixedAddressValueType]
	internal static v avl;

	[FixedAddressValueType]
	internal static a.w avn;

	[FixedAddressValueType]
	internal static z avo;

	[FixedAddressValueType]
	internal static a.w avq;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator avr;

	/// <summary>
	/// _s__ThrowInfo is the struct type that _CxxThrowException takes by pointer as its second
	/// argument, so the address of a field like this one can be passed there directly without
	/// pinning.
	/// </summary>
	[FixedAddressValueType]
	internal static _s__ThrowInfo avs;

	[FixedAddressValueType]
	internal static a.w avu;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 avw;

	[FixedAddressValueType]
	internal static uint avx;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor avy;

	[FixedAddressValueType]
	internal static v awa;

	[FixedAddressValueType]
	internal static aa awc;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 awd;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 awe;

	[FixedAddressValueType]
	internal static _s__CatchableType awi;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor awj;

	/// <summary>
	/// A raw byte pointer; the attribute fixes only the address of this pointer field, not the
	/// memory it points at, so whoever assigns it owns the pointee's lifetime and must keep it
	/// valid while the pointer is read.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static sbyte* awm;

	[FixedAddressValueType]
	internal static ab awo;

	[FixedAddressValueType]
	internal static aa aws;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor awt;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator awv;

	[FixedAddressValueType]
	internal static k awy;

	[FixedAddressValueType]
	internal static std.bad_alloc axb;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator axc;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor ayt;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor ayv;

	[FixedAddressValueType]
	internal static dl ayx;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor ayz;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator azb;

	/// <summary>
	/// Same pointer type, std.cy*, that CoutFunc, ClogFunc and CerrFunc return, so any of those
	/// results can be stored here without a cast.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static std.cy* azc;

	[FixedAddressValueType]
	internal static dl aze;

	[FixedAddressValueType]
	internal static dm azf;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 azg;

	[FixedAddressValueType]
	internal static dn azi;

	[FixedAddressValueType]
	internal static dl azj;

	[FixedAddressValueType]
	internal static v azl;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor azn;

	[FixedAddressValueType]
	internal static _s__ThrowInfo azp;

	[FixedAddressValueType]
	internal static dp azq;

	/// <summary>
	/// Same pointer type, std.locale.LocaleId*, that the imported IdFunc entry points return, so
	/// their results fit here without a cast.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static std.locale.LocaleId* azs;

	[FixedAddressValueType]
	internal static _s__ThrowInfo azv;

	[FixedAddressValueType]
	internal static dq azw;

	[FixedAddressValueType]
	internal static a.dr azy;

	[FixedAddressValueType]
	internal static a.ds azz;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor baa;

	[FixedAddressValueType]
	internal static dq bab;

	[FixedAddressValueType]
	internal static a.w bad;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor baf;

	[FixedAddressValueType]
	internal static _s__CatchableType bag;

	[FixedAddressValueType]
	internal static _s__ThrowInfo bai;

	[FixedAddressValueType]
	internal static dt baj;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bal;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bam;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bao;

	[FixedAddressValueType]
	internal static a.du baq;

	[FixedAddressValueType]
	internal static dv bas;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bau;

	[FixedAddressValueType]
	internal static z bav;

	[FixedAddressValueType]
	internal static a.dw bax;

	[FixedAddressValueType]
	internal static dx bay;

	[FixedAddressValueType]
	internal static ab baz;

	[FixedAddressValueType]
	internal static a.w bbb;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bbd;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bbf;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bbh;

	[FixedAddressValueType]
	internal static dz bbi;

	[FixedAddressValueType]
	internal static dp bbk;

	[FixedAddressValueType]
	internal static dl bbl;

	[FixedAddressValueType]
	internal static _s__ThrowInfo bbm;

	[FixedAddressValueType]
	internal static a.l bbn;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bbq;

	[FixedAddressValueType]
	internal static a.w bbs;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bbu;

	[FixedAddressValueType]
	internal unsafe static std.locale.LocaleId* bbw;

	[FixedAddressValueType]
	internal static dm bby;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bbz;

	[FixedAddressValueType]
	internal static aa bca;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bcc;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bce;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bcf;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bcg;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bch;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bci;

	[FixedAddressValueType]
	internal static k bcj;

	[FixedAddressValueType]
	internal static ea bcl;

	[FixedAddressValueType]
	internal static eb bcm;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bco;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bcp;

	[FixedAddressValueType]
	internal static aa bcq;

	[FixedAddressValueType]
	internal static a.l bcr;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bcs;

	[FixedAddressValueType]
	internal static dl bcu;

	[FixedAddressValueType]
	internal static dp bcv;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bcw;

	[FixedAddressValueType]
	internal static dm bcx;

	[FixedAddressValueType]
	internal static k bcz;

	[FixedAddressValueType]
	internal static aa bda;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bdb;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bdc;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bdd;

	[FixedAddressValueType]
	internal static ec bdf;

	/// <summary>
	/// Same pointer type, std.db*, that WclogFunc, WcerrFunc and WcoutFunc return.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static std.db* bdg;

	[FixedAddressValueType]
	internal static dm bdi;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bdl;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bdn;

	[FixedAddressValueType]
	internal static a.l bdo;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bdq;

	[FixedAddressValueType]
	internal static k bds;

	[FixedAddressValueType]
	internal static dl bdu;

	[FixedAddressValueType]
	internal static aa bdv;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bdx;

	[FixedAddressValueType]
	internal static ed bdz;

	[FixedAddressValueType]
	internal static aa bea;

	[FixedAddressValueType]
	internal static a.w bec;

	[FixedAddressValueType]
	internal static dp bef;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 beh;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bej;

	[FixedAddressValueType]
	internal static _s__CatchableType bek;

	[FixedAddressValueType]
	internal static dl bem;

	/// <summary>
	/// Same pointer type, std.cw*, that WcinFunc returns.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static std.cw* beo;

	[FixedAddressValueType]
	internal static a.l beq;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bes;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 beu;

	[FixedAddressValueType]
	internal static a.ef bev;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bew;

	[FixedAddressValueType]
	internal static a.eg bex;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bez;

	[FixedAddressValueType]
	internal static dl bfa;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bfc;

	[FixedAddressValueType]
	internal static v bfe;

	[FixedAddressValueType]
	internal static a.w bfg;

	[FixedAddressValueType]
	internal static v bfh;

	/// <summary>
	/// An int pointer, the result type of IndexFunc, InitCountFunc, IdCountFunc and BadOffFunc;
	/// writing through it changes the pointee, not this field.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static int* bfi;

	[FixedAddressValueType]
	internal static dl bfk;

	[FixedAddressValueType]
	internal static a.dr bfl;

	[FixedAddressValueType]
	internal static a.w bfn;

	[FixedAddressValueType]
	internal static eh bfp;

	[FixedAddressValueType]
	internal static _s__CatchableType bfr;

	/// <summary>
	/// A long pointer, matching FpzFunc's result and the position argument of fgetpos and fsetpos,
	/// which both work with 64-bit positions.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static long* bft;

	[FixedAddressValueType]
	internal static a.ef bfv;

	[FixedAddressValueType]
	internal static dl bfx;

	/// <summary>
	/// Null until assigned, since statics start zeroed; its type std.locale.facet* is what
	/// RegisterFacet accepts, so a null check must come before it is dereferenced or registered.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static std.locale.facet* CachedCtypeFacet;

	/// <summary>
	/// A bool pointer, the result type of SyncFunc.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static bool* bga;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bgc;

	[FixedAddressValueType]
	internal static a.eg bge;

	[FixedAddressValueType]
	internal static a.l bgg;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bgj;

	[FixedAddressValueType]
	internal static dn bgk;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bgm;

	[FixedAddressValueType]
	internal static ea bgp;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bgq;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bgs;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bgt;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bgv;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bgy;

	[FixedAddressValueType]
	internal static dz bgz;

	[FixedAddressValueType]
	internal static dp bha;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bhb;

	[FixedAddressValueType]
	internal static dx bhd;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bhe;

	[FixedAddressValueType]
	internal static a.l bhf;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bhh;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bhi;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bhk;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bhm;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bhp;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bhs;

	[FixedAddressValueType]
	internal static a.dw bht;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bhv;

	/// <summary>
	/// Same pointer type, std.cv*, that CinFunc returns.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static std.cv* bhx;

	[FixedAddressValueType]
	internal static dl bhz;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bia;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bic;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bid;

	[FixedAddressValueType]
	internal static _s__CatchableType bif;

	[FixedAddressValueType]
	internal static ea bih;

	[FixedAddressValueType]
	internal static z bij;

	[FixedAddressValueType]
	internal static a.w bik;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bil;

	[FixedAddressValueType]
	internal unsafe static std.cy* bim;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bio;

	[FixedAddressValueType]
	internal static dp bip;

	[FixedAddressValueType]
	internal static a.l bir;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bis;

	[FixedAddressValueType]
	internal static dv bit;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor biu;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor biv;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 biw;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor biy;

	[FixedAddressValueType]
	internal static dt biz;

	[FixedAddressValueType]
	internal static a.w bjb;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bjd;

	[FixedAddressValueType]
	internal static dl bje;

	[FixedAddressValueType]
	internal static k bjf;

	[FixedAddressValueType]
	internal static dp bjg;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bjh;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bjj;

	[FixedAddressValueType]
	internal static ei bjl;

	[FixedAddressValueType]
	internal static ab bjn;

	[FixedAddressValueType]
	internal static eb bjo;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bjp;

	[FixedAddressValueType]
	internal static a.l bjr;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bjt;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bjx;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bjz;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bka;

	[FixedAddressValueType]
	internal unsafe static sbyte* bkc;

	[FixedAddressValueType]
	internal static ej bke;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bkf;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bkh;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bki;

	[FixedAddressValueType]
	internal static a.dr bkj;

	[FixedAddressValueType]
	internal static dl bkk;

	/// <summary>
	/// A pointer to a std.locale._Locimp pointer, the result type of ClocptrFunc; one dereference
	/// yields the _Locimp pointer, a second reaches the object itself.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static std.locale._Locimp** bkn;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bkp;

	[FixedAddressValueType]
	internal unsafe static std.locale.LocaleId* bks;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bku;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bkv;

	[FixedAddressValueType]
	internal static a.w bkx;

	[FixedAddressValueType]
	internal static a.ef bkz;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor blf;

	[FixedAddressValueType]
	internal unsafe static int* blh;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator blj;

	[FixedAddressValueType]
	internal static dl bln;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator blo;

	[FixedAddressValueType]
	internal static dm blq;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bls;

	/// <summary>
	/// Null until assigned, like CachedCtypeFacet beside it; both have the facet pointer type, so
	/// either can go to RegisterFacet once set.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static std.locale.facet* CachedLocaleFacet;

	[FixedAddressValueType]
	internal static _s__CatchableType blw;

	[FixedAddressValueType]
	internal unsafe static std.locale.facet* bly;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bmb;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bmf;

	[FixedAddressValueType]
	internal static aa bmg;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bmh;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bmk;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bml;

	[FixedAddressValueType]
	internal static k bmn;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bmq;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bmr;

	[FixedAddressValueType]
	internal static a.w bmt;

	[FixedAddressValueType]
	internal unsafe static std.locale.LocaleId* bmy;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bna;

	[FixedAddressValueType]
	internal static a.l bnd;

	[FixedAddressValueType]
	internal static dq bne;

	[FixedAddressValueType]
	internal static a.ef bng;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bnl;

	[FixedAddressValueType]
	internal static _s__ThrowInfo bno;

	[FixedAddressValueType]
	internal static a.ef bnp;

	[FixedAddressValueType]
	internal unsafe static int* bnr;

	[FixedAddressValueType]
	internal static _s__ThrowInfo bnt;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bnu;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bnv;

	[FixedAddressValueType]
	internal static dl bnx;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator boa;

	[FixedAddressValueType]
	internal static a.l boc;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator boe;

	[FixedAddressValueType]
	internal static a.w bof;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 boh;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bor;

	[FixedAddressValueType]
	internal static aa bot;

	[FixedAddressValueType]
	internal static _s__CatchableType bow;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bpc;

	[FixedAddressValueType]
	internal static _s__CatchableType bpe;

	[FixedAddressValueType]
	internal static ec bpl;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bpn;

	[FixedAddressValueType]
	internal static dn bpr;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bpt;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bpu;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bpx;

	[FixedAddressValueType]
	internal static dl bpz;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bqb;

	[FixedAddressValueType]
	internal static dq bqd;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 bqg;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator bqi;

	[FixedAddressValueType]
	internal static dt bqj;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bql;

	[FixedAddressValueType]
	internal static a.l bqm;

	[FixedAddressValueType]
	internal static a.l bqq;

	[FixedAddressValueType]
	internal static a.ef bqs;

	[FixedAddressValueType]
	internal static a.w bqv;

	[FixedAddressValueType]
	internal unsafe static int* LocaleIdCounter;

	[FixedAddressValueType]
	internal unsafe static std.cy* bqy;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 brc;

	[FixedAddressValueType]
	internal static a.ds brg;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 brh;

	[FixedAddressValueType]
	internal unsafe static std.locale.LocaleId* brk;

	[FixedAddressValueType]
	internal static dv brq;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator brr;

	[FixedAddressValueType]
	internal static dz bru;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor brw;

	[FixedAddressValueType]
	internal unsafe static std.db* bry;

	[FixedAddressValueType]
	internal static a.l bsb;

	[FixedAddressValueType]
	internal static ea bsd;

	[FixedAddressValueType]
	internal static aa bsg;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor bsi;

	[FixedAddressValueType]
	internal static dz bsm;

	[FixedAddressValueType]
	internal static dl bsn;

	[FixedAddressValueType]
	internal unsafe static std.db* bts;

	[FixedAddressValueType]
	internal static a.w bup;

	[FixedAddressValueType]
	internal static uint bzq;

	[FixedAddressValueType]
	internal static uint bzr;

	[FixedAddressValueType]
	internal static int bzs;

	[FixedAddressValueType]
	internal static uint bzt;

	[FixedAddressValueType]
	internal static uint bzu;

	[FixedAddressValueType]
	internal static uint bzv;

	[FixedAddressValueType]
	internal static uint bzw;

	[FixedAddressValueType]
	internal static uint bzx;

	[FixedAddressValueType]
	internal static uint bzy;

	[FixedAddressValueType]
	internal static uint bzz;

	[FixedAddressValueType]
	internal static a.ip caa;

	[FixedAddressValueType]
	internal unsafe static sbyte* cac;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator caq;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cas;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cau;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor caw;

	[FixedAddressValueType]
	internal static dl cay;

	[FixedAddressValueType]
	internal static aa cba;

	[FixedAddressValueType]
	internal static k cbc;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cbe;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cbg;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cbi;

	[FixedAddressValueType]
	internal static jk cbk;

	[FixedAddressValueType]
	internal static jl cbm;

	[FixedAddressValueType]
	internal static jm cbo;

	[FixedAddressValueType]
	internal static a.l cbq;

	[FixedAddressValueType]
	internal static a.ip cbs;

	[FixedAddressValueType]
	internal unsafe static sbyte* cbu;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator ccc;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cce;

	[FixedAddressValueType]
	internal static aa ccg;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cci;

	[FixedAddressValueType]
	internal static jk cck;

	[FixedAddressValueType]
	internal static a.l ccm;

	[FixedAddressValueType]
	internal static a.ip cco;

	[FixedAddressValueType]
	internal unsafe static sbyte* ccq;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator ccs;

	[FixedAddressValueType]
	internal static a.l ccu;

	[FixedAddressValueType]
	internal static a.ip ccw;

	[FixedAddressValueType]
	internal unsafe static sbyte* ccy;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cdb;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cdd;

	[FixedAddressValueType]
	internal static aa cdf;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cdh;

	[FixedAddressValueType]
	internal static jl cdj;

	[FixedAddressValueType]
	internal static a.l cdl;

	[FixedAddressValueType]
	internal unsafe static sbyte* cdn;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cdx;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cdz;

	[FixedAddressValueType]
	internal static aa ceb;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 ced;

	[FixedAddressValueType]
	internal static lf cef;

	[FixedAddressValueType]
	internal static a.l ceh;

	[FixedAddressValueType]
	internal static a.ip cej;

	[FixedAddressValueType]
	internal unsafe static sbyte* cel;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator ceq;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor ces;

	[FixedAddressValueType]
	internal static dl ceu;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cew;

	[FixedAddressValueType]
	internal static v cey;

	[FixedAddressValueType]
	internal static a.l cfa;

	[FixedAddressValueType]
	internal static a.ip cfc;

	[FixedAddressValueType]
	internal unsafe static sbyte* cfe;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cfk;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cfm;

	[FixedAddressValueType]
	internal static aa cfo;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cfq;

	[FixedAddressValueType]
	internal static dx cfs;

	[FixedAddressValueType]
	internal static a.l cfu;

	/// <summary>
	/// A double beside MinimumTimecode; as two separate statics, changing one never changes the
	/// other, so keeping them related is up to whoever writes them.
	/// </summary>
	[FixedAddressValueType]
	internal static double SavedMinimumTimecode;

	/// <summary>
	/// A plain double static with no lock; a 64-bit double write is not guaranteed atomic on a
	/// 32-bit process, so a reader on another thread could in principle see a torn value.
	/// </summary>
	[FixedAddressValueType]
	internal static double MinimumTimecode;

	[FixedAddressValueType]
	internal static a.ip cga;

	[FixedAddressValueType]
	internal unsafe static sbyte* cgc;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cgl;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cgn;

	[FixedAddressValueType]
	internal static aa cgp;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cgr;

	[FixedAddressValueType]
	internal static jm cgt;

	[FixedAddressValueType]
	internal static a.l cgv;

	[FixedAddressValueType]
	internal static a.ip cgx;

	[FixedAddressValueType]
	internal unsafe static sbyte* cgz;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator chy;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cia;

	[FixedAddressValueType]
	internal static aa cic;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cie;

	[FixedAddressValueType]
	internal static dv cig;

	[FixedAddressValueType]
	internal static a.l cii;

	[FixedAddressValueType]
	internal static a.ip cik;

	[FixedAddressValueType]
	internal unsafe static sbyte* cim;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cip;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cir;

	[FixedAddressValueType]
	internal static aa cit;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 civ;

	[FixedAddressValueType]
	internal static jl cix;

	[FixedAddressValueType]
	internal static a.l ciz;

	[FixedAddressValueType]
	internal static a.ip cjb;

	[FixedAddressValueType]
	internal unsafe static sbyte* cjd;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cjh;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cjj;

	[FixedAddressValueType]
	internal static aa cjl;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cjn;

	[FixedAddressValueType]
	internal static jl cjp;

	[FixedAddressValueType]
	internal static a.l cjr;

	[FixedAddressValueType]
	internal static a.ip cjt;

	[FixedAddressValueType]
	internal unsafe static sbyte* cjv;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cjy;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cka;

	[FixedAddressValueType]
	internal static aa ckc;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cke;

	[FixedAddressValueType]
	internal static jl ckg;

	[FixedAddressValueType]
	internal static a.l cki;

	[FixedAddressValueType]
	internal unsafe static sbyte* ckk;

	[FixedAddressValueType]
	internal unsafe static sbyte* ckw;

	[FixedAddressValueType]
	internal static a.ip cle;

	[FixedAddressValueType]
	internal unsafe static sbyte* clg;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cms;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cmu;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cmw;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cmy;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cna;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cnc;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cne;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cng;

	[FixedAddressValueType]
	internal static dl cni;

	[FixedAddressValueType]
	internal static aa cnk;

	[FixedAddressValueType]
	internal static rt cnm;

	[FixedAddressValueType]
	internal static aa cno;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cnq;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cns;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cnu;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cnw;

	[FixedAddressValueType]
	internal static ab cny;

	[FixedAddressValueType]
	internal static v coa;

	[FixedAddressValueType]
	internal static ru coc;

	[FixedAddressValueType]
	internal static dz coe;

	[FixedAddressValueType]
	internal static a.ds cog;

	[FixedAddressValueType]
	internal static a.l coi;

	[FixedAddressValueType]
	internal static a.ef cok;

	[FixedAddressValueType]
	internal static a.l com;

	[FixedAddressValueType]
	internal static a.dr coo;

	[FixedAddressValueType]
	internal unsafe static std.locale.facet* coq;

	[FixedAddressValueType]
	internal static std.locale.LocaleId cos;

	[FixedAddressValueType]
	internal static int InitialConversionState;

	[FixedAddressValueType]
	internal static a.ip cov;

	[FixedAddressValueType]
	internal unsafe static sbyte* cox;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator crn;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor crp;

	[FixedAddressValueType]
	internal static aa crr;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 crt;

	[FixedAddressValueType]
	internal static dx crv;

	[FixedAddressValueType]
	internal static a.l crx;

	[FixedAddressValueType]
	internal static a.ip crz;

	[FixedAddressValueType]
	internal unsafe static sbyte* csb;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator csi;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor csk;

	[FixedAddressValueType]
	internal static aa csm;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cso;

	[FixedAddressValueType]
	internal static dv csq;

	[FixedAddressValueType]
	internal static a.l css;

	[FixedAddressValueType]
	internal static a.ip csu;

	[FixedAddressValueType]
	internal unsafe static sbyte* csw;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator ctp;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor ctr;

	[FixedAddressValueType]
	internal static dl ctt;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 ctv;

	[FixedAddressValueType]
	internal static jm ctx;

	[FixedAddressValueType]
	internal static a.l ctz;

	[FixedAddressValueType]
	internal static a.ip cub;

	[FixedAddressValueType]
	internal unsafe static sbyte* cud;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cug;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cui;

	[FixedAddressValueType]
	internal static aa cuk;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cum;

	[FixedAddressValueType]
	internal static dx cuo;

	[FixedAddressValueType]
	internal static a.l cuq;

	[FixedAddressValueType]
	internal unsafe static sbyte* cus;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cve;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cvg;

	[FixedAddressValueType]
	internal static aa cvi;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cvk;

	[FixedAddressValueType]
	internal static v cvm;

	[FixedAddressValueType]
	internal static a.l cvo;

	[FixedAddressValueType]
	internal static a.ip cvq;

	[FixedAddressValueType]
	internal unsafe static sbyte* cvs;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cvv;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cvx;

	[FixedAddressValueType]
	internal static aa cvz;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cwb;

	[FixedAddressValueType]
	internal static ec cwd;

	[FixedAddressValueType]
	internal static a.l cwf;

	[FixedAddressValueType]
	internal unsafe static sbyte* cwh;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cxe;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor cxg;

	[FixedAddressValueType]
	internal static aa cxi;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 cxk;

	[FixedAddressValueType]
	internal static ec cxm;

	[FixedAddressValueType]
	internal static a.l cxo;

	/// <summary>
	/// A 32-bit int static; an aligned read or write of it is atomic, but an increment or decrement
	/// from several threads needs an interlocked operation such as InterlockedExchange to avoid
	/// lost updates.
	/// </summary>
	[FixedAddressValueType]
	internal static int apNetConnections;

	[FixedAddressValueType]
	internal static a.ip cxr;

	[FixedAddressValueType]
	internal unsafe static sbyte* cxt;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator cyc;

	[FixedAddressValueType]
	internal static a.l cye;

	[FixedAddressValueType]
	internal static int cyg;

	[FixedAddressValueType]
	internal unsafe static sbyte* cyi;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator czg;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor czi;

	[FixedAddressValueType]
	internal static aa czk;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 czm;

	[FixedAddressValueType]
	internal static m czo;

	[FixedAddressValueType]
	internal static a.l czq;

	[FixedAddressValueType]
	internal static double RandomSeed;

	[FixedAddressValueType]
	internal static uint RandomSeedGuard;

	[FixedAddressValueType]
	internal static a.ip czu;

	[FixedAddressValueType]
	internal unsafe static sbyte* czw;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator czz;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor dab;

	[FixedAddressValueType]
	internal static dl dad;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 daf;

	[FixedAddressValueType]
	internal static dx dah;

	[FixedAddressValueType]
	internal static a.l daj;

	[FixedAddressValueType]
	internal unsafe static sbyte* dal;

	[FixedAddressValueType]
	internal static a.ip day;

	[FixedAddressValueType]
	internal unsafe static sbyte* dba;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator dbj;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor dbl;

	[FixedAddressValueType]
	internal static aa dbn;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 dbp;

	[FixedAddressValueType]
	internal static jk dbr;

	[FixedAddressValueType]
	internal static a.l dbt;

	[FixedAddressValueType]
	internal static a.ip dbv;

	[FixedAddressValueType]
	internal unsafe static sbyte* dbx;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator dcl;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor dcn;

	[FixedAddressValueType]
	internal static aa dcp;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 dcr;

	[FixedAddressValueType]
	internal static ec dct;

	[FixedAddressValueType]
	internal static a.l dcv;

	[FixedAddressValueType]
	internal static a.ip dcx;

	[FixedAddressValueType]
	internal unsafe static sbyte* dcz;

	[FixedAddressValueType]
	internal unsafe static sbyte* ddb;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator ddf;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor ddh;

	[FixedAddressValueType]
	internal static aa ddj;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 ddl;

	[FixedAddressValueType]
	internal static jk ddn;

	[FixedAddressValueType]
	internal static a.l ddp;

	[FixedAddressValueType]
	internal unsafe static sbyte* ddr;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator ddu;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor ddw;

	[FixedAddressValueType]
	internal static aa ddy;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 dea;

	[FixedAddressValueType]
	internal static ab dec;

	[FixedAddressValueType]
	internal static a.l dee;

	[FixedAddressValueType]
	internal unsafe static sbyte* deg;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator dej;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor del;

	[FixedAddressValueType]
	internal static aa den;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 dep;

	[FixedAddressValueType]
	internal static dt der;

	[FixedAddressValueType]
	internal static a.l det;

	[FixedAddressValueType]
	internal static a.ip dev;

	[FixedAddressValueType]
	internal unsafe static sbyte* dex;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator dfd;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor dff;

	[FixedAddressValueType]
	internal static aa dfh;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 dfj;

	[FixedAddressValueType]
	internal static jm dfl;

	[FixedAddressValueType]
	internal static a.l dfn;

	[FixedAddressValueType]
	internal static a.ip dfp;

	[FixedAddressValueType]
	internal unsafe static sbyte* dfr;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator dfu;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor dfw;

	[FixedAddressValueType]
	internal static aa dfy;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 dga;

	[FixedAddressValueType]
	internal static jk dgc;

	[FixedAddressValueType]
	internal static a.l dge;

	[FixedAddressValueType]
	internal unsafe static sbyte* dgg;

	[FixedAddressValueType]
	internal unsafe static sbyte* dgi;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator dgq;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor dgs;

	[FixedAddressValueType]
	internal static aa dgu;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 dgw;

	[FixedAddressValueType]
	internal static jk dgy;

	[FixedAddressValueType]
	internal static a.l dha;

	[FixedAddressValueType]
	internal unsafe static sbyte* dhc;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator dhg;

	[FixedAddressValueType]
	internal static _s__RTTICompleteObjectLocator dhi;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor dhk;

	[FixedAddressValueType]
	internal static _s__RTTIClassHierarchyDescriptor dhm;

	[FixedAddressValueType]
	internal static aa dho;

	[FixedAddressValueType]
	internal static dl dhq;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 dhs;

	[FixedAddressValueType]
	internal static _s__RTTIBaseClassDescriptor2 dhu;

	[FixedAddressValueType]
	internal static m dhw;

	[FixedAddressValueType]
	internal static dx dhy;

	[FixedAddressValueType]
	internal static a.l dia;

	[FixedAddressValueType]
	internal static a.l dic;

	[FixedAddressValueType]
	internal unsafe static sbyte* die;

	/// <summary>
	/// Pointer to an apString; the pointee's storage and lifetime belong to whatever assigns this
	/// field, and it is null until then.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static apString* dkm;

	[FixedAddressValueType]
	internal static int dkn;

	[FixedAddressValueType]
	internal static uint dko;

	[FixedAddressValueType]
	internal static int dkp;

	[FixedAddressValueType]
	internal static int dkq;

	[FixedAddressValueType]
	internal static uint dkr;

	[FixedAddressValueType]
	internal static double dks;

	[FixedAddressValueType]
	internal static int dkt;

	[FixedAddressValueType]
	internal static int dku;

	[FixedAddressValueType]
	internal static int dkv;

	[FixedAddressValueType]
	internal static int dkw;

	[FixedAddressValueType]
	internal static int dkx;

	[FixedAddressValueType]
	internal static int dky;

	[FixedAddressValueType]
	internal static uint dkz;

	[FixedAddressValueType]
	internal static double dla;

	[FixedAddressValueType]
	internal static double dlc;

	[FixedAddressValueType]
	internal static a.ip dle;

	[FixedAddressValueType]
	internal unsafe static sbyte* dlg;

	[FixedAddressValueType]
	internal static a.ip doo;

	[FixedAddressValueType]
	internal unsafe static sbyte* doq;

	[FixedAddressValueType]
	internal static a.ip dos;

	[FixedAddressValueType]
	internal unsafe static sbyte* dou;

	[FixedAddressValueType]
	internal static a.ip dow;

	[FixedAddressValueType]
	internal unsafe static sbyte* doy;

	[FixedAddressValueType]
	internal static a.ip dpj;

	[FixedAddressValueType]
	internal unsafe static sbyte* dpl;

	[FixedAddressValueType]
	internal static a.ip dpx;

	[FixedAddressValueType]
	internal unsafe static sbyte* dpz;

	[FixedAddressValueType]
	internal static a.ip dql;

	[FixedAddressValueType]
	internal unsafe static sbyte* dqn;

	[FixedAddressValueType]
	internal static a.ip drn;

	[FixedAddressValueType]
	internal unsafe static sbyte* drp;

	[FixedAddressValueType]
	internal static int dsv;

	[FixedAddressValueType]
	internal static int dsw;

	[FixedAddressValueType]
	internal static int dsx;

	[FixedAddressValueType]
	internal static uint dsy;

	[FixedAddressValueType]
	internal static double dsz;

	[FixedAddressValueType]
	internal static uint dta;

	[FixedAddressValueType]
	internal static int dtb;

	[FixedAddressValueType]
	internal static int dtc;

	[FixedAddressValueType]
	internal static int dtd;

	[FixedAddressValueType]
	internal static int dte;

	[FixedAddressValueType]
	internal static uint dtf;

	[FixedAddressValueType]
	internal static a.ip dtg;

	[FixedAddressValueType]
	internal unsafe static sbyte* dti;

	[FixedAddressValueType]
	internal static a.ip duc;

	[FixedAddressValueType]
	internal unsafe static sbyte* due;

	[FixedAddressValueType]
	internal static a.ip dvd;

	[FixedAddressValueType]
	internal unsafe static sbyte* dvf;

	[FixedAddressValueType]
	internal static int dvh;

	[FixedAddressValueType]
	internal static a.ip dvk;

	[FixedAddressValueType]
	internal unsafe static sbyte* dvm;

	/// <summary>
	/// Releases the runtime lock numbered _File that a matching _lock took; each _lock must be
	/// followed by _unlock with the same number on the same thread, or every other thread waiting
	/// on that lock blocks forever. The reliability contract lets the call appear inside a
	/// constrained execution region such as a finally block, which the runtime prepares in advance
	/// so the release is not lost to late compilation or out-of-memory failures.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_unlock", ExactSpelling = false, SetLastError = false, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public extern static void _unlock(int _File);

	/// <summary>
	/// Blocks until the runtime lock numbered _File is free and then holds it; pair it with _unlock
	/// on the same number, ideally with the unlock in a finally block.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_lock", ExactSpelling = false, SetLastError = false, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public extern static void _lock(int _File);

	/// <summary>
	/// Blocks until the calling thread owns the section; a thread that already owns it enters again
	/// at once and needs one LeaveCriticalSection per enter. The struct must have been set up by
	/// InitializeCriticalSection and must not move while in use, which is why it is passed by
	/// pointer.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "EnterCriticalSection", ExactSpelling = false, SetLastError = false, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe extern static void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

	/// <summary>
	/// Gives up one level of ownership; only the owning thread may call it, and other threads can
	/// enter once every enter has a matching leave.
	/// </summary>
	[DllImport("kernel32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "LeaveCriticalSection", ExactSpelling = false, SetLastError = false, BestFitMapping = false, ThrowOnUnmappableChar = false), ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

	/// <summary>
	/// SetLastError = true here and on later imports makes the runtime save the thread's Win32
	/// error right after the call, readable through Marshal.GetLastWin32Error. This call drops one
	/// reference to an activation context from CreateActCtxW, and belongs after the matching
	/// DeactivateActCtx.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ReleaseActCtx", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void ReleaseActCtx(void* p0);

	/// <summary>
	/// Undoes one ActivateActCtx using the cookie it wrote; it must run on the same thread, with
	/// contexts deactivated in reverse order of activation. Returns nonzero on success.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DeactivateActCtx", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int DeactivateActCtx(uint p0, uint p1);

	/// <summary>
	/// Returns elapsed time in CLOCKS_PER_SEC units, or -1 when unavailable; the difference of two
	/// calls gives an interval, e.g. 5200 - 3000 = 2200 ticks.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "clock", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int clock();

	/// <summary>
	/// Pushes the context on the calling thread's activation stack and writes a cookie to *p1; that
	/// cookie is the only way to deactivate it later. Returns nonzero on success.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ActivateActCtx", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int ActivateActCtx(void* p0, uint* p1);

	/// <summary>
	/// Builds an activation context from the tagACTCTXW description. On failure it returns
	/// INVALID_HANDLE_VALUE, a pointer with all bits set, not null, so a null test alone misses the
	/// error.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CreateActCtxW", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* CreateActCtxW(tagACTCTXW* p0);

	/// <summary>
	/// Returns the handle of a module already loaded into the process, named by a UTF-16 string, or
	/// the executable's own handle when p0 is null; null means the module is not loaded. It adds no
	/// reference, so the handle must not be freed.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetModuleHandleW", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static HINSTANCE__* GetModuleHandleW(char* p0);

	/// <summary>
	/// Bound by its C++ decorated export name, which must match the DLL's export exactly; the
	/// managed name is only a label. This overload passes a message and an inner Exception.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?ThrowModuleLoadException@<CrtImplementationDetails>@@YAXP$AAVString@System@@P$AAVException@3@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void ThrowModuleLoadException(string p0, Exception p1);

	/// <summary>
	/// Shares its managed name with the overload above but binds a different decorated export;
	/// overload resolution picks between them by argument count alone.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?ThrowModuleLoadException@<CrtImplementationDetails>@@YAXP$AAVString@System@@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void ThrowModuleLoadException(string p0);

	/// <summary>
	/// Takes and returns nothing. If the DLL or export cannot be found, the first call throws
	/// DllNotFoundException or EntryPointNotFoundException rather than failing at load time.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?DoDllLanguageSupportValidation@<CrtImplementationDetails>@@YAXXZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void DoDllLanguageSupportValidation();

	/// <summary>
	/// Passes two Exception objects in the order given to the decorated export; swapping the
	/// arguments changes which one the native side receives first.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?ThrowNestedModuleLoadException@<CrtImplementationDetails>@@YAXP$AAVException@System@@0@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void ThrowNestedModuleLoadException(Exception p0, Exception p1);

	/// <summary>
	/// Hands an EventHandler to the support DLL; a delegate passed through P/Invoke is turned into
	/// a native-callable pointer, and the delegate object must stay reachable as long as native
	/// code may call it, or the garbage collector can reclaim it.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?RegisterModuleUninitializer@<CrtImplementationDetails>@@YAXP$AAVEventHandler@System@@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void RegisterModuleUninitializer(EventHandler p0);

	/// <summary>
	/// Allocates p0 bytes through the C++ runtime's global allocation operator. On failure it runs
	/// the new handler and then raises a native exception instead of returning null; crossing back
	/// into managed code that exception surfaces as SEHException.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??2@YAPAXI@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* @new(uint p0);

	/// <summary>
	/// Frees memory obtained from @new; it must not receive blocks from malloc or calloc,
	/// which go to free instead.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??3@YAXPAX@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void delete(void* p0);

	/// <summary>
	/// Releases a block from malloc, calloc or a _fullpath call that allocated its own buffer; null
	/// is ignored, and the pointer must not be used or freed again afterwards.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void free(void* p0);

	/// <summary>
	/// Calls the C++ terminate handler, which by default aborts the process; it does not return, so
	/// code after it and managed finally blocks on the stack do not run.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?terminate@@YAXXZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void terminate();

	/// <summary>
	/// Compares two NUL-terminated byte strings byte by byte and returns a negative, zero or
	/// positive int by the first differing byte, e.g. "abc" against "abd" is negative. Both
	/// pointers must be non-null.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strcmp", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int strcmp(sbyte* p0, sbyte* p1);

	/// <summary>
	/// Copies p2, terminator included, into p0 whose capacity in bytes is p1; a 10-character source
	/// needs p1 of at least 11. Returns 0, or an error code after writing a terminator at p0[0]
	/// when it does not fit; bad arguments also reach the invalid-parameter handler, which by
	/// default ends the process.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strcpy_s", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__unDNameHelper", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* __unDNameHelper(sbyte* p0, sbyte* p1, int p2, ushort p3);

	/// <summary>
	/// Counts bytes before the first NUL, so copying the string needs strlen + 1 bytes, e.g. 6 for
	/// a 5-byte string. An unterminated buffer makes the scan run past its end.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strlen", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static uint strlen(sbyte* p0);

	/// <summary>
	/// Returns p0 uninitialized bytes, or null on failure; the block lives until passed to free.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* malloc(uint p0);

	/// <summary>
	/// Reports an invalid-parameter failure and ends the process; it does not return.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_invoke_watson", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void _invoke_watson(char* p0, char* p1, char* p2, uint p3, uint p4);

	/// <summary>
	/// Raises a native C++ exception carrying the object at p0 described by the _s__ThrowInfo at
	/// p1; it never returns normally, and unwinding into managed frames turns it into SEHException.
	/// It uses StdCall, unlike the Cdecl of the other runtime imports, and must keep it to match
	/// the export.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "_CxxThrowException", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// Runs the installed new handler for a request of p0 bytes; nonzero means a handler ran and
	/// the allocation may be retried, zero means none is installed.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_callnewh", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int _callnewh(uint p0);

	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__AdjustPointer", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* __AdjustPointer(void* p0, PMD* p1);

	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_inconsistency@@YAXXZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void _inconsistency();

	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_IsExceptionObjectToBeDestroyed", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _IsExceptionObjectToBeDestroyed(void* p0);

	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_ValidateRead@@YAHPBXI@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _ValidateRead(void* p0, uint p1);

	/// <summary>
	/// Returns the calling thread's runtime data block; the pointer is meaningful only on that
	/// thread and only while the thread lives.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_getptd", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static _tiddata* _getptd();

	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_CreateFrameInfo", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static FrameInfo* _CreateFrameInfo(FrameInfo* p0, void* p1);

	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_ValidateWrite@@YAHPAXI@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _ValidateWrite(void* p0, uint p1);

	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_FindAndUnlinkFrame", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void _FindAndUnlinkFrame(FrameInfo* p0);

	/// <summary>
	/// Copies p2 bytes from p1 to p0 and stays correct when the two ranges overlap, unlike memcpy;
	/// returns p0.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* memmove(void* p0, void* p1, uint p2);

	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "___lc_handle_func", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static uint* ___lc_handle_func();

	/// <summary>
	/// Returns the code page of the current C locale; byte-string conversions in the runtime follow
	/// it, so the value changes whenever the locale does.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "___lc_codepage_func", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static uint ___lc_codepage_func();

	/// <summary>
	/// Returns the current locale's character-class table; index it by an unsigned byte value 0 to
	/// 255, so a signed sbyte must be widened through byte first, e.g. -23 becomes index 233.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__pctype_func", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static ushort* __pctype_func();

	/// <summary>
	/// The argument must be EOF or a value 0 to 255; a negative sbyte other than EOF is out of
	/// range and must pass through byte first. Nonzero means uppercase in the current locale.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "isupper", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int isupper(int p0);

	/// <summary>
	/// Allocates p0 elements of p1 bytes each, all zero; returns null on failure, including when p0
	/// times p1 exceeds 32 bits, e.g. 70000 × 70000 = 4,900,000,000.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "calloc", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* calloc(uint p0, uint p1);

	/// <summary>
	/// Maps a byte string through the locale's mapping routine with explicit locale info, flags,
	/// lengths and code page; the result is the output length, 0 on failure.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__crtLCMapStringA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int __crtLCMapStringA(localeinfo_struct* p0, uint p1, uint p2, sbyte* p3, int p4, sbyte* p5, int p6, int p7, int p8);

	/// <summary>
	/// Copies p2 bytes from p1 to p0; the ranges must not overlap, memmove handles that case.
	/// Returns p0.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memcpy", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* memcpy(void* p0, void* p1, uint p2);

	/// <summary>
	/// Same argument rule as isupper: EOF or 0 to 255; nonzero means lowercase in the current
	/// locale.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "islower", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int islower(int p0);

	/// <summary>
	/// Fills p4 with classification words for p3 wide characters of p2, one per character; nonzero
	/// on success.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__crtGetStringTypeW", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int __crtGetStringTypeW(localeinfo_struct* p0, uint p1, char* p2, int p3, ushort* p4, int p5, int p6);

	/// <summary>
	/// Wide-character counterpart of __crtLCMapStringA; returns the output length in characters, 0
	/// on failure.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__crtLCMapStringW", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int __crtLCMapStringW(localeinfo_struct* p0, uint p1, uint p2, char* p3, int p4, char* p5, int p6, int p7);

	/// <summary>
	/// Copies p3 bytes into p0 whose capacity is p1; returns 0, or an error after zeroing the
	/// destination when p3 exceeds p1, so 20 bytes into a 16-byte buffer fails instead of
	/// overrunning.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memcpy_s", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int memcpy_s(void* p0, uint p1, void* p2, uint p3);

	/// <summary>
	/// Invokes the current invalid-parameter handler with no details; with the default handler the
	/// process ends.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_invalid_parameter_noinfo", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void _invalid_parameter_noinfo();

	/// <summary>
	/// Converts one multibyte character of at most p2 bytes at p1 into a wide char at p0, with
	/// shift state in *p3 and settings from p4; the same state must be carried between calls over
	/// one input.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Mbrtowc@@YAHPA_WPBDIPAHPBU_Cvtvec@@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _Mbrtowc(char* p0, sbyte* p1, uint p2, int* p3, _Cvtvec* p4);

	/// <summary>
	/// The reverse step: writes the bytes for wide char p1 into p0 with state *p2; MarshalAs U2
	/// passes p1 as an unsigned 16-bit value.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Wcrtomb@@YAHPAD_WPAHPBU_Cvtvec@@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _Wcrtomb(sbyte* p0, [MarshalAs(UnmanagedType.U2)] char p1, int* p2, _Cvtvec* p3);

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Ios_base_dtor@ios_base@std@@CAXPAV12@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void IosBaseDtor(std.ios_base* p0);

	/// <summary>
	/// IndexFunc, SyncFunc, InitCountFunc and IdCountFunc return pointers into the support DLL's
	/// static storage; a write through any of them changes state every user of that DLL in the
	/// process shares.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Index_func@ios_base@std@@CAAAHXZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int* IndexFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Sync_func@ios_base@std@@CAAA_NXZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static bool* SyncFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Init_cnt_func@Init@ios_base@std@@CAAAHXZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int* InitCountFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Id_cnt_func@id@locale@std@@CAAAHXZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int* IdCountFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Locimp_dtor@_Locimp@locale@std@@CAXPAV123@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void LocimpDtor(std.locale._Locimp* p0);

	/// <summary>
	/// Takes a destination _Locimp at p0 and a source at p1, in that order; both must point to
	/// valid objects for the whole call.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Locimp_ctor@_Locimp@locale@std@@CAXPAV123@ABV123@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void LocimpCtor(std.locale._Locimp* p0, std.locale._Locimp* p1);

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Clocptr_func@_Locimp@locale@std@@CAAAPAV123@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.locale._Locimp** ClocptrFunc();

	/// <summary>
	/// The stream-returning imports here return pointers into the support DLL's own storage; the
	/// objects belong to that DLL, stay valid while it is loaded, and must never be freed from
	/// managed code.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Cin_func@std@@YAAAV?$basic_istream@DU?$char_traits@D@std@@@1@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.cv* CinFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Wclog_func@std@@YAAAV?$basic_ostream@_WU?$char_traits@_W@std@@@1@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.db* WclogFunc();

	/// <summary>
	/// The IdFunc imports return LocaleId pointers from the DLL's static storage, stable for the
	/// life of the process.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Id_func@?$codecvt@_WDH@std@@SAAAVid@locale@2@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.locale.LocaleId* WideCodecvtIdFunc();

	/// <summary>
	/// Takes the library lock numbered p0; each call must be matched by LockitDtor with the same
	/// number on the same thread, the same pairing rule as _lock and _unlock.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Lockit_ctor@_Lockit@std@@SAXH@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void LockitCtor(int p0);

	/// <summary>
	/// Releases the library lock numbered p0 that LockitCtor took.
	/// </summary>
	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Lockit_dtor@_Lockit@std@@SAXH@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void LockitDtor(int p0);

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_BADOFF_func@std@@YAABJXZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int* BadOffFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Wcerr_func@std@@YAAAV?$basic_ostream@_WU?$char_traits@_W@std@@@1@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.db* WcerrFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Id_func@?$ctype@G@std@@SAAAVid@locale@2@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.locale.LocaleId* UShortCtypeIdFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Cout_func@std@@YAAAV?$basic_ostream@DU?$char_traits@D@std@@@1@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.cy* CoutFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Id_func@?$ctype@_W@std@@SAAAVid@locale@2@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.locale.LocaleId* WideCtypeIdFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Fpz_func@std@@YAAA_JXZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static long* FpzFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Clog_func@std@@YAAAV?$basic_ostream@DU?$char_traits@D@std@@@1@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.cy* ClogFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Id_func@?$codecvt@GDH@std@@SAAAVid@locale@2@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.locale.LocaleId* UShortCodecvtIdFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Cerr_func@std@@YAAAV?$basic_ostream@DU?$char_traits@D@std@@@1@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.cy* CerrFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Wcin_func@std@@YAAAV?$basic_istream@_WU?$char_traits@_W@std@@@1@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.cw* WcinFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Id_func@?$ctype@D@std@@SAAAVid@locale@2@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.locale.LocaleId* CharCtypeIdFunc();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Wcout_func@std@@YAAAV?$basic_ostream@_WU?$char_traits@_W@std@@@1@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.db* WcoutFunc();

	/// <summary>
	/// Like memcpy_s but the ranges may overlap; returns 0, or an error after zeroing p0 when p3
	/// exceeds p1.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove_s", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int memmove_s(void* p0, uint p1, void* p2, uint p3);

	/// <summary>
	/// Frees the section's resources; no thread may own or wait on it, and it must be initialized
	/// again before any reuse.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "DeleteCriticalSection", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// Atomically stores p1 at *p0 and returns the previous value, e.g. old 0 with new 1 returns 0,
	/// telling the caller it set the flag first. *p0 must be 4-byte aligned and must not move
	/// during the call.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "InterlockedExchange", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int InterlockedExchange(int* p0, int p1);

	/// <summary>
	/// Suspends the calling thread for at least p0 milliseconds; 0 gives up the rest of the time
	/// slice, and any value on a UI thread stalls message handling that long.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "Sleep", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void Sleep(uint p0);

	/// <summary>
	/// Must run once before any enter or leave on the section; initializing a section that is in
	/// use corrupts it.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "InitializeCriticalSection", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// Checks path p0 for mode p1: 0 existence, 2 write, 4 read, 6 both; returns 0 when allowed, -1
	/// otherwise. The answer can change before the path is used.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_access", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _access(sbyte* p0, int p1);

	/// <summary>
	/// Skips leading whitespace, reads an optional sign and digits, and stops at the first other
	/// byte: "12abc" gives 12 and "abc" gives 0, so 0 alone cannot tell a zero from no number.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "atoi", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int atoi(sbyte* p0);

	/// <summary>
	/// Sets the process-wide error-mode flags to p0 and returns the previous flags, so they can be
	/// restored; the change affects every thread.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetErrorMode", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static uint SetErrorMode(uint p0);

	/// <summary>
	/// Deletes the file named p0; returns 0, or -1 when it is missing, read-only or in use.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "remove", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int remove(sbyte* p0);

	/// <summary>
	/// Ends the process after atexit handlers run and runtime streams flush; it does not return,
	/// and managed finally blocks on the stack do not run.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "exit", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static void exit(int p0);

	/// <summary>
	/// Milliseconds since system start as a uint that wraps after about 49.7 days; an interval
	/// taken by unsigned subtraction stays right across one wrap, e.g. 200 - 4294967000 = 496.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetTickCount", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static uint GetTickCount();

	/// <summary>
	/// Parses a decimal or exponent number, e.g. "2.5e3" yields 2500.0; no valid prefix yields 0.0,
	/// and the decimal point follows the current C locale.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "atof", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static double atof(sbyte* p0);

	/// <summary>
	/// Bound to strstr; returns a pointer into p0 at the first
	/// occurrence of p1, or null when absent. The result aliases p0, so it is valid only while p0
	/// is.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strstr", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static sbyte* strstr(sbyte* p0, sbyte* p1);

	/// <summary>
	/// Opens file p0 with mode string p1; returns null on failure, and each stream it returns must
	/// reach fclose, which also flushes buffered writes.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fopen", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static _iobuf* fopen(sbyte* p0, sbyte* p1);

	/// <summary>
	/// Absolute value of an int; int.MinValue has no positive counterpart and comes back unchanged
	/// and negative.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "abs", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int abs(int p0);

	/// <summary>
	/// Copies at most p2 bytes; a shorter source is padded with NULs to p2, and a source of p2
	/// bytes or more gets no terminator, e.g. 8 characters with p2 = 8 leave p0 unterminated.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strncpy", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

	/// <summary>
	/// Releases a search handle from _findfirst64i32; returns 0 or -1.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_findclose", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int _findclose(int p0);

	/// <summary>
	/// Fills *p1 with the next match for the search handle p0; returns 0, or -1 when no entries
	/// remain or the handle is invalid.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_findnext64i32", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _findnext64i32(int p0, _finddata64i32_t* p1);

	/// <summary>
	/// Starts a wildcard search on pattern p0 and fills *p1 with the first match; returns a handle
	/// for _findnext64i32 and _findclose, or -1 when nothing matches. Listing a folder with * also
	/// returns the . and .. entries.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_findfirst64i32", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _findfirst64i32(sbyte* p0, _finddata64i32_t* p1);

	/// <summary>
	/// Fills *p1 with the attributes of path p0, using 64-bit times and a 32-bit size field;
	/// returns 0, or -1 when the path cannot be read.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_stat64i32", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _stat64i32(sbyte* p0, _stat64i32* p1);

	/// <summary>
	/// Returns a pointer to the last byte equal to p1 in p0, or null; searching a path for the last
	/// backslash splits the folder from the file name, and searching for 0 returns the terminator.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strrchr", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static sbyte* strrchr(sbyte* p0, int p1);

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Addstd@ios_base@std@@SAXPAV12@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void AddStandardStream(std.ios_base* p0);

	/// <summary>
	/// Writes the buffered output of p0 to the system; null flushes every output stream. Returns 0
	/// or EOF.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fflush", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int fflush(_iobuf* p0);

	/// <summary>
	/// Sets buffer p1 of p3 bytes and buffering mode p2 for stream p0; it must come after fopen and
	/// before any other use of the stream, and a supplied buffer must outlive the stream.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "setvbuf", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int setvbuf(_iobuf* p0, sbyte* p1, int p2, uint p3);

	/// <summary>
	/// Restores a position saved by fgetpos; the 64-bit value behind p1 is only meaningful as
	/// fgetpos wrote it. Returns 0 or nonzero.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fsetpos", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int fsetpos(_iobuf* p0, long* p1);

	/// <summary>
	/// Stores the stream's current position as a 64-bit value in *p1, reaching past the int limit
	/// of ftell; returns 0 or nonzero.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fgetpos", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int fgetpos(_iobuf* p0, long* p1);

	/// <summary>
	/// Moves stream p0 by p1 bytes from origin p2 (start, current or end) and clears end-of-file;
	/// the int offset limits each move to about ±2 GB. Returns 0 or nonzero.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fseek", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int fseek(_iobuf* p0, int p1, int p2);

	/// <summary>
	/// Writes p2 items of p1 bytes and returns how many whole items were written, so 10 items of 4
	/// bytes returning 7 means 28 bytes went out before an error.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fwrite", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

	/// <summary>
	/// Sets the event to nonsignaled so later waits block until SetEvent; nonzero on success.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ResetEvent", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int ResetEvent(void* p0);

	/// <summary>
	/// Waits up to p1 milliseconds (INFINITE waits forever) for object p0; returns WAIT_OBJECT_0
	/// when signaled, WAIT_TIMEOUT, WAIT_ABANDONED for a mutex whose owner exited, or WAIT_FAILED.
	/// A successful wait on an auto-reset event consumes the signal.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "WaitForSingleObject", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static uint WaitForSingleObject(void* p0, uint p1);

	/// <summary>
	/// Signals the event, releasing waiters; nonzero on success.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetEvent", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int SetEvent(void* p0);

	/// <summary>
	/// Reads until a newline, end of file or p1 - 1 bytes, keeps the newline and adds NUL, so p1 =
	/// 256 gives at most 255 bytes. Returns null at end of file with nothing read, or on error.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fgets", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static sbyte* fgets(sbyte* p0, int p1, _iobuf* p2);

	/// <summary>
	/// Binds the same _close export as _close further down; closes a low-level descriptor and
	/// returns 0 or -1.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_close", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int close(int p0);

	/// <summary>
	/// Opens a low-level descriptor for p0 with flags p1 and permission mode p2, bound by decorated
	/// name; returns the descriptor, or -1.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_open@@YAHPBDHH@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _open(sbyte* p0, int p1, int p2);

	/// <summary>
	/// Flushes and closes the stream and frees its buffer; p0 must not be used again. Returns 0 or
	/// EOF.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fclose", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int fclose(_iobuf* p0);

	/// <summary>
	/// Pushes byte p0 back so the next read returns it; one byte of pushback is guaranteed, and
	/// pushing EOF does nothing.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ungetc", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int ungetc(int p0, _iobuf* p1);

	/// <summary>
	/// Writes one byte to the stream and returns it, or EOF on error.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fputc", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int fputc(int p0, _iobuf* p1);

	/// <summary>
	/// Returns the next byte as 0 to 255, or EOF (-1) at end or on error; the int result is what
	/// keeps byte 255 apart from EOF, so narrowing to sbyte before the test loses that.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fgetc", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int fgetc(_iobuf* p0);

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Getgloballocale@locale@std@@CAPAV_Locimp@12@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.locale._Locimp* GetGlobalLocale();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Init@locale@std@@CAPAV_Locimp@12@XZ", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static std.locale._Locimp* InitLocale();

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?facet_Register@facet@locale@std@@CAXPAV123@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void RegisterFacet(std.locale.facet* p0);

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Locinfo_dtor@_Locinfo@std@@SAXPAV12@@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void LocinfoDtor(std._Locinfo* p0);

	[DllImport("msvcm80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?_Locinfo_ctor@_Locinfo@std@@SAXPAV12@PBD@Z", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void LocinfoCtor(std._Locinfo* p0, sbyte* p1);

	/// <summary>
	/// Returns a pointer to the first byte equal to p1 in p0, or null; the result aliases p0.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strchr", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static sbyte* strchr(sbyte* p0, int p1);

	/// <summary>
	/// Copies at most p3 bytes from p2 into p0 of capacity p1 and always adds a terminator; returns
	/// 0, or an error with a terminator at p0[0] when the result does not fit, e.g. p3 = 10 into p1
	/// = 8 fails unless p2 is shorter than 8.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strncpy_s", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int strncpy_s(sbyte* p0, uint p1, sbyte* p2, uint p3);

	/// <summary>
	/// Parses like atoi; long is 32 bits on Windows, so the range equals int.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "atol", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int atol(sbyte* p0);

	/// <summary>
	/// Closes descriptor p0 from _open; returns 0, or -1 for an invalid descriptor.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_close", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int _close(int p0);

	/// <summary>
	/// Writes p2 bytes from p1 to descriptor p0; returns the count written, which can be less than
	/// p2 when the disk fills, or -1.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_write", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _write(int p0, void* p1, uint p2);

	/// <summary>
	/// Reads up to p2 bytes into p1 from a connected socket; returns the count, 0 when the peer
	/// closed gracefully, or -1 with the reason in WSAGetLastError. One call can return fewer bytes
	/// than the peer sent, so a known length needs a loop. The entry point is an export ordinal, so
	/// the managed name is only a label.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#16", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int recv(uint p0, sbyte* p1, int p2, int p3);

	/// <summary>
	/// Queues up to p2 bytes from p1; returns the count accepted, which may be less than p2, or -1,
	/// so sending a whole buffer needs a loop.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#19", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int send(uint p0, sbyte* p1, int p2, int p3);

	/// <summary>
	/// Returns the calling thread's last Winsock error; read it right after the failing call, since
	/// a later socket call on that thread replaces it.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#111", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int WSAGetLastError();

	/// <summary>
	/// Connects socket p0 to address p1 of length p2; returns 0 or -1. The port inside p1 must
	/// already be in network byte order, see htons.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#4", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int connect(uint p0, sockaddr* p1, int p2);

	/// <summary>
	/// Converts a 16-bit value to network byte order; on a little-endian x86 machine port 80
	/// (0x0050) becomes 0x5000, which is 20480 when read as a number.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#9", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static ushort htons(ushort p0);

	/// <summary>
	/// Sets option p2 at level p1 from the p4-byte buffer p3; returns 0 or -1.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#21", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int setsockopt(uint p0, int p1, int p2, sbyte* p3, int p4);

	/// <summary>
	/// Resolves a host name; returns null on failure. The hostent belongs to Winsock, one per
	/// thread, and the next such call on that thread overwrites it, so copy what is needed first.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#52", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static hostent* gethostbyname(sbyte* p0);

	/// <summary>
	/// Must succeed before any other socket call; p0 is the requested version word and *p1 receives
	/// details. It returns 0 or the error code directly, not through WSAGetLastError, and each
	/// success needs a matching WSACleanup.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#115", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int WSAStartup(ushort p0, WSAData* p1);

	/// <summary>
	/// Ends one WSAStartup registration; after the last one, open sockets are reset and socket
	/// calls fail until WSAStartup runs again.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#116", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int WSACleanup();

	/// <summary>
	/// Releases socket p0; the handle must not be used afterwards, even though socket may later
	/// hand out the same value again.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#3", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int closesocket(uint p0);

	/// <summary>
	/// Creates a socket for address family p0, type p1 and protocol p2; failure returns
	/// INVALID_SOCKET, all bits set, which is uint.MaxValue here because the result is unsigned.
	/// </summary>
	[DllImport("WSOCK32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "#23", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static uint socket(int p0, int p1, int p2);

	/// <summary>
	/// Formats p2 with the argument list into p0 of capacity p1; returns the characters written
	/// without the terminator, or -1, and too small a buffer reaches the invalid-parameter handler.
	/// ArgIterator carries the values of a variable-argument call.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "vsprintf_s", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int vsprintf_s(sbyte* p0, uint p1, sbyte* p2, ArgIterator p3);

	/// <summary>
	/// Writes the string without its terminator and adds no newline; returns a nonnegative value,
	/// or EOF on error.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fputs", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int fputs(sbyte* p0, _iobuf* p1);

	/// <summary>
	/// Reads up to p2 items of p1 bytes and returns whole items read; a short count means end of
	/// file or error, and a partial item at the end is not counted.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fread", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static uint fread(void* p0, uint p1, uint p2, _iobuf* p3);

	/// <summary>
	/// Returns the current position as an int, or -1 on failure; positions past about 2 GB cannot
	/// be represented, fgetpos can.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "ftell", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int ftell(_iobuf* p0);

	/// <summary>
	/// Fills *p0 with the current date and time in UTC; local time comes from _localtime64 instead.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetSystemTime", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void GetSystemTime(_SYSTEMTIME* p0);

	/// <summary>
	/// Same argument rule as isupper; nonzero for space, tab, newline, vertical tab, form feed and
	/// carriage return in the C locale.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "isspace", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int isspace(int p0);

	/// <summary>
	/// Performs verb p1 on file p2 with parameters p3 in folder p4 and show command p5. The result
	/// is pointer-typed but is a code: above 32 means success, 32 or below is an error, so compare
	/// it as an integer rather than against null.
	/// </summary>
	[DllImport("SHELL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ShellExecuteA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static HINSTANCE__* ShellExecuteA(HWND__* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, int p5);

	/// <summary>
	/// Closes any WinINet handle; request handles go before their connection, and the connection
	/// before the InternetOpenA session. Returns nonzero on success.
	/// </summary>
	[DllImport("WININET.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "InternetCloseHandle", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int InternetCloseHandle(void* p0);

	/// <summary>
	/// Reads up to p2 bytes of the response into p1 and stores the count in *p3; success with *p3 =
	/// 0 means the end, so a loop runs until then, e.g. 10,000 bytes through a 4,096-byte buffer
	/// arrive as 4096, 4096, 1808, then 0.
	/// </summary>
	[DllImport("WININET.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "InternetReadFile", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int InternetReadFile(void* p0, void* p1, uint p2, uint* p3);

	/// <summary>
	/// Sends the request from HttpOpenRequestA with extra headers p1 of length p2 and an optional
	/// body p3 of p4 bytes; nonzero on success. A header length of uint.MaxValue tells WinINet to
	/// measure a NUL-terminated header string.
	/// </summary>
	[DllImport("WININET.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HttpSendRequestA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int HttpSendRequestA(void* p0, sbyte* p1, uint p2, void* p3, uint p4);

	/// <summary>
	/// Creates a request on a connection handle for verb p1, object path p2, version p3, referrer
	/// p4 and a null-terminated array of accepted types p5, with flags p6 and context p7; null on
	/// failure.
	/// </summary>
	[DllImport("WININET.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "HttpOpenRequestA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* HttpOpenRequestA(void* p0, sbyte* p1, sbyte* p2, sbyte* p3, sbyte* p4, sbyte** p5, uint p6, uint p7);

	/// <summary>
	/// Opens a connection handle from session p0 to server p1 on port p2, with optional user p3,
	/// password p4, service p5, flags p6 and context p7. For HTTP no network traffic happens yet;
	/// it starts at HttpSendRequestA. Null on failure.
	/// </summary>
	[DllImport("WININET.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "InternetConnectA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* InternetConnectA(void* p0, sbyte* p1, ushort p2, sbyte* p3, sbyte* p4, uint p5, uint p6, uint p7);

	/// <summary>
	/// Creates the root session handle with agent name p0, access type p1, proxy p2, bypass list p3
	/// and flags p4; every other WinINet handle derives from it. Null on failure.
	/// </summary>
	[DllImport("WININET.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "InternetOpenA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* InternetOpenA(sbyte* p0, uint p1, sbyte* p2, sbyte* p3, uint p4);

	/// <summary>
	/// Closes a kernel handle such as an event or mutex; the object goes away when its last handle
	/// closes. WinINet and socket handles have their own close calls.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CloseHandle", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int CloseHandle(void* p0);

	/// <summary>
	/// Releases one level of mutex ownership; only the owning thread can release, and a thread that
	/// acquired it n times must release it n times.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "ReleaseMutex", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int ReleaseMutex(void* p0);

	/// <summary>
	/// Returns the thread's current Win32 error, which may already have been replaced by runtime
	/// work done since the failing call; the value saved by SetLastError = true is what
	/// Marshal.GetLastWin32Error returns.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetLastError", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static uint GetLastError();

	/// <summary>
	/// Creates or opens the mutex named p2, owned at once if p1 is nonzero; if the name exists it
	/// returns the existing mutex, p1 grants no ownership, and the last error becomes
	/// ERROR_ALREADY_EXISTS, so checking that error right after the call tells whether the name was
	/// already held.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CreateMutexA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static void* CreateMutexA(_SECURITY_ATTRIBUTES* p0, int p1, sbyte* p2);

	/// <summary>
	/// Absolute value of a double; NaN stays NaN and -0.0 becomes 0.0.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fabs", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static double fabs(double p0);

	/// <summary>
	/// Reports sectors per cluster, bytes per sector, free clusters and total clusters for root p0;
	/// free bytes are the product of the first three, e.g. 8 × 512 × 1,000,000 = 4,096,000,000,
	/// which overflows a uint, so the product needs 64-bit math. Returns nonzero on success.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetDiskFreeSpaceA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int GetDiskFreeSpaceA(sbyte* p0, uint* p1, uint* p2, uint* p3, uint* p4);

	/// <summary>
	/// ANSI form of GetModuleHandleW: null gives the executable's handle, an unloaded name gives
	/// null, and no reference is added.
	/// </summary>
	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetModuleHandleA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static HINSTANCE__* GetModuleHandleA(sbyte* p0);

	/// <summary>
	/// Plays sound p0 from a file, alias or resource in module p1, as flags p2 choose; returns
	/// nonzero on success. Without the asynchronous flag the call blocks until the sound ends, and
	/// a null p0 stops a playing sound.
	/// </summary>
	[DllImport("WINMM.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "PlaySoundA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int PlaySoundA(sbyte* p0, HINSTANCE__* p1, uint p2);

	/// <summary>
	/// Same argument rule as isupper; returns the uppercase form of a lowercase letter and every
	/// other value unchanged.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "toupper", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int toupper(int p0);

	/// <summary>
	/// Creates one folder level; returns 0, or -1 when it already exists or its parent is missing,
	/// so nested paths must be created from the top down.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_mkdir", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int _mkdir(sbyte* p0);

	/// <summary>
	/// Writes the absolute form of p1 into p0 of capacity p2; when p0 is null it allocates the
	/// buffer with malloc, which the caller must free. Returns null for an invalid or too-long
	/// path.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_fullpath", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static sbyte* _fullpath(sbyte* p0, sbyte* p1, uint p2);

	/// <summary>
	/// Returns seconds since the Unix epoch in UTC as 64 bits, also storing them in *p0 when p0 is
	/// not null.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_time64", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static long _time64(long* p0);

	/// <summary>
	/// Converts a seconds value to local broken-down time in a per-thread buffer that the next call
	/// overwrites; months count from 0 and the year field is an offset, not the calendar year. Null
	/// for negative or out-of-range input.
	/// </summary>
	[DllImport("MSVCR80.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_localtime64", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static tm* _localtime64(long* p0);

	/// <summary>
	/// Ends the session OpenClipboard began; until it runs, no other window can open the clipboard.
	/// </summary>
	[DllImport("USER32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "CloseClipboard", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static int CloseClipboard();

	/// <summary>
	/// Copies the name of registered format p0 into p1 of capacity p2, truncating to fit; returns
	/// the length copied, or 0 for predefined formats, which have no name, or on error.
	/// </summary>
	[DllImport("USER32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "GetClipboardFormatNameA", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int GetClipboardFormatNameA(uint p0, sbyte* p1, int p2);

	/// <summary>
	/// Returns the format after p0, starting from 0; a 0 result ends the list, with GetLastError
	/// telling the end from a failure. Valid only while the clipboard is open.
	/// </summary>
	[DllImport("USER32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "EnumClipboardFormats", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public extern static uint EnumClipboardFormats(uint p0);

	/// <summary>
	/// Opens the clipboard for window p0, or for the current task when null; returns nonzero on
	/// success, fails while another window holds it, and each success needs CloseClipboard.
	/// </summary>
	[DllImport("USER32.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "OpenClipboard", ExactSpelling = false, SetLastError = true, BestFitMapping = false, ThrowOnUnmappableChar = false), SuppressUnmanagedCodeSecurity]
	public unsafe extern static int OpenClipboard(HWND__* p0);
}
