using System;
using System.Management;
using System.Diagnostics;
using System.ComponentModel;
using Cysaren.ServerSentinel.Core.Management;

namespace Cysaren.ServerSentinel.Management.CIMV2
{
	#region (Performance) Class Win32_PerfRawData_PerfOS_Memory
	[Namespace("root\\CIMV2")]
	public class Win32_PerfRawData_PerfOS_Memory : WmiWrapperBase 
	{
		#region Constructors

		public Win32_PerfRawData_PerfOS_Memory(ManagementBaseObject pManagementObject, WmiSession pSession) 
			: base(pManagementObject, pSession) {
		}
		#endregion

		#region Properties

		/// <summary>
		/// This property contains the amount of physical memory, in bytes, immediately available for allocation to a process or for system use. It is equal to the sum of memory assigned to the standby (cached), free and zero page lists.
		/// </summary>
		public UInt64 AvailableBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// This property contains the amount of physical memory available to processes running on the computer, in kilobytes. It is calculated by adding the amount of space currently assigned to the standby (cached), free, and zero page lists.
		/// </summary>
		public UInt64 AvailableKBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Available physical memory, in megabytes.
		/// </summary>
		public UInt64 AvailableMBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Specifies the active physical memory, in bytes, used by the file system.
		/// </summary>
		public UInt64 CacheBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Specifies the maximum active physical memory, in bytes, used by the file system.
		/// </summary>
		public UInt64 CacheBytesPeak
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the rate at which faults occur when a page is not found in the file system cache. Applications do not directly use the file system cache; they rely on the file system to retrieve requested data. The file system fulfills the request from its cache if possible. If the file system needs to retrieve a page from the disk or from the as-yet unwritten portion of the file because it is not in the cache, a cache fault occurs.
		/// </summary>
		public UInt32 CacheFaultsPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Short description of the object—a one-line string.
		/// </summary>
		public string Caption
		{
			get { return (string)GetValue(typeof(string)); }
		}
		
		/// <summary>
		/// Limit of the virtual memory, in bytes, that can be committed without having to extend the paging file. If this limit is reached, the operating system will try to extend the paging file. If it cannot, all processes will be denied additional virtual memory and thread creation might fail.
		/// </summary>
		public UInt64 CommitLimit
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// This property contains the amount of committed virtual memory, in bytes.
		/// </summary>
		public UInt64 CommittedBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the rate that instances of pages are created as a result of a page fault. When a page is created and there are no other soft faults involved, the instance of the page becomes private (or a private instance is a copy page).
		/// </summary>
		public UInt32 DemandZeroFaultsPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Description of the object—a free-form string.
		/// </summary>
		public string Description
		{
			get { return (string)GetValue(typeof(string)); }
		}
		
		/// <summary>
		/// Specifies the size in bytes of physical memory not containing modified data and immediately available for allocation to a process or for system use.
		/// </summary>
		public UInt64 FreeAndZeroPageListBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the number of page table entries not currently in use by the system.
		/// </summary>
		public UInt32 FreeSystemPageTableEntries
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Timer frequency, in counts per second, of the object.
		/// </summary>
		public UInt64 Frequency_Object
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timer frequency, in counts per second, of the Performance Timer. Some computers may not provide the resolution in single counts per second. In this case, they multiply the frequency by some value to scale counter data appropriately.
		/// </summary>
		public UInt64 Frequency_PerfTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timer frequency, in counts per second, of the system timer.
		/// </summary>
		public UInt64 Frequency_Sys100NS
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Average number of times that a standby cache page has been reused by the memory manager, leading to faults being taken.
		/// </summary>
		public UInt32 LongTermAverageStandbyCacheLifetimes
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Specifies the size in bytes of physical memory backing modified pages.
		/// </summary>
		public UInt64 ModifiedPageListBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Name of the objec
		/// </summary>
		public string Name
		{
			get { return (string)GetValue(typeof(string)); }
		}
		
