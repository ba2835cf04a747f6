using System;

namespace Renvaren.Core
{
	/// <summary>
	/// Holds information about current version.
	/// </summary>
	public static class Version
	{
		public const int Major = 1;
		public const int Minor = 6;
		public static string VersionText(){ return string.Format("{0}.{1}", Major, Minor); }
	}
}
