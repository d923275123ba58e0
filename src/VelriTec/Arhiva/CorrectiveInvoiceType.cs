#pragma warning disable // Disable all warnings

namespace VelriTec.Arhiva
{
	using System = global::System;
	
	/// <summary>
	/// Type of the corrective invoice
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.0.0 (NJsonSchema v11.5.0.0 (Newtonsoft.Json v13.0.0.0))")]
	public enum CorrectiveInvoiceType
	{
		
		[System.Runtime.Serialization.EnumMember(Value = @"CORRECTIVE")]
		CORRECTIVE = 0,
		[System.Runtime.Serialization.EnumMember(Value = @"DEBIT")]
		DEBIT = 1,
		[System.Runtime.Serialization.EnumMember(Value = @"CREDIT")]
		CREDIT = 2,
		[System.Runtime.Serialization.EnumMember(Value = @"ERROR_CORRECTIVE")]
		ERROR_CORRECTIVE = 3,
		
	}

}

#pragma warning restore  // Enable all warnings
