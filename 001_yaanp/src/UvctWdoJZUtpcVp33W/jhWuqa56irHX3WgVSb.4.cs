/*
 * Provides two nested helpers of the partial class jhWuqa56irHX3WgVSb. hTWYV7P7VJXHUvMv3I is a set
 * of static one-call wrappers that take and return object, cast the arguments to concrete types
 * such as string, ArrayList, WMI management types, Graphics and Encoding, and forward to one
 * framework member or to a static member elsewhere. sWfUyKWV2hJyWT8Url is an RSA subclass that
 * stores key parts as jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c values and runs raw block operations
 * whose byte length is fixed at construction. VerifyHash and VerifyData build on the public
 * operation, checking the decoded block against a PKCS#1 v1.5 type 1 layout, the shared
 * digestInfoPrefix and a 16-byte hash.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Security.Principal;

using System.Management;
using System.Windows.Forms;
using System.Security.Cryptography ;
using System.Drawing;
using System.Text;
namespace UvctWdoJZUtpcVp33W
{
	internal sealed partial class jhWuqa56irHX3WgVSb
	{
internal partial class hTWYV7P7VJXHUvMv3I
		{
		/// <summary>
		/// Every wrapper in this class is marked NoInlining so the JIT keeps it as a separate call,
		/// and each cast of an object argument throws InvalidCastException when a caller passes a
		/// value of another type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeOuterTransform(object value) {
				return jhWuqa56irHX3WgVSb.K7FOiXPoMf(value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InvokeNestedInitialize() {
				jhWuqa56irHX3WgVSb.a4RaXtjcNqgqhoxjoD.BjEpauRafu();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeNestedTransform(object value) {
				return jhWuqa56irHX3WgVSb.a4RaXtjcNqgqhoxjoD.VXTpCVUoXC(value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatTwo(object first, object second) {
				// string.Concat treats a null argument as an empty string, so passing null for
				// either part does not throw.
				return string.Concat((string)first, (string)second);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object Substring(object text, int startIndex, int length) {
				// Substring throws ArgumentOutOfRangeException when startIndex plus length runs
				// past the end of the text, for example start 3 and length 5 on a 6-character
				// string.
				return ((string)text).Substring(startIndex, length);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatArray(object parts) {
				// A null element in the array counts as empty, but a null array makes
				// string.Concat throw ArgumentNullException.
				return string.Concat((string[])parts);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AlwaysTrue() {
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool AlwaysFalse() {
				return false;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeFlagsQuery1(bool first, bool second, bool third, bool fourth) {
				return jhWuqa56irHX3WgVSb.bEEO2TQnoK(first, second, third, fourth);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeFlagsQuery2(bool first, bool second, bool third, bool fourth) {
				return jhWuqa56irHX3WgVSb.SgeOdrxPUu(first, second, third, fourth);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeFlagsQuery3(bool first, bool second, bool third, bool fourth) {
				return jhWuqa56irHX3WgVSb.xd9O8JewZA(first, second, third, fourth);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeFlagsQuery4(bool first, bool second, bool third, bool fourth) {
				return jhWuqa56irHX3WgVSb.u4PO43p4NX(first, second, third, fourth);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeFlagsQuery5(bool first, bool second, bool third, bool fourth) {
				return jhWuqa56irHX3WgVSb.S0BODBZeLh(first, second, third, fourth);
			}
		[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InvokeExternalStartup() {
				cJxwT5Abi5ieaPFhYb.VGBw0HDkD6ecRxNgrT.C0akbd1zJPLBN();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ConcatThree(object first, object second, object third) {
				return string.Concat((string)first, (string)second, (string)third);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static byte ParseByte(object text) {
				// Convert.ToByte returns 0 for a null string and throws for text outside 0 to 255,
				// so "300" raises OverflowException and "ab" raises FormatException.
				return Convert.ToByte((string)text);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static Color ColorFromRgb(int red, int green, int blue) {
				// Alpha is fixed at 255, and each component must lie in 0 to 255 or Color.FromArgb
				// throws ArgumentException.
				return Color.FromArgb(red, green, blue);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void DrawIcon(object graphics, object icon, int x, int y) {
				((Graphics)graphics).DrawIcon((Icon)icon, x, y);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object ToUpper(object text) {
				return ((string)text).ToUpper();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object Replace(object text, object oldValue, object newValue) {
				return ((string)text).Replace((string)oldValue, (string)newValue);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object Trim(object text) {
				return ((string)text).Trim();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int GetLength(object text) {
				return ((string)text).Length;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void InvokeOuterRoutine() {
				jhWuqa56irHX3WgVSb.bWniwOdfWt();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool StringsDiffer(object first, object second) {
				// String inequality compares the characters ordinally and handles null on either
				// side without throwing.
				return (string)first != (string)second;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool ListContains(object list, object item) {
				// ArrayList.Contains matches items with Equals, so a different string instance
				// holding the same text is still found.
				return ((ArrayList)list).Contains(item);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetUnicodeEncoding() {
				// Encoding.Unicode is UTF-16 little-endian, so GetBytes on "AB" yields four bytes.
				return Encoding.Unicode;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeOuterQuery1() {
				return jhWuqa56irHX3WgVSb.DBgOfj2y8C();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetBytes(object encoding, object text) {
				return ((Encoding)encoding).GetBytes((string)text);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeExternalTransform(object value) {
				return btFy13pd5uf4WC4h18.kgbOBx7BanbFa22Hp9.L4h818p6n(value);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeOuterQuery2() {
				return jhWuqa56irHX3WgVSb.Ey7OZHviZ2();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeNestedQuery() {
				return jhWuqa56irHX3WgVSb.z2456imrXh1WIKjrtq.xLo7QZqL0W();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static int ListAdd(object list, object item) {
				// ArrayList.Add returns the index the item was stored at, which is 0 for the first
				// item.
				return ((ArrayList)list).Add(item);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetInstances(object managementClass) {
				return ((ManagementClass)managementClass).GetInstances();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetEnumerator(object collection) {
				// The enumerator starts before the first object, so MoveNext must return true
				// before GetCurrent is read.
				return ((ManagementObjectCollection)collection).GetEnumerator();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetCurrent(object enumerator) {
				return ((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).Current;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object GetPropertyValue(object managementObject, object propertyName) {
				// The indexer reads the named WMI property, and the value can be null when the
				// property holds no data.
				return ((ManagementBaseObject)managementObject)[(string)propertyName];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool MoveNext(object enumerator) {
				return ((ManagementObjectCollection.ManagementObjectEnumerator)enumerator).MoveNext();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static void DisposeObject(object disposable) {
				((IDisposable)disposable).Dispose();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeOuterQuery3() {
				return jhWuqa56irHX3WgVSb.fayOhSNBsp();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeOuterQuery4() {
				return jhWuqa56irHX3WgVSb.SeQO9FcHdk();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object InvokeOuterQuery5() {
				return jhWuqa56irHX3WgVSb.dWUOud5qkM();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static object SearcherGet(object searcher) {
				return ((ManagementObjectSearcher)searcher).Get();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static bool StringsEqual(object first, object second) {
				return (string)first == (string)second;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static char CharAt(object text, int index) {
				return ((string)text)[index];
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal static char ToChar(int value) {
				// Convert.ToChar throws OverflowException for values outside 0 to 65535.
				return Convert.ToChar(value);
			}
		}
	internal partial class sWfUyKWV2hJyWT8Url : RSA
		{
			/// <summary>
			/// This field is shared by all instances, and VerifyHash compares the first 18 bytes of
			/// it with the decoded block.
			/// </summary>
			private static object digestInfoPrefix;

			/// <summary>
			/// Every input to ApplyPublicKey and ApplyPrivateKey must be exactly this many bytes
			/// long, and KeySize reports it multiplied by 8.
			/// </summary>
			private int keySizeBytes;

			private object modulus;

			private object exponent;

			/// <summary>
			/// These private parts stay null when ImportParameters receives no value for them, and
			/// ApplyPrivateKey uses only privateExponent and modulus among them.
			/// </summary>
			private object primeP;

			private object primeQ;

			private object exponentP;

			private object exponentQ;

			private object coefficient;

			private object privateExponent;

		[MethodImpl(MethodImplOptions.NoInlining)]
			public sWfUyKWV2hJyWT8Url()
			{
				// AakVfNj7CNurtSxcAZnx and EVjfZ6j7I39rtMMogPNI run before the size is set, and
				// the default of 128 bytes corresponds to a 1024-bit key.
				AakVfNj7CNurtSxcAZnx();
				EVjfZ6j7I39rtMMogPNI(this);
				this.keySizeBytes = 128;
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			public sWfUyKWV2hJyWT8Url(int keySize)
			{
				AakVfNj7CNurtSxcAZnx();
				EVjfZ6j7I39rtMMogPNI(this);
				// Integer division drops any remainder, so 2048 gives 256 bytes, while 1020 gives
				// 127 bytes and KeySize then reports 1016.
				this.keySizeBytes = keySize / 8;
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			public override void ImportParameters(RSAParameters parameters)
			{
				this.modulus = new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(parameters.Modulus);
				this.exponent = new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(parameters.Exponent);
				// Modulus and Exponent are always wrapped, while each optional part is wrapped
				// only when HlAh9bj7rLrj6PODkI8t(part, null) is false and is otherwise stored as
				// null.
				this.primeP = ((!HlAh9bj7rLrj6PODkI8t(parameters.P, null)) ? new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(parameters.P) : null);
				this.primeQ = ((!HlAh9bj7rLrj6PODkI8t(parameters.Q, null)) ? new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(parameters.Q) : null);
				this.exponentP = ((!HlAh9bj7rLrj6PODkI8t(parameters.DP, null)) ? new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(parameters.DP) : null);
				this.exponentQ = ((!HlAh9bj7rLrj6PODkI8t(parameters.DQ, null)) ? new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(parameters.DQ) : null);
				this.coefficient = ((!HlAh9bj7rLrj6PODkI8t(parameters.InverseQ, null)) ? new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(parameters.InverseQ) : null);
				this.privateExponent = ((!HlAh9bj7rLrj6PODkI8t(parameters.D, null)) ? new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(parameters.D) : null);
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			public override RSAParameters ExportParameters(bool includePrivateParameters)
			{
				RSAParameters result = default(RSAParameters);
				result.Modulus = (byte[])gIHAD9j7oyijlKV978VK(this.modulus);
				result.Exponent = (byte[])gIHAD9j7oyijlKV978VK(this.exponent);
				// Modulus and Exponent are always exported, while the private fields are added
				// only when includePrivateParameters is true.
				if (includePrivateParameters)
				{
					result.P = (byte[])gIHAD9j7oyijlKV978VK(this.primeP);
					result.Q = (byte[])gIHAD9j7oyijlKV978VK(this.primeQ);
					result.DP = (byte[])gIHAD9j7oyijlKV978VK(this.exponentP);
					result.DQ = (byte[])gIHAD9j7oyijlKV978VK(this.exponentQ);
					result.InverseQ = (byte[])gIHAD9j7oyijlKV978VK(this.coefficient);
					result.D = (byte[])gIHAD9j7oyijlKV978VK(this.privateExponent);
				}
				return result;
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			public byte[] ApplyPublicKey(byte[] data)
			{
				// The length check runs before any number is built, so a short or long block fails
				// fast with ArgumentException.
				if (data.Length != this.keySizeBytes)
				{
					throw new ArgumentException((string)ok4wV6j74hjLaGoVgCBv(98228));
				}
				if (HlAh9bj7rLrj6PODkI8t(this.modulus, null))
				{
					throw new ArgumentException((string)ok4wV6j74hjLaGoVgCBv(98300));
				}
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c number = new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(data);
				// The block is rejected when fmMwdLj7mRwSfkv3mRxt(number, modulus) returns true.
				if (fmMwdLj7mRwSfkv3mRxt(number, this.modulus))
				{
					throw new ArgumentException((string)ok4wV6j74hjLaGoVgCBv(98326));
				}
				number = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)VjqiCWj72M0LOIPVh08s(number, this.exponent, this.modulus);
				byte[] result = (byte[])gIHAD9j7oyijlKV978VK(number);
				// The converted result is handed to a3KicOgSUG together with keySizeBytes before
				// it is returned.
				return a3KicOgSUG(result, this.keySizeBytes);
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			public byte[] ApplyPrivateKey(byte[] data)
			{
				if (data.Length != this.keySizeBytes)
				{
					throw new ArgumentException((string)ok4wV6j74hjLaGoVgCBv(98228));
				}
				if (HlAh9bj7rLrj6PODkI8t(this.privateExponent, null))
				{
					throw new ArgumentException((string)ok4wV6j74hjLaGoVgCBv(98372));
				}
				jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c number = new jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c(data);
				if (fmMwdLj7mRwSfkv3mRxt(number, this.modulus))
				{
					throw new ArgumentException((string)ok4wV6j74hjLaGoVgCBv(98326));
				}
				// This path uses only privateExponent and modulus, so the CRT parts imported into
				// primeP through coefficient play no part in it.
				number = (jhWuqa56irHX3WgVSb.jv6oNsRNSNU41c8R2c)VjqiCWj72M0LOIPVh08s(number, this.privateExponent, this.modulus);
				byte[] result = (byte[])gIHAD9j7oyijlKV978VK(number);
				return a3KicOgSUG(result, this.keySizeBytes);
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			public bool VerifyHash(byte[] hash, byte[] signature)
			{
				// A wrong-length signature returns false here instead of letting ApplyPublicKey
				// throw.
				if (signature.Length != this.keySizeBytes)
				{
					return false;
				}
				byte[] block = this.ApplyPublicKey(signature);
				// The decoded block must begin with bytes 0 and 1, the block type 1 marker.
				if (block[0] != 0 || block[1] != 1)
				{
					return false;
				}
				int length = block.Length;
				// Every byte from index 2 up to the first zero must be 255, and the zero marks
				// where the payload starts.
				for (int index = 2; index < length - 1; index++)
				{
					byte value = block[index];
					if (value == 0)
					{
						index++;
						// The payload must be exactly 34 bytes, 18 for the prefix and 16 for the
						// hash; with 128-byte blocks the zero sits at index 93, index becomes 94,
						// and 128 minus 94 is 34, which leaves 91 padding bytes.
						if (length - index != 34)
						{
							return false;
						}
						if (block[index + 13] != 5)
						{
							return false;
						}
						// The byte at payload offset 13 must equal 5 and is cleared before the
						// comparison, so digestInfoPrefix is matched with that position holding 0.
						block[index + 13] = 0;
						if (!mF3itTl8LP(block, index, (byte[])digestInfoPrefix, 0, 18))
						{
							return false;
						}
						return mF3itTl8LP(block, index + 18, hash, 0, 16);
					}
					if (value != 255)
					{
						return false;
					}
				}
				// The loop ended without finding the zero separator, so the block has no payload
				// and the signature fails.
				return false;
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			public bool VerifyData(byte[] data, byte[] signature)
			{
				// The result of px6SHKj7to5Devm5UnXU on the data becomes the hash for VerifyHash,
				// and it must supply the 16 bytes compared there.
				byte[] array = (byte[])px6SHKj7to5Devm5UnXU(data);
				return this.VerifyHash(array, signature);
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			public override byte[] EncryptValue(byte[] rgb)
			{
				// EncryptValue and DecryptValue simply route to the public and private block
				// operations, with the same length and key checks.
				return this.ApplyPublicKey(rgb);
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			public override byte[] DecryptValue(byte[] rgb)
			{
				return this.ApplyPrivateKey(rgb);
			}

		public override string KeyExchangeAlgorithm
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (string)ok4wV6j74hjLaGoVgCBv(98414);
				}
			}

		public override string SignatureAlgorithm
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return (string)ok4wV6j74hjLaGoVgCBv(98448);
				}
			}

		public override int KeySize
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					// The setter always throws, so the size chosen in the constructor cannot be
					// changed later.
					return this.keySizeBytes * 8;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					throw new ArgumentException();
				}
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
			protected override void Dispose(bool disposing)
			{
				// Dispose drops every key reference by setting it to null, which leaves each field
				// as it was before ImportParameters.
				this.privateExponent = null;
				this.coefficient = null;
				this.exponentQ = null;
				this.exponentP = null;
				this.primeQ = null;
				this.primeP = null;
				this.exponent = null;
				this.modulus = null;
			}
		}
	}
}
