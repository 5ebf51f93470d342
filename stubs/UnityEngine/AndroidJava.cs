// Stand-in for Unity's Android bridge: AndroidJavaClass and AndroidJavaObject hand each call, with its
// arguments, to the Java-side stand-in (stubs/Android, where a Java class is the C# class of the same
// full name) and write it to the log.
using System;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject {
		internal Type m_class;
		internal object m_object;

		internal AndroidJavaObject(object _object) {
			m_object = _object;
			if (_object != null) { m_class = _object.GetType(); }
		}

		public void Call(string methodName, params object[] args) {
			Invoke(methodName, args);
		}

		// static methods on a class, instance methods on an object
		internal void Invoke(string _methodName, object[] _args) {
			Player.Log("java " + m_class.FullName + "." + _methodName + "(" + string.Join(", ", Array.ConvertAll(_args, Text)) + ")");
			MethodInfo _method = Array.Find(m_class.GetMethods(), m => m.Name == _methodName && m.IsStatic == (m_object == null) && m.GetParameters().Length == _args.Length);
			if (_method == null) { throw new Exception("java.lang.NoSuchMethodError: " + _methodName); }
			object[] _java = Array.ConvertAll(_args, a => a is AndroidJavaObject ? ((AndroidJavaObject)a).m_object : a);
			_method.Invoke(m_object, BindingFlags.DoNotWrapExceptions, null, _java, null);
		}

		private static string Text(object _arg) {
			if (_arg is AndroidJavaObject) { return ((AndroidJavaObject)_arg).m_class.Name; }
			if (_arg is Delegate) { return "runnable"; }
			return Convert.ToString(_arg, CultureInfo.InvariantCulture);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(null) {
			m_class = typeof(AndroidJavaClass).Assembly.GetType(className);
			if (m_class == null) { throw new Exception("java.lang.ClassNotFoundException: " + className); }
		}

		public void CallStatic(string methodName, params object[] args) {
			Invoke(methodName, args);
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			return (FieldType)(object)new AndroidJavaObject(m_class.GetField(fieldName).GetValue(null));
		}
	}
}
