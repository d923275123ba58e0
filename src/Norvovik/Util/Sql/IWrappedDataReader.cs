using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Norvovik.Util.Sql
{
	/// <summary>
	/// Flags for IDbCommand
	/// </summary>
	[Flags]
	public enum CommandFlags
	{
		/// <summary>
		/// No additional flags
		/// </summary>
		None = 0,
		/// <summary>
		/// Should data be buffered before returning?
		/// </summary>
		Buffered = 1,
		/// <summary>
		/// Can async queries be pipelined?
		/// </summary>
		Pipelined = 2,
		/// <summary>
		/// Should the plan for this query be cached?
		/// </summary>
		NoCache = 4,
	}
	/// <summary>
	/// Represents a wrapped datareader that also has visibility to the underlying command
	/// </summary>
	public interface IWrappedDataReader : IDataReader
	{
		/// <summary>
		/// Get the underlying reader
		/// </summary>
		IDataReader Reader { get; }

		/// <summary>
		/// Gets the associated command
		/// </summary>
		IDbCommand Command { get; }
	}
}