		/// <summary>
		/// Page faults per second.
		/// </summary>
		public UInt32 PageFaultsPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Indicates the rate at which fault operations that cannot be satisfied from memory (data is not in the working set) is done.
		/// </summary>
		public UInt32 PageReadsPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Indicates the total number of pages per second (both input and output) read from and written to the disk to resolve hard page faults. This is the sum of Pages Input/sec and Pages Output/sec. The desired value, in most cases, is less than 1000pages/sec. The values of this counter do not include the paging traffic on behalf of the system cache to access the file data for files, called sugnaled mapped files, which are mapped to the system cache and then mapped to a process's address space.
		/// </summary>
		public UInt32 PagesInputPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Indicates the rate that pages are written to disk to free up space in physical memory. Pages are written to disk only if they are changed while in memory, so they are likely to hold data, not code. This counter indicates how many pages are moved to disk to make more room in physical memory.
		/// </summary>
		public UInt32 PagesOutputPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Number of pages read from or written to the disk per sec. This is the sum of Pages Input/sec and Pages Output/sec. Use this counter to determine the rate of traffic at the page level (rather than byte-level) that are paged from or to disk to resolve hard page faults.
		/// </summary>
		public UInt32 PagesPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Indicates the rate at which the disk was written to when a page fault can be satisfied from the memory.
		/// </summary>
		public UInt32 PageWritesPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		public UInt32 PercentCommittedBytesInUse
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		public UInt32 PercentCommittedBytesInUse_Base
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Number of allocations and frees in nonpaged pool. This counter is a good indicator of kernel-mode activity.
		/// </summary>
		public UInt32 PoolNonpagedAllocs
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Nonpaged pool, in bytes, is an area of system memory (physical memory used by the operating system) for objects that cannot be written to disk, but must remain in physical memory as long as they are allocated. Physical memory  is random access memory that the processor can directly address. This property indicates the last observed value in bytes.
		/// </summary>
		public UInt64 PoolNonpagedBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Pool Paged Allocs is the number of allocations and frees in paged pool. Paged pool is an area of system memory (physical memory used by the operating system) for objects that can be written to disk when they are not being used. It is used by the operating system and by other system components. This counter is a good indicator of kernel-mode activity, including the file system, system management, and about six other kinds of operations.
		/// </summary>
		public UInt32 PoolPagedAllocs
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Paged Pool Bytes is the paged pool, in bytes, is an area of system memory (physical memory used by the operating system) for objects that can be written to disk when they are not being used. It is used by the operating system and by other system components. Physical memory  is random access memory that the processor can directly address.
		/// </summary>
		public UInt64 PoolPagedBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Pool Paged Resident Bytes is the current size, in bytes, of the pageable operating system code and data that is currently in physical memory.
		/// </summary>
		public UInt64 PoolPagedResidentBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Specifies the size in bytes of physical memory assigned to the core standby pageable cache and immediately available for allocation.
		/// </summary>
		public UInt64 StandbyCacheCoreBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Specifies the size in bytes of physical memory assigned to the normal standby pageable cache and immediately available for allocation.
		/// </summary>
		public UInt64 StandbyCacheNormalPriorityBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Specifies the size in bytes of physical memory assigned to the reserve standby pageable cache and immediately available for allocation.
		/// </summary>
		public UInt64 StandbyCacheReserveBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Specifies the size in bytes of the resident data pages in the system file cache.
		/// </summary>
		public UInt64 SystemCacheResidentBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Specifies the size in bytes of resident code pages in use by the system, driver, and I/O system pools.
		/// </summary>
		public UInt64 SystemCodeResidentBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Specifies the size in bytes of code pages in use by the system, driver, and I/O system pools.
		/// </summary>
		public UInt64 SystemCodeTotalBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Specifies the size in bytes of resident driver pages in use by the system, driver, and I/O system pools.
		/// </summary>
		public UInt64 SystemDriverResidentBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Specifies the size in bytes of driver pages in use by the system, driver, and I/O system pools.
		/// </summary>
		public UInt64 SystemDriverTotalBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timestamp for this object.
		/// </summary>
		public UInt64 Timestamp_Object
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timestamp for Performance Timer counter values. To display a percentage, two calculations are required: PercentageCounter = 100 * (Raw Value / Timestamp_PerfTime)
		/// </summary>
		public UInt64 Timestamp_PerfTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timestamp for System Timer counters. To display a percentage two calculations are required: PercentageValue = 100 * (Raw Value / Timestamp_Sys100NS).
		/// </summary>
		public UInt64 Timestamp_Sys100NS
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the rate at which page transition faults occur as the pages are retrieved from the standby list or modified list (faults that do not require disk access). These faults avoid the need for new physical memory because the needed data has not been removed from memory, but it avoids the delay that a hard page fault requires.
		/// </summary>
		public UInt32 TransitionFaultsPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Indicates the rate at which transition pages have been recovered from the standby page lists as a result of modification and target page list reprioritizations.
		/// </summary>
		public UInt32 TransitionPagesRePurposedPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Indicates the rate at which page faults are resolved by private pages that are written to disk when a write access is made to the page.
		/// </summary>
		public UInt32 WriteCopiesPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		#endregion
	}
	#endregion
}
namespace Cysaren.ServerSentinel.Management.CIMV2
{

