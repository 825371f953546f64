/*
 * Copies object state by reflection and raises change notifications afterwards. DuplicateObject
 * creates an instance of the source's runtime type through its parameterless constructor and then
 * shallow-copies into it. The copy walks the field list of a type and of each base type, setting
 * every non-delegate field on the target while both objects are locked. The Dispatcher-aware
 * overload then fires the target's own PropertyChanged handler once per property, on the
 * dispatcher when one is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Threading;
using log4net;

namespace Cysaren.DataModel.Utils {
  public static class DataOperation {
    private static ILog logger = LogManager.GetLogger(typeof(DataOperation));

    /// <summary>
    /// GetConstructor with an empty type array finds only a public parameterless constructor, and
    /// the result is cast with as, so a type not assignable to T yields null instead of throwing.
    /// </summary>
    public static T InstantiateType<T>(Type pType) where T : class {
      ConstructorInfo firstConstructor = pType.GetConstructor(new Type[0]);
      if (firstConstructor == null) {
        throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, @"No parameterless Constructor on {0}", pType));
      }
      return firstConstructor.Invoke(new object[0]) as T;
    }

    /// <summary>
    /// The copy has pObj's runtime type rather than just T, so fields of derived types come along,
    /// while reference fields end up shared between both objects.
    /// </summary>
    public static T DuplicateObject<T>(T pObj) where T : class {
      if (pObj == null) {
        throw new System.ArgumentNullException("pObj");
      }
      var result = InstantiateType<T>(pObj.GetType());
      ShallowCopyObject(pObj, result);
      return result;
    }

    public static void ShallowCopyObject<T>(T pFrom, T pTo) where T : class {
      ShallowCopyObject(pFrom, pTo, null);
    }

    /// <summary>
    /// Unlike the other overloads, the field walk starts at pTo's runtime type and no notifications
    /// are raised, so pFrom must be that type or derived from it for GetValue to succeed on every
    /// field.
    /// </summary>
    public static void ShallowCopyObjectToBaseType<T>(T pFrom, T pTo) where T : class {
      BindingFlags fieldBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
      if (pFrom == null) {
        throw new ArgumentNullException("ShallowCopyObject pFrom");
      }
      if (pTo == null) {
        throw new ArgumentNullException("ShallowCopyObject pTo");
      }
      if (pTo == pFrom) { //performance optimisation as waching self objects is pretty heavy due to cross thread lock 
        return;
      }
      Type fromBaseType = pTo.GetType();
      List<FieldInfo[]> targetFields = new List<FieldInfo[]>();
      Type currentType = fromBaseType;
      do {
        // GetFields returns private fields only for the type it is called on, so each base type is
        // visited to reach its private fields; inherited non-private fields reappear in later
        // arrays and are simply set again.
        targetFields.Add(currentType.GetFields(fieldBindingFlags));
        currentType = currentType.BaseType;
      } while (currentType != null);
      // Holding both locks keeps other code that locks these objects from seeing a half-copied
      // state; the source is always locked before the target.
      lock (pFrom) {
        lock (pTo) {
          Type delegateType = typeof(Delegate);
          foreach (FieldInfo[] curFieldArray in targetFields) {
            FieldInfo[] fieldArray = curFieldArray;
            for (int i = 0; i < fieldArray.Length; i++) {
              FieldInfo curField = fieldArray[i];
              // Event backing fields have a delegate type whose base is MulticastDelegate, so they
              // are skipped and pTo keeps its own subscribers.
              if (delegateType.IsAssignableFrom(curField.FieldType.BaseType)) { //delegates cant be shallowcopied
                continue;
              }
              object val = curField.GetValue(pFrom);
              curField.SetValue(pTo, val);
            }
          }
        }
      }
    }

    internal sealed class LiftedState<T> where T : class {
      public PropertyChangedEventHandler propertyChangedEventHandler;
    }

    internal delegate void DispatchDelegate();

    public static void ShallowCopyObject<T>(T pFrom, Type pFromType, T pTo) where T : class {
      ShallowCopyObject(pFrom, pFromType, pTo, null);
    }

    public static void ShallowCopyObject<T>(T pFrom, Type pFromType, T pTo, Dispatcher pDispatcher) where T : class {
      BindingFlags fieldBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
      var liftedState = new LiftedState<T>();
      if (pFrom == null) {
        throw new ArgumentNullException("ShallowCopyObject pFrom");
      }
      if (pTo == null) {
        throw new ArgumentNullException("ShallowCopyObject pTo");
      }
      if (pTo == pFrom) { //performance optimisation as waching self objects is pretty heavy due to cross thread lock 
        return;
      }
      Type fromBaseType = pFromType;
      Type toBaseType = pTo.GetType();
      // pTo must be pFromType or a subtype, so every field collected from pFromType's hierarchy
      // exists on pTo.
      if (!fromBaseType.IsAssignableFrom(toBaseType)) {
        throw new InvalidCastException(string.Format(CultureInfo.CurrentCulture, "Can't cast {0} to {1}", fromBaseType, pTo.GetType()));
      }
      List<FieldInfo[]> targetFields = new List<FieldInfo[]>();
      Type currentType = fromBaseType;
      do {
        targetFields.Add(currentType.GetFields(fieldBindingFlags));
        currentType = currentType.BaseType;
      } while (currentType != null);
      FieldInfo propertyHandlerField = null;
      lock (pFrom) {
        lock (pTo) {
          Type delegateType = typeof(Delegate);
          foreach (FieldInfo[] curFieldArray in targetFields) {
            FieldInfo[] fieldArray = curFieldArray;
            for (int i = 0; i < fieldArray.Length; i++) {
              FieldInfo curField = fieldArray[i];
              if (delegateType.IsAssignableFrom(curField.FieldType.BaseType)) { //delegates cant be shallowcopied
                // The backing field of a field-like event carries the event's name; if several
                // levels declare one, the last found in the walk, the most basic type, is kept.
                if (curField.Name.Equals("PropertyChanged")) {
                  propertyHandlerField = curField;
                  continue;
                }
                continue;
              }
              object val = curField.GetValue(pFrom);
              curField.SetValue(pTo, val);
            }
          }
        }
      }
      if (propertyHandlerField == null) {
        logger.DebugFormat(@"no PropertyChanged-fieldinfo for {0}", fromBaseType);
        return;
      }
      // The handler is read from pTo, whose delegate fields were left untouched, so the target's
      // own subscribers get the notifications.
      liftedState.propertyChangedEventHandler = propertyHandlerField.GetValue(pTo) as PropertyChangedEventHandler;
      if (liftedState.propertyChangedEventHandler == null) {
        logger.DebugFormat(@"no EventHandlerField for {0}", pFrom);
        return;
      }
      // One event per property of pFromType, non-public ones included, each with a null sender; a
      // type with three properties raises three events.
      PropertyInfo[] propInfoArray = fromBaseType.GetProperties(fieldBindingFlags);
      for (int j = 0; j < propInfoArray.Length; j++) {
        PropertyInfo propInfo = propInfoArray[j];
        if (pDispatcher != null) {
          // Invoke blocks until the handler has run on the dispatcher thread, and propInfo is
          // declared inside the loop so each lambda captures its own property.
          pDispatcher.Invoke(DispatcherPriority.Normal, new DispatchDelegate(() => liftedState.propertyChangedEventHandler(null, new PropertyChangedEventArgs(propInfo.Name))));
        } else {
          liftedState.propertyChangedEventHandler(null, new PropertyChangedEventArgs(propInfo.Name));
        }
      }
    }

    /// <summary>
    /// pFrom's runtime type is the field source, so pTo must be that type or derived from it.
    /// </summary>
    public static void ShallowCopyObject<T>(T pFrom, T pTo, Dispatcher pDispatcher) where T : class {
      Type fromBaseType = pFrom.GetType();
      ShallowCopyObject(pFrom, fromBaseType, pTo, pDispatcher);
    }
  }
}
