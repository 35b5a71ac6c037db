/*
 * Contract for turning an object into a string-keyed dictionary and restoring it from one.
 */
using System.Collections.Generic;

namespace ObreDor {
	public interface ISerializable 
	{	
		Dictionary<string, object> Save ();

		void Load(Dictionary<string, object> data);
	}
}
