/*
 * Reads a disk serial number to serve as a machine identifier. It probes up to sixteen numbered
 * device paths through CreateFile and sends each one IOCTL_STORAGE_QUERY_PROPERTY through
 * DeviceIoControl. The first device whose returned descriptor points at a non-empty ANSI string
 * wins, and its buffers and handle are released before the method returns. If no device yields a
 * string, or anything throws, a fallback string from ol99ukmDA is returned. The other static
 * members are one-line wrappers over Marshal, Environment and Type calls.
 */
using System;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;

namespace UvctWdoJZUtpcVp33W
{
    sealed partial class jhWuqa56irHX3WgVSb
    {
        internal partial class tNjHsWbuJSf1GMGFvC
        {
            #region 导入类
            /// <summary>
            /// Win32 open call, used here only to get a device handle for the property query.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
            private static extern IntPtr CreateFile(string filename, uint dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, IntPtr hTemplateFile);

            [DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
            private static extern bool CloseHandle(IntPtr hObject);

            /// <summary>
            /// Sends the storage property query; lpBytesReturned receives the number of bytes
            /// written to the output buffer.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            internal static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, [Out()] IntPtr lpOutBuffer, uint nOutBufferSize, ref uint lpBytesReturned, IntPtr lpOverlapped);
            #endregion

            /// <summary>
            /// 取得硬盘序列号
            /// </summary>
            /// <returns>唯一识别码</returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static string l2sp2GeQSZ()
            {
                // The standard control code for the storage property query.
                const int IOCTL_STORAGE_QUERY_PROPERTY = 0x2D1400;
                try
                {
                    // Tries device indexes 0 to 15 in order and stops at the first one that yields
                    // a non-empty serial.
                    for (int driveIndex = 0; driveIndex < 16; driveIndex++)
                    {
                        string drivePath = btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(51236) + driveIndex.ToString();

                        IntPtr hDrive;
                        // On NT platforms the numbered device is opened with access 0 (query only,
                        // no data access), share mode 3 (read and write sharing) and disposition 3
                        // (OPEN_EXISTING). Other platforms open a fixed path from ol99ukmDA with
                        // no sharing and disposition 1 (CREATE_NEW).
                        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                        {
                            hDrive = CreateFile(drivePath, 0, 3, IntPtr.Zero, 3, 0, IntPtr.Zero);
                        }
                        else
                        {
                            hDrive = CreateFile(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(51274), 0, 0, IntPtr.Zero, 1, 0, IntPtr.Zero);
                        }

                        // -1 is INVALID_HANDLE_VALUE, which means the device could not be opened;
                        // such indexes skip the query and move to the next index.
                        if (HandleToInt32(hDrive) != -1)
                        {
                            // The query asks for the standard device property descriptor.
                            var Query = new Oymt3XlXdvNlvOTO0r();
                            Query.RwIppvsRAr = nMSem6twQcvRQhERVb.StorageDeviceProperty;
                            Query.ESupBqxYre = Jepq3ZcaFtIfBmGP4w.PropertyStandardQuery;

                            // The query structure is copied into unmanaged memory sized for its
                            // marshalled type, so the native call can read it.
                            uint querySize = (uint)Marshal.SizeOf(TypeFromHandle(ResolveTypeHandle(33554697)));
                            IntPtr pQuery = Marshal.AllocHGlobal((int)querySize);
                            Marshal.StructureToPtr(Query, pQuery, true);

                            // Fixed 1024-byte output buffer; the descriptor and the string it
                            // references have to fit inside it.
                            IntPtr pOutBuf = Marshal.AllocHGlobal(1024);
                            UInt32 dwOutBytes = 0;

                            if (DeviceIoControl(hDrive, IOCTL_STORAGE_QUERY_PROPERTY, pQuery, querySize, pOutBuf, 1024, ref dwOutBytes, IntPtr.Zero))
                            {
                                // The descriptor field MW6p0WowT6 is a byte offset from the start
                                // of the output buffer, and 0 means no string. For example, an
                                // offset of 40 reads the ANSI string that starts at pOutBuf + 40.
                                var descrip = (WDk2T1LkZf052oxHwi)Marshal.PtrToStructure(pOutBuf, TypeFromHandle(ResolveTypeHandle(33554696)));
                                long ptr = (pOutBuf.ToInt64());
                                string Result_zz = string.Empty;
                                if (descrip.MW6p0WowT6 != 0)
                                {
                                    Result_zz = Marshal.PtrToStringAnsi(OffsetToPointer(ptr + descrip.MW6p0WowT6));
                                }
                                // The success path frees both buffers and closes the handle
                                // itself, because returning here skips the cleanup below.
                                if (Result_zz != null && Result_zz.Length > 0)
                                {
                                    Marshal.FreeHGlobal(pOutBuf);
                                    Marshal.FreeHGlobal(pQuery);
                                    CloseHandle(hDrive);
                                    return Result_zz;
                                }
                            }

                            // Reached when the ioctl fails or the string is empty; both buffers
                            // are freed before the next index is tried.
                            Marshal.FreeHGlobal(pOutBuf);
                            Marshal.FreeHGlobal(pQuery);
                        }

                        CloseHandle(hDrive);
                    }
                }

                catch
                {

                }

                // Returned when no device produced a serial or when an exception was caught.
                return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(51302);


            }
            #region 构造函数
            /// <summary>
            /// Makes the runtime setup call, then passes the new instance to uP30c86pK6xxNb8E5uR.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public tNjHsWbuJSf1GMGFvC()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue();
                uP30c86pK6xxNb8E5uR(this);
            }
            #endregion

