using System.Security.Cryptography;
using System.Management;
using System.Security.Principal;
using System.Net.NetworkInformation;
using System.Windows.Media;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.AccessControl;
using System.Security.Permissions;
namespace Mironor
{
	internal sealed partial class Helpers
	{
		internal partial class Utilities
		{

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static string GetIdentifierA(bool useFirst, bool useSecond, bool useThird, bool useFourth)
			{
				// Each identifier variant builds from whichever of the four hardware sources are
				// flagged true.
				return (string)ComputeIdentifierA(useFirst, useSecond, useThird, useFourth);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static string GetIdentifierB(bool useFirst, bool useSecond, bool useThird, bool useFourth)
			{
				return (string)ComputeIdentifierB(useFirst, useSecond, useThird, useFourth);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal static string GetIdentifierC(bool useFirst, bool useSecond, bool useThird, bool useFourth)
			{
				return (string)ComputeIdentifierC(useFirst, useSecond, useThird, useFourth);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private Utilities()
			{
				// Runtime initialization runs before the base constructor call. The constructor is
				// private, so instances are created only inside this class.
				InitializeRuntime();
				InvokeBaseConstructor(this);
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static string ColorToString(System.Drawing.Color color)
			{
				var red = color.R;
				// All three channels use the same format. Round-tripping through StringToColor
				// works only if each formatted channel is exactly three characters wide.
				string redText = red.ToString((string)DecryptString(50492));
				return (string)ConcatThree(redText, color.G.ToString((string)DecryptString(50492)), color.B.ToString((string)DecryptString(50492)));
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static System.Drawing.Color StringToColor(object text)
			{
				// Reads three fixed three-character fields at offsets 0, 3 and 6, so the text
				// needs at least nine characters. For example, "255128000" gives R=255, G=128,
				// B=0.
				return ColorFromRgb(ParseInteger(TakeSubstring(text, 0, 3)), ParseInteger(TakeSubstring(text, 3, 3)), ParseInteger(TakeSubstring(text, 6, 3)));
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public static void Apply(object source, object target)
			{
				// Target comes before source in this call, and both positions are zero.
				TransferAt(target, source, 0, 0);
			}
		}
	}
}
