// Stand-in for Unity's Android bridge: a Java class name reaches the stand-in class of the same
// full name in stubs/ ('$' names a nested class); constructors and methods are chosen by name and
// arguments. A name with no stand-in throws, as it would on a device.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal Type m_class;
		internal object m_object;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_class = FindClass(className);
			object[] values = Unwrap(args);
			foreach (ConstructorInfo constructor in m_class.GetConstructors())
			{
				if (Fits(constructor.GetParameters(), values))
				{
					m_object = constructor.Invoke(values);
					return;
				}
			}
			throw new MissingMethodException(className, "<init>");
		}

		protected AndroidJavaObject()
		{
		}

		internal static AndroidJavaObject Wrap(object value)
		{
			if (value == null || value is AndroidJavaObject)
				return (AndroidJavaObject)value;
			return new AndroidJavaObject { m_class = value.GetType(), m_object = value };
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Convert<T>(Invoke(methodName, args));
		}

		/// <summary>
		/// Unlike Unity, where CallStatic always calls a static method, this stub matches static
		/// methods only on an AndroidJavaClass, and instance methods on an object built by a
		/// constructor.
		/// </summary>
		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Convert<T>(Invoke(methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
			FieldInfo field = m_class.GetField(fieldName, flags);
			if (field != null)
				return Convert<T>(field.GetValue(null));
			PropertyInfo property = m_class.GetProperty(fieldName, flags);
			if (property == null)
				throw new MissingFieldException(m_class.FullName, fieldName);
			return Convert<T>(property.GetValue(null));
		}

		/// <summary>
		/// Releases nothing in this stub; in Unity, Dispose frees the reference to the Java object.
		/// </summary>
		public void Dispose()
		{
		}

		object Invoke(string methodName, object[] args)
		{
			object[] values = Unwrap(args);
			foreach (MethodInfo method in m_class.GetMethods())
			{
				if (method.Name == methodName && method.IsStatic == (m_object == null) && Fits(method.GetParameters(), values))
				{
					try
					{
						return method.Invoke(m_object, values);
					}
					catch (TargetInvocationException e)
					{
						throw e.InnerException;
					}
				}
			}
			throw new MissingMethodException(m_class.FullName, methodName);
		}

		static T Convert<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)Wrap(value);
			return (T)value;
		}

		internal static Type FindClass(string className)
		{
			Type type = typeof(AndroidJavaObject).Assembly.GetType(className.Replace('$', '+'));
			if (type == null)
				throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
			return type;
		}

		/// <summary>
		/// An AndroidJavaObject reaches Java as the object it wraps; a proxy and plain values as they are.
		/// </summary>
		static object[] Unwrap(object[] args)
		{
			object[] values = new object[args == null ? 0 : args.Length];
			for (int i = 0; i < values.Length; i++)
				values[i] = args[i] is AndroidJavaObject jo ? jo.m_object : args[i];
			return values;
		}

		internal static bool Fits(ParameterInfo[] parameters, object[] values)
		{
			if (parameters.Length != values.Length)
				return false;
			for (int i = 0; i < values.Length; i++)
			{
				Type type = parameters[i].ParameterType;
				if (values[i] == null ? type.IsValueType : !type.IsInstanceOfType(values[i]))
					return false;
			}
			return true;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			m_class = FindClass(className);
		}
	}
}
