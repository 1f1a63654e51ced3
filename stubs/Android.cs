// Stand-in of the engine's Android bridge (AndroidJavaClass, AndroidJavaObject) and of a small
// device behind it: calls reach the C# classes below by reflection. The host sets the device's
// rotation and configuration orientation.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		object target;

		internal AndroidJavaObject(object target) { this.target = target; }

		public T Call<T>(string methodName, params object[] args) { return Wrap<T>(target.GetType().GetMethod(methodName).Invoke(target, args)); }
		public T Get<T>(string fieldName) { return Wrap<T>(target.GetType().GetField(fieldName).GetValue(target)); }
		/// <summary>
		/// This stub's Dispose does nothing, unlike Unity, which releases the Java object
		/// reference.
		/// </summary>
		public void Dispose() { }

		internal static T Wrap<T>(object value) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(value) : (T)value; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		Type type;

		/// <summary>
		/// Unity resolves the name as a Java class through JNI, whereas this stub looks up a C#
		/// type by that name.
		/// </summary>
		public AndroidJavaClass(string className) : base(null) { type = typeof(AndroidJavaClass).Assembly.GetType(className, true); }

		public T GetStatic<T>(string fieldName) { return Wrap<T>(type.GetField(fieldName).GetValue(null)); }
	}
}

namespace com.unity3d.player
{
	public static class Device
	{
		public static int rotation = 0, orientation = 1;
	}

	public class UnityPlayer
	{
		public static Activity currentActivity = new Activity();
	}

	public class Activity
	{
		public object getSystemService(string name) { return name == "window" ? new WindowManager() : null; }
		public Resources getResources() { return new Resources(); }
	}

	public class WindowManager
	{
		public Display getDefaultDisplay() { return new Display(); }
	}

	public class Display
	{
		public int getRotation() { return Device.rotation; }
	}

	public class Resources
	{
		public Configuration getConfiguration() { return new Configuration(); }
	}

	public class Configuration
	{
		public int orientation = Device.orientation;
	}
}
