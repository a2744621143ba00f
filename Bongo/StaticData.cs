/*
 * Holds one process-wide mutable string that stays empty until some caller assigns it.
 */
using System;

namespace Bongo
{
	public static class StaticData
	{

		public static String AppToInstall = String.Empty;

	}
}
