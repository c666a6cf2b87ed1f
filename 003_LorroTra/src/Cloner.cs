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
      // Cached per static type T, but the IL is built from the runtime type of the first object
      // seen; a later object of a different runtime type reuses that first cloner.
      if (!Cloners.TryGetValue(typeof(T), out cloner))
      {
        DynamicMethod dynMethod = new DynamicMethod("GeneratedCloner", typeof(T), new Type[] { typeof(T) }, true);
        // Requires a public parameterless constructor, and a null myObject throws here; the
        // constructor runs before the fields are overwritten.
        ConstructorInfo cinfo = myObject.GetType().GetConstructor(new Type[] { });
        ILGenerator generator = dynMethod.GetILGenerator();
        LocalBuilder lbf = generator.DeclareLocal(typeof(T));
        generator.Emit(OpCodes.Newobj, cinfo);
        generator.Emit(OpCodes.Stloc_0);
        // Only fields declared on the runtime type are returned here, so private fields of base
        // classes are not copied.
        foreach (FieldInfo field in myObject.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
          generator.Emit(OpCodes.Ldloc_0);
          generator.Emit(OpCodes.Ldarg_0);
          generator.Emit(OpCodes.Ldfld, field);
          generator.Emit(OpCodes.Stfld, field);
        }
        generator.Emit(OpCodes.Ldloc_0);
        generator.Emit(OpCodes.Ret);
        cloner = dynMethod.CreateDelegate(typeof(Func<T, T>));
        Cloners.Add(typeof(T), cloner);
      }
      return ((Func<T, T>)cloner)(myObject);
    }
  }
}