	#region (Performance) Class Win32_PerfRawData_PerfOS_Processor
	[Namespace("root\\CIMV2")]
	public class Win32_PerfRawData_PerfOS_Processor : WmiWrapperBase 
	{
		#region Constructors

		public Win32_PerfRawData_PerfOS_Processor(ManagementBaseObject pManagementObject, WmiSession pSession) 
			: base(pManagementObject, pSession) {
		}
		#endregion

		#region Properties

		/// <summary>
		/// Indicates the rate at which the processor transitions to the C1 state, which is the C low idle condition.
		/// </summary>
		public UInt64 C1TransitionsPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the rate at which the processor transitions to the C2 state, which is the C medium idle condition.
		/// </summary>
		public UInt64 C2TransitionsPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the rate at which the processor transitions to the C3 state, which is the C high idle condition.
		/// </summary>
		public UInt64 C3TransitionsPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Brief description of the object or instance. This property is inherited from CIM_ManagedSystemElement.
		/// </summary>
		public string Caption
		{
			get { return (string)GetValue(typeof(string)); }
		}
		
		/// <summary>
		/// Free-form description of the object or instance. This property is inherited from CIM_ManagedSystemElement.
		/// </summary>
		public string Description
		{
			get { return (string)GetValue(typeof(string)); }
		}
		
		/// <summary>
		/// Indicates the rate at which the processor receives and services deferred procedure calls (DPCs). DPCs are interrupts that run at a lower priority than standard interrupts.
		/// </summary>
		public UInt32 DPCRate
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Indicates the instantaneous rate a deferred procedure call is added to the processor's deferred procedure call queue.
		/// </summary>
		public UInt32 DPCsQueuedPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Timer frequency of this object instance, in ticks per second.
		/// </summary>
		public UInt64 Frequency_Object
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timer frequency, in ticks per second, of the Performance Timer. This might not be the same value that is used when computing the percentage fields for each instance (such as PercentDPCTime, PercentIdleTime, PercentPriviligedTime, PercentUserTime and PercentProcessorTime -- the Handle counters do not involve the Performance Timer). Some processors express percentages using the value 10,000 instead of 100; in these cases, multiply the Frequency_PerfTime property by the value 100 and divide by the value 10,000 to compute the percentage values.
		/// </summary>
		public UInt64 Frequency_PerfTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timer frequency, in counts per 100 nanosecond delta T, of the system timer. This is not the rate at which the system timestamp clock is updated (it remains 18 Hz); rather, it is the frequency from which the clock is extrapolated.
		/// </summary>
		public UInt64 Frequency_Sys100NS
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the historical count of calls to the processor's interrupt handlers.
		/// </summary>
		public UInt32 InterruptsPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Label by which the object is known.
		/// </summary>
		[Key]public string Name
		{
			get { return (string)GetValue(typeof(string)); }
		}
		