            #region 我的组件

            /// <summary>
            /// Returns the string that ol99ukmDA yields for the given integer key.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DecryptString(int e)
            {
                return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(e);
            }

            /// <summary>
            /// Joins two strings passed as objects; a non-string argument makes the cast throw.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object e, object o)
            {
                return string.Concat((string)e, (string)o);
            }

            /// <summary>
            /// Returns the current OperatingSystem as an object; GetPlatform casts it back to read
            /// its Platform.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object GetOperatingSystem()
            {
                return Environment.OSVersion;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static PlatformID GetPlatform(object e)
            {
                return ((OperatingSystem)e).Platform;
            }

            /// <summary>
            /// Narrows a handle to int so it can be compared with the -1 invalid-handle value.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Int32 HandleToInt32(IntPtr e)
            {
                return (int)e;
            }

            /// <summary>
            /// Maps an integer token to a runtime type handle through vjB5mAyvrnEgD; paired with
            /// TypeFromHandle, it yields the structure types used for marshalling.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static RuntimeTypeHandle ResolveTypeHandle(int token)
            {
                return JIeEb4un8IMKPGyRAi.M3rVYw9C4dON5ByYfI.vjB5mAyvrnEgD(token);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Type TypeFromHandle(RuntimeTypeHandle e)
            {
                return Type.GetTypeFromHandle(e);
            }

            /// <summary>
            /// Returns the unmanaged size of the type in bytes, as reported by Marshal.SizeOf.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Int32 GetStructureSize(Type e)
            {
                return Marshal.SizeOf(e);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static IntPtr AllocateBuffer(int e)
            {
                return Marshal.AllocHGlobal((int)e);
            }

            /// <summary>
            /// Copies a managed structure into unmanaged memory; s tells Marshal to release what
            /// the destination held before.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void WriteStructure(object e, IntPtr o, bool s)
            {
                Marshal.StructureToPtr(e, o, s);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadStructure(IntPtr e, Type o)
            {
                return Marshal.PtrToStructure(e, o);
            }

            /// <summary>
            /// Turns a 64-bit address back into a pointer, for use after a byte offset has been
            /// added to a buffer address.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static IntPtr OffsetToPointer(Int64 e)
            {
                return (IntPtr)e;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadAnsiString(IntPtr e)
            {
                return Marshal.PtrToStringAnsi(e);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Int32 GetStringLength(object e)
            {
                return ((string)e).Length;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void FreeBuffer(IntPtr e)
            {
                Marshal.FreeHGlobal(e);
            }

            /// <summary>
            /// Constant helpers that ignore all state.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue()
            {
                return true;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse()
            {
                return false;
            }

            /// <summary>
            /// The same runtime setup call the constructor makes, exposed as a static method.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue();
            }

            #endregion
        }
    }
}
