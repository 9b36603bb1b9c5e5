/*
 * Finds a drive serial string through Windows device I/O calls, and stores a 32-byte key with a
 * machine code. The key can be loaded from a file, set from text, saved and formatted.
 * tNjHsWbuJSf1GMGFvC.GetDiskSerial tries up to 16 numbered device paths and returns the first
 * non-empty ANSI string it finds in a device reply. If none is found, it returns a stored fallback
 * string. M9NDhEax6DmdIyx38T keeps the key, a cipher object, the machine code and a validity flag,
 * and each of its entry points swallows its own exceptions. The z2456imrXh1WIKjrtq and
 * tNjHsWbuJSf1GMGFvC helpers are thin non-inlined wrappers over framework calls and over lookups
 * in btFy13pd5uf4WC4h18, JIeEb4un8IMKPGyRAi and cJxwT5Abi5ieaPFhYb.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace UvctWdoJZUtpcVp33W
{
    internal sealed partial class jhWuqa56irHX3WgVSb
    {
        internal partial class z2456imrXh1WIKjrtq
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PtrToStructure(IntPtr pointer, Type type) => Marshal.PtrToStructure( pointer, type );

            /// <summary>
            /// Returns the string that btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9 holds for a numeric
            /// id, typed as object, so callers cast it back to string.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetString(int id) => btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA( id );

            /// <summary>
            /// Casts both arguments to string before joining them, so passing a non-string object
            /// throws InvalidCastException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object Concat(object first, object second) => (string)first + (string)second;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void FreeHGlobal(IntPtr pointer) => Marshal.FreeHGlobal( pointer );

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool StringEquals(object first, object second) => (string)first == (string)second;

            /// <summary>
            /// These return constants and take no input.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue() => true;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse() => false;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool PointersDiffer(IntPtr first, IntPtr second) => first != second;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object ToArray(object list) => ((List<string>)list).ToArray();

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void Initialize() => cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.C0akbd1zJPLBN();
        }

        internal partial class tNjHsWbuJSf1GMGFvC
        {
            /// <summary>
            /// The three kernel32 imports are used only by GetDiskSerial. Only DeviceIoControl
            /// records the Win32 last-error value.
            /// </summary>
            [DllImport( "kernel32.dll", EntryPoint = "CreateFile" )]
            private static extern IntPtr CreateFile(string fileName, uint desiredAccess, int shareMode, IntPtr securityAttributes, int creationDisposition, int flags, IntPtr templateFile);

            [DllImport( "kernel32.dll", EntryPoint = "CloseHandle" )]
            private static extern bool CloseHandle(IntPtr handle);

            [DllImport( "kernel32.dll", EntryPoint = "DeviceIoControl", SetLastError = true )]
            internal static extern bool DeviceIoControl(IntPtr device, uint controlCode, IntPtr inBuffer, uint inBufferSize, [Out] IntPtr outBuffer, uint outBufferSize, ref uint bytesReturned, IntPtr overlapped);

            /// <summary>
            /// Gives up on a path whose handle is -1 or whose reply holds no string. Any exception
            /// thrown in the loop skips the remaining paths and falls through to the fallback
            /// string.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static string GetDiskSerial()
            {
                string path;
                IntPtr handle;
                Oymt3XlXdvNlvOTO0r query;
                uint querySize;
                IntPtr queryBuffer;
                IntPtr outputBuffer;
                uint bytesReturned;
                WDk2T1LkZf052oxHwi descriptor;
                long outputAddress;
                string serial;

                try
                {
                    // Tries the indices 0 to 15 in order, so the lowest-numbered path that yields
                    // a non-empty string wins. With index 3, for example, the path is the
                    // looked-up prefix followed by "3".
                    for( int index = 0; index < 16; index++ )
                    {
                        path = (string)Concat( GetString( 98722 ), index.ToString() );

                        // Off Win32NT, every pass opens the same looked-up name (share 0,
                        // disposition 1) and does not use the numbered path.
                        if( GetPlatform( GetOSVersion() ) != PlatformID.Win32NT )
                        {
                            handle = CreateFile( (string)GetString( 98760 ), 0U, 0, IntPtr.Zero, 1, 0, IntPtr.Zero );
                        }
                        else
                        {
                            // On Win32NT, the numbered path is opened with zero access rights,
                            // share mode 3 and creation disposition 3.
                            handle = CreateFile( path, 0U, 3, IntPtr.Zero, 3, 0, IntPtr.Zero );
                        }

                        // An invalid handle is -1. If a handle value does not fit in an int, the
                        // cast in HandleToInt throws, and the outer catch then returns the
                        // fallback string.
                        if( HandleToInt( handle ) != -1 )
                        {
                            query = default( Oymt3XlXdvNlvOTO0r );
                            query.RwIppvsRAr = default( nMSem6twQcvRQhERVb );
                            query.ESupBqxYre = default( Jepq3ZcaFtIfBmGP4w );
                            // The request buffer's size comes from the marshalled size of the type
                            // that token 33554806 resolves to. The query is zero-initialised, and
                            // StructureToPtr then copies it into that unmanaged buffer.
                            querySize = (uint)SizeOf( GetTypeFromHandle( ResolveTypeHandle( 33554806 ) ) );
                            queryBuffer = AllocHGlobal( (int)querySize );
                            StructureToPtr( query, queryBuffer, true );
                            // The reply buffer has a fixed size of 1024 bytes, and the same size
                            // is passed to DeviceIoControl as the output size.
                            outputBuffer = AllocHGlobal( 1024 );
                            bytesReturned = 0U;

                            if( DeviceIoControl( handle, 0x2D1400U, queryBuffer, querySize, outputBuffer, 1024U, ref bytesReturned, IntPtr.Zero ) )
                            {
                                descriptor = (WDk2T1LkZf052oxHwi)PtrToStructure( outputBuffer, GetTypeFromHandle( ResolveTypeHandle( 33554805 ) ) );
                                outputAddress = outputBuffer.ToInt64();
                                serial = string.Empty;

                                // The descriptor field MW6p0WowT6 is treated as a byte offset from
                                // the start of the reply buffer. An offset of 0 means no string,
                                // which leaves serial empty.
                                if( descriptor.MW6p0WowT6 != 0U )
                                {
                                    // For example, if the buffer is at 0x1000 and the offset is
                                    // 0x40, the ANSI string is read from 0x1040 up to its
                                    // terminating zero.
                                    serial = (string)PtrToStringAnsi( ToIntPtr( outputAddress + descriptor.MW6p0WowT6 ) );
                                }

                                // Both buffers and the handle are released before the early
                                // return, because the cleanup lines further down are skipped on
                                // this path.
                                if( serial != null && GetLength( serial ) > 0 )
                                {
                                    FreeHGlobal( outputBuffer );
                                    FreeHGlobal( queryBuffer );
                                    CloseHandle( handle );

                                    return serial;
                                }
                            }

                            // This line is reached when the call failed or the string was empty.
                            // The buffers are freed here, and the loop moves on to the next index.
                            FreeHGlobal( outputBuffer );
                            FreeHGlobal( queryBuffer );
                        }

                        CloseHandle( handle );
                    }
                }
                catch
                {
                }

                // The fallback string is returned when all 16 attempts come up empty or any
                // exception is thrown.
                return (string)GetString( 98788 );
            }

            /// <summary>
            /// Calls the shared initializer first, then passes the new instance to
            /// PnIogEjioh0Hy0QJcLVU.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public tNjHsWbuJSf1GMGFvC()
            {
                Initialize();
                PnIogEjioh0Hy0QJcLVU( this );
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetString(int id) => btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.ol99ukmDA( id );

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object Concat(object first, object second) => (string)first + (string)second;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object GetOSVersion() => Environment.OSVersion;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static PlatformID GetPlatform(object operatingSystem) => ((OperatingSystem)operatingSystem).Platform;

            /// <summary>
            /// The explicit IntPtr-to-int conversion is checked, so it throws for handle values
            /// outside the int range.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int HandleToInt(IntPtr handle) => (int)handle;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static RuntimeTypeHandle ResolveTypeHandle(int token) => JIeEb4un8IMKPGyRAi.M3rVYw9C4dON5ByYfI.LyEkbdLXfqc9U( token );

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static Type GetTypeFromHandle(RuntimeTypeHandle handle) => Type.GetTypeFromHandle( handle );

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int SizeOf(Type type) => Marshal.SizeOf( type );

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static IntPtr AllocHGlobal(int size) => Marshal.AllocHGlobal( size );

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void StructureToPtr(object structure, IntPtr pointer, bool deleteOld) => Marshal.StructureToPtr( structure, pointer, deleteOld );

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PtrToStructure(IntPtr pointer, Type type) => Marshal.PtrToStructure( pointer, type );

            /// <summary>
            /// Rebuilds a pointer from a 64-bit address, which lets GetDiskSerial add a byte offset
            /// to a buffer address.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static IntPtr ToIntPtr(long address) => (IntPtr)address;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static object PtrToStringAnsi(IntPtr pointer) => Marshal.PtrToStringAnsi( pointer );

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int GetLength(object text) => ((string)text).Length;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void FreeHGlobal(IntPtr pointer) => Marshal.FreeHGlobal( pointer );

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysTrue() => true;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static bool AlwaysFalse() => false;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static void Initialize() => cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.C0akbd1zJPLBN();
        }

        internal sealed partial class M9NDhEax6DmdIyx38T
        {
            /// <summary>
            /// The fields are typed object, so every use casts them back to byte[] or string.
            /// </summary>
            private object cipher;
            private object keyBytes;
            private object machineCode;
            /// <summary>
            /// Set to true only by a 32-byte binary read in Load, by 96-character text in
            /// SetFromText, or through SetIsValid.
            /// </summary>
            private bool isValid;

            /// <summary>
            /// After the unshown setup calls, makes a new 32-byte array and passes it with a new
            /// RNGCryptoServiceProvider to HqyKyAjiLtePaxq2Cgmi. It also creates the cipher and
            /// clears isValid. If this throws, the empty key and empty machine code set just before
            /// remain in place.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public M9NDhEax6DmdIyx38T()
            {
                pGMnHPjitWAwAjkxSoyO();
                keyBytes = new byte[0];
                machineCode = "";
                vTOI9mjiOvjP4CyvFyOO( this );

                try
                {
                    RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();

                    keyBytes = new byte[32];
                    HqyKyAjiLtePaxq2Cgmi( random, keyBytes );
                    cipher = new jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url();
                    isValid = false;
                }
                catch
                {
                }
            }

            /// <summary>
            /// Tries a binary layout first, then falls back to reading the whole file as text. An
            /// exception while opening or reading the binary form skips the text fallback entirely,
            /// because the outer catch ends the method.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void Load(string path)
            {
                try
                {
                    Stream stream = new FileStream( path, FileMode.Open, FileAccess.Read, FileShare.Read );
                    BinaryReader reader = new BinaryReader( stream );
                    bool loaded = false;

                    // The first value read from the reader must equal 32. The next two reads give
                    // an array length and then the byte count passed to nxXLkojiYMCIFapLXkhD, so
                    // the order of the reads is part of the file layout.
                    if( R6C9iRjia9Cmc5GoGiYC( XMplPCjiUcg22ijGWPPP( reader ) ) == 32L )
                    {
                        // The array allocated here is replaced straight away by the one returned
                        // on the next line.
                        SetKeyBytes( new byte[R6C9iRjia9Cmc5GoGiYC( XMplPCjiUcg22ijGWPPP( reader ) )] );
                        SetKeyBytes( (byte[])nxXLkojiYMCIFapLXkhD( reader, (int)R6C9iRjia9Cmc5GoGiYC( XMplPCjiUcg22ijGWPPP( reader ) ) ) );
                        loaded = true;
                        isValid = true;
                    }

                    yscyC9ji35nhwoTrlsYZ( reader );
                    h8slA6ji7ImknnuCyU7W( stream );

                    // The text branch reopens the same path, after the reader and stream have been
                    // handed to their helpers.
                    if( !loaded )
                    {
                        isValid = false;

                        StreamReader textReader = new StreamReader( path );

                        try
                        {
                            string text = (string)FCX6l8jiwSynD4J0rZn7( textReader );
                            // Splits on '|'. The first part becomes the key through
                            // TCMAVHjiKtxYTV4wkWjC, and the second becomes the machine code.
                            string[] parts = (string[])NOqs8Bjii2NDd3XLcAZB( text, new char[] { '|' } );

                            keyBytes = TCMAVHjiKtxYTV4wkWjC( parts[0] );
                            machineCode = parts[1];
                            cipher = new jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url();
                            k7gJhJjidvA7nBQ11kyr( tNKpSNevYR(), machineCode );

                            // When LaMmPAjiJMAWd18L6HxA gives different results for the stored
                            // code and for J6Va3Wjinxyo8BpHY6Cn(…, false), the stored code is
                            // replaced by the result with true.
                            if( LaMmPAjiJMAWd18L6HxA( machineCode ) != LaMmPAjiJMAWd18L6HxA( J6Va3Wjinxyo8BpHY6Cn( tNKpSNevYR(), false ) ) )
                            {
                                machineCode = J6Va3Wjinxyo8BpHY6Cn( tNKpSNevYR(), true );
                            }
                        }
                        finally
                        {
                            if( textReader != null )
                            {
                                cmq8xyjiknMcsqwd3bvk( textReader );
                            }
                        }
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Chooses how to parse the text, after i0aJ6Ljiq0r4Ddcp6ZNH has transformed it, from
            /// the value LaMmPAjiJMAWd18L6HxA returns. The choices are 0 or empty, 32, 96, or
            /// anything else. A failure in any branch falls back to a new random key with isValid
            /// false.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void SetFromText(string text)
            {
                RNGCryptoServiceProvider random;

                try
                {
                    text = (string)i0aJ6Ljiq0r4Ddcp6ZNH( text );

                    try
                    {
                        if( brYeUejiQTQsbT0Mklax( text, string.Empty ) || LaMmPAjiJMAWd18L6HxA( text ) == 0 )
                        {
                            random = new RNGCryptoServiceProvider();
                            keyBytes = new byte[32];
                            HqyKyAjiLtePaxq2Cgmi( random, keyBytes );
                            cipher = new jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url();
                            isValid = false;
                        }
                        else if( LaMmPAjiJMAWd18L6HxA( text ) == 32 )
                        {
                            // The 32 branch keeps the existing cipher and isValid. Each char
                            // becomes one byte through an unchecked cast that keeps its low 8
                            // bits, so 'A' (65) gives 65 and U+0141 (321) also gives 65.
                            keyBytes = new byte[32];

                            for( int index = 0; index < 32; index++ )
                            {
                                ((byte[])keyBytes)[index] = (byte)((char[])RY23XXjihw9FAkZgq9LD( text ))[index];
                            }
                        }
                        else if( LaMmPAjiJMAWd18L6HxA( text ) == 96 )
                        {
                            keyBytes = new byte[32];

                            // Index i reads three characters starting at i*3, so index 5 reads
                            // characters 15 to 17. dRo0TPjiD9q0TULok8XJ turns each group into one
                            // byte.
                            for( int index = 0; index < 32; index++ )
                            {
                                ((byte[])keyBytes)[index] = dRo0TPjiD9q0TULok8XJ( w6riiHjivLsyqOdUBjra( text, index * 3, 3 ) );
                            }

                            isValid = true;
                        }
                        else
                        {
                            // Any other value is parsed the same way as Load's text fallback.
                            isValid = false;

                            string[] parts = (string[])NOqs8Bjii2NDd3XLcAZB( text, new char[] { '|' } );

                            keyBytes = TCMAVHjiKtxYTV4wkWjC( parts[0] );
                            machineCode = parts[1];
                            cipher = new jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url();
                            k7gJhJjidvA7nBQ11kyr( tNKpSNevYR(), machineCode );

                            if( LaMmPAjiJMAWd18L6HxA( machineCode ) != LaMmPAjiJMAWd18L6HxA( J6Va3Wjinxyo8BpHY6Cn( tNKpSNevYR(), false ) ) )
                            {
                                machineCode = J6Va3Wjinxyo8BpHY6Cn( tNKpSNevYR(), true );
                            }
                        }
                    }
                    catch
                    {
                        // The recovery key is new, but the machine code passed on is whatever was
                        // stored before the failure.
                        random = new RNGCryptoServiceProvider();
                        keyBytes = new byte[32];
                        HqyKyAjiLtePaxq2Cgmi( random, keyBytes );
                        cipher = new jhWuqa56irHX3WgVSb.sWfUyKWV2hJyWT8Url();
                        k7gJhJjidvA7nBQ11kyr( tNKpSNevYR(), machineCode );

                        isValid = false;
                    }
                }
                catch
                {
                }
            }

            /// <summary>
            /// Writes the same composite value that ToString returns. The writer is handed to
            /// cmq8xyjiknMcsqwd3bvk in the finally block, and any error is swallowed.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void Save(string path)
            {
                try
                {
                    StreamWriter writer = new StreamWriter( path );

                    try
                    {
                        f9jt6KjiWofo1Mbg4367( writer, dZZJPPji04SqD0EKXqlv( R482MSjiE6Rv6lJ9TWNS( keyBytes ), wx1G2njixOdOe4adEMko( 16800 ), machineCode ) );
                    }
                    finally
                    {
                        if( writer != null )
                        {
                            cmq8xyjiknMcsqwd3bvk( writer );
                        }
                    }
                }
                catch
                {
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString() => (string)dZZJPPji04SqD0EKXqlv( R482MSjiE6Rv6lJ9TWNS( keyBytes ), wx1G2njixOdOe4adEMko( 16800 ), machineCode );

            /// <summary>
            /// Builds the same composite as ToString, but takes the machine code computed now by
            /// J6Va3Wjinxyo8BpHY6Cn(…, false) instead of the stored one. On any exception it
            /// returns only the key part from R482MSjiE6Rv6lJ9TWNS.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToCurrentMachineString()
            {
                try
                {
                    return (string)dZZJPPji04SqD0EKXqlv( R482MSjiE6Rv6lJ9TWNS( keyBytes ), wx1G2njixOdOe4adEMko( 16800 ), J6Va3Wjinxyo8BpHY6Cn( tNKpSNevYR(), false ) );
                }
                catch
                {
                    return (string)R482MSjiE6Rv6lJ9TWNS( keyBytes );
                }
            }

            /// <summary>
            /// Returns the stored array itself, not a copy, so a caller that writes into it changes
            /// the key.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public byte[] GetKeyBytes() => (byte[])keyBytes;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetKeyBytes(byte[] value) => keyBytes = value;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public bool GetIsValid() => isValid;

            [MethodImpl(MethodImplOptions.NoInlining)]
            [SpecialName]
            public void SetIsValid(bool value) => isValid = value;
        }
    }
}