		/// <summary>
		/// Indicates the percentage of elapsed time that the processor spends in C1 sleep state, which is the C low idle condition.
		/// </summary>
		public UInt64 PercentC1Time
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the percentage of elapsed time that the processor spends in C2 sleep state, which is the C medium idle condition.
		/// </summary>
		public UInt64 PercentC2Time
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the percentage of elapsed time that the processor spends in C3 sleep state, which is the C high idle condition.
		/// </summary>
		public UInt64 PercentC3Time
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the percentage of time that the processor spends receiving and servicing deferred procedure calls (DPCs) during the sample interval. DPCs are interrupts that run at a lower priority than standard interrupts.
		/// </summary>
		public UInt64 PercentDPCTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the percentage of time the processor spends idle during the sample interval.
		/// </summary>
		public UInt64 PercentIdleTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the percentage of time that the processor spends receiving and servicing hardware interrupts during the sample interval. This value is an indirect indicator of the activity of devices that generate interrupts, such as the system clock, the mouse, disk drivers, data communication lines, network interface cards, and other peripheral devices. These devices normally interrupt the processor when they have completed a task or require attention. Normal thread execution is suspended during interrupts. Most system clocks interrupt the processor every 10 milliseconds, creating a background of interrupt activity.
		/// </summary>
		public UInt64 PercentInterruptTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the percentage of elapsed time that the process threads spent executing code in privileged mode. When a Windows system service is called, the service will often run in privileged mode to gain access to system-private data. Such data is protected from access by threads executing in user mode. Calls to the system can be explicit or they can be implicit, such as page faults or interrupts. Unlike some early operating systems, Windows uses process boundaries for subsystem protection in addition to the traditional protection of user and privileged modes. Some work done by Windows on behalf of the application might appear in other subsystem processes in addition to the privileged time in the process.
		/// </summary>
		public UInt64 PercentPrivilegedTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the percentage of time that the processor is executing a non-idle thread. This counter was designed as the primary indicator of processor activity. It is calculated by measuring the percentage of time that the processor spends executing the idle thread and then subtracting that value from 100%. (Each processor has an idle thread which consumes cycles when no other threads are ready to run). This counter is the primary indicator of processor activity, and displays the average percentage of busy time observed during the sample interval. It can be viewed as the fraction of the time spent doing useful work. It is calculated by measuring the time the processor spends executing the thread of the idle process in each sample interval, and subtracting that value from 100%. (Each processor has an idle thread which consumes cycles when no other threads are ready to run). It can be viewed as the fraction of the time spent doing useful work. Each processor is assigned an Idle thread in the Idle process which consumes those unproductive processor cycles not used by any other threads.
		/// </summary>
		public UInt64 PercentProcessorTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Indicates the percentage of elapsed time the processor spends in user mode. User mode is a restricted processing mode designed for applications, environment subsystems, and integral subsystems. The alternative, privileged mode, is designed for operating system components and allows direct access to hardware and all memory. The operating system switches application threads to privileged mode to access operating system services. This counter displays the average busy time as a percentage of the sample time. Unlike CPU counters like Processor\%CPU Time, which divide CPU usage between privileged and user mode, % Total Processor Time is the sum of the % Total User Time and % Total Privileged Time.
		/// </summary>
		public UInt64 PercentUserTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timestamp for the object.
		/// </summary>
		public UInt64 Timestamp_Object
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timestamp for the Performance Timer counter values. To display a percentage, two calculations are required: PercentageCounter = 100 * (Raw Value / Timestamp_PerfTime)
		/// </summary>
		public UInt64 Timestamp_PerfTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timestamp for system timer counters. To display a percentage two calculations are required: PercentageValue = 100 * (Raw Value / Timestamp_Sys100NS). For precise definition of percentage processor time, seePercentProcessorTime
		/// </summary>
		public UInt64 Timestamp_Sys100NS
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		#endregion
	}
	#endregion
}
namespace Cysaren.ServerSentinel.Management.CIMV2
{

	#region (Performance) Class Win32_PerfRawData_PerfProc_Process
	[Namespace("root\\CIMV2")]
	public class Win32_PerfRawData_PerfProc_Process : WmiWrapperBase 
	{
		#region Constructors

		public Win32_PerfRawData_PerfProc_Process(ManagementBaseObject pManagementObject, WmiSession pSession) 
			: base(pManagementObject, pSession) {
		}
		#endregion

		#region Properties

		/// <summary>
		/// Brief description of the object or instance.
		/// </summary>
		public string Caption
		{
			get { return (string)GetValue(typeof(string)); }
		}
		
		/// <summary>
		/// Specifies the unique identifier of the process that created this process. Note that this value may not be valid if the creating parent process has exited or if the ID has been reused.
		/// </summary>
		public UInt32 CreatingProcessID
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Description (free-form text) of the object.
		/// </summary>
		public string Description
		{
			get { return (string)GetValue(typeof(string)); }
		}
		
