/*
 * Lists the hardware addresses of all network adapters as strings. It calls P1U7qZLB4d to fill an
 * unmanaged buffer, grows the buffer once if the call reports it is too small, then walks the
 * returned chain of adapter records. Each record's address bytes are formatted with a format
 * string from ol99ukmDA and joined into one string per adapter. A failure returns whatever was
 * gathered so far, which is empty when the native call itself fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace UvctWdoJZUtpcVp33W
{
    sealed partial class jhWuqa56irHX3WgVSb
    {
        /// <summary>
        /// 获取PC中所有网卡MAC地址的信息，包括虚拟机中的MAC地址信息
        /// </summary>
        internal partial class z2456imrXh1WIKjrtq
        {
            /// <summary>
            /// 获取网卡的mac地址
            /// </summary>
            /// <returns>MAC address</returns>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static string[] JGM7KpVg5Y()
            {
                // Win32 status meaning the supplied buffer was too small; a return of 0 means
                // success.
                const int ERROR_BUFFER_OVERFLOW = 111;

                // Declared outside the try, so entries collected before an exception are still
                // returned.
                List<string> mac = new List<string>();
                string addzz = string.Empty;

                // Do not call GetAdaptersInfo with a null pointer to retrieve the required buffer size, as this can cause heap corruption. This failure can surface as a failure of the HeapValidate function.
                try
                {
                    // The first attempt allocates room for exactly one adapter record, sized from
                    // its marshalled type.
                    long bufSize = GetStructureSize(TypeFromHandle(ResolveTypeHandle(33554692)));
                    IntPtr buffPtr = Marshal.AllocHGlobal(new IntPtr(bufSize));

                    // bufSize is passed by ref so the call can report the byte count it needs.
                    int nRet = P1U7qZLB4d(buffPtr, ref bufSize);
                    if (nRet == ERROR_BUFFER_OVERFLOW)  //GetAdaptersInfo用来取得网卡信息，如MAC、IP等，返回ERROR_SUCCESS=0表示成功
                    {
                        //如果nRet返回ERROR_BUFFER_OVERFLOW被重写返回填充IP_ADAPTER_INDO结构体所需的字节数
                        buffPtr = Marshal.ReAllocHGlobal(buffPtr, new IntPtr(bufSize)); //再次尝试重新分配内存，存储改变后的bufSize值，要用的内存也变化了。。
                        // Only one retry is made. For example, with two adapters the first call
                        // returns 111 and reports the size of both records, and after reallocation
                        // this call returns 0. If it still fails, the buffer is freed and an empty
                        // array is returned.
                        nRet = P1U7qZLB4d(buffPtr, ref bufSize);
                    }
                    if (nRet == 0)
                    {
                        // Walks the linked records: each one is copied out of unmanaged memory,
                        // and its Hau7W4s11i field points to the next, with zero ending the chain.
                        IntPtr tempIpAddrPtr = buffPtr;
                        do
                        {
                            addzz = string.Empty;
                            //将IntPtr型指针转换为网卡信息结构体类型
                            var netCardStructInformation = (NtyZLASYS3CVHEvIUW)Marshal.PtrToStructure(tempIpAddrPtr, TypeFromHandle(ResolveTypeHandle(33554692)));
                            // UQh7XU8mgS gives how many bytes of VT17SpPqxa are in use. For a
                            // 6-byte address, six formatted bytes are appended, and the unused
                            // tail of the array is ignored.
                            for (long i = 0; i < netCardStructInformation.UQh7XU8mgS; i++)
                            {
                                addzz += netCardStructInformation.VT17SpPqxa[i].ToString(btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(49862));
                            }

                            // One entry is added per record; a record whose length is 0 adds an
                            // empty string.
                            mac.Add(addzz);

                            tempIpAddrPtr = netCardStructInformation.Hau7W4s11i;
                        } while (PointersDiffer(tempIpAddrPtr, IntPtr.Zero));
                        // The buffer is freed only after the walk, because the records are read
                        // through pointers obtained from it.
                        Marshal.FreeHGlobal(buffPtr);
                    }
                    else
                    {
                        Marshal.FreeHGlobal(buffPtr);
                    }
                }
                catch
                {

                }

                // Copies the list into a new array for the caller.
                return (string[])ToStringArray(mac);
            }


            #region 我的组件

            /// <summary>
            /// Maps a token to a type handle, used with TypeFromHandle to get the adapter record
            /// type for marshalling.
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

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static Int32 GetStructureSize(Type e)
            {
                return Marshal.SizeOf(e);
            }

            /// <summary>
            /// Allocation wrapper that takes the size as IntPtr, matching the long size used when
            /// the adapter list is read.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static IntPtr AllocateBuffer(IntPtr e)
            {
                return Marshal.AllocHGlobal(e);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static IntPtr ReallocateBuffer(IntPtr e, IntPtr o)
            {
                return Marshal.ReAllocHGlobal(e, o);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ReadStructure(IntPtr e, Type o)
            {
                return Marshal.PtrToStructure(e, o);
            }

            /// <summary>
            /// Returns the string that ol99ukmDA yields for the given integer key.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object DecryptString(int e)
            {
                return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA(e);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ConcatStrings(object e, object o)
            {
                return string.Concat((string)e, (string)o);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void FreeBuffer(IntPtr e)
            {
                Marshal.FreeHGlobal(e);
            }

            /// <summary>
            /// Ordinal string equality after casting both objects to string.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool StringsEqual(object e, object o)
            {
                return (string)e == (string)o;
            }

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
            /// True when the two pointers differ; the adapter walk uses it as its loop test against
            /// IntPtr.Zero.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static bool PointersDiffer(System.IntPtr e, IntPtr o)
            {
                return e != o;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static object ToStringArray(object e)
            {
                return ((List<string>)(e)).ToArray();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            internal static void InitializeRuntime()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue();
            }

            #endregion

            #region 构造函数
            /// <summary>
            /// Makes the runtime setup call, then passes the new instance to aU9lJPIGJyDPH3yknCK.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public z2456imrXh1WIKjrtq()
            {
                cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.lKc5mA4zcSGue();
                aU9lJPIGJyDPH3yknCK(this);
            }
            #endregion
        }
    }
}
