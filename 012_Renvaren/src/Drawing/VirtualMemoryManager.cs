using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace Renvaren.Drawing
{
	/// <summary>
	/// Virtual memory management
	/// </summary>
	internal class VirtualMemoryManager : IDisposable
	{
		internal const UInt32 MinReserveSize = 2 * 1024 * 1024; //2 MB

		private bool m_bDisposed = false;

		///<summary>Virtual memory block information class</summary>
		private class VirtualMemoryInfo
		{
			private IntPtr m_ptr = IntPtr.Zero; //virtual memory pointer
			private UInt32 m_size = 0;	//memory size
			private UInt32 m_virtualSize = 0; //virtual memory size

			public VirtualMemoryInfo(IntPtr ptr, UInt32 size)
			{
				m_ptr = ptr;
				m_size = size;
				m_virtualSize = VirtualMemoryManager.AlignToNextPageSize(size);
			}
			
			public IntPtr Ptr { get { return m_ptr; } }
			
			public UInt32 Size { get { return m_size; } }
			
			public UInt32 VirtualSize { get { return m_virtualSize; } }
		}

		///<summary>Reserved virtual memory block information class</summary>
		private class VirtualReservedBlockInfo
		{
			private IntPtr m_ptr = IntPtr.Zero; //virtual memory pointer
			private UInt32 m_size = 0; 	//memory size
			private List<VirtualMemoryInfo> m_memInfo = null; //context

			public VirtualReservedBlockInfo(IntPtr ptr, UInt32 size)
			{
				m_ptr = ptr;
				m_size = size;
				m_memInfo = new List<VirtualMemoryInfo>();
			}
			public IntPtr Ptr { get { return m_ptr; } }
			
			public UInt32 Size { get { return m_size; } }
			
			public List<VirtualMemoryInfo> MemoryInfo { get { return m_memInfo; } }
		}

		#region Virtual memory manipulation

		#region Structures
		struct SYSTEM_INFO
		{
			public ushort wProcessorArchitecture;
			public ushort wReserved;
			public uint dwPageSize;
			public IntPtr lpMinimumApplicationAddress;
			public IntPtr lpMaximumApplicationAddress;
			public uint dwActiveProcessorMask;
			public uint dwNumberOfProcessors;
			public uint dwProcessorType;
			public uint dwAllocationGranularity;
			public ushort wProcessorLevel;
			public ushort wProcessorRevision;
		};
		#endregion

		#region Enums
		/// <summary>Virtual memory allocation type</summary>
		private enum VirtualAllocType : uint
		{
			/// <summary>Allocate physical storage in memory.</summary>
			MEM_COMMIT = 0x1000,
			/// <summary>Reserve a range of the process's virtual address space </summary>
			MEM_RESERVE = 0x2000,
			/// <summary>'Free' memory</summary>
			MEM_DECOMMIT = 0x4000,
			/// <summary>Release a range of virtual addresses</summary>
			MEM_RELEASE = 0x8000
		}
		/// <summary>Virtual memory protection type</summary>
		private enum VirtualProtectType : int
		{
			PAGE_NOACCESS = 0x01,
			PAGE_READWRITE = 0x04
		}
		#endregion
	
		#region Fields
		private static VirtualMemoryManager s_instance = null;
		#endregion

		#region Properties

		/// <summary>Virtual memory manager static instance</summary>
		public static VirtualMemoryManager Instance { get { return s_instance; } private set { s_instance = value; } }

		private static UInt32 s_iVPageSize = 0;
		/// <summary>Virtual memory page size</summary>
		internal static UInt32 VirtualPageSize { get { return s_iVPageSize; } private set { s_iVPageSize = value; } }

		private static UInt32 s_iVReserveSize = 0;
		/// <summary>Virtual memory reserve block size </summary>
		internal static UInt32 VirtualReserveSize { get { return s_iVReserveSize; } private set { s_iVReserveSize = value; } }
		#endregion

		static VirtualMemoryManager()
		{
			Instance = new VirtualMemoryManager();

			//get virtual page size
			SYSTEM_INFO sysInfo = new SYSTEM_INFO();
			GetSystemInfo(ref sysInfo);
			VirtualPageSize = sysInfo.dwPageSize > 0 ? sysInfo.dwPageSize : 64 * 1024; /*64 kB*/

			//determine the size of the backbuffer
			Size screenSize = Screen.PrimaryScreen.Bounds.Size;
			UInt32 size = VirtualMemoryManager.AlignToNextPageSize((UInt32)(screenSize.Width * screenSize.Height * 2/*16 bit*/ * 4/*normal + clip buffer +- reserve*/));

			VirtualReserveSize = size < VirtualMemoryManager.MinReserveSize ? VirtualMemoryManager.MinReserveSize : size; //reserve block size as 'stream buffer'...
		}

		/// <summary>
		/// Align size to virtual page size
		/// </summary>
		internal static UInt32 AlignToNextPageSize(UInt32 size)
		{
			size += (VirtualPageSize - 1);
			return (size - (size % VirtualPageSize));
		}

		/// <summary>Virtual memory block total information</summary>
		private List<VirtualReservedBlockInfo> m_pVirtMem = new List<VirtualReservedBlockInfo>();

		/// <summary>Default virtual memory manager constructor</summary>
		public VirtualMemoryManager()
		{
			m_bDisposed = false;
		}

		/// <summary>Default virtual memory manager destructor</summary>
		~VirtualMemoryManager()
		{
			Dispose(false);
		}
		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (m_bDisposed)
				return;

			//free all memory and reserved memory
			while (m_pVirtMem.Count > 0)
			{
				VirtualReservedBlockInfo blockInfo = m_pVirtMem[m_pVirtMem.Count - 1];

				//release reserved block...
				if (blockInfo.MemoryInfo.Count == 0)
				{
					if (!VirtualFree(blockInfo.Ptr, 0, VirtualAllocType.MEM_RELEASE))
						throw new InvalidOperationException("Unable to release virtual memory!");

					m_pVirtMem.Remove(blockInfo);
				}
				else
				{
					//free memory...
					while (blockInfo.MemoryInfo.Count > 0)
						FreeMemory(blockInfo, blockInfo.MemoryInfo[0]);
				}
			}
			m_bDisposed = true;
		}
		#endregion

		/// <summary>Reserve virtual memory block</summary>
		private void VirtualReserve()
		{
			IntPtr ptr = VirtualAlloc(IntPtr.Zero, VirtualReserveSize,
								  VirtualAllocType.MEM_RESERVE,
								  VirtualProtectType.PAGE_NOACCESS);
			
			//check result
			if (ptr == IntPtr.Zero)
				throw new OutOfMemoryException("Unable to reserve virtual memory block!");

			VirtualReservedBlockInfo blockInfo = new VirtualReservedBlockInfo(ptr, VirtualReserveSize);
			m_pVirtMem.Add(blockInfo);
		}

		/// <summary>Allocated virtual memory of given size</summary>
		/// <param name="size">Memory size</param>
		/// <returns>Pointer to allocated memory</returns>
		/// <exception cref="System.OutOfMemoryException">Cannot allocate virtual memory block</exception>
		public IntPtr AllocMemory(UInt32 size)
		{
			if (size == 0)
				throw new ArgumentException("Invalid size argument.");
			if (m_pVirtMem.Count <= 0)
				VirtualReserve();

			UInt32 alignedSize = AlignToNextPageSize(size);
			for (int i = 0; i < m_pVirtMem.Count; i++)
			{ //parse all reserved virtual memory blocks
				VirtualReservedBlockInfo blockInfo = m_pVirtMem[i];
				IntPtr ptr = blockInfo.Ptr;
				int memInfoIDX = 0;
				for (; memInfoIDX < blockInfo.MemoryInfo.Count; memInfoIDX++)
				{ //parse all committed memory blocks
					VirtualMemoryInfo info = blockInfo.MemoryInfo[memInfoIDX];
					if (((UInt32)(ptr + (int)alignedSize)) <= (UInt32)info.Ptr)
						break; //insert new block on this position

					//not enough space, let's go to next block...
					ptr = (IntPtr)(UInt32)(info.Ptr + (int)info.VirtualSize); //new position
				}
				//check bounds...
				if (((UInt32)(ptr + (int)alignedSize)) > (UInt32)(blockInfo.Ptr + (int)blockInfo.Size))
				{ //try to allocate in another block
					if (i >= (m_pVirtMem.Count - 1))
						VirtualReserve(); //ensure that memory block is reserved

					continue;
				}

				//commit memory....
				IntPtr memPtr = VirtualAlloc(ptr, size,
								VirtualAllocType.MEM_COMMIT,
								VirtualProtectType.PAGE_READWRITE);
				//check result
				if (memPtr == IntPtr.Zero)
					throw new OutOfMemoryException("Unable to allocate memory block!");

				VirtualMemoryInfo newInfo = new VirtualMemoryInfo(memPtr, size);
				blockInfo.MemoryInfo.Insert(memInfoIDX, newInfo);

				return memPtr;
			}

			throw new OutOfMemoryException();
		}
		
		/// <summary>Free virtual memory</summary>
		/// <param name="memPtr">Pointer to allocated memory</param>
		/// <exception cref="System.ArgumentException">Invalid memory pointer</exception>
		public void FreeMemory(IntPtr memPtr)
		{
			if (m_bDisposed)
				return; //no free in dispose...

			//find relevant memory block info
			VirtualReservedBlockInfo blockInfo = m_pVirtMem.Find(
				delegate(VirtualReservedBlockInfo i)
				{
					return (((UInt32)i.Ptr) <= (UInt32)memPtr) &&
						(((UInt32)(i.Ptr + (int)i.Size)) > (UInt32)memPtr);
				}
				);
			if (blockInfo == null)
				throw new ArgumentException("Invalid memory block pointer!");

			//find relevant memory info
			VirtualMemoryInfo memInfo = blockInfo.MemoryInfo.Find(delegate(VirtualMemoryInfo i) { return i.Ptr == memPtr; });
			if (memInfo == null)
				throw new ArgumentException("Invalid memory pointer!");

			//free memory
			FreeMemory(blockInfo, memInfo);
		}
		private void FreeMemory(VirtualReservedBlockInfo blockInfo, VirtualMemoryInfo memInfo)
		{
			if (blockInfo != null && memInfo != null)
			{
				bool bRes = VirtualFree(memInfo.Ptr, memInfo.Size, VirtualAllocType.MEM_DECOMMIT);
				if (!bRes)
					throw new InvalidOperationException("Unable to free virtual memory!");

				blockInfo.MemoryInfo.Remove(memInfo);

				//release reserved block if necessary...
				if (blockInfo.MemoryInfo.Count <= 0)
				{
					if (!VirtualFree(blockInfo.Ptr, 0, VirtualAllocType.MEM_RELEASE))
						throw new InvalidOperationException("Unable to release virtual memory!");

					m_pVirtMem.Remove(blockInfo);
				}
			}
		}

		[DllImport("coredll.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr VirtualAlloc(
			IntPtr lpAddress,
			UInt32 dwSize, 
			VirtualAllocType flAllocationType, 
			VirtualProtectType flProtect
			);

		[DllImport("coredll.dll", CharSet = CharSet.Unicode)]
		private static extern bool VirtualFree(
			IntPtr lpAddress,
			UInt32 dwSize,
			VirtualAllocType dwFreeType
			);
		
		[DllImport("coredll.dll", CharSet = CharSet.Unicode)]
		private static extern void GetSystemInfo(ref SYSTEM_INFO info);
		#endregion
	}
}
