// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass: there is no Java VM here, so constructing one
// throws, as Unity does off the device.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { throw new Exception("AndroidJavaObject: there is no Java VM here (" + className + ")"); }

		public T GetStatic<T>(string fieldName) { throw new NotSupportedException(); }
		public T Call<T>(string methodName, params object[] args) { throw new NotSupportedException(); }
		public void Call(string methodName, params object[] args) { throw new NotSupportedException(); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
