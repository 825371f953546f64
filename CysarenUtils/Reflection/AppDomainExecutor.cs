/*
 * Runs a delegate in a new application domain and unloads that domain afterwards, whether the call
 * succeeds or fails. The new domain copies the current domain's base directory, configuration file
 * and private bin path. A Runner is created in the new domain and reached through a proxy, so its
 * DynamicInvoke executes there. A TargetInvocationException raised by the delegate is unwrapped
 * before it is rethrown.
 */
using System;
using System.IO;
using System.Reflection;

namespace Cysaren.Reflection
{
    /// <summary>
    /// Runs a function in a separate application domain, so that the assemblies it loads are unloaded with it.
    /// The argument and the result cross the domain boundary and must be serializable.
    /// </summary>
    public static class AppDomainExecutor
    {
        private sealed class Runner : MarshalByRefObject
        {
            public object Run(Delegate pFunction, object pArgument)
            {
                return pFunction.DynamicInvoke(pArgument);
            }

            public override object InitializeLifetimeService()
            {
                // A null lease keeps the proxy alive for as long as the delegate runs.
                return null;
            }
        }

        public static TResult Execute<TArgument, TResult>(TArgument pArgument, Func<TArgument, TResult> pFunction)
        {
            if (pFunction == null)
                throw new ArgumentNullException("pFunction");
            var vSetup = new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile,
                PrivateBinPath = AppDomain.CurrentDomain.SetupInformation.PrivateBinPath,
            };
            // The Guid suffix gives each concurrent call its own domain name.
            AppDomain vDomain = AppDomain.CreateDomain("AppDomainExecutor " + Guid.NewGuid().ToString("N"), AppDomain.CurrentDomain.Evidence, vSetup);
            try
            {
                var vRunner = (Runner)vDomain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName,
                    false, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null, null);
                try
                {
                    return (TResult)vRunner.Run(pFunction, pArgument);
                }
                catch (TargetInvocationException vException) when (vException.InnerException != null)
                {
                    // Callers see the exception type the delegate threw, not the reflection
                    // wrapper.
                    throw vException.InnerException;
                }
            }
            finally
            {
                // This runs in finally, so the domain and the assemblies it loaded are released
                // after an exception too.
                AppDomain.Unload(vDomain);
            }
        }
    }
}
