using System;

namespace DriverDW
{
	/// <summary>
	/// Thrown when a conversion's configuration cannot be used
	/// </summary>
	public class ConfigException : ApplicationException
	{
	}
}
