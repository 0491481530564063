/*
 * Declares a COM-visible helper contract covering hex and value conversions, timestamp
 * conversions, native pointer and UTF buffer handling, binary-to-object conversion, directory
 * copying and cleanup, file information and DataTable de-duplication. In the controller, only
 * IntPtrToString and IntPtrToUInt32 are used, both inside its native log callback.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

namespace system.ZalsaTix
{
    /// <summary>
    /// With InterfaceIsIDispatch, COM clients reach these members through late-bound IDispatch
    /// calls rather than a vtable, and each member repeats ComVisible(true).
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface icommonTools
    {

        [ComVisible(true)]
        byte[] StringToByteArray(String hex);

        [ComVisible(true)]
        string sConvert(string sType, string sValue);

        [ComVisible(true)]
        string RemoveSpecialCharacters(string str);

        [ComVisible(true)]
        DateTime ConvertFromUnixTimestamp(double timestamp);

        [ComVisible(true)]
        DateTime ConvertFrom1_1_1997(double timestamp);

        [ComVisible(true)]
        double ConvertToUnixTimestamp(DateTime date);

        [ComVisible(true)]
        uint IntPtrToUInt32(IntPtr intPtr);

        [ComVisible(true)]
        string IntPtrToString(IntPtr intPtr);

        [ComVisible(true)]
        int IntPtrStrlen(IntPtr p);

        /// <summary>
        /// PointerAlloc, string2utf and streeam2utf take the same ref handle and size pair, while
        /// PointerFree takes the handle alone.
        /// </summary>
        [ComVisible(true)]
        IntPtr PointerAlloc(ref IntPtr hmem, ref int hmemSize);

        [ComVisible(true)]
        void PointerFree(IntPtr hmem);

        [ComVisible(true)]
        IntPtr string2utf(string str, ref IntPtr hmem, ref int hmemSize);

        [ComVisible(true)]
        string utf2string(IntPtr utf_buf);

        [ComVisible(true)]
        IntPtr streeam2utf(MemoryStream Stream, ref IntPtr hmem, ref int hmemSize);

        [ComVisible(true)]
        List<object> BinaryToObject(byte[] buffer, uint u32RegLen, Type objType);

        [ComVisible(true)]
        List<object> ConvBinaryToObject(byte[] buffer, Type objType);

        [ComVisible(true)]
        Byte[] ObjectToBinay(Object obj);

        [ComVisible(true)]
        uint sFindMax(List<uint> list);

        [ComVisible(true)]
        void DirectoryCopyRecursive(String Src, String Dst);

        [ComVisible(true)]
        void DirectoryFixAttributes(string currentDir);

        [ComVisible(true)]
        void DirectoryDeleteFolers(String LocalDir);

        [ComVisible(true)]
        void DirectoryEmpty(string dir);

        [ComVisible(true)]
        void DirectoryDeleteFiles(String LocalDir);

        [ComVisible(true)]
        string[] GetFileInformation(String fileName);

        [ComVisible(true)]
        System.Data.DataTable RemoveDuplicatesRecords(System.Data.DataTable dt);
    }
}
