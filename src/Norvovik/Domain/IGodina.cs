namespace Norvovik.Domain {
	/// <summary>
	/// Godina.
	/// </summary>
	public interface IGodina {
		short Godina { get; set; }
	}
}
