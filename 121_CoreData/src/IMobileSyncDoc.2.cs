/// <summary>
/// Lets a mobile-synced document expose its last-modified time as a tick count.
/// </summary>
public interface IMobileSyncDoc {
	long LastModifiedTicks {
		get; set;
	}
}