		/// <summary>
		/// Indicates the total elapsed time, in seconds, that this process has been running. The value is taken from the \System Up Time counter.
		/// </summary>
		public UInt64 ElapsedTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Nominal frequency of the timer used by this object.
		/// </summary>
		public UInt64 Frequency_Object
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Nominal frequency of the timer used by the "Performance Timer" counter type. This counter type is part of the definition of several of the "% Processor" counters defined in this group.
		/// </summary>
		public UInt64 Frequency_PerfTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Nominal frequency, in 100 nanosecond delta T, of the timer used by the "Timer" counter type.
		/// </summary>
		public UInt64 Frequency_Sys100NS
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Representation of the process' object handle capabilities. HandleCount is the total number of handles currently open by this process. This number is equal to the sum of the handles currently open by each thread in this process.
		/// </summary>
		public UInt32 HandleCount
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Unique identifier of this process. IDProcess is a value stored in the process control block of the operating system running on this computer. It is an arbitrary value chosen by the operating system. It is generally not stored after the reboot. A process is created with a unique IDProcess value. Each process created on this computer has its process control block initialized with an arbitrarily chosen and unused number. These values will almost certainly be different from run to run. While IDProcess is unique among processes on this system, it is a volatile property. As a process is created, it is assigned an IDProcess or process identifier that is designed to uniquely identify this process or process instance on the computer where the process is running. After it is created, the operating system does not allow this value to change until the process exits. Note that after a process exits, this IDProcess value may then be reused by the operating system. The value is a unique identifier rather than an ordinal number.
		/// </summary>
		public UInt32 IDProcess
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Rate at which the process is issuing bytes to I/O operations that do not involve data such as control operations.
		/// </summary>
		public UInt64 IODataBytesPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Rate at which the process is issuing read and write I/O operations.
		/// </summary>
		public UInt64 IODataOperationsPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Rate at which the process is issuing bytes to I/O operations that don't involve data, such as control operations.
		/// </summary>
		public UInt64 IOOtherBytesPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Rate at which the process is issuing I/O operations that are neither read nor write operations (for example, a control function).
		/// </summary>
		public UInt64 IOOtherOperationsPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Rate at which the process is reading bytes from I/O operations.
		/// </summary>
		public UInt64 IOReadBytesPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Rate at which the process is issuing read I/O operations.
		/// </summary>
		public UInt64 IOReadOperationsPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Rate at which the process is writing bytes to I/O operations.
		/// </summary>
		public UInt64 IOWriteBytesPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Rate at which the process is issuing write I/O operations.
		/// </summary>
		public UInt64 IOWriteOperationsPersec
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Name of the process object running in the computer. Instances of the Process object are the names of the applications running on the computer.
		/// </summary>
		[Key]public string Name
		{
			get { return (string)GetValue(typeof(string)); }
		}
		
