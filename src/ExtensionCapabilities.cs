namespace Codice.Client.Extension
{
	using System;

	[Flags] // cuando los valores pueden ser uno u otros
	public enum ExtensionCapabilities
	{
		/// <summary>
		/// Each value is its own bit, so values combine, e.g. Operation | TaskQuery gives 9.
		/// </summary>
		None = 0,
		Operation = 1,
		TaskOnBranch = 2,
		TaskOnChangeset = 4,
		TaskQuery = 8
	}
}
