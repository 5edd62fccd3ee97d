// Stand-in for Unity's UnityScript runtime (Boo.Lang and UnityScript.Lang), which is not served: only
// the two helpers that GameUI, converted from UnityScript, calls.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, object right)
		{
			return left + right;
		}
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array array)
		{
			return array.Length;
		}
	}
}
