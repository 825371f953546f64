/*
 * Declares a member-less marker attribute that may be applied once to any element and is not
 * inherited.
 */
using System;

namespace Cysaren.DataModel.Utils {
  [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
  public sealed class DoNotObfuscate : Attribute {}
}
