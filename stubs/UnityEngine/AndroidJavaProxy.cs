// Stand-in for Unity's AndroidJavaProxy: a C# object that implements a Java interface. Java calls
// it by method name; the method may be public or not, and Java objects arrive as AndroidJavaObject.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaProxy
	{
		public readonly string javaInterface;

		public AndroidJavaProxy(string javaInterface)
		{
			this.javaInterface = javaInterface;
		}

		public virtual object Invoke(string methodName, object[] args)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = GetType(); type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(flags))
				{
					ParameterInfo[] parameters = method.GetParameters();
					if (method.Name != methodName || parameters.Length != args.Length)
						continue;
					object[] values = new object[args.Length];
					for (int i = 0; i < args.Length; i++)
						values[i] = parameters[i].ParameterType == typeof(AndroidJavaObject) ? AndroidJavaObject.Wrap(args[i]) : args[i];
					try
					{
						return method.Invoke(this, values);
					}
					catch (TargetInvocationException e)
					{
						throw e.InnerException;
					}
				}
			}
			throw new MissingMethodException(javaInterface, methodName);
		}
	}
}
