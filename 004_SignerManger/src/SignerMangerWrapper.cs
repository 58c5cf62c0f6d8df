/*
 * Holds an unmanaged iTunesUser pointer, created by a field initializer before the constructor
 * runs and passed to Module1.ReleaseITunesUser when Dispose(true) runs.
 */
using System;
using System.Runtime.InteropServices;

namespace SignerManger
{
	public class SignerMangerWrapper : IDisposable
	{
		protected unsafe iTunesAPI.iTunesUser* m_iTunesUser = Module1.CreateITunesUser();

		public SignerMangerWrapper()
		{
		}

		private unsafe void ReleaseUser()
		{
			if (this.m_iTunesUser != null)
			{
				Module1.ReleaseITunesUser(this.m_iTunesUser);
				// Clearing the pointer makes any later Dispose call skip the release.
				this.m_iTunesUser = null;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (!disposing)
			{
				return;
			}
			this.ReleaseUser();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
