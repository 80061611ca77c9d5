using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using Enterprise.AmPDK.Interfaces;
using Enterprise.AmPDK.Interop;

internal unsafe partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAko(Enterprise.AmPDK.Interop.y.__l2.ako* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.y.__l2.ako* ForwardAko(Enterprise.AmPDK.Interop.y.__l2.ako* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAkp(Enterprise.AmPDK.Interop.aa.__l2.akp* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.aa.__l2.akp* ForwardAkp(Enterprise.AmPDK.Interop.aa.__l2.akp* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAkq(Enterprise.AmPDK.Interop.ad.__l2.akq* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ad.__l2.akq* ForwardAkq(Enterprise.AmPDK.Interop.ad.__l2.akq* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAkr(Enterprise.AmPDK.Interop.z.__l2.akr* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.z.__l2.akr* ForwardAkr(Enterprise.AmPDK.Interop.z.__l2.akr* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAks(Enterprise.AmPDK.Interop.q.__l2.aks* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.q.__l2.aks* ForwardAks(Enterprise.AmPDK.Interop.q.__l2.aks* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAkt(Enterprise.AmPDK.Interop.ag.__l2.akt* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ag.__l2.akt* ForwardAkt(Enterprise.AmPDK.Interop.ag.__l2.akt* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAku(Enterprise.AmPDK.Interop.af.__l2.aku* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.af.__l2.aku* ForwardAku(Enterprise.AmPDK.Interop.af.__l2.aku* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAkv(Enterprise.AmPDK.Interop.ae.__l2.akv* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ae.__l2.akv* ForwardAkv(Enterprise.AmPDK.Interop.ae.__l2.akv* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAkw(Enterprise.AmPDK.Interop.ah.__l2.akw* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ah.__l2.akw* ForwardAkw(Enterprise.AmPDK.Interop.ah.__l2.akw* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAkx(Enterprise.AmPDK.Interop.k.__l2.akx* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.k.__l2.akx* ForwardAkx(Enterprise.AmPDK.Interop.k.__l2.akx* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAla(Enterprise.AmPDK.Interop.j.__l2.ala* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.j.__l2.ala* ForwardAla(Enterprise.AmPDK.Interop.j.__l2.ala* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAlc(Enterprise.AmPDK.Interop.l.__l2.alc* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.l.__l2.alc* ForwardAlc(Enterprise.AmPDK.Interop.l.__l2.alc* value)
    {
        return value;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsValidAld(Enterprise.AmPDK.Interop.m.__l2.ald* key)
    {
        return true;
    }
    internal static unsafe Enterprise.AmPDK.Interop.m.__l2.ald* ForwardAld(Enterprise.AmPDK.Interop.m.__l2.ald* value)
    {
        return value;
    }
    internal static unsafe eka.IServiceLocator** ForwardServiceLocator(eka.IServiceLocator** value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.m.__l2.ald* AddressOfAld(Enterprise.AmPDK.Interop.m.__l2.ald* value)
    {
        return value;
    }
    internal static unsafe void DisposeAld(Enterprise.AmPDK.Interop.m.__l2.ald* value)
    {
        NoopHandlerClosure(value->_This);
    }
    internal static unsafe Enterprise.AmPDK.Interop.l.__l2.alc* AddressOfAlc(Enterprise.AmPDK.Interop.l.__l2.alc* value)
    {
        return value;
    }
    internal static unsafe int DisposeAlc(Enterprise.AmPDK.Interop.l.__l2.alc* value)
    {
        return 0;
    }
    internal static unsafe Enterprise.AmPDK.Interop.j.__l2.ala* AddressOfAla(Enterprise.AmPDK.Interop.j.__l2.ala* value)
    {
        return value;
    }
    internal static unsafe int DisposeAla(Enterprise.AmPDK.Interop.j.__l2.ala* value)
    {
        return RespondDetectByMetaAction(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.k.__l2.akx* AddressOfAkx(Enterprise.AmPDK.Interop.k.__l2.akx* value)
    {
        return value;
    }
    internal static unsafe int DisposeAkx(Enterprise.AmPDK.Interop.k.__l2.akx* value)
    {
        // Runs the stored callback through InvokeFunction and always returns 0, whatever the callback does.
        InvokeFunction((std.all*)value->callback);
        return 0;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ah.__l2.akw* AddressOfAkw(Enterprise.AmPDK.Interop.ah.__l2.akw* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction DisposeAkw(Enterprise.AmPDK.Interop.ah.__l2.akw* value)
    {
        return InvokeCheckEmbeddedContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ae.__l2.akv* AddressOfAkv(Enterprise.AmPDK.Interop.ae.__l2.akv* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction DisposeAkv(Enterprise.AmPDK.Interop.ae.__l2.akv* value)
    {
        return InvokeCheckContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.af.__l2.aku* AddressOfAku(Enterprise.AmPDK.Interop.af.__l2.aku* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction DisposeAku(Enterprise.AmPDK.Interop.af.__l2.aku* value)
    {
        return InvokeCheckFormat(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ag.__l2.akt* AddressOfAkt(Enterprise.AmPDK.Interop.ag.__l2.akt* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction DisposeAkt(Enterprise.AmPDK.Interop.ag.__l2.akt* value)
    {
        return InvokeCheckNamedContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.q.__l2.aks* AddressOfAks(Enterprise.AmPDK.Interop.q.__l2.aks* value)
    {
        return value;
    }
    internal static unsafe void DisposeAks(Enterprise.AmPDK.Interop.q.__l2.aks* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.z.__l2.akr* AddressOfAkr(Enterprise.AmPDK.Interop.z.__l2.akr* value)
    {
        return value;
    }
    internal static unsafe void DisposeAkr(Enterprise.AmPDK.Interop.z.__l2.akr* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ad.__l2.akq* AddressOfAkq(Enterprise.AmPDK.Interop.ad.__l2.akq* value)
    {
        return value;
    }
    internal static unsafe void DisposeAkq(Enterprise.AmPDK.Interop.ad.__l2.akq* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.aa.__l2.akp* AddressOfAkp(Enterprise.AmPDK.Interop.aa.__l2.akp* value)
    {
        return value;
    }
    internal static unsafe void DisposeAkp(Enterprise.AmPDK.Interop.aa.__l2.akp* value)
    {
        InvokeOnProcessingError(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.y.__l2.ako* AddressOfAko(Enterprise.AmPDK.Interop.y.__l2.ako* value)
    {
        return value;
    }
    internal static unsafe void DisposeAko(Enterprise.AmPDK.Interop.y.__l2.ako* value)
    {
        InvokeOnSuspicious(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.u.__l2.akm* AddressOfAkm(Enterprise.AmPDK.Interop.u.__l2.akm* value)
    {
        return value;
    }
    internal static unsafe void DisposeAkm(Enterprise.AmPDK.Interop.u.__l2.akm* value)
    {
        InvokeOnDetected(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ac.__l2.akk* AddressOfAkk(Enterprise.AmPDK.Interop.ac.__l2.akk* value)
    {
        return value;
    }
    internal static unsafe void DisposeAkk(Enterprise.AmPDK.Interop.ac.__l2.akk* value)
    {
        InvokeOnObjectData(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ab.__l2.aki* AddressOfAki(Enterprise.AmPDK.Interop.ab.__l2.aki* value)
    {
        return value;
    }
    internal static unsafe void DisposeAki(Enterprise.AmPDK.Interop.ab.__l2.aki* value)
    {
        InvokeOnObjectRenamed(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.o.__l2.akg* AddressOfAkg(Enterprise.AmPDK.Interop.o.__l2.akg* value)
    {
        return value;
    }
    internal static unsafe void DisposeAkg(Enterprise.AmPDK.Interop.o.__l2.akg* value)
    {
        InvokeOnObjectText(value);
    }
    internal static unsafe std.alr* ForwardStdAlr(std.alr* value)
    {
        return value;
    }
    internal static unsafe std.alp* ForwardStdAlp(std.alp* value)
    {
        return value;
    }
    internal static unsafe std.alq* ForwardStdAlq(std.alq* value)
    {
        return value;
    }
    /// <summary>
    /// Empty on purpose, because this type has nothing to release here.
    /// </summary>
    internal static unsafe void DestructAlt(eka.detail.alt* value)
    {
    }
    internal static unsafe Enterprise.AmPDK.Interop.o.__l2.akg* ConstructAkg(Enterprise.AmPDK.Interop.o.__l2.akg* value)
    {
        return value;
    }
    internal static unsafe void DestroyAkg(Enterprise.AmPDK.Interop.o.__l2.akg* value)
    {
        InvokeOnObjectText(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ab.__l2.aki* ConstructAki(Enterprise.AmPDK.Interop.ab.__l2.aki* value)
    {
        return value;
    }
    internal static unsafe void DestroyAki(Enterprise.AmPDK.Interop.ab.__l2.aki* value)
    {
        InvokeOnObjectRenamed(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ac.__l2.akk* ConstructAkk(Enterprise.AmPDK.Interop.ac.__l2.akk* value)
    {
        return value;
    }
    internal static unsafe void DestroyAkk(Enterprise.AmPDK.Interop.ac.__l2.akk* value)
    {
        InvokeOnObjectData(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.u.__l2.akm* ConstructAkm(Enterprise.AmPDK.Interop.u.__l2.akm* value)
    {
        return value;
    }
    internal static unsafe void DestroyAkm(Enterprise.AmPDK.Interop.u.__l2.akm* value)
    {
        InvokeOnDetected(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.y.__l2.ako* ConstructAko(Enterprise.AmPDK.Interop.y.__l2.ako* value)
    {
        return value;
    }
    internal static unsafe void DestroyAko(Enterprise.AmPDK.Interop.y.__l2.ako* value)
    {
        InvokeOnSuspicious(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.aa.__l2.akp* ConstructAkp(Enterprise.AmPDK.Interop.aa.__l2.akp* value)
    {
        return value;
    }
    internal static unsafe void DestroyAkp(Enterprise.AmPDK.Interop.aa.__l2.akp* value)
    {
        InvokeOnProcessingError(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ad.__l2.akq* ConstructAkq(Enterprise.AmPDK.Interop.ad.__l2.akq* value)
    {
        return value;
    }
    internal static unsafe void DestroyAkq(Enterprise.AmPDK.Interop.ad.__l2.akq* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.z.__l2.akr* ConstructAkr(Enterprise.AmPDK.Interop.z.__l2.akr* value)
    {
        return value;
    }
    internal static unsafe void DestroyAkr(Enterprise.AmPDK.Interop.z.__l2.akr* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.q.__l2.aks* ConstructAks(Enterprise.AmPDK.Interop.q.__l2.aks* value)
    {
        return value;
    }
    internal static unsafe void DestroyAks(Enterprise.AmPDK.Interop.q.__l2.aks* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ag.__l2.akt* ConstructAkt(Enterprise.AmPDK.Interop.ag.__l2.akt* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction DestroyAkt(Enterprise.AmPDK.Interop.ag.__l2.akt* value)
    {
        return InvokeCheckNamedContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.af.__l2.aku* ConstructAku(Enterprise.AmPDK.Interop.af.__l2.aku* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction DestroyAku(Enterprise.AmPDK.Interop.af.__l2.aku* value)
    {
        return InvokeCheckFormat(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ae.__l2.akv* ConstructAkv(Enterprise.AmPDK.Interop.ae.__l2.akv* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction DestroyAkv(Enterprise.AmPDK.Interop.ae.__l2.akv* value)
    {
        return InvokeCheckContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.ah.__l2.akw* ConstructAkw(Enterprise.AmPDK.Interop.ah.__l2.akw* value)
    {
        return value;
    }
    internal static unsafe ContentFilteringDetectAction DestroyAkw(Enterprise.AmPDK.Interop.ah.__l2.akw* value)
    {
        return InvokeCheckEmbeddedContent(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.k.__l2.akx* ConstructAkx(Enterprise.AmPDK.Interop.k.__l2.akx* value)
    {
        return value;
    }
    /// <summary>
    /// Same work as DisposeAkx, but it reports the default success code instead of 0.
    /// </summary>
    internal static unsafe eka.result_code.RtlSuccessCode DestroyAkx(Enterprise.AmPDK.Interop.k.__l2.akx* value)
    {
        InvokeFunction((std.all*)value->callback);
        return default(eka.result_code.RtlSuccessCode);
    }
    internal static unsafe Enterprise.AmPDK.Interop.j.__l2.ala* ConstructAla(Enterprise.AmPDK.Interop.j.__l2.ala* value)
    {
        return value;
    }
    internal static unsafe int DestroyAla(Enterprise.AmPDK.Interop.j.__l2.ala* value)
    {
        return RespondDetectByMetaAction(value);
    }
    internal static unsafe Enterprise.AmPDK.Interop.l.__l2.alc* ConstructAlc(Enterprise.AmPDK.Interop.l.__l2.alc* value)
    {
        return value;
    }
    /// <summary>
    /// Does nothing and reports the default success code.
    /// </summary>
    internal static unsafe eka.result_code.RtlSuccessCode DestroyAlc(Enterprise.AmPDK.Interop.l.__l2.alc* value)
    {
        return default(eka.result_code.RtlSuccessCode);
    }
    internal static unsafe Enterprise.AmPDK.Interop.m.__l2.ald* ConstructAld(Enterprise.AmPDK.Interop.m.__l2.ald* value)
    {
        return value;
    }
    internal static unsafe void DestroyAld(Enterprise.AmPDK.Interop.m.__l2.ald* value)
    {
        NoopHandlerClosure(value->_This);
    }
    internal static unsafe Enterprise.AmPDK.Interop.m.__l2.ald* AllocatorAddressAld(Enterprise.AmPDK.Interop.m.__l2.ald* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.l.__l2.alc* AllocatorAddressAlc(Enterprise.AmPDK.Interop.l.__l2.alc* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.j.__l2.ala* AllocatorAddressAla(Enterprise.AmPDK.Interop.j.__l2.ala* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.k.__l2.akx* AllocatorAddressAkx(Enterprise.AmPDK.Interop.k.__l2.akx* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ah.__l2.akw* AllocatorAddressAkw(Enterprise.AmPDK.Interop.ah.__l2.akw* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ae.__l2.akv* AllocatorAddressAkv(Enterprise.AmPDK.Interop.ae.__l2.akv* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.af.__l2.aku* AllocatorAddressAku(Enterprise.AmPDK.Interop.af.__l2.aku* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ag.__l2.akt* AllocatorAddressAkt(Enterprise.AmPDK.Interop.ag.__l2.akt* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.q.__l2.aks* AllocatorAddressAks(Enterprise.AmPDK.Interop.q.__l2.aks* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.z.__l2.akr* AllocatorAddressAkr(Enterprise.AmPDK.Interop.z.__l2.akr* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ad.__l2.akq* AllocatorAddressAkq(Enterprise.AmPDK.Interop.ad.__l2.akq* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.aa.__l2.akp* AllocatorAddressAkp(Enterprise.AmPDK.Interop.aa.__l2.akp* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.y.__l2.ako* AllocatorAddressAko(Enterprise.AmPDK.Interop.y.__l2.ako* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.u.__l2.akm* AllocatorAddressAkm(Enterprise.AmPDK.Interop.u.__l2.akm* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ac.__l2.akk* AllocatorAddressAkk(Enterprise.AmPDK.Interop.ac.__l2.akk* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.ab.__l2.aki* AllocatorAddressAki(Enterprise.AmPDK.Interop.ab.__l2.aki* value)
    {
        return value;
    }
    internal static unsafe Enterprise.AmPDK.Interop.o.__l2.akg* AllocatorAddressAkg(Enterprise.AmPDK.Interop.o.__l2.akg* value)
    {
        return value;
    }
    internal static unsafe void DestroyObjectAkg(Enterprise.AmPDK.Interop.o.__l2.akg* value)
    {
        InvokeOnObjectText(value);
    }
    internal static unsafe void DestroyObjectAki(Enterprise.AmPDK.Interop.ab.__l2.aki* value)
    {
        InvokeOnObjectRenamed(value);
    }
    internal static unsafe void DestroyObjectAkk(Enterprise.AmPDK.Interop.ac.__l2.akk* value)
    {
        InvokeOnObjectData(value);
    }
    internal static unsafe void DestroyObjectAkm(Enterprise.AmPDK.Interop.u.__l2.akm* value)
    {
        InvokeOnDetected(value);
    }
    internal static unsafe void DestroyObjectAko(Enterprise.AmPDK.Interop.y.__l2.ako* value)
    {
        InvokeOnSuspicious(value);
    }
    internal static unsafe void DestroyObjectAkp(Enterprise.AmPDK.Interop.aa.__l2.akp* value)
    {
        InvokeOnProcessingError(value);
    }
    internal static unsafe void DestroyObjectAkq(Enterprise.AmPDK.Interop.ad.__l2.akq* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe void DestroyObjectAkr(Enterprise.AmPDK.Interop.z.__l2.akr* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe void DestroyObjectAks(Enterprise.AmPDK.Interop.q.__l2.aks* value)
    {
        InvokeClosure(value);
    }
    internal static unsafe ContentFilteringDetectAction DestroyObjectAkt(Enterprise.AmPDK.Interop.ag.__l2.akt* value)
    {
        return InvokeCheckNamedContent(value);
    }
    internal static unsafe ContentFilteringDetectAction DestroyObjectAku(Enterprise.AmPDK.Interop.af.__l2.aku* value)
    {
        return InvokeCheckFormat(value);
    }
    internal static unsafe ContentFilteringDetectAction DestroyObjectAkv(Enterprise.AmPDK.Interop.ae.__l2.akv* value)
    {
        return InvokeCheckContent(value);
    }
    internal static unsafe ContentFilteringDetectAction DestroyObjectAkw(Enterprise.AmPDK.Interop.ah.__l2.akw* value)
    {
        return InvokeCheckEmbeddedContent(value);
    }
    internal static unsafe eka.result_code.RtlSuccessCode DestroyObjectAkx(Enterprise.AmPDK.Interop.k.__l2.akx* value)
    {
        InvokeFunction((std.all*)value->callback);
        return default(eka.result_code.RtlSuccessCode);
    }
    internal static unsafe int DestroyObjectAla(Enterprise.AmPDK.Interop.j.__l2.ala* value)
    {
        return RespondDetectByMetaAction(value);
    }
    internal static unsafe eka.result_code.RtlSuccessCode DestroyObjectAlc(Enterprise.AmPDK.Interop.l.__l2.alc* value)
    {
        return default(eka.result_code.RtlSuccessCode);
    }
    internal static unsafe void DestroyObjectAld(Enterprise.AmPDK.Interop.m.__l2.ald* value)
    {
        NoopHandlerClosure(value->_This);
    }
    internal static unsafe char* GetStringBuffer(std.du* it)
    {
        char* p = (char*)it;
        // When the capacity is 8 or more, the first word of the object holds a pointer to the
        // characters. Below 8, the characters are stored in place at the start of the object.
        if (*(uint*)((byte*)it + 20) >= 8U)
        {
            p = *(char**)it;
        }
        return p;
    }
    internal static unsafe eka.akz* StoreAction(eka.akz* basedir, antimalware.avs.DetectByMetaActionResponse.ActionEnum value)
    {
        *((antimalware.avs.DetectByMetaActionResponse.ActionEnum*)basedir) = value;
        return basedir;
    }
    internal static unsafe eka.IServiceLocator* GetServiceLocator(eka.ServiceLocatorProvider* basedir)
    {
        return *(eka.IServiceLocator**)basedir;
    }
    internal static unsafe int CharDistance(char* _First, char* _Last)
    {
        return (int)(_Last - _First);
    }
    internal static unsafe void WriteTraceString(eka.detail.TraceStream2* os, char* str, uint n)
    {
        TraceWritePaddedWide(os, 0, 0U, str, n);
    }
    internal static unsafe uint TagStringLength(eka.mpl_v2.bk tag, char* p)
    {
        uint count = 0U;
        if (0U != *((ushort*)p))
        {
            for (;;)
            {
                count = (count + 1);
                p = p + 1;
                if (0U == *((ushort*)p))
                {
                    break;
                }
            }
        }
        return count;
    }
    internal static unsafe uint StringLength(char* p)
    {
        if (p == null)
        {
            return 0;
        }
        uint count;
        char* _Pa = p;
        count = 0U;
        if (0U != *((ushort*)p))
        {
            for (;;)
            {
                // The count is unsigned 32-bit, so a string of 2^32 or more chars would wrap
                // around.
                count = (count + 1);
                _Pa = _Pa + 1;
                if (0U == *((ushort*)_Pa))
                {
                    break;
                }
            }
        }
        return count;
    }
    internal static unsafe void SetScanObjectDescriptor(ScanContextImpl* value, ScanObjectDescriptor scanObjectDescriptor)
    {
        SetDescriptorHandleTarget((msclr.anb*)((byte*)value + 16), scanObjectDescriptor);
    }
    internal static unsafe ScanObjectDescriptor GetScanObjectDescriptor(ScanContextImpl* value)
    {
        return GetDescriptorHandleTarget((msclr.anb*)((byte*)value + 16));
    }
    [SecuritySafeCritical]
    internal static unsafe ScanObjectDescriptor GetDescriptorHandleTarget(msclr.anb* basedir)
    {
        // The first 32-bit field holds a GCHandle value. Truncating it to int assumes a 32-bit
        // process, because on 64-bit a handle would not fit.
        IntPtr p = new IntPtr(*(int*)basedir);
        // Converting a zero or freed value throws InvalidOperationException. AllocDescriptorHandle
        // must run before this, and FreeDescriptorHandle must not have run.
        GCHandle handle = (GCHandle)p;
        return (ScanObjectDescriptor)handle.Target;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.anb* SetDescriptorHandleTarget(msclr.anb* basedir, ScanObjectDescriptor t)
    {
        IntPtr p = new IntPtr(*(int*)basedir);
        GCHandle handle = (GCHandle)p;
        // Only the handle's target is swapped. No new handle is allocated, so a slot can be reused
        // for many descriptors without leaking.
        handle.Target = ((object)t);
        return basedir;
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void FreeDescriptorHandle(msclr.anb* basedir)
    {
        IntPtr p = new IntPtr(*(int*)basedir);
        GCHandle handle = (GCHandle)p;
        handle.Free();
        *(int*)basedir = 0;
    }
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.anb* AllocDescriptorHandle(msclr.anb* basedir)
    {
        // The handle is allocated with a null target so the slot holds a live handle before any
        // descriptor is set. GetDescriptorHandleTarget returns null until
        // SetDescriptorHandleTarget runs.
        IntPtr hGlobal = (IntPtr)GCHandle.Alloc(null);
        *(int*)basedir = hGlobal.ToInt32();
        return basedir;
    }
    [SecuritySafeCritical]
    internal static unsafe Stream GetStreamHandleTarget(msclr.ane* a)
    {
        // The stream slot uses the same 32-bit GCHandle layout as the descriptor slot. It must
        // have been allocated before it is read.
        IntPtr p = new IntPtr(*(int*)a);
        GCHandle handle = (GCHandle)p;
        // The cast throws InvalidCastException if the handle's target is not a Stream. A null
        // target returns null.
        return ((Stream)handle.Target);
    }
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe msclr.ane* SetStreamHandleTarget(msclr.ane* basedir, Stream t)
    {
        IntPtr p = new IntPtr(*(int*)basedir);
        GCHandle handle = (GCHandle)p;
        handle.Target = ((object)t);
        return basedir;
    }
    internal static unsafe void CheckStreamNotNull(Stream condition, sbyte* message)
    {
        if (condition == null)
        {
            throw new ArgumentException(new string(message));
        }
    }
    internal static unsafe void CheckStringNotNull(string condition, sbyte* message)
    {
        if (condition == null)
        {
            throw new ArgumentException(new string(message));
        }
    }
    internal static unsafe void CheckTracerNotNull(Enterprise.Eka.Interfaces.IEkaTracer condition, sbyte* message)
    {
        if (null == ((object)condition))
        {
            throw new ArgumentException(new string(message));
        }
    }
    internal static unsafe void CheckPointerNotNull(void* condition, sbyte* message)
    {
        if (condition == null)
        {
            throw new ArgumentException(new string(message));
        }
    }
    internal static unsafe void ThrowExceptionIfNull(void* condition, sbyte* message)
    {
        if (condition == null)
        {
            throw new ArgumentException(new string(message));
        }
    }
    internal static unsafe antimalware.facade.server.IYieldCallback* ForwardYieldCallback(antimalware.facade.server.IYieldCallback* value)
    {
        return value;
    }
    internal static unsafe std.chrono.anx* ResetTimePoint(std.chrono.anx* a)
    {
        *(long*)a = 0L;
        return a;
    }
    internal static unsafe eka.IIO* ForwardIO(eka.IIO* value)
    {
        return value;
    }
    internal static unsafe eka.IAccessModeController* ForwardAccessModeController(eka.IAccessModeController* value)
    {
        return value;
    }
    internal static unsafe eka.IFileDescriptor* ForwardFileDescriptor(eka.IFileDescriptor* value)
    {
        return value;
    }
    internal static unsafe int QueryScanContextInterface(ScanContextImpl* a, uint iid, void** @object)
    {
        *(int*)@object = 0;
        return -2147483647;
    }
    internal static unsafe void DestroyScanContext(antimalware.facade.server.ScanContext* a)
    {
        FreeWideStringBlock((eka.types.ds*)a);
    }
    internal static unsafe eka.MemoryCacheSettings* ResetMemoryCacheSettings(eka.MemoryCacheSettings* a)
    {
        *(long*)((byte*)a + 8) = 0L;
        return a;
    }
    internal static unsafe antimalware.MailPrefixes* CopyMailPrefixes(antimalware.MailPrefixes* basedir, antimalware.MailPrefixes* value)
    {
        AssignCopy((eka.types.ds*)basedir, (eka.types.ds*)value);
        AssignCopy((eka.types.ds*)((byte*)basedir + 32), (eka.types.ds*)((byte*)value + 32));
        AssignCopy((eka.types.ds*)((byte*)basedir + 64), (eka.types.ds*)((byte*)value + 64));
        AssignCopy((eka.types.ds*)((byte*)basedir + 96), (eka.types.ds*)((byte*)value + 96));
        AssignCopy((eka.types.ds*)((byte*)basedir + 128), (eka.types.ds*)((byte*)value + 128));
        return basedir;
    }
    internal static unsafe antimalware.facade.server.IAvScannerSettings* GetAvScannerSettings(eka.any* it)
    {
        return *(antimalware.facade.server.IAvScannerSettings**)it;
    }
    internal static unsafe eka.IMemoryCacheManagerSettings* GetMemoryCacheManagerSettings(eka.anz* it)
    {
        return *(eka.IMemoryCacheManagerSettings**)it;
    }
}
