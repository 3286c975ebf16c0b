// Stand-in for the engine's Java bridge: it exists only on an Android device, so every member fails if reached.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		internal static Exception NoDevice() { return new InvalidOperationException("Java bridge: no Android device"); }

		public AndroidJavaObject(string className, params object[] args) { throw NoDevice(); }

		public void Call(string methodName, params object[] args) { throw NoDevice(); }
		public T Call<T>(string methodName, params object[] args) { throw NoDevice(); }
		public void CallStatic(string methodName, params object[] args) { throw NoDevice(); }
		public T CallStatic<T>(string methodName, params object[] args) { throw NoDevice(); }
		public T GetStatic<T>(string fieldName) { throw NoDevice(); }
		public IntPtr GetRawClass() { throw NoDevice(); }
		public IntPtr GetRawObject() { throw NoDevice(); }
		/// <summary>
		/// Dispose does nothing in this stub, unlike the engine, where it releases the reference to
		/// the Java object; here no object can exist, since every constructor throws.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface) { throw AndroidJavaObject.NoDevice(); }
	}

	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { throw AndroidJavaObject.NoDevice(); }
		public static object[] CreateJNIArgArray(object[] args) { throw AndroidJavaObject.NoDevice(); }
	}

	public static class AndroidJNI
	{
		public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, object[] args) { throw AndroidJavaObject.NoDevice(); }
	}
}
