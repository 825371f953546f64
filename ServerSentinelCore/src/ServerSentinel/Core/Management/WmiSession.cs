/*
 * Runs WMI queries, method calls and event subscriptions against one host and wraps each returned
 * management object in a WmiWrapperBase subclass. Every public entry point first settles on a WMI
 * namespace. That namespace is either passed in or read from the NamespaceAttribute of a wrapper
 * type. The entry point then gets a connected ManagementScope through GetManagementScope and works
 * against it. When a query or method call fails, the entry keyed by this session's connection data
 * is removed from a static dictionary shared by all sessions, and a COMException carrying the
 * disconnect code is retried once. Event observation runs on a background task until the
 * cancellation token fires, and a continuation then stops and disposes the watcher.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Cysaren.ExtensionMethods;
using Cysaren.Net;
using log4net;

namespace Cysaren.ServerSentinel.Core.Management
{
    public class WmiSession
    {
        /// <summary>A type the hidden-string calls name (typeof); it holds nothing.</summary>
        internal sealed class m<T> { }

        /// <summary>
        /// Compared against COMException.ErrorCode in the query and invoke catch blocks; only this
        /// code earns the single retry.
        /// </summary>
        private const int cRpcErrorDisconnected = -2147417848;

        private static readonly ILog cLogger = LogManager.GetLogger(typeof(WmiSession));
        /// <summary>
        /// Keyed by CreateHash over host, namespace and credentials, so all sessions with the same
        /// connection data share a key. Entries are removed through RemoveManagementScope when a
        /// query, invoke or event watch fails.
        /// </summary>
        private static readonly ConcurrentDictionary<int, ManagementScope> cManagementScopeCache = 
            new ConcurrentDictionary<int, ManagementScope>();

        /// <summary>
        /// Connection data fixed at construction. Username, password and domain stay null for the
        /// parameterless constructor, which CreateHash skips and CreateManagementScope never
        /// applies.
        /// </summary>
        private readonly string m_Domain;
        private readonly string m_Host;
        private readonly string m_Password;
        private readonly string m_Username;

        /// <summary>The session on the local machine (static WMI methods of the generated wrappers).</summary>
        public static readonly WmiSession Default = new WmiSession();

        /// <summary>
        /// Targets the local machine with the identity of the current process; no credentials are
        /// stored.
        /// </summary>
        public WmiSession()
        {
            m_Host = "localhost";
        }

        /// <summary>
        /// pDomain is used only when a username is given and the host is not local; it then becomes
        /// the NTLM authority.
        /// </summary>
        public WmiSession(string pHost, string pUsername, string pPassword, string pDomain = null)
        {
            m_Host = pHost;
            m_Username = pUsername;
            m_Password = pPassword;
            m_Domain = pDomain;
        }

        public IAssociatorsOfQuery<T> AssociatorsOf<T>(T pInstance) where T : WmiWrapperBase
        {
            return new AssociatorsOfQuery<T>(this, pInstance);
        }

        /// <summary>
        /// Builds the key by XOR-ing the string hash codes of the parts that are not null. Host and
        /// namespace are required, and an empty value for either throws ArgumentNullException. Null
        /// credentials contribute nothing, so a session without credentials keys on host and
        /// namespace alone.
        /// </summary>
        private static int CreateHash(string pHost, string pNamespacePath, string pUsername, string pPassword, string pDomain)
        {
            if (string.IsNullOrEmpty(pHost)) throw new ArgumentNullException("pHost");
            if (string.IsNullOrEmpty(pNamespacePath)) throw new ArgumentNullException("pNamespacePath");

            var lHashCode = pHost.GetHashCode() ^ pNamespacePath.GetHashCode();

            if (pUsername != null) lHashCode ^= pUsername.GetHashCode();
            if (pPassword != null) lHashCode ^= pPassword.GetHashCode();
            if (pDomain != null) lHashCode ^= pDomain.GetHashCode();

            return lHashCode;
        }

        /// <summary>
        /// Picks the concrete wrapper type and constructs it by reflection with
        /// (ManagementBaseObject, WmiSession) arguments, so every wrapper needs a public
        /// constructor of that shape.
        /// </summary>
        private static T CreateInstance<T>(WmiSession pSession, ManagementBaseObject pManagementObject) where T : WmiWrapperBase
        {
            var lType = typeof(T);

            // Use generic class if no specific management class was provided
            if (lType == typeof(WmiWrapperBase))
            {
                var lClassName = pManagementObject.ClassPath.ClassName;

                // Scans the assembly defining the session's runtime type for a WmiWrapperBase
                // subclass whose simple name equals the WMI class name. For example, an object of
                // class Win32_Service maps to a type named Win32_Service if one exists there, and
                // otherwise to GenericWmiWrapper. The scan runs again for every object.
                var lWmiMappedClass = pSession.GetType().Assembly.GetTypes()
                    .FirstOrDefault(x => x.IsSubclassOf(typeof(WmiWrapperBase)) && x.Name.Equals(lClassName));

                lType = lWmiMappedClass ?? typeof(GenericWmiWrapper);
            }

            return (T)Activator.CreateInstance(lType, pManagementObject, pSession);
        }

        /// <summary>
        /// Opens a connected scope for the host and namespace with privileges enabled. Connect
        /// throws if the host or namespace can't be reached or the credentials are rejected.
        /// </summary>
        private static ManagementScope CreateManagementScope(string pHost, string pNamespacePath, string pUsername, string pPassword, string pDomain)
        {
            if (string.IsNullOrEmpty(pHost)) throw new ArgumentNullException("pHost");
            if (string.IsNullOrEmpty(pNamespacePath)) throw new ArgumentNullException("pNamespacePath");

            var lManagementPath = new ManagementPath
            {
                Server = pHost,
                NamespacePath = pNamespacePath,
            };
            var lConnectionOptions = new ConnectionOptions
            {
                EnablePrivileges = true
            };

            // Credentials are applied only to remote hosts, since WMI refuses explicit user
            // credentials on local connections. A remote host without a username is reached as the
            // calling identity.
            if (!Network.IsLocalHost(pHost))
            {
                if (!string.IsNullOrEmpty(pUsername))
                {
                    lConnectionOptions.Username = pUsername;
                    lConnectionOptions.Password = pPassword;

                    if (!string.IsNullOrEmpty(pDomain))
                    {
                        // The ntlmdomain: prefix is the Authority form WMI uses to name the NTLM
                        // domain that authenticates the user.
                        lConnectionOptions.Authority = "ntlmdomain:" + pDomain;
                    }
                }
            }

            var lManagementScope = new ManagementScope(lManagementPath, lConnectionOptions);
            lManagementScope.Connect();

            return lManagementScope;
        }
        
        /// <summary>
        /// Raw WQL entry point whose results are GenericWmiWrapper. The name-based type mapping in
        /// CreateInstance runs only when the requested type is WmiWrapperBase itself.
        /// </summary>
        public IEnumerable<GenericWmiWrapper> ExecuteQuery(string pQuery, string pNamespacePath, bool pSingleResult = false)
        {
            return ExecuteQuery<GenericWmiWrapper>(new WqlObjectQuery(pQuery), pNamespacePath, pSingleResult);
        }

        public IEnumerable<TResult> ExecuteQuery<TResult>(ObjectQuery pQuery, bool pSingleResult = false)
            where TResult : WmiWrapperBase
        {
            // The namespace comes from the NamespaceAttribute on the wrapper type, so TResult must
            // carry one.
            var lAttribute = typeof (TResult).GetAttribute<NamespaceAttribute>();

            return ExecuteQuery<TResult>(pQuery, lAttribute.Namespace, pSingleResult);
        }

        /// <summary>
        /// pRetry guards the reconnect path. The outer call passes true and the retry passes false,
        /// so a second disconnect is rethrown instead of looping.
        /// </summary>
        private IEnumerable<TResult> ExecuteQuery<TResult>(ObjectQuery pQuery, string pNamespacePath, bool pSingleResult = false, bool pRetry = true)
            where TResult : WmiWrapperBase
        {
            IEnumerable<TResult> lResult;

            // Obtained outside the try, so a failed port probe or scope connection reaches the
            // caller with no retry.
            var lManagementScope = GetManagementScope(pNamespacePath);

            try
            {
                using (var lManagementObjectSearcher = new ManagementObjectSearcher(lManagementScope, pQuery))
                using (var lManagementObjectCollection = lManagementObjectSearcher.Get())
                {
                    // Results are copied into a list before the searcher and collection are
                    // disposed, so the returned sequence stays usable afterwards.
                    var lResultList = new List<TResult>();

                    foreach (var lManagementBaseObject in lManagementObjectCollection)
                    {
                        // Each object is disposed at the end of its iteration, including the one
                        // left behind by the break for pSingleResult.
                        using (lManagementBaseObject)
                        {
                            var lObject = CreateInstance<TResult>(this, lManagementBaseObject);

                            lResultList.Add(lObject);

                            // With pSingleResult the loop stops after the first object, giving a
                            // list of at most one item; an empty result set still gives an empty
                            // list.
                            if (pSingleResult) break;
                        }
                    }

                    lResult = lResultList;
                }
            }
            catch (Exception lException)
            {
                // The loop body runs once: it either retries and breaks, or reaches throw, which
                // rethrows the original exception with its stack intact.
                while (true)
                {
                    // Every failure clears the dictionary entry for this namespace, whether or not
                    // a retry follows.
                    RemoveManagementScope(pNamespacePath);

                    var lComException = lException as System.Runtime.InteropServices.COMException;

                    if (pRetry)
                    {
                        if (lComException != null)
                        {
                            if (lComException.ErrorCode == cRpcErrorDisconnected)
                            {
                                cLogger.Debug(string.Empty, lException);
                                cLogger.InfoFormat("Connection broken, reconnecting to host {0}...", m_Host);

                                // The retry goes back through GetManagementScope, so it probes and
                                // connects again from scratch.
                                lResult = ExecuteQuery<TResult>(pQuery, pNamespacePath, pSingleResult, pRetry: false);
                                break;
                            }
                        }
                    }

                    throw;
                }
            }

            return lResult;
        }

        public bool ExistsClass<T>() where T : WmiWrapperBase
        {
            var lType = typeof(T);
            var lNamespace = lType.GetAttribute<NamespaceAttribute>().Namespace;
            var lClassName = lType.Name;
            // Meta_Class lists the class definitions in the namespace. Matching __class against
            // the wrapper's type name tests whether the server defines that class: any row
            // returned means true.
            var lQuery = string.Format(CultureInfo.InvariantCulture, "SELECT * FROM Meta_Class WHERE __class = '{0}'", lClassName);

            return ExecuteQuery(lQuery, lNamespace).Any();
        }

        /// <summary>
        /// Probes TCP port 135 on the host with a short-lived connection before building the scope,
        /// so an unreachable host fails with a SocketException. Each call builds and connects a new
        /// scope.
        /// </summary>
        private ManagementScope GetManagementScope(string pNamespacePath)
        {
            using (var lTcpConnection = new TcpClient())
            {
                lTcpConnection.Connect(m_Host, 135);
            }

            return CreateManagementScope(m_Host, pNamespacePath, m_Username, m_Password, m_Domain);
        }

        public IDictionary<string, object> InvokeMethod<T>(T pInstance, string pMethodName, IDictionary<string, object> pParameters)
            where T : WmiWrapperBase
        {
            // The instance's ObjectPath addresses that exact object, so the method runs on this
            // instance.
            var lManagementPath = new ManagementPath(pInstance.ObjectPath);

            // A factory is passed instead of an object so that the retry in InternalInvokeMethod
            // can bind the target to the fresh scope.
            return InternalInvokeMethod<T>(
                pManagementScope => new ManagementObject(pManagementScope, lManagementPath, null),
                pMethodName,
                pParameters
            );
        }

        public IDictionary<string, object> InvokeStaticMethod<T>(string pMethodName, IDictionary<string, object> pParameters)
            where T : WmiWrapperBase
        {
            // A path holding only the class name addresses the class itself, which is how WMI
            // static methods are invoked.
            var lManagementPath = new ManagementPath(typeof(T).Name);

            return InternalInvokeMethod<T>(
                pManagementScope => new ManagementClass(pManagementScope, lManagementPath, null),
                pMethodName,
                pParameters
            );
        }

        private IDictionary<string, object> InternalInvokeMethod<T>(
                Func<ManagementScope, ManagementObject> pManagementObjectFactory, 
                string pMethodName,
                IDictionary<string, object> pParameters,
                bool pRetry = true
        ) where T : WmiWrapperBase
        {
            IDictionary<string, object> lResultProperties;

            // Instance and static calls both use the namespace declared on T, so the target must
            // live in that namespace.
            var lNamespaceAttribute = typeof(T).GetAttribute<NamespaceAttribute>();

            var lManagementScope = GetManagementScope(lNamespaceAttribute.Namespace);

            try
            {
                using (var lManagementObject = pManagementObjectFactory(lManagementScope))
                using (var lInputParams = lManagementObject.GetMethodParameters(pMethodName))
                {
                    // GetMethodParameters yields null when the method takes no inputs, and
                    // pParameters is then ignored. Otherwise each entry is copied by name, so
                    // pParameters must not be null.
                    if (lInputParams != null)
                    {
                        foreach (var lParameter in pParameters)
                        {
                            lInputParams[lParameter.Key] = lParameter.Value;
                        }
                    }

                    using (var lResultObject = lManagementObject.InvokeMethod(pMethodName, lInputParams, null))
                    {
                        // A null result gives an empty dictionary rather than null.
                        if (lResultObject == null)
                        {
                            lResultProperties = new Dictionary<string, object>();
                        }
                        else
                        {
                            // Output properties such as ReturnValue are keyed case-insensitively,
                            // so a lookup of returnvalue finds the same entry.
                            lResultProperties = lResultObject.Properties
                                .Cast<PropertyData>()
                                .ToDictionary(x => x.Name, y => y.Value, StringComparer.OrdinalIgnoreCase);
                        }
                    }
                }
            }
            catch (Exception lException)
            {
                // Same one-pass retry structure as ExecuteQuery. Only a COMException with the
                // disconnect code on the first attempt is retried; anything else is rethrown after
                // the namespace entry is cleared.
                while (true)
                {
                    RemoveManagementScope(lNamespaceAttribute.Namespace);

                    var lComException = lException as System.Runtime.InteropServices.COMException;

                    if (pRetry)
                    {
                        if (lComException != null)
                        {
                            if (lComException.ErrorCode == cRpcErrorDisconnected)
                            {
                                cLogger.InfoFormat("Connection broken, reconnecting to host {0}...", m_Host);
                                cLogger.Debug(string.Empty, lException);

                                lResultProperties = InternalInvokeMethod<T>(pManagementObjectFactory, pMethodName, pParameters, false);
                                break;
                            }
                        }
                    }

                    throw;
                }
            }

            return lResultProperties;
        }
        
        /// <summary>
        /// Recomputes the key from this session's connection data and the namespace; removing a key
        /// that is absent changes nothing.
        /// </summary>
        private void RemoveManagementScope(string pNamespacePath)
        {
            var lHashCode = CreateHash(m_Host, pNamespacePath, m_Username, m_Password, m_Domain);

            ManagementScope lManagementScope;
            cManagementScopeCache.TryRemove(lHashCode, out lManagementScope);
        }

        public ISelectQuery<T> Query<T>() where T : WmiWrapperBase
        {
            return new SelectQuery<T>(this);
        }

        public IEventQuery<TEvent> ObserveEvents<TEvent>() where TEvent : WmiWrapperEventBase
        {
            return new EventQuery<TEvent>(this);
        }

        /// <summary>
        /// Convenience overload that delivers events as WmiWrapperBase, which makes CreateInstance
        /// map each target object to a wrapper type by its WMI class name.
        /// </summary>
        public Task ObserveEventsAsync<T>(WqlEventQuery pWqlQuery, Action<WmiWrapperBase> pOnEvent, Action<Exception> pOnError, CancellationToken pCancellationToken, EventMode pMode = EventMode.SemiSynchronous)
            where T : WmiWrapperEventBase
        {
            return ObserveEventsAsync<T, WmiWrapperBase>(pWqlQuery, pOnEvent, pOnError, pCancellationToken, pMode);
        }

        public Task ObserveEventsAsync<T, TResult>(WqlEventQuery pWqlQuery, Action<TResult> pCallbackAction, Action<Exception> pErrorAction, CancellationToken pCancellationToken, EventMode pMode = EventMode.SemiSynchronous)
            where T : WmiWrapperEventBase
            where TResult : WmiWrapperBase
        {
            if (pWqlQuery == null) throw new ArgumentNullException("pWqlQuery");
            if (pCallbackAction == null) throw new ArgumentNullException("pCallbackAction");

            // Only Asynchronous and SemiSynchronous are handled. Any other value throws
            // InvalidEnumArgumentException before a connection is made.
            switch (pMode)
            {
                case EventMode.Asynchronous:
                    return ObserveEventsAsynchronous<T, TResult>(this, pWqlQuery, pCallbackAction, pErrorAction, pCancellationToken);

                case EventMode.SemiSynchronous:
                    return ObserveEventsSemiSynchronous<T, TResult>(this, pWqlQuery, pCallbackAction, pErrorAction, pCancellationToken);

                default:
                    throw new InvalidEnumArgumentException("pMode", (int)pMode, typeof(EventMode));
            }
        }
        
        private static Task ObserveEventsAsynchronous<T, TResult>(WmiSession pSession, WqlEventQuery pWqlQuery, Action<TResult> pOnEvent, Action<Exception> pOnError, CancellationToken pCancellationToken)
            where T : WmiWrapperEventBase
            where TResult : WmiWrapperBase
        {
            // The namespace comes from the event type T; TResult only decides how each target
            // instance is wrapped.
            var lNamespaceAttribute = typeof (T).GetAttribute<NamespaceAttribute>();
            var lManagementScope = pSession.GetManagementScope(lNamespaceAttribute.Namespace);
            var lEventWatcher = new ManagementEventWatcher(lManagementScope, pWqlQuery);
            
            // The handler runs on threads owned by the watcher, not on the returned task, and each
            // event object is disposed after the callback returns.
            lEventWatcher.EventArrived += (sender, eventArgs) =>
            {
                using (var lNewEvent = eventArgs.NewEvent)
                {
                    ProcessEvent(pSession, lNewEvent, pOnEvent);
                }
            };

            // Watching starts before the task exists, so events can arrive even if the token is
            // already cancelled.
            lEventWatcher.Start();
 
            // The task only polls the token every 100 ms, and its completion is what triggers the
            // cleanup continuation. Cancelling ends the loop normally rather than through an
            // exception.
            var lTask = Task.Factory.StartNew(() => 
            {
                while (!pCancellationToken.IsCancellationRequested)
                {
                    Thread.Sleep(100);
                }
            }, 
            pCancellationToken);

            // ContinueWith without options runs on every outcome, including a token cancelled
            // before the task started, so the watcher is stopped and disposed in each case.
            lTask.ContinueWith(t => 
            {
                lEventWatcher.Stop();
                lEventWatcher.Dispose();

                if (t.IsFaulted)
                {
                    ProcessError(t.Exception, pOnError);
                }
            });
            
            return lTask;
        }

        private static Task ObserveEventsSemiSynchronous<T, TResult>(WmiSession pSession, WqlEventQuery pWqlQuery, Action<TResult> pOnEvent, Action<Exception> pOnError, CancellationToken pCancellationToken)
            where T : WmiWrapperEventBase
            where TResult : WmiWrapperBase
        {
            var lNamespacePath = typeof (T).GetAttribute<NamespaceAttribute>().Namespace;
            var lManagementScope = pSession.GetManagementScope(lNamespacePath);
            // The 5 second timeout makes WaitForNextEvent return regularly, so cancellation is
            // noticed within about 5 seconds even when no events come.
            var lWatcherOptions = new EventWatcherOptions
            {
                Timeout = TimeSpan.FromSeconds(5)
            };
            
            var lEventWatcher = new ManagementEventWatcher(lManagementScope, pWqlQuery, lWatcherOptions);

            var lTask = Task.Factory.StartNew(() =>
            {
                while (!pCancellationToken.IsCancellationRequested)
                {
                    try
                    {
                        // Blocks until an event arrives or the timeout passes; the event object is
                        // disposed after the callback returns.
                        using (var lResultEvent = lEventWatcher.WaitForNextEvent())
                        {
                            ProcessEvent(pSession, lResultEvent, pOnEvent);
                        }
                    }
                    catch (Exception lException)
                    {
                        var lManagementException = lException as ManagementException;

                        // A timeout is the normal idle case and just loops back to check the
                        // token.
                        if (lManagementException != null && lManagementException.ErrorCode == ManagementStatus.Timedout)
                        {
                            continue;
                        }

                        // Any other failure, including an exception thrown by pOnEvent, rebuilds
                        // the scope and watcher before it is reported. If reconnecting throws, the
                        // task faults and the continuation passes the error to pOnError.
                        pSession.RemoveManagementScope(lNamespacePath);
                        lManagementScope = pSession.GetManagementScope(lNamespacePath);

                        lEventWatcher.Dispose();
                        // lEventWatcher is a captured variable, so the continuation below stops
                        // and disposes whichever watcher is current when the task ends.
                        lEventWatcher = new ManagementEventWatcher(lManagementScope, pWqlQuery, lWatcherOptions);

                        // The error is reported once the new watcher is ready, and the loop keeps
                        // running. An exception from pOnError itself faults the task.
                        pOnError(lException);
                    }
                }
            }, pCancellationToken);

            lTask.ContinueWith(t => 
            {
                lEventWatcher.Stop();
                lEventWatcher.Dispose();

                if (t.IsFaulted)
                {
                    ProcessError(t.Exception, pOnError);
                }
            });

            return lTask;
        }

        /// <summary>
        /// Passes each inner exception of a faulted observer task to pOnError through the ForEach
        /// extension.
        /// </summary>
        private static void ProcessError(AggregateException pAggregateException, Action<Exception> pOnError)
        {
            pAggregateException.InnerExceptions.ForEach(pOnError);
        }

        private static void ProcessEvent<TResult>(WmiSession pSession, ManagementBaseObject pManagementBaseObject, Action<TResult> pOnEvent)
            where TResult : WmiWrapperBase
        {
            if (pManagementBaseObject == null)
            {
                return;
            }

            // Reads the embedded TargetInstance object carried by intrinsic instance events; a
            // null or non-object value produces no callback. The child object is disposed once the
            // callback returns, after the wrapper has been built from it.
            using (var lChildObject = pManagementBaseObject.Properties["TargetInstance"].Value as ManagementBaseObject)
            {
                if (lChildObject == null)
                {
                    return;
                }

                var lObject = CreateInstance<TResult>(pSession, lChildObject);

                pOnEvent(lObject);
            }
        }
    }
}
