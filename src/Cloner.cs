using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Reflection;

namespace LorroTra
{
  /// <summary>
  /// Copies objects by emitting IL that assigns every instance field, including private ones, so
  /// the copy is shallow and referenced objects are shared.
  /// </summary>
  public static class Cloner
  {
    /// <summary>
    /// Creates cloner delegate for specified type. Result is cached in the dictionary.
    /// </summary>
    static Dictionary<Type, Delegate> Cloners = new Dictionary<Type, Delegate>();

    /// <summary>
    /// Makes new instance of object with the same state as the original.  
    /// </summary>
    /// <typeparam name="T">Object to be cloned.</typeparam>
    /// <param name="myObject">Object to be cloned.</param>
    /// <returns>Clone of the object.</returns>
    public static T Clone<T>(T myObject)
    {
      Delegate cloner = null;
      // Cached per pair of static type T and runtime type of the object, since the IL is built
      // from the runtime type.
      Type key = typeof(Func<,>).MakeGenericType(typeof(T), myObject.GetType());
      if (!Cloners.TryGetValue(key, out cloner))
      {
        DynamicMethod dynMethod = new DynamicMethod("GeneratedCloner", typeof(T), new Type[] { typeof(T) }, true);
        // Requires a public parameterless constructor, and a null myObject throws here; the
        // constructor runs before the fields are overwritten.
        ConstructorInfo cinfo = myObject.GetType().GetConstructor(new Type[] { });
        ILGenerator generator = dynMethod.GetILGenerator();
        LocalBuilder lbf = generator.DeclareLocal(typeof(T));
        generator.Emit(OpCodes.Newobj, cinfo);
        generator.Emit(OpCodes.Stloc_0);
        // Fields declared on the runtime type and on each of its base classes are copied.
        for (Type t = myObject.GetType(); t != null; t = t.BaseType)
        foreach (FieldInfo field in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
          generator.Emit(OpCodes.Ldloc_0);
          generator.Emit(OpCodes.Ldarg_0);
          generator.Emit(OpCodes.Ldfld, field);
          generator.Emit(OpCodes.Stfld, field);
        }
        generator.Emit(OpCodes.Ldloc_0);
        generator.Emit(OpCodes.Ret);
        cloner = dynMethod.CreateDelegate(typeof(Func<T, T>));
        Cloners.Add(key, cloner);
      }
      return ((Func<T, T>)cloner)(myObject);
    }
  }
}
