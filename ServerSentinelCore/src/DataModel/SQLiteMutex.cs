/*
 * Serializes access to one database file across processes with a single named global mutex, and
 * backs off while the file's reserved lock byte is held by another handle. The static constructor
 * opens the mutex once, so every instance in the process shares it. The public constructor only
 * stores the path. The Lock property builds a second instance whose private constructor waits on
 * the mutex, while TryEnter waits with the caller's timeout and then probes the byte. Exit or
 * Dispose must run on the thread that won the wait to release the mutex.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Threading;
using log4net;
using Microsoft.Win32.SafeHandles;

namespace Cysaren.DataModel
{
    public sealed class SQLiteMutex : ISynchronizeSession, IDisposable
    {
        /// <summary>
        /// The Global\ prefix makes the mutex visible to all sessions on the machine, and the name
        /// holds no file path, so every instance guards every database file with this one mutex.
        /// </summary>
        private const string cMutexName = @"Global\ServerSentinelLockSession";
        private const int cWaitForMutexTimeout = 30000; // 30 seconds timeout to wait for the mutex
        /// <summary>
        /// Created once by the static constructor and shared by all instances; the private
        /// constructor and TryEnter wait on it, and Exit and Dispose release it.
        /// </summary>
        private static readonly Mutex cSystemMutex;
        private static readonly ILog cLogger;
        private readonly string m_DatabaseFileFullPath;
        private static readonly Random cRandom;
        private static int sqlite3PendingByte;
        private static int PENDING_BYTE;     // first byte of PAGER_PENDING_LOCK lock on mutex
        /// <summary>
        /// Set by the static constructor to one past PENDING_BYTE; SqliteCheckReservedLock probes
        /// this single byte.
        /// </summary>
        private static int RESERVED_BYTE;
        /// <summary>
        /// Guards Dispose so the release is attempted at most once per instance.
        /// </summary>
        private bool m_disposed;
        /// <summary>
        /// True while this instance holds an ownership count it acquired and has not released.
        /// </summary>
        private bool m_ownsMutex;

        // ---------------------------------------------------------------------------------------
        public ISynchronizeSession Lock
        {
            // Each read blocks up to 30 seconds in the private constructor and returns the new
            // instance even if that wait timed out; the caller must dispose it on the same thread
            // to release the mutex.
            get
            {
                // Obtain the lock on the mutex.
                return new SQLiteMutex(m_DatabaseFileFullPath, true);
            }
        }

        // ---------------------------------------------------------------------------------------
        private static bool SqliteCheckLock(SafeFileHandle pFileHandle, int pCheckByte)
        {
            // http://www.sqlite.org/lockingv3.html
            const int cSHARED_LOCK = 1;
            IntPtr winFile = IntPtr.Zero;
            bool lockObtained = false;
            bool addedRef = false;

            // Marks the following try/finally as a constrained region so the finally block is
            // prepared ahead and the handle reference is released reliably.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                {
                    // Keeps the SafeFileHandle from being closed while its raw handle is in use;
                    // addedRef records whether the matching DangerousRelease is owed.
                    pFileHandle.DangerousAddRef(ref addedRef);
                    winFile = pFileHandle.DangerousGetHandle();
                    // LockFile takes the offset split into low and high halves and a one-byte
                    // length, so this tries to lock exactly byte pCheckByte and fails at once,
                    // without waiting, if another handle holds it.
                    lockObtained = NativeMethods.LockFile(winFile, pCheckByte, 0, cSHARED_LOCK, 0);
                }

                if (lockObtained)
                {
                    // A successful probe is undone right away, so the check leaves no lock on the
                    // file.
                    NativeMethods.UnlockFile(winFile, pCheckByte, 0, cSHARED_LOCK, 0);
                }

                // True means the byte could not be locked, that is, some other handle holds it.
                return !lockObtained;
            }
            finally
            {
                if (addedRef)
                {
                    pFileHandle.DangerousRelease();
                }
            }
        }

        // ---------------------------------------------------------------------------------------
        private static bool SqliteCheckReservedLock(string pFile)
        {
            bool reservedLock = false;
            // 2147483648u === GENERIC_READ, 7u === FILE_SHARE_READ | FILE_SHARE_WRITE | FILE_SHARE_DELETE
            using (var winFile = NativeMethods.CreateFile(pFile, 2147483648u, 7u, IntPtr.Zero, 3u, 128u, IntPtr.Zero)) // OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL
            {
                if (!winFile.IsInvalid)
                {
                    reservedLock = SqliteCheckLock(winFile, RESERVED_BYTE);
                }
                else
                {
                    // A file that cannot be opened, missing or denied, is reported as locked, so
                    // GuardDatabaseFileAccess backs off as if the byte were held.
                    return true;
                }

            }
            return reservedLock;
        }

        // ---------------------------------------------------------------------------------------
        // Based on http://www.sqlite.org/src/file?name=src/os_win.c&ci=trunk
        private static Mutex OpenMutex()
        {
            Mutex result;
            try
            {
                // First try: grant every user full control, so processes under different accounts
                // can open and wait on the same named mutex.
                var worldSid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                var allAccess = new MutexSecurity();
                allAccess.AddAccessRule(new MutexAccessRule(worldSid, MutexRights.FullControl, AccessControlType.Allow));
                allAccess.AddAccessRule(new MutexAccessRule(worldSid, MutexRights.ChangePermissions, AccessControlType.Allow));
                allAccess.AddAccessRule(new MutexAccessRule(worldSid, MutexRights.Delete, AccessControlType.Allow));

                // createdNew is discarded; this same call opens the mutex if another process
                // already created it.
                result = new Mutex(false, cMutexName, out _, allAccess);
            }
            catch (UnauthorizedAccessException)
            {
                // When adding the full-control rules is refused, retry with a narrower rule that
                // lets authenticated users wait on and signal the mutex.
                var reducedAccess = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
                var modifyAccess = new MutexAccessRule(reducedAccess, MutexRights.Modify | MutexRights.Synchronize, AccessControlType.Allow);
                var modifyMutexSec = new MutexSecurity();
                modifyMutexSec.AddAccessRule(modifyAccess);

                result = new Mutex(false, cMutexName, out _, modifyMutexSec);
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // The mutex exists but could not be opened with the requested security, so open it
                // by name with default rights.
                result = Mutex.OpenExisting(cMutexName);
            }

            return result;
        }

        // ---------------------------------------------------------------------------------------
        public SQLiteMutex(string pDatabaseFileFullPath)
        {
            // Only records the path; no waiting happens until TryEnter or Lock.
            m_DatabaseFileFullPath = pDatabaseFileFullPath;
        }

        // ---------------------------------------------------------------------------------------
        private static void GuardDatabaseFileAccess(string pDatabaseFileFullPath)
        {
            // Explained as "proxy file" algorithm here: http://stackoverflow.com/questions/1003378/proxy-file-lock-in-windows-and-semaphores/1004347#1004347
            const int cMaxTimeout = 10;
            // totalTimeout sums the sleeps for the log message; currentTimeout counts the tries
            // that found the byte held and scales each sleep.
            int totalTimeout = 0;
            int currentTimeout = 0;
            int triesCount = 0;
            int randomWait = 0;
            // If the first try finds the byte free the loop ends at once; after any wait it keeps
            // polling until ten tries in total, sleeping only on tries that still find the byte
            // held.
            do
            {
                if (SqliteCheckReservedLock(pDatabaseFileFullPath))
                {
                    // sqlite3OsSleep(pVfs, nDelay*1000); -> nDelay = (20 + (sqlite3Random(25) % 25));; Sleep measured in Milliseconds
                    randomWait = Math.Max(((++currentTimeout)*(20 + cRandom.Next(20))), 100); // Don't wait less than 100 ms
                    Thread.Sleep(randomWait);
                    totalTimeout += randomWait;
                }

                ++triesCount;
            }
            while (currentTimeout > 0 && triesCount < cMaxTimeout);

            // currentTimeout reaches ten only if every one of the ten tries found the byte held.
            if (currentTimeout >= cMaxTimeout)
            {
                cLogger.ErrorFormat(CultureInfo.CurrentCulture, "Still couldn't obtain the lock on the database file '{1}' after waiting for {0} milliseconds.", totalTimeout, pDatabaseFileFullPath);
            }
        }

        // ---------------------------------------------------------------------------------------
        /// <summary>
        /// Create the instance of this class to start thread synchronization.
        /// Call the <see cref="Lock"/> method to obtain the lock.
        /// </summary>
        /// <param name="pDatabaseFileFullPath">Full pathname of the database file fullname.</param>
        /// <param name="pObtainLock">True to obtain lock.</param>
        private SQLiteMutex(string pDatabaseFileFullPath, bool pObtainLock)
        {
            // With pObtainLock false this only holds the path; with true it blocks up to 30
            // seconds on the shared mutex and returns whether or not the wait succeeded.
            m_DatabaseFileFullPath = pDatabaseFileFullPath;
            if (pObtainLock)
            {
                // The name doesn't use the filename since we try to protect access to the file.
                try
                {
                    bool gotSignalled = cSystemMutex.WaitOne(cWaitForMutexTimeout);
                    m_ownsMutex = gotSignalled;

                    if (!gotSignalled)
                    {
                        // On timeout the service only logs; otherwise the probe loop first waits
                        // on the reserved byte, then the failure is logged.
                        if (Service.WatchConfig.IsService)
                        {
                            cLogger.FatalFormat(CultureInfo.CurrentCulture, "Couldn't obtain the exclusive access to the SQLite database file after '{0}' attempts.", cWaitForMutexTimeout / 1000);
                        }
                        else
                        {
                            // We have a problem since this is the same mutex as the one the service would be using.
                            GuardDatabaseFileAccess(m_DatabaseFileFullPath);
                            cLogger.FatalFormat(CultureInfo.CurrentCulture, "Couldn't exclusive access for modification. Close the ServerSentinel service first. ({0} attempts)", cWaitForMutexTimeout / 1000);
                        }
                    }
                }
                catch(AbandonedMutexException exception)
                {
                    m_ownsMutex = true;
                    // An abandoned wait still hands the mutex to this thread, so the instance
                    // holds the lock and the event is only logged.
                    cLogger.Error(exception.ToString());
                }
            }
        }

        // ---------------------------------------------------------------------------------------
        public SafeEnteringCriticalSectionObject TryEnter(int pMillisecondsTimeout)
        {
            bool lockObtained;
            try
            {
                lockObtained = cSystemMutex.WaitOne(pMillisecondsTimeout, false);
                if (lockObtained)
                {
                    m_ownsMutex = true;
                    // The byte probe runs only after the mutex is won, so its sleeps add to the
                    // time already spent within pMillisecondsTimeout.
                    GuardDatabaseFileAccess(m_DatabaseFileFullPath);
                }
                // The returned object carries whether the mutex was won; Exit belongs only to a
                // won wait, on this same thread.
                return new SafeEnteringCriticalSectionObject(this, lockObtained);
            }
            catch (AbandonedMutexException)
            {
                // The mutex has become signaled and is available, so it is granted 
                // to the calling thread.
                m_ownsMutex = true;
                return new SafeEnteringCriticalSectionObject(this, true);
            }
        }

        // ---------------------------------------------------------------------------------------
        public void Exit()
        {
            // ReleaseMutex throws if the calling thread does not own the mutex, so this must
            // follow a successful wait on the same thread.
            cSystemMutex.ReleaseMutex();
            m_ownsMutex = false;
        }

        // ---------------------------------------------------------------------------------------
        ~SQLiteMutex()
        {
            // The finalizer passes false, so it never touches the mutex; only an explicit Dispose
            // releases it.
            Dispose(false);
        }

        // ---------------------------------------------------------------------------------------
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // ---------------------------------------------------------------------------------------
        private void Dispose(bool pDisposing)
        {
            if (!m_disposed)
            {
                if (pDisposing && m_ownsMutex)
                {
                    try
                    {
                        // Releases the ownership count this instance acquired; if the release
                        // fails, the exception is swallowed.
                        m_ownsMutex = false;
                        cSystemMutex.ReleaseMutex();
                    }
                    catch (Exception)
                    {
                        // We don't care. We don't own it anyway.
                    }
                }
                m_disposed = true;
            }
        }

        static SQLiteMutex()
        {
            // Runs once per process before first use, so all instances share this single mutex
            // handle.
            cSystemMutex = OpenMutex();
            cLogger = LogManager.GetLogger(typeof(SQLiteMutex));
            cRandom = new Random();

            sqlite3PendingByte = 0x40000000;

            PENDING_BYTE = sqlite3PendingByte;
            RESERVED_BYTE = (PENDING_BYTE + 1);
        }
    }
}
