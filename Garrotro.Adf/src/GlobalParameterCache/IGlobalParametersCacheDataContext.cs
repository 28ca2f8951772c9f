/*
 * Reads parameters into a dictionary keyed by pairs of strings.
 */
using System;
using System.Collections.Generic;

namespace Garrotro.Adf.GlobalParameterCache
{
	public interface IGlobalParametersCacheDataContext
	{
		Dictionary<Tuple<string, string>, object> ReadParameters();
	}
}
