using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Brivelin.PrilaZo.Win32;
using Microsoft.Win32.SafeHandles;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// One-way text pipe. The server creates an inbound pipe and reads lines, and the client opens
	/// it and writes lines. Both sides use the "Receive_" prefix plus name.
	/// </summary>
	public class ManagedPipe : IDisposable
	{
	
		//Class is derived from winform code in the MS safehandles portal
		//http://msdn.microsoft.com/winfx/reference/system/io/std_08.aspx

		public enum ManagedPipeType
		{
			Client,
			Server
		}

		public enum BlockingMode
		{
			Wait,
			NoWait,
			Blocking = Wait
		}
	
        public ManagedPipe(string name, ManagedPipeType type, BlockingMode blockingMode, uint bufferSize) 
        {
			// A null handle means not open. Send and Receive check this.
			this.pipeHandle = null;

			this.disposed = false;
			this.name = name;
			this.type = type;
			this.mode = blockingMode;
			this.bufferSize = bufferSize;
        }

		// This code added by Microsoft to implement the dispose pattern
		public void Dispose()
		{
			// Implement IDisposable
			Dispose(true);

			// Take yourself off the Finalization queue
			// to prevent finalization code for this object
			// from executing a second time
			GC.SuppressFinalize(this);
		}

		// This code added by Microsoft to implement the dispose pattern
		private void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called
			if (!this.disposed)
			{	
				// With disposing false only the flag is set. The handle is then left to its own
				// SafeHandle finalization.
				if (disposing)
				{
					// The streams are closed before the handle. They were built over non-owning
					// handles, so closing them does not close the pipe itself.
					if(textStreamReader != null)
					{
						this.textStreamReader.Close();
						this.textStreamReader.Dispose();
					}
					if(textStreamWriter != null)
					{
						this.textStreamWriter.Close();
						this.textStreamWriter.Dispose();
					}

					if(this.pipeHandle != null)
					{
						this.pipeHandle.Close();
						this.pipeHandle.Dispose();
						// Nulling the handle makes later Send and Receive calls throw
						// InvalidOperationException.
						this.pipeHandle = null;
					}
				}
				// Release unmanaged resources. If disposing is false, 
				// only the following code is executed.

				disposed = true;			
			}
		}

		// Use C# destructor syntax for finalization code.
		// This destructor will run only if the Dispose method
		// does not get called.
		// It gives your base class the opportunity to finalize.
		// Do not provide destructors in types derived from this class.
		~ManagedPipe()      
		{
			// call Dispose with false.  Since we're in the
			// destructor call, the managed resources will be
			// disposed of anyways.
			Dispose(false);
		}


		//public properties

		public string Name
		{
			get{ return this.name; }
		}

		public ManagedPipeType Type
		{
			get{ return this.type; }
		}
	
		public BlockingMode PipeBlockingMode
		{
			get{ return this.mode; }
		}

		public uint BufferSize
		{
			get{ return this.bufferSize; }
		}

		/// <summary>
		/// Creates and opens pipe based on properties passed in constructor
		/// </summary>
		public void Open()
		{
			if(this.type == ManagedPipeType.Server)
			{
				CreateServer();

				// ownsHandle is false so that the FileStream does not close pipeHandle. pipeHandle
				// stays the single owner and is closed in Dispose.
				textStreamReader = new StreamReader( new FileStream(
					new SafeFileHandle(pipeHandle.DangerousGetHandle(), false),
					FileAccess.Read) );
			}
			else 
			{
				CreateClient();
				// The client gets only a writer, and the server gets only a reader.
				textStreamWriter = new StreamWriter( new FileStream(
					new SafeFileHandle(pipeHandle.DangerousGetHandle(), false),
					FileAccess.Write) );
			}				
		}

		public void Send(string message)
		{
			// Only a client pipe has a writer. On a server pipe, textStreamWriter is null.
			if(this.pipeHandle == null)
				throw new InvalidOperationException("Pipe is not open.");

			textStreamWriter.WriteLine( message );
			textStreamWriter.Flush();
		}

		public string Receive()
		{
			if(this.pipeHandle == null)
				throw new InvalidOperationException("Pipe is not open.");

			// Returns null when the writer side has closed the pipe.
			return textStreamReader.ReadLine();
		}


		public void WaitForClientToConnect()
		{
			if(type != ManagedPipeType.Server)
				throw new InvalidOperationException(
					"WaitForClientToConnect() is not a valid call for a non Server pipe."
					);

			// In Wait mode this blocks until a client opens the pipe.
			Kernel32Api.ConnectNamedPipe(this.pipeHandle, IntPtr.Zero);
		}

		public void DisconnectClient()
		{
			if(type != ManagedPipeType.Server)
				throw new InvalidOperationException(
					"DisconnectClient() is not a valid call for a non Server pipe."
					);

			// Drops the current client so that another one can connect to the same handle.
			Kernel32Api.DisconnectNamedPipe(this.pipeHandle);
		}

		protected void CreateServer()
		{
			uint dwPipeMode;

			// 0 is PIPE_WAIT (blocking) and 1 is PIPE_NOWAIT, in byte read mode.
			if(this.mode == BlockingMode.Wait)
				dwPipeMode = 0x0; 
			else
				dwPipeMode = 0x1;
			// 255 means unlimited instances. bufferSize sizes both the out and in buffers, and a
			// timeout of 0 means the system default.
			pipeHandle = Kernel32Api.CreateNamedPipe(
				"\\\\.\\pipe\\Receive_" + name, 
				(uint)PIPE_ACCESS.PIPE_ACCESS_INBOUND, 
				dwPipeMode,
				255,
				bufferSize,
				bufferSize,
				0,
				IntPtr.Zero
				);
			if (pipeHandle.IsInvalid)
				throw new Win32Exception( Marshal.GetLastWin32Error() );
		}

		protected void CreateClient()
		{
			// Opens an existing pipe for writing only, so it fails if the server has not yet
			// created it.
			pipeHandle = 
				Kernel32Api.CreateFile( "\\\\.\\pipe\\Receive_" + name,
					(uint)EFileAccess.GenericWrite, 
					0, 
					IntPtr.Zero, 
					(uint)FileMode.Open, 
					0, 
					IntPtr.Zero);
			if (pipeHandle.IsInvalid)
				throw new Win32Exception( Marshal.GetLastWin32Error() );

		}


		private SafeFileHandle pipeHandle;
		private TextReader textStreamReader;
		private System.IO.TextWriter textStreamWriter;

		private bool disposed;

		private string name;
		private ManagedPipeType type;		
		private BlockingMode mode;
		private uint bufferSize;
	}
}
