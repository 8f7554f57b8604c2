using System;

namespace DriverDW
{
	/// <summary>
	/// Summary description for GlobalStrings.
	/// </summary>
	public sealed class GlobalStrings
	{
		/// <summary>
		/// Name of the overall company.
		/// </summary>
		public const string CompanyName = "Minerex Calleria";

		/// <summary>
		/// Sub unit name.
		/// </summary>
		public const string CompanySubUnit ="Tax & Accounting";

		/// <summary>
		/// This is the name of the product family.
		/// </summary>
		public const string ProductSuiteName = "CS Professional Suite";

		/// <summary>
		/// The actual name descriptor of the product.
		/// </summary>
		public const string ProductName = "CS Professional Suite Conversions";

		/// <summary>
		/// The internal name of the product.
		/// </summary>
		public const string InternalProductName = "Minerex Calleria/Tax & Accounting Conversion Services Driver";

		/// <summary>
		/// Shortcut Name.  This is the actual name of the shortcut.
		/// </summary>
		public const string ShortcutName = "CS Conversions";

		/// <summary>
		/// Product Copyright String.
		/// </summary>
		public const string Copyright = "Copyright 2001-2014 Minerex Calleria/Tax & Accounting.  All Rights Reserved.";
	}
}
