using System;

/// <summary>
/// Base of the game's owners of files, connections and caches (MGASClient, CSQLite, CrashReport,
/// ...). Dispose frees them once through FreeManagedObjects; later calls do nothing. Left to the
/// collector, nothing is freed, since the managed objects may already be gone by then.
/// </summary>
public abstract class CBaseDisposable : IDisposable
{
	private bool _disposed = false;

	~CBaseDisposable()
	{
		Dispose(false);
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	private void Dispose(bool disposing)
	{
		if (_disposed)
			return;

		if (disposing)
		{
			FreeManagedObjects();
		}
		_disposed = true;
	}

	protected abstract void FreeManagedObjects();
}
