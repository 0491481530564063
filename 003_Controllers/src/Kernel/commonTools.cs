/*
 * A set of conversions used alongside the native layer: hex to bytes, typed string conversion,
 * timestamps against the Unix and 1997 epochs, reading strings and structures out of native
 * memory, and copying strings into a reusable unmanaged block. The block helpers share a contract:
 * the caller owns hmem and hmemSize, passes them by ref so they can be replaced when the block
 * grows, and frees the block with PointerFree when done. The rest are directory and file helpers
 * that copy, clear and describe folders, plus a DataTable de-duplication.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace system.ZalsaTix
{
    public class commonTools : icommonTools
    {
        private static readonly DateTime Epoch1997 = new DateTime(1997, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public byte[] StringToByteArray(String hex)
        {
            // FromHexString needs an even number of hex digits with no prefix or separators and
            // throws FormatException otherwise; for example, "0A1b" gives the two bytes 0x0A and
            // 0x1B.
            return Convert.FromHexString(hex);
        }

        // Converts the value to the named type, e.g. "System.Int32", and gives it back in invariant form.
        public string sConvert(string sType, string sValue)
        {
            // With throwOnError set to true, an unknown type name throws instead of returning
            // null, and an unparsable value throws from ChangeType; for example, ("System.Double",
            // "1.50") gives "1.5".
            Type type = Type.GetType(sType, true)!;
            return Convert.ToString(Convert.ChangeType(sValue, type, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture)!;
        }

        public string RemoveSpecialCharacters(string str)
        {
            // Everything but ASCII letters, digits, underscore, dot and space is removed; for
            // example, "a-b/c.txt" becomes "abc.txt".
            return Regex.Replace(str, "[^a-zA-Z0-9_. ]+", "");
        }

        public DateTime ConvertFromUnixTimestamp(double timestamp)
        {
            return DateTime.UnixEpoch.AddSeconds(timestamp);
        }

        public DateTime ConvertFrom1_1_1997(double timestamp)
        {
            // Seconds count from midnight UTC at the epoch, and the result has Kind Utc; for
            // example, 86400 gives exactly one day after the epoch.
            return Epoch1997.AddSeconds(timestamp);
        }

        public double ConvertToUnixTimestamp(DateTime date)
        {
            // Local values are shifted to UTC first; ToUniversalTime also treats a value of Kind
            // Unspecified as local.
            return (date.ToUniversalTime() - DateTime.UnixEpoch).TotalSeconds;
        }

        public uint IntPtrToUInt32(IntPtr intPtr)
        {
            // The 64-bit value is cut to its low 32 bits without an overflow check; for example,
            // 0x1_0000_0005 gives 5.
            return unchecked((uint)intPtr.ToInt64());
        }

        public string IntPtrToString(IntPtr intPtr)
        {
            // A null pointer makes PtrToStringAnsi return null, which becomes an empty string
            // here.
            return Marshal.PtrToStringAnsi(intPtr) ?? "";
        }

        public int IntPtrStrlen(IntPtr p)
        {
            int len = 0;
            // This counts bytes up to the first zero, like strlen, so p must be non-null and zero
            // terminated.
            while (Marshal.ReadByte(p, len) != 0)
                len++;
            return len;
        }

        // Gives a native block of at least hmemSize bytes, allocating it when there is none.
        public IntPtr PointerAlloc(ref IntPtr hmem, ref int hmemSize)
        {
            // An existing block is returned untouched without checking its size; BytesToPointer
            // does the size check before calling this.
            if (hmem == IntPtr.Zero)
                hmem = Marshal.AllocHGlobal(hmemSize);
            return hmem;
        }

        public void PointerFree(IntPtr hmem)
        {
            Marshal.FreeHGlobal(hmem);
        }

        public IntPtr string2utf(string str, ref IntPtr hmem, ref int hmemSize)
        {
            return BytesToPointer(Encoding.UTF8.GetBytes(str), ref hmem, ref hmemSize);
        }

        public string utf2string(IntPtr utf_buf)
        {
            return Marshal.PtrToStringUTF8(utf_buf) ?? "";
        }

        public IntPtr streeam2utf(MemoryStream Stream, ref IntPtr hmem, ref int hmemSize)
        {
            return BytesToPointer(Stream.ToArray(), ref hmem, ref hmemSize);
        }

        // Copies the bytes, zero terminated, into the block, growing it when it is too small.
        private IntPtr BytesToPointer(byte[] bytes, ref IntPtr hmem, ref int hmemSize)
        {
            // The block needs one byte more than the data for the terminator. For example, 5 bytes
            // fit in place in an 8-byte block; with a 5-byte block, that block is freed, a new one
            // is allocated, and hmemSize becomes 6.
            if (hmem == IntPtr.Zero || hmemSize < bytes.Length + 1)
            {
                if (hmem != IntPtr.Zero)
                    PointerFree(hmem);
                // Clearing the pointer makes PointerAlloc allocate fresh memory instead of
                // returning the freed block.
                hmem = IntPtr.Zero;
                hmemSize = bytes.Length + 1;
                PointerAlloc(ref hmem, ref hmemSize);
            }
            Marshal.Copy(bytes, 0, hmem, bytes.Length);
            Marshal.WriteByte(hmem, bytes.Length, 0);
            return hmem;
        }

        // Splits the buffer into records of u32RegLen bytes, each read as a structure of objType.
        public List<object> BinaryToObject(byte[] buffer, uint u32RegLen, Type objType)
        {
            List<object> list = new List<object>();
            // Pinning keeps the array from moving while PtrToStructure reads from its address.
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                // Only whole records are read and a shorter tail is ignored; for example, 10 bytes
                // with 4-byte records give two objects.
                for (long offset = 0; offset + u32RegLen <= buffer.Length; offset += u32RegLen)
                    list.Add(Marshal.PtrToStructure(handle.AddrOfPinnedObject() + (int)offset, objType)!);
            }
            finally
            {
                handle.Free();
            }
            return list;
        }

        public List<object> ConvBinaryToObject(byte[] buffer, Type objType)
        {
            return BinaryToObject(buffer, (uint)Marshal.SizeOf(objType), objType);
        }

        public Byte[] ObjectToBinay(Object obj)
        {
            // The array is sized from the structure's marshalled size; false is passed to
            // StructureToPtr because the fresh array holds no earlier structure to release.
            byte[] bytes = new byte[Marshal.SizeOf(obj)];
            GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(obj, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                handle.Free();
            }
            return bytes;
        }

        public uint sFindMax(List<uint> list)
        {
            // An empty list gives 0 instead of the exception that Max would throw.
            return list.Count == 0 ? 0 : list.Max();
        }

        public void DirectoryCopyRecursive(String Src, String Dst)
        {
            // Subfolders are copied recursively, files with the same name are overwritten, and
            // missing destination folders are created along the way.
            Directory.CreateDirectory(Dst);
            foreach (string file in Directory.GetFiles(Src))
                File.Copy(file, Path.Combine(Dst, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(Src))
                DirectoryCopyRecursive(dir, Path.Combine(Dst, Path.GetFileName(dir)));
        }

        public void DirectoryFixAttributes(string currentDir)
        {
            // Setting Normal on every file in the tree clears read-only flags, which would
            // otherwise make File.Delete throw.
            foreach (string file in Directory.GetFiles(currentDir, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
        }

        public void DirectoryDeleteFolers(String LocalDir)
        {
            foreach (string dir in Directory.GetDirectories(LocalDir))
                Directory.Delete(dir, true);
        }

        public void DirectoryEmpty(string dir)
        {
            // Files go first, then subfolders recursively, and dir itself stays in place.
            DirectoryDeleteFiles(dir);
            DirectoryDeleteFolers(dir);
        }

        public void DirectoryDeleteFiles(String LocalDir)
        {
            foreach (string file in Directory.GetFiles(LocalDir))
                File.Delete(file);
        }

        // Name, size in bytes, creation and last write time of the file.
        public string[] GetFileInformation(String fileName)
        {
            // Length throws when the file does not exist; the two times are local times in
            // sortable form with no offset.
            FileInfo info = new FileInfo(fileName);
            return new[]
            {
                info.Name,
                info.Length.ToString(CultureInfo.InvariantCulture),
                info.CreationTime.ToString("s", CultureInfo.InvariantCulture),
                info.LastWriteTime.ToString("s", CultureInfo.InvariantCulture)
            };
        }

        public System.Data.DataTable RemoveDuplicatesRecords(System.Data.DataTable dt)
        {
            // With distinct set to true, one row is kept per set of identical values across all
            // columns, following the default view's filter and sort.
            return dt.DefaultView.ToTable(true);
        }
    }
}
