// Part of the engine stand-in: how the engine makes an instance of a [Serializable] class when it reads
// a prefab file or copies an object: with its constructor without arguments when the class has one,
// otherwise without running any constructor (then the fields are set from the file or the original).
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class SerializedObjects
	{
		internal static object New(Type t)
		{
			ConstructorInfo plain = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return plain != null || t.IsValueType ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