		/// <summary>
		/// Page faults/sec. A page fault occurs when a thread refers to a virtual memory page that is not in its working set in main memory. This may not cause the page to be fetched from disk if it is on the standby list and hence already in main memory, or if it is in use by another process with whom the page is shared.
		/// </summary>
		public UInt32 PageFaultsPersec
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Current number of bytes this process has used in the paging file(s). Paging files are used to store pages of memory used by the process that are not contained in other files. Paging files are shared by all processes, and lack of space in paging files can prevent other processes from allocating memory.
		/// </summary>
		public UInt64 PageFileBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// The current number of bytes this process has used in the page file(s). Paging files are used to store pages of memory used by the process that are not contained in other files. Paging files are shared by all processes, and lack of space in paging files can prevent other processes from allocating memory. If there is no paging file, this value is the same as *Private Bytes.
		/// </summary>
		public UInt64 PageFileBytesPeak
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// The percentage of elapsed processor time that this process's threads have spent executing code in privileged mode. When a Windows system service is called, the service will often run in privileged mode to gain access to system-private data. Such data is protected from access by threads executing in user mode. Calls to the system may be explicit, or they may be implicit, such as when the service performs work on behalf of the process. Unlike some early operating systems, Windows uses process boundaries for subsystem protection in addition to the traditional protection of user and privileged modes. Some work done by Windows on behalf of an application may appear in other subsystem processes in addition to the privileged time in the process.
		/// </summary>
		public UInt64 PercentPrivilegedTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// The percentage of elapsed processor time that all of the threads of this process used to execute instructions. An instruction is the basic unit of execution in a computer, a thread is the object that executes instructions, and a process is the object created when a program is run. Code executed to handle certain hardware interrupts or trap conditions may be counted for this process. This counter is the sum of Processor\% Privileged Time and Processor\% User Time divided by the number of processors.
		/// </summary>
		public UInt64 PercentProcessorTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Percentage of elapsed processor time that the process's threads have spent executing code in user mode.
		/// </summary>
		public UInt64 PercentUserTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// The current size, in bytes, of the nonpaged pool, an area of the system virtual memory that is used for objects that cannot be written to disk, but must remain in memory as long as they are allocated.
		/// </summary>
		public UInt32 PoolNonpagedBytes
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// The current size, in bytes, of the paged pool, an area of the system virtual memory that is used for objects that can be written to disk when they are not being used.
		/// </summary>
		public UInt32 PoolPagedBytes
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// The current base priority of this process. Threads within a process can raise and lower their own base priority relative to the process's base priority. If a Windows high-priority class thread runs on this process, the operating system boosts the priority of each thread of the process instead of the process itself.
		/// </summary>
		public UInt32 PriorityBase
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Current number of bytes this process has allocated that cannot be shared with other processes. Use this counter to monitor memory leaks.
		/// </summary>
		public UInt64 PrivateBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// The number of threads currently active in this process. An instruction is the basic unit of execution in a processor, and a thread is the object that executes instructions. Every running process has at least one thread.
		/// </summary>
		public UInt32 ThreadCount
		{
			get { return (UInt32)GetValue(typeof(UInt32)); }
		}
		
		/// <summary>
		/// Timestamp for the object.
		/// </summary>
		public UInt64 Timestamp_Object
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timestamp, in hexadecimal, for the Performance Timer counter values. To display a percentage, two calculations are required: PercentageCounter = 100 * (Raw Value / Timestamp_PerfTime)
		/// </summary>
		public UInt64 Timestamp_PerfTime
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Timestamp in hexadecimal for the system timer counters. To display a percentage two calculations are required: PercentageValue = 100 * (Raw Value / Timestamp_Sys100NS).
		/// </summary>
		public UInt64 Timestamp_Sys100NS
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// The current size, in bytes, of the virtual address space that is being used by the process. Use of virtual address space does not necessarily impose a corresponding charge on either disk or main memory. Virtual address space is a limited resource on 32-bit platforms, but plentiful on 64-bit platforms.
		/// </summary>
		public UInt64 VirtualBytes
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Maximum size, in bytes, of the virtual memory address space that the process has used at any one time. Use of virtual address space does not necessarily mean a corresponding load on either disk or main memory. Virtual address space is a limited resource on 32-bit platforms, but is plentiful on 64-bit.
		/// </summary>
		public UInt64 VirtualBytesPeak
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Current number of bytes in the working set of this process. The working set is the set of memory pages touched recently by the threads in the process. If free memory in the computer is above a threshold, pages are left in the working set of a process even if they are not in use. When free memory falls below a threshold, pages are trimmed from working sets. If they are needed they will then be soft-faulted back into the working set before they leave main memory.
		/// </summary>
		public UInt64 WorkingSet
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// Maximum number of bytes in the working set of this process at any point in time. The working set is the set of memory pages touched recently by the threads in the process. If free memory in the computer is above a threshold, pages are left in the working set of a process even if they are not in use. When free memory falls below a threshold, pages are trimmed from working sets. If they are needed they will then be soft-faulted back into the working set before they leave main memory.
		/// </summary>
		public UInt64 WorkingSetPeak
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		/// <summary>
		/// This counter displays the current number of bytes in the Working Set that are not being shared by other processes. These bytes will most likely remain in the Working Set, when the process is running.
		/// </summary>
		public UInt64 WorkingSetPrivate
		{
			get { return (UInt64)GetValue(typeof(UInt64)); }
		}
		
		#endregion
	}
	#endregion
}
